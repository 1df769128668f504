using System;
using System.IO;
using Telves.Comms.Core.DataFabric;

/// <summary>
/// Запись с набором строковых параметров
/// </summary>
[Serializable]
public sealed class RecordEntity : EntityFabric
{
    /// <summary>
    /// Параметр
    /// </summary>
    public string FirstText;
    /// <summary>
    /// Параметр
    /// </summary>
    public string SecondText;
    /// <summary>
    /// Параметр
    /// </summary>
    public string ThirdText;
    /// <summary>
    /// Параметр
    /// </summary>
    public string FourthText;
    /// <summary>
    /// Параметр
    /// </summary>
    public string FifthText;
    private ushort mr = 5;

    /// <summary>
    /// Конструктор
    /// </summary>
    public RecordEntity()
    {
    }

    /// <summary>
    /// Public == Network Protocol Constant == Public !
    /// Размер записи в байтах
    /// </summary>
    public override ushort Delka
    {
        get
        {
            return mr;
        }
        set
        {
            mr = value;
        }
    }

    /// <summary>
    /// Десериализует объект из последовательности байт
    /// </summary>
    /// <param name="memStream">Поток для чтения</param>
    /// <returns></returns>
    public override long Deserialize(MemoryStream memStream)
    {
        // The reader is not disposed, because disposing a BinaryReader closes memStream, and the
        // caller keeps reading from that stream after this record.
        BinaryReader binReader = new BinaryReader(memStream);

        StartPosition = memStream.Position;
        TimeStamp = DateTime.Now;

        // Fields are read in the same order Serialize writes them. Each one is a length-prefixed
        // UTF-8 string, so changing the order or the count breaks the wire format.
        FirstText = binReader.ReadString();
        SecondText = binReader.ReadString();
        ThirdText = binReader.ReadString();
        FourthText = binReader.ReadString();
        FifthText = binReader.ReadString();

        // The returned position is where the next record in the stream starts.
        return memStream.Position;
    }

    /// <summary>
    /// Сериализует объект в последовательность байт
    /// </summary>
    /// <param name="memStr">Поток для записи</param>
    /// <returns></returns>
    public override MemoryStream Serialize(MemoryStream memStr)
    {
        BinaryWriter binWriter = new BinaryWriter(memStr);

        // BinaryWriter throws on a null string, so all five fields must be set before serialising.
        // An empty string writes a single zero length byte.
        binWriter.Write(FirstText);
        binWriter.Write(SecondText);
        binWriter.Write(ThirdText);
        binWriter.Write(FourthText);
        binWriter.Write(FifthText);

        return memStr;
    }
}
