/*
 * Tests parameter objects
 * against the model's first and second conversion settings: counter address, pressure input,
 * temperature input and counter reading. Each test checks the item's Typ first, casts it to the
 * matching data type, then compares it as EntityFabric with the address from the selected setting.
 * The Alt tests read the Second settings; the others read the First.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App {
    public sealed partial class ParameterWindow : Window, System.Windows.Markup.IStyleConnector
    {
        private bool IsConversionAddressMatch(OBJEKTCISLODATA item)
        {
            // The && stops before the cast unless Typ is CITACPREP, so other item kinds are never
            // cast.
            return item.Typ == TYP.CITACPREP && (EntityFabric)((CITACPREPDATA)item).AdresaDatPrepoctu.TypCisloObjekt == (EntityFabric)this.Model.KoefPrepFirst;
        }

        private bool IsAltConversionAddressMatch(OBJEKTCISLODATA item)
        {
            return item.Typ == TYP.CITACPREP && (EntityFabric)((CITACPREPDATA)item).AdresaDatPrepoctu.TypCisloObjekt == (EntityFabric)this.Model.KoefPrepSecond;
        }

        private bool IsPressureMatch(OBJEKTCISLODATA item)
        {
            // If KoefPrepFirst is null, the ?. makes the right side null instead of throwing.
            return item.Typ == TYP.ANALOG && (EntityFabric)(ANALOGDATA)item == (EntityFabric)this.Model.KoefPrepFirst?.AdresaDatTlaku.TypCisloObjekt;
        }

        private bool IsAltPressureMatch(OBJEKTCISLODATA item)
        {
            return item.Typ == TYP.ANALOG && (EntityFabric)(ANALOGDATA)item == (EntityFabric)this.Model.KoefPrepSecond?.AdresaDatTlaku.TypCisloObjekt;
        }

        private bool IsTemperatureMatch(OBJEKTCISLODATA item)
        {
            return item.Typ == TYP.ANALOG && (EntityFabric)(ANALOGDATA)item == (EntityFabric)this.Model.KoefPrepFirst?.AdresaDatTeploty.TypCisloObjekt;
        }

        private bool IsAltTemperatureMatch(OBJEKTCISLODATA item)
        {
            return item.Typ == TYP.ANALOG && (EntityFabric)(ANALOGDATA)item == (EntityFabric)this.Model.KoefPrepSecond?.AdresaDatTeploty.TypCisloObjekt;
        }

        private bool IsReaderMatch(OBJEKTCISLODATA item)
        {
            // Same pattern for counter items, compared with the counter address of CitacPrepFirst.
            return item.Typ == TYP.CITAC && (EntityFabric)(CITACDATA)item == (EntityFabric)this.Model.CitacPrepFirst?.AdresaDatCitace.TypCisloObjekt;
        }

        private bool IsAltReaderMatch(OBJEKTCISLODATA item)
        {
            return item.Typ == TYP.CITAC && (EntityFabric)(CITACDATA)item == (EntityFabric)this.Model.CitacPrepSecond?.AdresaDatCitace.TypCisloObjekt;
        }
    }
}
