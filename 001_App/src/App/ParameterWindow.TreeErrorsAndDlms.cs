/*
 * Checks the parameter tree for duplicate numbers or IDs and renumbers it, and handles window
 * controls that edit a DLMS server object, clear text fields, label the main counter and filter
 * options. The DLMS handlers act only when currentObject holds a
 * DLMSSERVERDATA. The mode radio buttons set selectedIndex and reload the server view, and the
 * date box stores a checked lock time. UpdateSetpointDiagnostics maps a setpoint's target object
 * to pairs of diagnostic items. State shared across calls lives on ParamTree, Model and host.
 */
using CommonCore;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;


using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;

namespace App
{
	public partial class ParameterWindow : Window
	{
		/// <summary>
		/// Runs the core check first so that ListChyb holds the current errors and selectedNames is
		/// refreshed. Only the first duplicate error found is handled, and other error kinds are
		/// ignored.
		/// </summary>
		internal void CheckTreeErrors()
		{
			this.selectedNames = CommonParam.dejStringKontrolaJadro(this.ParamTree);
			bool flag = this.ParamTree.ListChyb.Chyby.Count > 0;
			if (flag)
			{
				foreach (TreeErrorList.Chyba chyba in this.ParamTree.ListChyb.Chyby)
				{
					bool flag2 = chyba.Error == TYPEERRORCOMMUNICATION.DUPLICITNI_CISLO;
					if (flag2)
					{
						// The loop breaks after one renumbering, so a tree with both a duplicate
						// number and a duplicate ID gets only the fix for whichever error comes
						// first.
						this.host.ShowMessage(StringTable.dje_zR4969SHZ_ejd(-434648901));
						this.ParamTree.PrecislujCislo(0);
						break;
					}
					bool flag3 = chyba.Error == TYPEERRORCOMMUNICATION.DUPLICITNI_ID;
					if (flag3)

					{
						this.host.ShowMessage(StringTable.dje_zR4969SHZ_ejd(-434648708));
						this.ParamTree.PrecislujIDVDatabazi(true);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Does nothing unless the edited object is a DLMSSERVERDATA. The buttons are tested in
		/// order 0 to 3, so the last checked one wins. With none checked, selectedIndex keeps its
		/// old value, and the server view is reloaded either way.
		/// </summary>
		private void OnAccessModeChecked(object sender, RoutedEventArgs e)
		{
			bool flag = !(this.currentObject is DLMSSERVERDATA);
			if (!flag)
			{
				bool value = this.radioMode0.IsChecked.GetValueOrDefault();
				if (value)
				{
					this.selectedIndex = 0;
				}
				bool value2 = this.radioMode1.IsChecked.GetValueOrDefault();
				if (value2)
				{
					this.selectedIndex = 1;
				}
				bool value3 = this.radioMode2.IsChecked.GetValueOrDefault();
				if (value3)
				{
					this.selectedIndex = 2;
				}
				bool value4 = this.radioMode3.IsChecked.GetValueOrDefault();
				if (value4)
				{
					this.selectedIndex = 3;
				}
				this.LoadDlmsServerData((DLMSSERVERDATA)this.currentObject);
			}
		}
		private void OnScheduledTimeChanged(object sender, TextChangedEventArgs e)
		{
			bool flag = !(this.currentObject is DLMSSERVERDATA);
			if (!flag)
			{
				// The handler detaches itself so that resetting the box text on a bad date does
				// not raise it again. It is reattached at the end.
				this.activeSection.DateBox.TextChanged -= this.OnScheduledTimeChanged;
				DateTime dateTime = this.activeSection.ReadDate();
				DATETIMEFabric dateTime2 = new DATETIMEFabric(dateTime);
				bool flag2 = true;
				string error = string.Concat(new string[]
				{
					CommonCore.Properties.Resources.sChyba,
					StringTable.dje_zR4969SHZ_ejd(-434671496),
					ResourceString.GetString(StringTable.dje_zR4969SHZ_ejd(-434648775)),
					StringTable.dje_zR4969SHZ_ejd(-434671608),
					CommonCore.Properties.Resources.sNeplatnyCas
				});
				// Only years 2000 to 2099 inclusive are accepted, except the first moment of 2000,
				// so a date before 2000 or in 2100 shows the error and is not stored.
				bool flag3 = dateTime2.Year < 2000;
				if (flag3)
				{
					flag2 = false;
				}
				bool flag4 = dateTime2.Year > 2099;
				if (flag4)
				{
					flag2 = false;
				}
				bool flag5 = dateTime2.Day == 1 && dateTime2.Month == 1 && dateTime2.Year == 2000 && dateTime2.Hour == 0 && dateTime2.Minute == 0 && dateTime2.Second == 0;
				if (flag5)
				{
					flag2 = false;
				}
				bool flag6 = flag2;
				if (flag6)
				{
					((DLMSSERVERDATA)this.currentObject).IM_assocLockSetup.scheduled_time = dateTime2;
				}
				else
				{
					// The current time is written into the box while the handler is detached, so
					// this call does not store it into scheduled_time.
					this.host.ShowMessage(error);
					this.activeSection.DateBox.Text = DateTime.Now.ToString(CultureHelper.FormatCasu);
				}
				this.activeSection.DateBox.TextChanged += this.OnScheduledTimeChanged;
			}
		}

		/// <summary>
		/// Nothing changes when the setpoint has no target, when its type is neither OBJEM nor a
		/// flow type, or when the target matches no candidate. Each match sets two diagnostic items
		/// to NEDEFINOVAN with the setpoint's Bit_ArchivStatus.
		/// </summary>
		internal void UpdateSetpointDiagnostics(SETPOINTDATA setpoint)
		{
			DIAGNOSTIKADATA diagnosticsData = (DIAGNOSTIKADATA)this.ParamTree.FindObjectTypCislo(TYP.DIAGNOSTIKA, 0);
			OBJEKTCISLODATA target = setpoint.AdresaDatVeliciny.TypCisloObjekt;
			OBJEKTCISLODATA analogFirst = this.Model.AnalogFirst;
			OBJEKTCISLODATA analogSecond = this.Model.AnalogSecond;
			OBJEKTCISLODATA analogThird = this.Model.AnalogThird;
			OBJEKTCISLODATA analogFourth = this.Model.AnalogFourth;
			OBJEKTCISLODATA flow = (PRUTOKDATA)this.ParamTree.FindObjectTypCislo(TYP.PRUTOK, 0);
			OBJEKTCISLODATA flowConverted = (PRUTOKPREPDATA)this.ParamTree.FindObjectTypCislo(TYP.PRUTOKPREP, 0);
			TYP? typ = (target != null) ? new TYP?(target.Typ) : null;
			TYP? typ2 = typ;
			if (typ2 != null)
			{
				switch (typ2.GetValueOrDefault())
				{
				case TYP.OBJEM:
				{
					// A target equal to AnalogFirst updates items 34 and 35, AnalogSecond updates
					// 50 and 51, AnalogThird 39 and 40, and AnalogFourth 55 and 56.
					bool flag = analogFirst != null && analogFirst == target;
					if (flag)
					{
						diagnosticsData.SetStav(DIAGNOSTIC_STATUS.NEDEFINOVAN, 34, ((VELICINADATA)setpoint).Bit_ArchivStatus);
						diagnosticsData.SetStav(DIAGNOSTIC_STATUS.NEDEFINOVAN, 35, ((VELICINADATA)setpoint).Bit_ArchivStatus);
					}
					bool flag2 = analogSecond != null && analogSecond == target;
					if (flag2)
					{
						diagnosticsData.SetStav(DIAGNOSTIC_STATUS.NEDEFINOVAN, 50, ((VELICINADATA)setpoint).Bit_ArchivStatus);
						diagnosticsData.SetStav(DIAGNOSTIC_STATUS.NEDEFINOVAN, 51, ((VELICINADATA)setpoint).Bit_ArchivStatus);
					}
					bool flag3 = analogThird != null && analogThird == target;
					if (flag3)
					{
						diagnosticsData.SetStav(DIAGNOSTIC_STATUS.NEDEFINOVAN, 39, ((VELICINADATA)setpoint).Bit_ArchivStatus);
						diagnosticsData.SetStav(DIAGNOSTIC_STATUS.NEDEFINOVAN, 40, ((VELICINADATA)setpoint).Bit_ArchivStatus);
					}
					bool flag4 = analogFourth != null && analogFourth == target;
					if (flag4)
					{
						diagnosticsData.SetStav(DIAGNOSTIC_STATUS.NEDEFINOVAN, 55, ((VELICINADATA)setpoint).Bit_ArchivStatus);
						diagnosticsData.SetStav(DIAGNOSTIC_STATUS.NEDEFINOVAN, 56, ((VELICINADATA)setpoint).Bit_ArchivStatus);
					}
					break;
				}
				case TYP.PRUTOK:
				case TYP.PRUTOKPREP:
				{
					// Both flow types share this branch. The target is compared with both flow
					// objects, so items 42 and 43 or items 44 and 45 are set.
					bool flag5 = flow != null && flow == target;
					if (flag5)
					{
						diagnosticsData.SetStav(DIAGNOSTIC_STATUS.NEDEFINOVAN, 42, ((VELICINADATA)setpoint).Bit_ArchivStatus);
						diagnosticsData.SetStav(DIAGNOSTIC_STATUS.NEDEFINOVAN, 43, ((VELICINADATA)setpoint).Bit_ArchivStatus);
					}
					bool flag6 = flowConverted != null && flowConverted == target;
					if (flag6)
					{
						diagnosticsData.SetStav(DIAGNOSTIC_STATUS.NEDEFINOVAN, 44, ((VELICINADATA)setpoint).Bit_ArchivStatus);
						diagnosticsData.SetStav(DIAGNOSTIC_STATUS.NEDEFINOVAN, 45, ((VELICINADATA)setpoint).Bit_ArchivStatus);
					}
					break;
				}
				}
			}
		}
		private void OnClearButtonClick(object sender, RoutedEventArgs e)
		{
			// Each clear button empties only its own box and passes that box to ApplyTextEdit with
			// true. A sender that matches none of the four buttons does nothing.
			bool flag = sender == this.NameDefaultButton;
			if (flag)
			{
				this.NameText.Text = string.Empty;
				this.ApplyTextEdit(this.NameText, true);
			}
			bool flag2 = sender == this.MarkDefaultButton;
			if (flag2)
			{
				this.LabelText.Text = string.Empty;
				this.ApplyTextEdit(this.LabelText, true);
			}
			bool flag3 = sender == this.TextProLog0DefaultButton;
			if (flag3)
			{
				this.TextProLog0Box.Text = string.Empty;
				this.ApplyTextEdit(this.TextProLog0Box, true);
			}
			bool flag4 = sender == this.TextProLog1DefaultButton;
			if (flag4)
			{
				this.TextProLog1Box.Text = string.Empty;
				this.ApplyTextEdit(this.TextProLog1Box, true);
			}
		}

		internal void UpdateMainReaderHeader(CITACDATA counter)
		{
			// Appends to the existing header only when counter equals Model.CitacFirst. A null
			// header adds an empty string.
			bool flag = this.Model.CitacFirst != null && this.Model.CitacFirst == counter;
			if (flag)
			{
				this.ObjectGroup.Header = string.Concat(new string[]
				{
					this.ObjectGroup.Header?.ToString(),
					StringTable.dje_zR4969SHZ_ejd(-434671589),
					CommonCore.Properties.Resources.sHlavniCitac,
					StringTable.dje_zR4969SHZ_ejd(-434671600)
				});
			}
		}

		internal void UpdateComboBoxItems(ComboBox comboBox)
		{
			// Every item is first made visible. Tags 6 and 7 are then collapsed unless the region
			// is VODOMER. A null Tag converts to 0.
			for (int i = 0; i < comboBox.Items.Count; i++)
			{
				int num = Convert.ToInt32(((ComboBoxItem)comboBox.Items[i]).Tag);
				((ComboBoxItem)comboBox.Items[i]).Visibility = Visibility.Visible;
				bool flag = num == 6 || num == 7;
				if (flag)
				{
					bool flag2 = ParamTree.SystemData.RegionPouziti.In(new REGIONPOUZITI[]
					{
						REGIONPOUZITI.VODOMER
					});
					if (flag2)
					{
						((ComboBoxItem)comboBox.Items[i]).Visibility = Visibility.Visible;
					}
					else
					{
						((ComboBoxItem)comboBox.Items[i]).Visibility = Visibility.Collapsed;
					}
				}
			}
			// Selects the first item whose tag equals PocetCelychMistObjemPrep. Each miss before
			// it sets SelectedIndex to -1, so with no match the result is -1. An empty combo box
			// keeps its selection. For example, with tags 1, 2 and 3 and a value of 2, index 1 is
			// selected.
			for (int j = 0; j < comboBox.Items.Count; j++)
			{
				int num2 = Convert.ToInt32(((ComboBoxItem)comboBox.Items[j]).Tag);
				bool flag3 = num2 == ParamTree.SystemData.PocetCelychMistObjemPrep;
				if (flag3)
				{
					comboBox.SelectedIndex = j;
					break;
				}
				comboBox.SelectedIndex = -1;
			}
		}
	}
}
