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
		/// Gives the title for a wizard step. Steps not listed fall back to one default label.
		/// </summary>
		internal string GetStepText(ConfigTables.WIZZARD k)
		{
			// The DatumCas steps build their title from the same base text and enclosing strings.
			// For device kind 1, DatumCas_2 shows only the base text.
			return k switch
			{
				ConfigTables.WIZZARD.Viteje => LocalizedStrings.LocalizedText142, 
				ConfigTables.WIZZARD.Pripojeni_k_zarizeni => LocalizedStrings.LocalizedString1752771252, 
				ConfigTables.WIZZARD.DatumCas_1 => LocalizedStrings.Text084 + ResourceLookup.GetString(1752816773) + LocalizedStrings.Label068 + ResourceLookup.GetString(1752816798), 
				ConfigTables.WIZZARD.DatumCas_2 => ((DeviceKindValue != (ConfigTables.DeviceKind)1) ? (LocalizedStrings.Text084 + ResourceLookup.GetString(1752816773) + LocalizedStrings.DateTimeSecondLabel + ResourceLookup.GetString(1752816798)) : LocalizedStrings.Text084), 
				ConfigTables.WIZZARD.DatumCas_3 => LocalizedStrings.Text084 + ResourceLookup.GetString(1752816773) + ResourceString.GetString(ResourceLookup.GetString(1752806639)) + ResourceLookup.GetString(1752816798), 
				ConfigTables.WIZZARD.ParametrySystemu => LocalizedStrings.Label186, 
				ConfigTables.WIZZARD.ParametryPlynomeru => LocalizedStrings.Label183, 
				ConfigTables.WIZZARD.Kompresibilita => LocalizedStrings.Text053, 
				ConfigTables.WIZZARD.ConversFactor => LocalizedStrings.ConversionFactorText, 
				ConfigTables.WIZZARD.Komunikace => LocalizedStrings.LocalizedText162(), 
				ConfigTables.WIZZARD.OknoServis => LocalizedStrings.ServiceWindowText, 
				ConfigTables.WIZZARD.OknoVolani => LocalizedStrings.LocalizedText1502, 
				ConfigTables.WIZZARD.UlozitObjemy => LocalizedStrings.GetLocalizedText103(), 
				ConfigTables.WIZZARD.NulovaniArchivu => LocalizedStrings.FetchLabel142(), 
				ConfigTables.WIZZARD.Diagnostika => LocalizedStrings.Text103, 
				_ => LocalizedStrings.FetchLabel125(), 
			};
		}

		/// <summary>
		/// Returns an empty string unless k is a 6C timestamp response and the holder has a factory
		/// key.
		/// </summary>
		internal string GetDeviceInfoText(object k)
		{
			string text = string.Empty;
			if (k is ElgasIIReadTimestamp6CResponse && AHoHASP.HASP.HaspInfo.jeTovarniKlic)
			{
				ElgasIIReadTimestamp6CResponse elgasIIReadTimestamp6CResponse = (ElgasIIReadTimestamp6CResponse)k;
				INFORMACE_ZABEZPECENY_PRISTROJ iNFORMACE_ZABEZPECENY_PRISTROJ = elgasIIReadTimestamp6CResponse.InformaceZabezpeceniPristroj;
				TYP tYP = default(TYP);
				// The first entry whose first array element equals the device type wins, so each
				// array needs at least one element. With no match, tYP stays default.
				foreach (KeyValuePair<TYP, TYP[]> item in Constants.TYPHWPrevody)
				{
					if (item.Value[0] == iNFORMACE_ZABEZPECENY_PRISTROJ.Typ)
					{
						tYP = item.Key;
						break;
					}
				}
				string nazev = Constants.VelicinyAvailable[MENU.Ostatni].Find((AvailableTyp availableTyp) => availableTyp.OEMCode == tYP)?.Nazev;
				// Only the first name listed for the matched entry is shown.
				string text2 = Constants.NameByOEM[nazev][0];
				text = text + ResourceLookup.GetString(1752817403) + text2 + ResourceLookup.GetString(1752816851) + iNFORMACE_ZABEZPECENY_PRISTROJ.VyrobniCisloPristroje;
			}
			return text;
		}
	}
}
