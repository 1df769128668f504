/*
 * Switches the window's sections and panels so that only one is open at a time, and filters
 * detailList by the text in SearchBox. Combo boxes route their changes by identity: InputCombo,
 * CategoryBox and ModelBox each trigger their own update. The selected ModelBox item either loads
 * modem data into DetailsPanel or hides that panel. Two further combos choose the pressure and
 * temperature source on the object held in currentObject, and refresh the
 * shown value and its unit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
	public sealed partial class ParameterWindow : Window
	{
		/// <summary>
		/// Unchecks all five toggles, then checks only the sender, so they act as a radio group. A
		/// sender that matches none of them leaves every toggle unchecked and every panel
		/// collapsed. The sender is stored in selectedItem first.
		/// </summary>
		private void OnToggleChecked(object sender, RoutedEventArgs e)
		{
			selectedItem = sender;
			CollapseAllPanels();
			ExpandToggle.IsChecked = false;
			SecondToggle.IsChecked = false;
			ThirdToggle.IsChecked = false;
			FourthToggle.IsChecked = false;
			FifthToggle.IsChecked = false;
			if (sender == ExpandToggle)
			{
				ExpandToggle.IsChecked = true;
				// Calls SectionButton_Click as if SelectButton had raised it, passing null
				// event args.
				SectionButton_Click(SelectButton, null);
			}
			if (sender == SecondToggle)
			{
				SecondToggle.IsChecked = true;
				UpdateTemperatureDisplay();
			}
			if (sender == ThirdToggle)
			{
				ThirdToggle.IsChecked = true;
				UpdateCalorificValueDisplay();
			}
			if (sender == FourthToggle)
			{
				FourthToggle.IsChecked = true;
				UpdateBarometerDisplay();
			}
			if (sender == FifthToggle)
			{
				FifthToggle.IsChecked = true;
				ShowMeterPeriods();
			}
		}

		private void OnComboKeyDown(object sender, KeyEventArgs e)
		{
			// Any key except Escape re-routes the selection and reopens the drop-down, so Escape
			// is the key that lets the list stay closed.
			if (e.Key != Key.Escape)
			{
				RouteComboSelection(sender);
				((ComboBox)sender).IsDropDownOpen = true;
			}
		}

		/// <summary>
		/// Compares the sender by reference. A sender that matches none of the three combos does
		/// nothing.
		/// </summary>
		internal void RouteComboSelection(object sender)
		{
			if (sender == InputCombo)
			{
				UpdateInputOptions();
			}
			if (sender == CategoryBox)
			{
				RefreshObsazeniAdres();
			}
			if (sender == ModelBox)
			{
				ApplyModemBits();
			}
		}

		private void OnExpanderExpanded(object sender, RoutedEventArgs e)
		{
			((Expander)sender).Expanded -= new RoutedEventHandler(OnExpanderExpanded);
			// Collapses all four expanders, then reopens the sender, so at most one section stays
			// open. The handler is detached around these steps so that setting IsExpanded on the
			// sender cannot re-enter it.
			SectionExpanderOne.IsExpanded = false;
			SectionExpanderTwo.IsExpanded = false;
			DetailsExpander.IsExpanded = false;
			SectionExpanderFour.IsExpanded = false;
			((Expander)sender).IsExpanded = true;
			((Expander)sender).Expanded += new RoutedEventHandler(OnExpanderExpanded);
		}

		private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
		{
			// Assigns the filter again on every text change, and Refresh reapplies it to the
			// current SearchBox text.
			CollectionView collectionView = (CollectionView)(object)CollectionViewSource.GetDefaultView(detailList.Items);
			collectionView.Filter = new Predicate<object>(MatchesSearchText);
			CollectionViewSource.GetDefaultView(detailList.Items).Refresh();
		}

		private bool MatchesSearchText(object item)
		{
			if (string.IsNullOrEmpty(SearchBox.Text))
			{
				return true;
			}
			// Matches a case-insensitive substring of Name, so "mod" keeps "Modem A". An item that
			// is not an DisplayItem yields null, and null >= 0 is false, so that item is hidden.
			return (item as DisplayItem)?.Name.IndexOf(SearchBox.Text, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private void RefreshSelectedModel()
		{
			// Requires a selected ComboBoxItem whose DisplayItem carries a non-null Tag.
			// InitializeModemView runs only after LoadModemData has taken that MODEMDATA.
			if (ModelBox.SelectedItem != null && ((DisplayItem)((ComboBoxItem)ModelBox.SelectedItem).Tag).Tag != null)
			{
				LoadModemData((MODEMDATA)((DisplayItem)((ComboBoxItem)ModelBox.SelectedItem).Tag).Tag);
				InitializeModemView();
			}
			else
			{
				DetailsPanel.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Acts only for one of the two source combos, and only when that combo has a selection.
		/// Index 0 clears the mode flag and the address, and shows the substitute in the system
		/// default unit. Any other index sets the flag, takes its address from the item's
		/// ANALOGDATA, and uses that input's unit.
		/// </summary>
		private void ApplyMeasurementSource(ComboBox combo)
		{
			if ((object)combo == PressureSourceCombo && PressureSourceCombo.SelectedItem != null)
			{
				if (PressureSourceCombo.SelectedIndex == 0)
				{
					((KOEFPREPDATA)currentObject).ModVypoctuTlaku = false;
					((KOEFPREPDATA)currentObject).AdresaDatTlaku.Update((OBJEKTCISLODATA)null);
					PressureText.Text = host.FormatValue(((KOEFPREPDATA)currentObject).NahradniTlak, ParamTree.SystemData.TypTlakDefaultJednotka);
					PressureUnitLabel.Content = StringTable.dje_zR4969SHZ_ejd(-434670766) + ResourceString.GetJednotky(ParamTree.SystemData.TypTlakDefaultJednotka) + StringTable.dje_zR4969SHZ_ejd(-434670774);
				}
				else
				{
					((KOEFPREPDATA)currentObject).ModVypoctuTlaku = true;
					((KOEFPREPDATA)currentObject).AdresaDatTlaku.Update((OBJEKTCISLODATA)(ANALOGDATA)((ComboBoxItem)PressureSourceCombo.SelectedItem).Tag);
					// NahradniTlak is still the value shown, but it is now formatted in the unit
					// of the chosen input.
					PressureText.Text = host.FormatValue(((KOEFPREPDATA)currentObject).NahradniTlak, ((ANALOGDATA)((ComboBoxItem)PressureSourceCombo.SelectedItem).Tag).TypJednotky);
					PressureUnitLabel.Content = StringTable.dje_zR4969SHZ_ejd(-434670766) + ResourceString.GetJednotky(((ANALOGDATA)((ComboBoxItem)PressureSourceCombo.SelectedItem).Tag).TypJednotky) + StringTable.dje_zR4969SHZ_ejd(-434670774);
				}
			}
			// Follows the same pattern for temperature, using ModVypoctuTeploty, AdresaDatTeploty
			// and NahradniTeplota.
			if ((object)combo == TemperatureSourceCombo && TemperatureSourceCombo.SelectedItem != null)
			{
				if (TemperatureSourceCombo.SelectedIndex == 0)
				{
					((KOEFPREPDATA)currentObject).ModVypoctuTeploty = false;
					((KOEFPREPDATA)currentObject).AdresaDatTeploty.Update((OBJEKTCISLODATA)null);
					TemperatureText.Text = host.FormatValue(((KOEFPREPDATA)currentObject).NahradniTeplota, ParamTree.SystemData.TypTeplotaDefaultJednotka);
					TemperatureUnitLabel.Content = StringTable.dje_zR4969SHZ_ejd(-434670766) + ResourceString.GetJednotky(ParamTree.SystemData.TypTeplotaDefaultJednotka) + StringTable.dje_zR4969SHZ_ejd(-434670774);
				}
				else
				{
					((KOEFPREPDATA)currentObject).ModVypoctuTeploty = true;
					((KOEFPREPDATA)currentObject).AdresaDatTeploty.Update((OBJEKTCISLODATA)(ANALOGDATA)((ComboBoxItem)TemperatureSourceCombo.SelectedItem).Tag);
					TemperatureText.Text = host.FormatValue(((KOEFPREPDATA)currentObject).NahradniTeplota, ((ANALOGDATA)((ComboBoxItem)TemperatureSourceCombo.SelectedItem).Tag).TypJednotky);
					TemperatureUnitLabel.Content = StringTable.dje_zR4969SHZ_ejd(-434670766) + ResourceString.GetJednotky(((ANALOGDATA)((ComboBoxItem)TemperatureSourceCombo.SelectedItem).Tag).TypJednotky) + StringTable.dje_zR4969SHZ_ejd(-434670774);
				}
			}
		}
	}
}
