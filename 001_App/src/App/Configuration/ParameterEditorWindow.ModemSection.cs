/*
 * Fills the modem section of the parameter editor from the object tree held in Tree. Two methods
 * rebuild list views from tree items of a single type, and CollectRelatedObjects gathers the
 * objects that belong with a given type. LoadMeasurementBindings resolves the Filter's converters,
 * analog inputs and counters, and some lookups depend on fields set earlier in the same method.
 * ShowModemData copies one MODEMDATA object into the panel's controls and chooses which controls
 * are visible.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using CommonCore;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using TYP = Telves.Comms.Core.Enums.TYP;

namespace App.Configuration
{
	public sealed partial class ParameterEditorWindow : Window, IComponentConnector
	{
		private void FillValueList(ListView listView)
		{
			// Clearing first means a repeated call replaces the list instead of appending
			// duplicates.
			listView.Items.Clear();
			// The cast assumes every type-50 item is a VELICINADATA; any other object would throw
			// InvalidCastException.
			foreach (OBJEKTCISLODATA item in Tree.ListOfVeliciny(x => x.Typ == (TYP)50))
			{
				VELICINADATA value = (VELICINADATA)item;
				AddListItem(listView, value);
			}
			UpdateListMarks(listView);
		}

		/// <summary>
		/// Returns an empty list for any type other than 50 or 52, and items keep the order in
		/// which Tree yields them. For 50 it keeps objects whose type is in the long set. For 52 it
		/// keeps types 53 and 33 directly, and for type 46 it adds the object that
		/// FindObjectTypCislo returns for type 46 and the same Cislo, skipping it when that lookup
		/// returns null.
		/// </summary>
		private List<OBJEKTCISLODATA> CollectRelatedObjects(TYP type)
		{
			List<OBJEKTCISLODATA> related = new List<OBJEKTCISLODATA>();
			foreach (OBJEKTCISLODATA current in Tree.ListOfVeliciny(null))
			{
				if (current != null && type == (TYP)50)
				{
					if (Enums.In<TYP>(current.Typ, new TYP[] {
						(TYP)30, (TYP)56, (TYP)58, (TYP)50, (TYP)36, (TYP)47, (TYP)74, (TYP)75, (TYP)76, (TYP)32,
						(TYP)53, (TYP)49, (TYP)45, (TYP)54, (TYP)57, (TYP)52, (TYP)33, (TYP)46, (TYP)72, (TYP)73,
						(TYP)68, (TYP)79, (TYP)69, (TYP)34, (TYP)87, (TYP)35, (TYP)77, (TYP)78 }))
						related.Add(current);
				}
				if (current != null && type == (TYP)52)
				{
					if (Enums.In<TYP>(current.Typ, new TYP[] { (TYP)53, (TYP)33, (TYP)46 }))
					{
						if (Enums.In<TYP>(current.Typ, new TYP[] { (TYP)53, (TYP)33 }))
							related.Add(current);
						if (current.Typ == (TYP)46)
						{
							CITACPREPNAHRDATA replacement = (CITACPREPNAHRDATA)Tree.FindObjectTypCislo((TYP)46, current.Cislo);
							if (replacement != null) related.Add(replacement);
						}
					}
				}
			}
			return related;
		}

		private void FillTypeSeventyList(ListView listView)
		{
			listView.Items.Clear();
			// Enums.In with a one-element array selects type 70 items only.
			foreach (OBJEKTCISLODATA item in Tree.ListOfVeliciny(x => Enums.In<TYP>(x.Typ, new TYP[] { (TYP)70 })))
			{
				VELICINADATA value = (VELICINADATA)item;
				AddListItem(listView, value);
			}
		}

		private void LoadMeasurementBindings()
		{
			// Unlike the fields below, the two coefficient converters are assigned on every call,
			// from objects 0 and 1 of type 36.
			Filter.CoefficientConverter1 = (KOEFPREPDATA)Tree.FindObjectTypCislo((TYP)36, 0);
			Filter.CoefficientConverter2 = (KOEFPREPDATA)Tree.FindObjectTypCislo((TYP)36, 1);
			// These lookups must run after CoefficientConverter2 is loaded above, and the counter lookups below must
			// run after CounterConverter1 and CounterConverter2. Each field is assigned only when a match exists, so a miss
			// keeps the field's earlier value.
			var primary = Tree.ListOfVeliciny(MatchesPrimaryAddress);
			// When several objects match, only the first one in tree order is used.
			if (primary.Count > 0) Filter.CounterConverter1 = (CITACPREPDATA)primary[0];
			var secondary = Tree.ListOfVeliciny(MatchesSecondaryAddress);
			if (secondary.Count > 0) Filter.CounterConverter2 = (CITACPREPDATA)secondary[0];
			var pressure = Tree.ListOfVeliciny(MatchesPressureAddress);
			if (pressure.Count > 0) Filter.Analog1 = (ANALOGDATA)pressure[0];
			// The type test runs before the cast. When CoefficientConverter2 is null, the right side is null and
			// nothing matches.
			var pressureSource = Tree.ListOfVeliciny(x => x.Typ == (TYP)30 && (ANALOGDATA)x == Filter.CoefficientConverter2?.AdresaDatTlaku.TypCisloObjekt);
			if (pressureSource.Count > 0) Filter.Analog2 = (ANALOGDATA)pressureSource[0];
			var temperature = Tree.ListOfVeliciny(MatchesTemperatureAddress);
			if (temperature.Count > 0) Filter.Analog3 = (ANALOGDATA)temperature[0];
			var temperatureSource = Tree.ListOfVeliciny(x => x.Typ == (TYP)30 && (ANALOGDATA)x == Filter.CoefficientConverter2?.AdresaDatTeploty.TypCisloObjekt);
			if (temperatureSource.Count > 0) Filter.Analog4 = (ANALOGDATA)temperatureSource[0];
			// The null-conditional access means a null CounterConverter1 matches nothing, so
			// Counter1 keeps its earlier value.
			var primaryCounter = Tree.ListOfVeliciny(x => x.Typ == (TYP)53 && (CITACDATA)x == Filter.CounterConverter1?.AdresaDatCitace.TypCisloObjekt);
			if (primaryCounter.Count > 0) Filter.Counter1 = (CITACDATA)primaryCounter[0];
			var secondaryCounter = Tree.ListOfVeliciny(x => x.Typ == (TYP)53 && (CITACDATA)x == Filter.CounterConverter2?.AdresaDatCitace.TypCisloObjekt);
			if (secondaryCounter.Count > 0) Filter.Counter2 = (CITACDATA)secondaryCounter[0];
		}

		private void ShowModemData(MODEMDATA modem)
		{
			ShowObject(modem);
			Panel607.Visibility = Visibility.Visible;
			WrapPanel640.Visibility = Visibility.Visible;
			Panel641.Visibility = Visibility.Visible;
			Panel643.Visibility = Visibility.Visible;
			hostWindow.SelectMatchingItem(ChoiceBox609, modem.TypModemu);
			OptionCheck619.IsChecked = modem.Bit_InterniModem;
			OptionCheck628.IsChecked = modem.Bit_SMSPosilat;
			OptionCheck621.IsChecked = modem.Bit_PoslatAlarm;

			// All four boxes are hidden first so that exactly one pair is shown below: the plain
			// text boxes when jeTovarniKlic is true, and the password boxes otherwise. Both pairs
			// hold the same values.
			PinBox.Visibility = Visibility.Collapsed;
			CodeTextBox.Visibility = Visibility.Collapsed;
			PinPasswordBox.Visibility = Visibility.Collapsed;
			ModemPasswordBox.Visibility = Visibility.Collapsed;
			SetTextWithLimit(PinBox, modem.PIN);
			SetTextWithLimit(CodeTextBox, modem.Heslo);
			// Copying from the text boxes gives each password box the text as SetTextWithLimit
			// stored it, not the raw modem value.
			PinPasswordBox.Password = PinBox.Text;
			ModemPasswordBox.Password = CodeTextBox.Text;
			if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
			{
				PinBox.Visibility = Visibility.Visible;
				CodeTextBox.Visibility = Visibility.Visible;
			}
			else
			{
				PinPasswordBox.Visibility = Visibility.Visible;
				ModemPasswordBox.Visibility = Visibility.Visible;
			}
			SetTextWithLimit(LabelTextBox, modem.UzivatelskeJmeno);
			InitTextBox.Text = modem.SpecialInicializace;
			// ParseInitString splits the special init string into the three InitParts fields,
			// which it writes through ref.
			ParseInitString(modem.SpecialInicializace, ref InitParts.Prefix, ref InitParts.Command, ref InitParts.Suffix);
			SmsNumbersBox.Text = modem.CislaSMS;
			// Address and port are joined by the same resource string that ValueBox658 uses below.
			Field21ABox.Text = modem.IPAdresaAlarm + ResourceStrings.jj(-103263505) + modem.SWPortAlarm.ToString();
			ModemInitBox.Text = modem.ModemInicializace;
			ModemDialBox.Text = modem.ModemVytoceni;
			ModemHangupBox.Text = modem.ModemZaveseni;
			ModemCommandBox.Text = modem.ModemPrikazovyRezim;
			ChoiceBox656.SelectedIndex = modem.PeriodaPosilaniRegistrDiagn;
			ValueBox658.Text = modem.IPAdresaRegistrace + ResourceStrings.jj(-103263505) + modem.SWPortRegistrace.ToString();
			// A timeout of 0 leaves the checkbox unchecked, and any positive timeout checks it.
			OptionCheck660.IsChecked = (modem.TimeoutOpakovaniAlarmu > 0);
			CodeBox5D.Text = modem.TimeoutOpakovaniAlarmu.ToString();
			CodeBox3E.Text = modem.PocetOpakovaniAlarmu.ToString();
			CodeBox5E.Text = modem.PeriodaPing.ToString();
			Field21BBox.Text = modem.IPAdresaPing;
			// The mode's numeric value is used directly as the combo index, so its values must
			// follow the item order.
			AuthModeCombo.SelectedIndex = (byte)modem.ModAutentizace;
			SetTextWithLimit(SimNumberBox, modem.ModemCisloSIM);
			ValueBox625.Text = modem.ListeningPort.ToString();

			hostWindow.FillComboBox(ChoiceBox669, CommonParam.Dict_Vazby(CreateComboItems(0, modem)));
			// With no input-bit address, the selection comes from Bit_VypinatModem: true selects
			// index 1 and false selects index 0, and the loop stops on its first pass. With an
			// address, FindAddressItem picks the matching item. An empty combo skips the loop and
			// leaves nothing selected.
			for (int i = 0; i < ChoiceBox669.Items.Count; i++)
			{
				if (modem.AdresaVstBituOvlModemu.TypCisloObjekt == null)
				{
					if (modem.Bit_VypinatModem == true) ChoiceBox669.SelectedIndex = 1;
					else ChoiceBox669.SelectedIndex = 0;
					break;
				}
				FindAddressItem(ChoiceBox669, modem.AdresaVstBituOvlModemu);
			}
			hostWindow.FillComboBox(ChoiceBox671, CommonParam.Dict_Vazby(CreateComboItems(1, modem)));
			for (int i = 0; i < ChoiceBox671.Items.Count; i++)
			{
				// Here a missing output-bit address always selects index 0.
				if (modem.AdresaVystBituOvlModemu.TypCisloObjekt == null) { ChoiceBox671.SelectedIndex = 0; break; }
				FindAddressItem(ChoiceBox671, modem.AdresaVystBituOvlModemu);
			}
			// Runs after the selection above so the labels reflect the chosen item.
			UpdateSettingLabels(ChoiceBox671);
			ApplyOemLimits(modem);
			StatusIcon613.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sPokrocilaKonfigurace);
			StatusIcon616.ToolTip = hostWindow.CreateErrorBanner(ViewModes.kbd);
			// StatusIcon610 stays hidden unless jeTovarniKlic is true.
			StatusIcon610.Visibility = Visibility.Collapsed;
			if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
			{
				StatusIcon610.Visibility = Visibility.Visible;
				StatusIcon610.ToolTip = hostWindow.CreateErrorBanner(ResourceStrings.jj(-103229994));
			}
			CodeBox10A.Text = modem.PLMN.ToString();
			CodeBox5F.Text = modem.EARFCN.ToString();
			CodeBox3F.Text = modem.band.ToString();
		}
	}
}
