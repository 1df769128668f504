/*
 * Holds lookup tables and the small types passed around with them: two seven-entry label lists,
 * four visibility tables of 11 rows by 8 WPF Visibility values, an 8-by-12 parameter grid, code
 * lists, a 160-entry byte map, captions and a MENU-keyed title dictionary. SelectRow is the one
 * method that reads the visibility tables, picking a row by table number and row index. Every
 * StringTable.jl call sits in a static field initializer, so all of them run once, when the class
 * is first touched, and an exception there becomes a TypeInitializationException on every later
 * access. All tables are static fields shared by the whole program, so writing to an element
 * changes it for every reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

public static partial class ConfigTables
{
    /// <summary>
    /// Both label arrays hold seven entries and are public and writable, so a change to one element
    /// is seen everywhere it is read.
    /// </summary>
    public static string[] PrimaryLabels = { "SN", "Run time", "SW", "OS", "Leak current", "ADWI", "Baudrate" };
    public static string[] SecondaryLabels = { "Version", "AMR", "Status", "Power", "Date", "Time", "SW install" };
    /// <summary>
    /// Title and Footer hold only a CR LF line break, not visible text.
    /// </summary>
    internal static string Title = "\r\n";
    /// <summary>
    /// Eleven rows, read by SelectRow with table 0 and index 0 to 10. Row 1 is all Collapsed in
    /// this table and the other three. Rows 6 and 9 are the same in all four tables: the first four
    /// Visible, the last four Collapsed. Rows 7 and 8 equal each other in every table, and columns
    /// seven and eight always agree. Only Visible and Collapsed are used, so a hidden element gives
    /// up its layout space rather than leaving a gap.
    /// </summary>
    internal static VisibilityRow[] PrimaryVisibility = new VisibilityRow[]
    {
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed)
    };
    /// <summary>
    /// The same as PrimaryVisibility except that column six (VisibilitySix) is Collapsed in rows 0,
    /// 3, 5, 7 and 8.
    /// </summary>
    internal static VisibilityRow[] SecondaryVisibility = new VisibilityRow[]
    {
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed)
    };
    /// <summary>
    /// Columns seven and eight are Collapsed in every row here, and column two is Visible only in
    /// rows 3, 6 and 9.
    /// </summary>
    internal static VisibilityRow[] TertiaryVisibility = new VisibilityRow[]
    {
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed)
    };
    /// <summary>
    /// The same as PrimaryVisibility except that column two (VisibilityTwo) is Collapsed in every
    /// row but 6 and 9.
    /// </summary>
    internal static VisibilityRow[] QuaternaryVisibility = new VisibilityRow[]
    {
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible),
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible),
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible),
     new VisibilityRow(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed),
     new VisibilityRow(Visibility.Visible, Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed)
    };
    /// <summary>
    /// The integer literals are boxed as int, so readers must unbox with (int) first:
    /// (long)ParameterTable[0, 8] throws InvalidCastException. Rows 0–3 have 0 in column 9 and rows
    /// 4–7 have 248; each group uses its own StringTable.jl argument for columns 1 and 11, which
    /// are equal within a row. In each group, column 8 steps through 115200, 57600, 38400 and 9600,
    /// so row 5 holds 57600 and 248. Every other column is the same in all eight rows.
    /// </summary>
    internal static object[,] ParameterTable = new object[8, 12]
    {
     { 1, StringTable.jl(1752812108), 1024, 300, 1, StringTable.jl(1752812096), StringTable.jl(1752812117), StringTable.jl(1752812141), 115200, 0, 0, StringTable.jl(1752812108) },
     { 1, StringTable.jl(1752812108), 1024, 300, 1, StringTable.jl(1752812096), StringTable.jl(1752812117), StringTable.jl(1752812141), 57600, 0, 0, StringTable.jl(1752812108) },
     { 1, StringTable.jl(1752812108), 1024, 300, 1, StringTable.jl(1752812096), StringTable.jl(1752812117), StringTable.jl(1752812141), 38400, 0, 0, StringTable.jl(1752812108) },
     { 1, StringTable.jl(1752812108), 1024, 300, 1, StringTable.jl(1752812096), StringTable.jl(1752812117), StringTable.jl(1752812141), 9600, 0, 0, StringTable.jl(1752812108) },
     { 1, StringTable.jl(1752812128), 1024, 300, 1, StringTable.jl(1752812096), StringTable.jl(1752812117), StringTable.jl(1752812141), 115200, 248, 0, StringTable.jl(1752812128) },
     { 1, StringTable.jl(1752812128), 1024, 300, 1, StringTable.jl(1752812096), StringTable.jl(1752812117), StringTable.jl(1752812141), 57600, 248, 0, StringTable.jl(1752812128) },
     { 1, StringTable.jl(1752812128), 1024, 300, 1, StringTable.jl(1752812096), StringTable.jl(1752812117), StringTable.jl(1752812141), 38400, 248, 0, StringTable.jl(1752812128) },
     { 1, StringTable.jl(1752812128), 1024, 300, 1, StringTable.jl(1752812096), StringTable.jl(1752812117), StringTable.jl(1752812141), 9600, 248, 0, StringTable.jl(1752812128) }

    };
    /// <summary>
    /// Two entries, so only indexes 0 and 1 are valid.
    /// </summary>
    public static string[] Units = new string[2] { StringTable.jl(1752812149), StringTable.jl(1752812042) };
    /// <summary>
    /// The codes are written in hexadecimal: 0x585 is 1413 and 0x603 is 1539. PrimaryCodes has four
    /// entries and SecondaryCodes two.
    /// </summary>
    public static uint[] PrimaryCodes = new uint[] { 0x585, 0x592, 0x5f0, 0x603 };
    public static uint[] SecondaryCodes = new uint[] { 0x5e7, 0x604 };
    /// <summary>
    /// 160 bytes, so indexes run from 0 to 159, and any higher index throws
    /// IndexOutOfRangeException. The values range from 0 to 73 and many repeat; indexes 20 to 25
    /// and the last three entries are all 0.
    /// </summary>
    public static byte[] ProtocolMap = {
         0,
         21,
         4,
         3,
         4,
         20,
         4,
         7,
         8,
         3,
         20,
         21,
         21,
         4,
         21,
         52,
         4,
         52,
         35,
         2,
         0,
         0,
         0,
         0,
         0,
         0,
         5,
         21,
         19,
         42,
         9,
         10,
         11,
         12,
         13,
         14,
         15,
         5,
         6,
         21,
         21,
         21,
         21,
         33,
         7,
         16,
         17,
         15,
         54,
         11,
         9,
         10,
         11,
         11,
         16,
         10,
         9,
         11,
         9,
         60,
         28,
         29,
         30,
         31,
         32,
         34,
         50,
         54,
         11,
         12,
         27,
         49,
         11,
         12,
         15,
         15,
         15,
         12,
         17,
         11,
         39,
         40,
         40,
         39,
         51,
         51,
         40,
         13,
         65,
         50,
         43,
         55,
         61,
         18,
         61,
         64,
         18,
         18,
         18,
         18,
         53,
         4,
         53,
         3,
         4,
         3,
         0,
         18,
         52,
         4,
         52,
         0,
         52,
         4,
         52,
         0,
         61,
         52,
         4,
         0,
         52,
         4,
         0,
         18,
         68,
         69,
         69,
         70,
         72,
         4,
         0,
         73,
         4,
         0,
         72,
         4,
         0,
         72,
         4,
         0,
         4,
         63,
         52,
         4,
         0,
         18,
         71,
         18,
         18,
         18,
         6,
         43,
         18,
         50,
         5,
         4,
         50,
         0,
         0,
         0
     };
    /// <summary>
    /// The array is declared with size 19, so the compiler rejects an initializer with any other
    /// count; a new caption needs the size raised too. Entries 6 and 7 pass the same StringTable.jl
    /// argument.
    /// </summary>
    public static string[] Captions = new string[19]
    {
     StringTable.jl(1752812063),
     StringTable.jl(1752812075),
     StringTable.jl(1752812088),
     StringTable.jl(1752812235),
     StringTable.jl(1752812253),
     StringTable.jl(1752812256),
     StringTable.jl(1752812274),
     StringTable.jl(1752812274),
     StringTable.jl(1752812166),
     StringTable.jl(1752812201),
     StringTable.jl(1752812208),
     StringTable.jl(1752812372),
     StringTable.jl(1752812395),
     StringTable.jl(1752812406),
     StringTable.jl(1752812309),
     StringTable.jl(1752812349),
     StringTable.jl(1752812488),
     StringTable.jl(1752812496),
     StringTable.jl(1752812512),
    };
    public static string Footer = "\r\n";
    /// <summary>
    /// 96 entries, keyed (MENU)1 to (MENU)97 with no key 50. Indexing a missing key throws
    /// KeyNotFoundException, while TryGetValue returns false. Many keys share one argument, for
    /// example 16 to 19. A duplicate key would make Add throw during type initialization, which
    /// breaks the whole class.
    /// </summary>
    public static Dictionary<MENU, string> MenuTitles = new Dictionary<MENU, string>
    {
     { (MENU)1, StringTable.jl(1752810607) }
    ,{ (MENU)2, StringTable.jl(1752810607) }
    ,{ (MENU)3, StringTable.jl(1752810612) }
    ,{ (MENU)4, StringTable.jl(1752810506) }
    ,{ (MENU)5, StringTable.jl(1752810513) }
    ,{ (MENU)6, StringTable.jl(1752810535) }
    ,{ (MENU)7, StringTable.jl(1752810696) }
    ,{ (MENU)8, StringTable.jl(1752810729) }
    ,{ (MENU)9, StringTable.jl(1752810633) }
    ,{ (MENU)10, StringTable.jl(1752810667) }
    ,{ (MENU)11, StringTable.jl(1752810816) }
    ,{ (MENU)12, StringTable.jl(1752810876) }
    ,{ (MENU)13, StringTable.jl(1752810765) }
    ,{ (MENU)14, StringTable.jl(1752810783) }
    ,{ (MENU)15, StringTable.jl(1752810783) }
    ,{ (MENU)16, StringTable.jl(1752810876) }
    ,{ (MENU)17, StringTable.jl(1752810876) }
    ,{ (MENU)18, StringTable.jl(1752810876) }
    ,{ (MENU)19, StringTable.jl(1752810876) }
    ,{ (MENU)20, StringTable.jl(1752810799) }
    ,{ (MENU)21, StringTable.jl(1752810807) }
    ,{ (MENU)22, StringTable.jl(1752810799) }
    ,{ (MENU)23, StringTable.jl(1752810799) }
    ,{ (MENU)24, StringTable.jl(1752810969) }
    ,{ (MENU)25, StringTable.jl(1752810799) }
    ,{ (MENU)26, StringTable.jl(1752810807) }
    ,{ (MENU)27, StringTable.jl(1752810799) }
    ,{ (MENU)28, StringTable.jl(1752810807) }
    ,{ (MENU)29, StringTable.jl(1752810799) }
    ,{ (MENU)30, StringTable.jl(1752810765) }
    ,{ (MENU)31, StringTable.jl(1752810799) }
    ,{ (MENU)32, StringTable.jl(1752810799) }
    ,{ (MENU)33, StringTable.jl(1752810765) }
    ,{ (MENU)34, StringTable.jl(1752810765) }
    ,{ (MENU)35, StringTable.jl(1752810765) }
    ,{ (MENU)36, StringTable.jl(1752810765) }
    ,{ (MENU)37, StringTable.jl(1752810765) }
    ,{ (MENU)38, StringTable.jl(1752810765) }
    ,{ (MENU)39, StringTable.jl(1752810981) }
    ,{ (MENU)40, StringTable.jl(1752810981) }
    ,{ (MENU)41, StringTable.jl(1752810981) }
    ,{ (MENU)42, StringTable.jl(1752810998) }
    ,{ (MENU)43, StringTable.jl(1752810998) }
    ,{ (MENU)44, StringTable.jl(1752810876) }
    ,{ (MENU)45, StringTable.jl(1752810765) }
    ,{ (MENU)46, StringTable.jl(1752810783) }
    ,{ (MENU)47, StringTable.jl(1752810765) }
    ,{ (MENU)48, StringTable.jl(1752810882) }
    ,{ (MENU)49, StringTable.jl(1752810876) }
    ,{ (MENU)51, StringTable.jl(1752810765) }
    ,{ (MENU)52, StringTable.jl(1752810783) }
    ,{ (MENU)53, StringTable.jl(1752810920) }
    ,{ (MENU)54, StringTable.jl(1752810936) }
    ,{ (MENU)55, StringTable.jl(1752811082) }
    ,{ (MENU)56, StringTable.jl(1752811092) }
    ,{ (MENU)57, StringTable.jl(1752810783) }
    ,{ (MENU)58, StringTable.jl(1752810936) }
    ,{ (MENU)59, StringTable.jl(1752811082) }
    ,{ (MENU)60, StringTable.jl(1752810783) }
    ,{ (MENU)61, StringTable.jl(1752810936) }
    ,{ (MENU)62, StringTable.jl(1752810783) }
    ,{ (MENU)63, StringTable.jl(1752810936) }
    ,{ (MENU)64, StringTable.jl(1752811108) }
    ,{ (MENU)65, StringTable.jl(1752811125) }
    ,{ (MENU)66, StringTable.jl(1752811108) }
    ,{ (MENU)67, StringTable.jl(1752811008) }
    ,{ (MENU)68, StringTable.jl(1752811008) }
    ,{ (MENU)69, StringTable.jl(1752811008) }
    ,{ (MENU)70, StringTable.jl(1752811008) }
    ,{ (MENU)71, StringTable.jl(1752811008) }
    ,{ (MENU)72, StringTable.jl(1752811025) }
    ,{ (MENU)73, StringTable.jl(1752811041) }
    ,{ (MENU)74, StringTable.jl(1752811057) }
    ,{ (MENU)75, StringTable.jl(1752811202) }
    ,{ (MENU)76, StringTable.jl(1752811240) }
    ,{ (MENU)77, StringTable.jl(1752811259) }
    ,{ (MENU)78, StringTable.jl(1752811164) }
    ,{ (MENU)79, StringTable.jl(1752811182) }
    ,{ (MENU)80, StringTable.jl(1752811182) }
    ,{ (MENU)81, StringTable.jl(1752811197) }
    ,{ (MENU)82, StringTable.jl(1752811334) }
    ,{ (MENU)83, StringTable.jl(1752811334) }
    ,{ (MENU)84, StringTable.jl(1752811197) }
    ,{ (MENU)85, StringTable.jl(1752811346) }
    ,{ (MENU)86, StringTable.jl(1752811385) }
    ,{ (MENU)87, StringTable.jl(1752811270) }
    ,{ (MENU)88, StringTable.jl(1752811057) }
    ,{ (MENU)89, StringTable.jl(1752811304) }
    ,{ (MENU)90, StringTable.jl(1752811316) }
    ,{ (MENU)91, StringTable.jl(1752811457) }
    ,{ (MENU)92, StringTable.jl(1752811057) }
    ,{ (MENU)93, StringTable.jl(1752811057) }
    ,{ (MENU)94, StringTable.jl(1752811475) }
    ,{ (MENU)95, StringTable.jl(1752811475) }
    ,{ (MENU)96, StringTable.jl(1752811516) }
    ,{ (MENU)97, StringTable.jl(1752810969) }
    };
    /// <summary>
    /// Returns the shared row object, not a copy, so a caller that edits its fields changes that
    /// row for everyone. The table must be 0 to 3 and the index 0 to 10.
    /// </summary>
    internal static VisibilityRow SelectRow(byte table, byte index, LayoutMode mode)
    {
        // Example: SelectRow(0, 6, mode) returns PrimaryVisibility[6], which is four Visible then
        // four Collapsed. SelectRow(3, 11, mode) throws IndexOutOfRangeException.
        switch (table)
        {
            case 0:
                return PrimaryVisibility[index];
            case 1:
                return SecondaryVisibility[index];
            case 2:
                return TertiaryVisibility[index];
            case 3:
                return QuaternaryVisibility[index];
            default:
                // Table numbers 4 to 255 give null, so callers must check the result before
                // reading its fields.
                return null;
        }
    }
    /// <summary>
    /// A carrier of seven string values, each with a plain property over a private field, with no
    /// parsing or checks; null is accepted anywhere.
    /// </summary>
    public sealed class ChannelInfo : ICloneable
    {
        /// <summary>
        /// DebuggerBrowsable Never hides each backing field in debugger windows, so each value
        /// shows only once, under its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string model;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string address;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string length;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string type;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string designation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string secondaryName;
        public string Model { get { return model; } set { model = value; } }
        /// <summary>
        /// Adresa, Delka, Typ, Oznaceni and Nazev read and write address, length, type, designation
        /// and name, in that order.
        /// </summary>
        public string Adresa { get { return address; }
          set { address = value; }
        }
        public string Delka { get { return length; }
          set { length = value; }
        }
        public string Typ { get { return type; }
          set { type = value; }
        }
        public string Oznaceni { get { return designation; }
          set { designation = value; }
        }
        public string Nazev { get { return name; } set { name = value; } }
        public string SecondaryName { get { return secondaryName; } set { secondaryName = value; } }
        /// <summary>
        /// MemberwiseClone copies the seven string references. Strings are immutable, so setting a
        /// property on the clone replaces only the clone's reference and leaves the original as it
        /// was. The result is typed object, so callers cast it back to ChannelInfo.
        /// </summary>
        public object Clone()
        {
            ChannelInfo clone = (ChannelInfo)MemberwiseClone();
            return clone;
        }
    }
    /// <summary>
    /// Holds eight Visibility values for one row of the tables above. The fields are public and
    /// writable, and each instance in a table is shared by all callers of SelectRow.
    /// </summary>
    internal sealed class VisibilityRow
    {
     public Visibility VisibilityOne;
     public Visibility VisibilityTwo;
     public Visibility VisibilityThree;
     public Visibility VisibilityFour;
     public Visibility VisibilityFive;
     public Visibility VisibilitySix;
     public Visibility VisibilitySeven;
     public Visibility VisibilityEight;
        /// <summary>
        /// Arguments map by position: the first goes to VisibilityOne and the eighth to
        /// VisibilityEight, so "column two" in the tables means VisibilityTwo.
        /// </summary>
        public VisibilityRow(Visibility one, Visibility two, Visibility three, Visibility four, Visibility five, Visibility six, Visibility seven, Visibility eight)
        {
          VisibilityOne = one;
          VisibilityTwo = two;
          VisibilityThree = three;
          VisibilityFour = four;
          VisibilityFive = five;
          VisibilitySix = six;
          VisibilitySeven = seven;
          VisibilityEight = eight;
        }
    }
    /// <summary>
    /// Each member has an explicit value, 0 to 8, so stored numbers keep their meaning if members
    /// are reordered. Casting an int outside 0 to 8 gives an unnamed value rather than an
    /// exception.
    /// </summary>
    public enum GasType
    {
        /// <summary>
        /// ZADNE is 0, so default(GasType) and a new GasType field start as ZADNE.
        /// </summary>
        ZADNE       = 0,
     SPANELSKO_FENVITOR = 1,
     MINOVIA                = 2,
     ZALREZA             = 3,
     OBRILOR            = 4,
        SPANELSKO_GASNATURAL = 5,
        ENRON = 6,
        ITCFRANCE = 7,
        NATURGAS = 8
    }
    public struct Measurement
    {
        /// <summary>
        /// In default(Measurement), Minimum and Maximum are both 0.0.
        /// </summary>
        public double Minimum;
        public double Maximum;
        public VELICINADATA Reading;
    }
    /// <summary>
    /// Every field but IsEnabled is a string, so Port and Timeout must be parsed by the reader. In
    /// default(ConnectionInfo), IsEnabled is false and every string is null.
    /// </summary>
    public struct ConnectionInfo
    {
     public bool IsEnabled;
        public string Host;
        public string Port;
        public string UserName;
        public string Password;
        public string Parameter;
        public string Timeout;
        public string Description;
    }
    public struct LabelSet
    {
        public string ChannelNames;
        public string ReadingNames;
        public string Third;
    }
    /// <summary>
    /// All six fields are strings, including SerialFrom, SerialTo and ValidTo, so any range or date
    /// check is left to whoever reads them.
    /// </summary>
    public struct ValueSet
    {
     public string Action;
     public string FileName;
        public string KeyType;
        public string SerialFrom;
        public string SerialTo;
        public string ValidTo;
    }
    /// <summary>
    /// In default(MenuEntry), Options is null, so a list must be assigned before adding to it.
    /// Value is an object, so a value type stored there is boxed.
    /// </summary>
    public struct MenuEntry
    {
        public OptionFlag Row;
     public object Value;
     public List<string> Options;
    }
    /// <summary>
    /// A class rather than a struct, unlike its neighbours: passing one shares a single instance,
    /// so a change made by the receiver is seen by the sender.
    /// </summary>
    public sealed class ArchiveRequest
    {
     public ARCHIVETYPE ArchiveType;
     public SUB_COMMAND SubCommand;
     public Cas_Od_Do Range;
    }
    /// <summary>
    /// In default(DeviceSetting), Selection is SelectionMode2.First (0), all three flags are false
    /// and the strings are null.
    /// </summary>
    public struct DeviceSetting
    {
        public string Name;
        public string Value;
        public string Default;
        public SelectionMode2 Selection;
        public bool FirstFlag;
        public bool SecondFlag;
        public bool ThirdFlag;
    }
    /// <summary>
    /// Index is set separately; nothing here ties it to the rows in Table.
    /// </summary>
    public struct DataBlock
    {
        /// <summary>
        /// Defaults to DataSourceKind.Text (0).
        /// </summary>
        public DataSourceKind Kind;
        /// <summary>
        /// Copying a DataBlock copies only this reference, so both copies read and change the same
        /// DataTable.
        /// </summary>
        public DataTable Table;
        public int Index;
        public string Value;
    }
    public struct AddressSet
    {
        public string Address1;
        public string Address2;
        public string Address3;
        public string Address4;
        public string Address5;
        public string Address6;
    }
    /// <summary>
    /// In default(TableResult), Success is false and Table is null, so an unset result reads as a
    /// failure with no data.
    /// </summary>
    public struct TableResult
    {
        public bool Success;
        public string Message;
        /// <summary>
        /// Shared by reference between copies of the struct, as in DataBlock.
        /// </summary>
        public DataTable Table;
        public string Info;
        public string Extra;
        public string TableName;
        public string FileName;
    }


    /// <summary>
    /// Values are explicit and consecutive from 0 to 14, with Viteje = 0 as the default, so a step
    /// can be cast to and from its position. DatumCas_1 to DatumCas_3 are 2, 3 and 4.
    /// </summary>
    public enum WIZZARD
    {
        Viteje = 0,
        Pripojeni_k_zarizeni = 1,
        DatumCas_1 = 2,
        DatumCas_2 = 3,
        DatumCas_3 = 4,
        ParametrySystemu = 5,
        ParametryPlynomeru = 6,
        Kompresibilita = 7,
        ConversFactor = 8,
        Komunikace = 9,
        OknoServis = 10,
        OknoVolani = 11,
        UlozitObjemy = 12,
        NulovaniArchivu = 13,
        Diagnostika = 14,
    }

    /// <summary>
    /// The is test is false for null and for any other type, so only a VELICINADATA whose
    /// Bit_VelicinaMetrolog is set gives true. A VELICINADATA with the flag clear gives false.
    /// </summary>
    internal static bool IsMetrologVolume(object @object)
    {
        if (@object is VELICINADATA && ((VELICINADATA)@object).Bit_VelicinaMetrolog)
            return true;
        return false;
    }
    /// <summary>
    /// The page or action a main-window button stands for (also called DisplayMode by its callers).
    /// The pages OpenPage and GetTabLabel key their tabs by are opened and closed under the names
    /// below them, page by page as the Configuration twin's ButtonAction names its 16 pages.
    /// </summary>
    public enum ButtonId
    {
        /// <summary>
        /// The values are positions, not the numbers in the names: Page6 is 5, Page11 is 8, Page16
        /// is 12, ChannelSetup is 13 and the last member, be, is 24.
        /// </summary>
        Page0, Page1, Page2, Page3, Page4, Page6, Page7, Page8, Page11, Page13, Page14, Page15, Page16,
        ChannelSetup, Details, DeviceWizard, License, Parameters, Service, UpgFinalTestBoard, hw_sys, isGettingDiags,
        OnDemand, Serial, be,
        /// <summary>
        /// The aliases share values with earlier members: Chart, Normal and Page0 are all 0, and
        /// Setup and Gprs are both 13. A switch can list only one name per value, and ToString on a
        /// shared value may return any of its names.
        /// </summary>
        Chart = Page0, Normal = Page0, Readings = Page1, Registration = Page2, EventLog = Page3, Status = Page4,
        Setup = ChannelSetup, Gprs = ChannelSetup, Passwords = Page6, Schedule = Page7, KeyImport = Page8,
        Wizard = DeviceWizard, DeviceConfig = Page11, Detail = Details, ArchivedParameters = Details, hw = Details,
        Firmware = Page13, Backup = Page14, Export = Page15, Settings = Page16
    }

    public enum ConnectionState
    {
        /// <summary>
        /// 34 members with implicit values 0 to 33, and Nothing = 0 as the default. Inserting a
        /// member moves every later value, so any stored numbers would then point at a different
        /// state.
        /// </summary>
        Nothing, Disconnected, AgreeAndSync, AssemlyPrinter, BackToShip, Backup, Cabling, ChangeAndUpdateNC, Chart,
        ConnectLanSite, ConnectLckAdapter, Detail, DeviceConfig, DeviceWizard, Export, Hardware, InnerPowerSupply, InputSN,
        KeyImport, LoginSystem, Manual, Readings, Registration, SetResultProduct, Setup, ShowSN, StartSwitchService, Status,
        SwitchServiceFailed, SwitchServiceOk, TendToSoftwareUpdate, UpdateAllFailed, UpdateAllNcOk, UseUsb
    }

    /// <summary>
    /// The kind of value a text box must hold (also called FieldIndex by its callers). Int is
    /// first: the callers that pass default(ColumnType) read the value back as int.
    /// </summary>
    public enum ColumnType
    {
        /// <summary>
        /// Int is 0 through Hex at 10; UInt is 7.
        /// </summary>
        Int, Byte, SByte, Char, Short, UShort, String, UInt, Float, Double, Hex,
        /// <summary>
        /// Every alias reuses a value above: Integer, OCELO and Int are all 0, and SerialNumber,
        /// uint32_value and UInt32 are all 7. A switch may name only one of each group.
        /// </summary>
        hex_ushort_value = UShort, UInt32 = UInt,
        charValue = Char, ushortValue = Short, floatValue = Float, OCELO = Int, Integer = Int,
        Neg_Double = Double, Value = Double, SerialNumber = UInt, uint32_value = UInt, byte_value = Byte,
        hex_uint32_value = Hex, Uint = Float
    }

    /// <summary>
    /// Which records to read: all, an interval, or those since the last read (Czech names alias the same values).
    /// </summary>
    public enum DateRangeMode
    {
        /// <summary>
        /// None is 0, so default(DateRangeMode) picks none of the three read choices.
        /// </summary>
        None = 0,
        All = 1,
        Interval = 2,
        SinceLastRead = 3,
        Range = Interval,
        Vse = All,
        Od_Do = Interval,
        Od = SinceLastRead
    }

    /// <summary>
    /// The program's view: the user role it was started for and the search progress shown (also called DisplayMode2).
    /// </summary>
    public enum LayoutMode
    {
        /// <summary>
        /// Ten members, valued 0 to 9, with Default = 0 as the default. SelectRow takes a
        /// LayoutMode as its third argument.
        /// </summary>
        Default, Simple, Search, Finish, Standard, Factory, Service, Setup, Wizard, Expert
    }

    /// <summary>
    /// The two exports of a key table (MainWindow.ExportTable), each under two names: the file the user
    /// names, encrypted with the typed password, and the fixed file LoadEncryptedConfig reads back (its
    /// callers cast it from 1), as the ParamEditor program's CryptoMode Password and Key.
    /// </summary>
    public enum ExportFormat
    {
        /// <summary>
        /// Primary and UserFile are 0; Secondary and FixedFile are 1.
        /// </summary>
        Primary, Secondary, UserFile = Primary, FixedFile = Secondary
    }

    /// <summary>
    /// What the program is connected to (also called DownloadOptions by its callers).
    /// </summary>
    public enum DeviceKind
    {
        /// <summary>
        /// The values are explicit, so a stored 0, 1 or 2 keeps its meaning if members are
        /// reordered.
        /// </summary>
        Full = 0, Demo = 1, Offline = 2
    }

    public enum PanelKind
    {
        /// <summary>
        /// Main is 0, so a new PanelKind field starts as Main.
        /// </summary>
        Main, Detail
    }

    public enum SaveState
    {
        /// <summary>
        /// Unchanged is 0, so a new SaveState field starts as Unchanged until code sets Modified.
        /// </summary>
        Unchanged, Modified
    }

    public enum LicenseState
    {
        /// <summary>
        /// None is 0, so a new LicenseState field starts as None.
        /// </summary>
        None, Licensed
    }

    public enum InputKind
    {
        /// <summary>
        /// Values run from None = 0 to Adres = 3.
        /// </summary>
        None, BoardSerial, SN, Adres
    }

    /// <summary>
    /// Archive grids of the archive window: the value is the grid's index, 0 to 15.
    /// </summary>
    public enum GridIndex
    {
        /// <summary>
        /// Values follow declaration order: Daily is 0, Status 7, System 9 and Modbus 14.
        /// </summary>
        Daily, Hourly, Config, Unit, Alarm5Min, ValueNow, Control, Status, Dispatch, System, AlarmEvent, AlarmHistory,
        MainSettings, PipeFlange, Modbus
    }

    public enum SelectionMode2
    {
        /// <summary>
        /// Used by DeviceSetting.Selection, where First (0) is the default.
        /// </summary>
        First, Second, Third
    }

    public enum OptionFlag
    {
        /// <summary>
        /// Used by MenuEntry.Row, where None (0) is the default.
        /// </summary>
        None, Raw, Database, AnalogChannel
    }

    public enum DataSourceKind
    {
        /// <summary>
        /// Used by DataBlock.Kind, where Text (0) is the default.
        /// </summary>
        Text, Table
    }

    public struct ConfigDescriptor
    {
        /// <summary>
        /// Five path and connection strings, all null in default(ConfigDescriptor).
        /// </summary>
        public string SettingsFile;
        public string ConnectionString;
        public string DataSource;
        public string DevicesDirectory;
        public string DevicesSubPath;
    }

    /// <summary>
    /// Which of a board's two inputs a lookup asks for.
    /// </summary>
    public enum InputRef
    {
        /// <summary>
        /// First is 0, so default(InputRef) asks for the first input.
        /// </summary>
        First, Second
    }
}
