/*
 * The names the Modbus map's XML import (ModbusMapWindow.LoadXmlFile, ModbusMapWindow.ChangesAndImport.cs) compares
 * with: the column types of its template table (as DataColumn.DataType.Name gives them), the
 * device-variant column a map file must have, and the three access codes stored as 0, 1 and 2
 * (their texts are unknown: each stands for its own name). No file holds this class; it is written
 * from that caller.
 */
namespace App
{
    internal static class SrvMessage
    {
        internal const string STRING = nameof(System.String);
        internal const string INT32 = nameof(System.Int32);
        internal const string DOUBLE = nameof(System.Double);
        /// <summary>The device-variant column of the map's table (the one AddMapRow fills from DeviceTypeBox).</summary>
        internal static readonly string MODBUS_VARIANTA = StringTable.Get(-434637923);
        internal const string C = nameof(C);
        internal const string F = nameof(F);
        internal const string ON = nameof(ON);
    }
}
