/*
 * The shared filters and comparers the window passes to ListOfVeliciny, ListOfAll, ListOfNodes and
 * List.Sort. The same window of the configuration program holds them as FilterCache
 * (Configuration/ParameterEditorWindow.DeviceRead.cs) or as the lambdas at the matching call sites; only the
 * ones this window calls are here, under the names it calls them by.
 */
using System;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow
    {
        private sealed class PredicateCache
        {
            /// <summary>
            /// There is one shared instance. The static delegate fields are null until a caller
            /// assigns them on first use.
            /// </summary>
            public static readonly PredicateCache Shared = new PredicateCache();
            public static Func<OBJEKTCISLODATA, bool> NumberFilter1;
            public static Func<OBJEKTCISLODATA, bool> NumberFilter22;
            public static Func<OBJEKTCISLODATA, bool> NumberFilter27;
            public static Func<OBJEKTCISLODATA, bool> QuantityEntryFilter;
            public static Comparison<VELICINADATA> VelicinaComparer1;
            public static Comparison<VELICINADATA> VelicinaComparer2;

            internal bool IsTypeIn53(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((OBJEKTDATA)item).Typ, new TYP[] { (TYP)53 });
            }

            internal bool IsTypeIn32Or53(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((OBJEKTDATA)item).Typ, new TYP[] { (TYP)32, (TYP)53 });
            }

            internal bool IsTypeIn31(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((OBJEKTDATA)item).Typ, new TYP[] { (TYP)31 });
            }

            internal bool IsTypeIn51(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((OBJEKTDATA)item).Typ, new TYP[] { (TYP)51 });
            }

            internal bool IsTypeIn50(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((OBJEKTDATA)item).Typ, new TYP[] { (TYP)50 });
            }

            /// <summary>
            /// The pulse outputs (TYP 52) that channel tab 4 lists, the type its add makes (ResolveItemType's Vystup_CitacE).
            /// </summary>
            internal bool IsPrimaryType(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((OBJEKTDATA)item).Typ, new TYP[] { (TYP)52 });
            }

            internal bool IsNotNullValue(OBJEKTCISLODATA item)
            {
                return (object)item != null;
            }

            internal bool IsListedTypeCode60(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((OBJEKTDATA)item).Typ, new TYP[] { (TYP)60 });
            }

            internal bool IsTypeIn30(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((OBJEKTDATA)item).Typ, new TYP[] { (TYP)30 });
            }

            internal bool IsTypeIn70(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((OBJEKTDATA)item).Typ, new TYP[] { (TYP)70 });
            }

            /// <summary>
            /// The devices of the tree (Configuration's LoadAnalogItems lists ZARIZENIDATA).
            /// </summary>
            internal bool IsListedDevice(OBJEKTDATA item)
            {
                return item is ZARIZENIDATA;
            }

            /// <summary>
            /// The quantities the report sorts (its loop casts every entry to VELICINADATA).
            /// </summary>
            internal bool IsQuantityEntry(OBJEKTCISLODATA item)
            {
                return item is VELICINADATA;
            }

            internal bool IsTypeIn48(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((OBJEKTDATA)item).Typ, new TYP[] { (TYP)48 });
            }

            internal bool IsTypeIn77Or78(OBJEKTDATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new TYP[] { (TYP)77, (TYP)78 });
            }

            internal bool IsTypeIn89Number(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((OBJEKTDATA)item).Typ, new TYP[] { (TYP)89 });
            }

            internal bool IsQuantityValue(OBJEKTCISLODATA item)
            {
                return (object)item is VELICINADATA;
            }

            internal bool IsDeviceNode(TreeNodeStructure node)
            {
                return (object)node.Tag is ZARIZENIDATA;
            }

            internal byte GetInput(OBJEKTCISLODATA item)
            {
                return ((VELICINADATA)(object)item).Vstup;
            }

            /// <summary>
            /// Only quantities whose parent is a device (the row builders read that parent).
            /// </summary>
            internal bool IsQuantityUnderDevice(OBJEKTCISLODATA item)
            {
                return item is VELICINADATA && item.Parent is ZARIZENIDATA;
            }

            internal bool HasObjectTypeNumber(ADRESATYPCISLO address)
            {
                return address.TypCisloObjekt != null;
            }

            /// <summary>
            /// The value list takes every quantity.
            /// </summary>
            internal bool IsQuantityRecord(OBJEKTCISLODATA item)
            {
                return true;
            }

            internal int CompareByDatabaseId(VELICINADATA first, VELICINADATA second)
            {
                return first.IDVDatabazi.CompareTo(second.IDVDatabazi);
            }

            internal int CompareByNumber(VELICINADATA first, VELICINADATA second)
            {
                return first.Cislo.CompareTo(second.Cislo);
            }

            internal bool IsCompressionObject(OBJEKTDATA item)
            {
                return item is KOMPRESDATA;
            }

            internal bool FilterVeliciny(OBJEKTCISLODATA item)
            {
                return item != null;
            }

            internal bool IsCallMapData(OBJEKTCISLODATA item)
            {
                return item.Typ.In(TYP.PLYN_EVK_TYP2);
            }
        }
    }
}
