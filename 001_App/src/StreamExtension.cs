using System.IO;

/// <summary>
/// Reads what is left of a stream into a byte array: the firmware upload writes each part of a
/// package to a file this way (GridApplication, CalculatorApp and ParamEditorApp call it).
/// Written from its callers; it exists nowhere in the tree.
/// </summary>
public static class StreamExtension
{
    public static byte[] GetDataFromStream(this Stream stream)
    {
        using (MemoryStream buffer = new MemoryStream())
        {
            stream.CopyTo(buffer);
            return buffer.ToArray();
        }
    }
}
