using System.IO;

/// <summary>
/// Reads what is left of a stream, from its position to its end, into one array; the parts of a
/// firmware package are written to files with it.
/// </summary>
public static class StreamExtension
{
    public static byte[] GetDataFromStream(this Stream stream)
    {
        using (MemoryStream memory = new MemoryStream())
        {
            stream.CopyTo(memory);
            return memory.ToArray();
        }
    }
}
