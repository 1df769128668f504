// The small records of DisplayMode (see DisplayMode.cs): each holds only the fields its callers use.
using System.Data;
using System.IO;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    public static partial class DisplayMode
    {
        /// <summary>
        /// One device archive to read: the sub-command that selects it, its type, the time span and its name.
        /// </summary>
        public sealed class ArchiveDescriptor
        {
            public Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND SubCommand;
            public ARCHIVETYPE ArchiveType;
            public Telves.Comms.Core.Drivers.ElgasII.TimeRange Period;
            /// <summary>
            /// The archive's name as the window shows it.
            /// </summary>
            public string Name;
        }

        /// <summary>
        /// The files and connection the main window works with.
        /// </summary>
        public struct PathSettings
        {
            public string ConnectionString;
            public string DatabasePath;
            public string ModuleLocation;
            public string ModuleConfigurationPath;
            public string ModuleConfigurationBackupPath;
        }

        /// <summary>
        /// Customer and meter of the open data, and whether it was read.
        /// </summary>
        public struct AccessLevel
        {
            public bool Read;
            public string CustomerName;
            public string CustomerNumber;
            public string MeterType;
            public string MeterNumber;
            public string DeviceType;
            public string DeviceSerialNumber;
        }

        /// <summary>
        /// The decrypted key file: its content and the password it holds (its last ten bytes).
        /// </summary>
        public struct KeyInfo
        {
            public MemoryStream streamBytes;
            public string hashBytes;
        }

        /// <summary>
        /// One line of the key log: what was done, the file, and the key range and validity.
        /// </summary>
        public struct LogRecord
        {
            public string Action;
            public string FileName;
            public string KeyType;
            public string RangeFrom;
            public string RangeTo;
            public string ValidTo;
        }

        /// <summary>
        /// How an export is written.
        /// </summary>
        public struct FormatSettings
        {
            public FormatKind Kind;
            public int Struktura;
        }

        /// <summary>
        /// The outcome of reading a table from a file or the configuration database: whether it worked,
        /// the table, the message and the key it was read under.
        /// </summary>
        public struct ImportResult
        {
            public bool Success;
            public DataTable Table;
            public string Message;
            public string FilePath;
            public string Key;
        }

        /// <summary>
        /// The analog scale read from an equation: the values at 4 mA and 20 mA and its quantity.
        /// </summary>
        public sealed class Coefficients
        {
            public double At4mA;
            public double At20mA;
            public VELICINADATA Quantity;
        }
    }
}
