/*
 * Produces display text for the main window: one localized title per wizard step, and a device
 * information line built from a timestamp response. GetStepText chooses a title from the step
 * value and, for one date/time step, from DeviceKindValue. GetDeviceInfoText reads the
 * secured-device block of the response and turns its Typ into a name through Constants tables.
 */
using System.Collections.Generic;
using System.Windows;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
using static Telves.Comms.Core.Enums;

namespace App.Resources
{
    public sealed partial class MainWindow : Window
	{
		/// <summary>
		/// Any WIZZARD value without its own arm falls through to Strings.FetchLabel125(). The
		/// three DatumCas steps share the same leading and trailing lookups and differ only in the
		/// middle segment.
		/// </summary>
		internal string GetStepText(ConfigTables.WIZZARD k)
		{
			return k switch
			{
				ConfigTables.WIZZARD.Viteje => global::App.Resources.Resources.LocalizedText142, 
				ConfigTables.WIZZARD.Pripojeni_k_zarizeni => AppResources.LocalizedString1752771252, 
				ConfigTables.WIZZARD.DatumCas_1 => Strings.Text084 + ResourceLookup.GetString(1752816773) + Strings.Label068 + ResourceLookup.GetString(1752816798), 
				ConfigTables.WIZZARD.DatumCas_2 => ((DeviceKindValue != (ConfigTables.DeviceKind)1) ? (Strings.Text084 + ResourceLookup.GetString(1752816773) + Strings.DateTimeSecondLabel + ResourceLookup.GetString(1752816798)) : Strings.Text084), 
				ConfigTables.WIZZARD.DatumCas_3 => Strings.Text084 + ResourceLookup.GetString(1752816773) + ResourceString.GetString(ResourceLookup.GetString(1752806639)) + ResourceLookup.GetString(1752816798), 
				ConfigTables.WIZZARD.ParametrySystemu => Strings.Label186, 
				ConfigTables.WIZZARD.ParametryPlynomeru => Strings.Label183, 
				ConfigTables.WIZZARD.Kompresibilita => Strings.Text053, 
				ConfigTables.WIZZARD.ConversFactor => Strings.ConversionFactorText, 
				ConfigTables.WIZZARD.Komunikace => Strings.LocalizedText162(), 
				ConfigTables.WIZZARD.OknoServis => Strings.ServiceWindowText, 
				ConfigTables.WIZZARD.OknoVolani => global::App.Resources.Resources.LocalizedText1502, 
				ConfigTables.WIZZARD.UlozitObjemy => global::App.Resources.Resources.GetLocalizedText103(), 
				ConfigTables.WIZZARD.NulovaniArchivu => Strings.FetchLabel142(), 
				ConfigTables.WIZZARD.Diagnostika => Strings.Text103, 
				_ => Strings.FetchLabel125(), 
			};
		}

		/// <summary>
		/// Returns an empty string unless k is an ElgasIIReadTimestamp6CResponse and
		/// HaspInfo.jeTovarniKlic is true.
		/// </summary>
		internal string GetDeviceInfoText(object k)
		{
			string text = string.Empty;
			if (k is ElgasIIReadTimestamp6CResponse && AHoHASP.HASP.HaspInfo.jeTovarniKlic)
			{
				ElgasIIReadTimestamp6CResponse elgasIIReadTimestamp6CResponse = (ElgasIIReadTimestamp6CResponse)k;
				INFORMACE_ZABEZPECENY_PRISTROJ iNFORMACE_ZABEZPECENY_PRISTROJ = elgasIIReadTimestamp6CResponse.InformaceZabezpeceniPristroj;
				TYP tYP = default(TYP);
				// Takes the key of the first entry whose first array element equals the device
				// Typ. If nothing matches, tYP keeps default(TYP).
				foreach (KeyValuePair<TYP, TYP[]> item in Constants.TYPHWPrevody)
				{
					if (item.Value[0] == iNFORMACE_ZABEZPECENY_PRISTROJ.Typ)
					{
						tYP = item.Key;
						break;
					}
				}
				// When no AvailableTyp has this OEMCode, nazev is null and the name part becomes
				// empty.
				string nazev = Constants.VelicinyAvailable[MENU.Ostatni].Find((AvailableTyp availableTyp) => availableTyp.OEMCode == tYP)?.Nazev;
				string text2 = (nazev != null) ? Constants.NameByOEM[nazev][0] : string.Empty;
				// The result is a lookup string, the name, a second lookup string, and then the
				// device serial number.
				text = text + ResourceLookup.GetString(1752817403) + text2 + ResourceLookup.GetString(1752816851) + iNFORMACE_ZABEZPECENY_PRISTROJ.VyrobniCisloPristroje;
			}
			return text;
		}
	}
}
