// The program's own container of small records and kinds that SqliteStore, the report and the map windows
// name as AccessKind.X; each member holds only what its callers use.
using System;

public static partial class AccessKind
{
    /// <summary>
    /// One device row read from a data file by SqliteStore.ReadDeviceRecord; Nalezen tells whether
    /// the table was there.
    /// </summary>
    public sealed class RecordEntry
    {
        public bool Nalezen;
        public string ID;
        public string DatumPrvniZkoušky;
        public string VyrobniCislo;
        public string dbAnlage1_4;
        public string dbAnlage5_6;
        public string MaximalniPocetKruhu;
        public string ProvozniTlak;
    }

    /// <summary>
    /// What SqliteStore.MergeTables hands back: the code to return and the message to show.
    /// </summary>
    public sealed class PendingRequest
    {
        public string ReturnCode;
        public string Message;
    }

    /// <summary>
    /// The kinds of report that ConfigurationReport builds (the export window also asks for an
    /// Excel or a plain report of its table).
    /// </summary>
    public enum ReportMode
    {
        Configuration,
        ConsumptionDiagram,
        Calibration,
        Archive,
        Excel,
        Report
    }

    /// <summary>
    /// A report order: the kind of report to build.
    /// </summary>
    public struct ReportRequest
    {
        public ReportMode Mode;
        // The calibration report's analog input and its label lines (the Configuration version's
        // PdfReportRequest AnalogInput and LabelLines).
        public object AnalogInput;
        public System.Collections.Generic.List<string> LabelLines;
    }

    /// <summary>
    /// Which ranges of a Modbus map the check window lists.
    /// </summary>
    public enum ModbusMode
    {
        All,
        Gaps,
        Collisions
    }

    /// <summary>
    /// The diagnostic archive columns BatteryDiagnostics writes per segment (with and without a
    /// modem); no file names any, so none is written.
    /// </summary>
    public enum SLOUPCE_DIAG
    {
    }

    public enum SLOUPCE_DIAG_MODEM
    {
    }

    /// <summary>
    /// One line of the Modbus map check: the element's mode, type, mark and name, its address range
    /// and its status.
    /// </summary>
    public sealed class MapItem : ICloneable
    {
        public string Mode { get; set; }
        public string Typ { get; set; }
        public string Oznaceni { get; set; }
        public string Nazev { get; set; }
        public string Adresa { get; set; }
        public string Delka { get; set; }
        public string Status { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// How the archive window shows its values.
    /// </summary>
    public enum AccessMode
    {
        Extended,
        Project,
        MODE_VELIKOST_PRUTOKU_VSTUP_GAS
    }

    /// <summary>
    /// The device kinds a firmware file is for.
    /// </summary>
    public enum NodeKind
    {
        BASIC,
        PLUS,
        TOP
    }

    /// <summary>
    /// What a parameter tree says about its firmware: display, whether it is included, version,
    /// variant, kind and family.
    /// </summary>
    public struct TreeInfo
    {
        public bool HasDisplay;
        public bool IsIncluded;
        public bool UsesDirectory;
        public string Version;
        public string Variant;
        public NodeKind Kind;
        public string Family;
    }
}
