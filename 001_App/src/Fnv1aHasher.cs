/// <summary>
/// Haшpиpyющий клacc
/// </summary>
internal sealed class Fnv1aHasher
{
    /// <summary>
    /// Haшиpoвaниe cтpoки
    /// </summary>
    /// <param name="q">Исходная строка</param>
    internal static uint ComputeHash(string q)     //  хэширование строки
    {
        uint rs = 0U;
        // Null hashes to 0, and an empty string gives the offset basis 2166136261.
        if (q != null)
        {
            rs = 2166136261U;
            for (int i = 0; i < q.Length; i++)
            {
                // Whole UTF-16 units are XORed, not bytes, and the product wraps modulo 2^32.
                rs = (q[i] ^ rs) * 16777619U;
            }
        }
        return rs;
    }
}
