// Stand-in for the device-communication library Telves.Comms: PARAM.MODBUSMAPHODNOTA, a data holder of the device parameters.

using System;
using System.Data;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MODBUSMAPHODNOTA
        {
            public MODBUSMAPHODNOTA()
            {
            }

            /// <summary>The value of a map item in a table row: each column named like a property of the item gets that property's value.</summary>
            public MODBUSMAPHODNOTA(PRVEKMAPY prvek, TreeNodeStructure node, DataRow row)
            {
                Prvek = prvek;
                Node = node;
                if (prvek == null || row == null) return;
                foreach (DataColumn c in row.Table.Columns)
                {
                    System.Reflection.PropertyInfo p = typeof(PRVEKMAPY).GetProperty(c.ColumnName);
                    if (p == null || p.GetIndexParameters().Length > 0) continue;
                    object v = p.GetValue(prvek);
                    try { row[c] = v == null ? DBNull.Value : c.DataType == typeof(string) ? v.ToString() : Convert.ChangeType(v, c.DataType); }
                    catch (InvalidCastException) { }
                    catch (FormatException) { }
                }
            }

            public PRVEKMAPY Prvek { get; set; }
            public TreeNodeStructure Node { get; set; }
        }
    }
}
