/*
 * Configures the counter-related controls of the parameter window for the selected parameter
 * object, and writes user choices back into that object. UpdateModeOptions decides which ModeCombo
 * entries can be chosen, which one is selected and which panels are enabled. It bases this on the
 * parent device type, the encoder type and the Bit_VFVstup flag, then calls UpdateFieldVisibility.
 * UpdateFieldVisibility reads ModeCombo.SelectedIndex, so it must run after the selection is
 * final. The other handlers and helpers share SelectedObject, ParamTree and hostWindow: they store
 * radio choices, reopen analog settings, pick port lists, copy paramList entries into a combo and
 * work out whether EnableCheck may be toggled.
 */
using CommonCore;
using CommonCore.Properties;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
	public sealed partial class ParameterWindow : Window, IComponentConnector
	{
		/// <summary>
		/// Rebuilds the mode list for counter k; the device checks below are separate ifs rather
		/// than else-ifs, so a later matching block can overwrite the selection made by an earlier
		/// one.
		/// </summary>
		internal void UpdateModeOptions(CITACDATA k)
		{
		    // Detached so that the SelectedIndex assignments below do not raise
		    // OnSelectionChanged; it is attached again as the last step.
		    this.ModeCombo.SelectionChanged -= this.OnSelectionChanged;

		    // The device type comes from the tag of the parent of the owner tree node, not from k
		    // itself.
		    var typ = ((OBJEKTDATA)k).OwnerTreeNodeStructure.Parent.Tag.Typ;

		    int index = 0;
		    // Every entry starts disabled; each device block then re-enables only the entries it
		    // supports.
		    while (index < this.ModeCombo.Items.Count)
		    {
		        ((ComboBoxItem)this.ModeCombo.Items[index]).IsEnabled = false;
		        ++index;
		    }

		    // Panels are reset to enabled so that a state disabled for a previously shown object
		    // does not carry over.
		    this.DirectionPanel.IsEnabled = true;
		    this.ValuePanel.IsEnabled = true;
		    this.ImpulsePanel.IsEnabled = true;
		    this.ScalePanel.IsEnabled = true;
		    this.DecimalsPanel.IsEnabled = true;

		    // For this type entries 1 and 2 are enabled and the value, impulse, scale and decimals
		    // panels are disabled; entry 0 is enabled again further down.
		    if (typ == TYP.VFVODA)
		    {
		        ((ComboBoxItem)this.ModeCombo.Items[1]).IsEnabled = true;
		        ((ComboBoxItem)this.ModeCombo.Items[2]).IsEnabled = true;

		        this.ValuePanel.IsEnabled = false;
		        this.ImpulsePanel.IsEnabled = false;
		        this.ScalePanel.IsEnabled = false;
		        this.DecimalsPanel.IsEnabled = false;

		        // With an RS485 encoder entry 2 is forced and the direction panel is disabled;
		        // otherwise Bit_VFVstup picks entry 1 (set) or 0 (clear).
		        if (k.TypEncoderu == TYPENKODERU.RS485)
		        {
		            this.ModeCombo.SelectedIndex = 2;
		            this.DirectionPanel.IsEnabled = false;
		        }
		        else
		        {
		            if (((VELICINADATA)k).Bit_VFVstup)
		                this.ModeCombo.SelectedIndex = 1;
		            else
		                this.ModeCombo.SelectedIndex = 0;
		        }
		    }

		    // Differs from the block above: only entry 2 is enabled here, and the direction panel
		    // is disabled whatever the encoder type.
		    if (typ == TYP.VFVZDUCH)
		    {
		        ((ComboBoxItem)this.ModeCombo.Items[2]).IsEnabled = true;

		        this.ValuePanel.IsEnabled = false;
		        this.ImpulsePanel.IsEnabled = false;
		        this.DirectionPanel.IsEnabled = false;
		        this.ScalePanel.IsEnabled = false;
		        this.DecimalsPanel.IsEnabled = false;

		        if (k.TypEncoderu == TYPENKODERU.RS485)
		        {
		            this.ModeCombo.SelectedIndex = 2;
		        }
		        else
		        {
		            if (((VELICINADATA)k).Bit_VFVstup)
		                this.ModeCombo.SelectedIndex = 1;
		            else
		                this.ModeCombo.SelectedIndex = 0;
		        }
		    }

		    // Entry 3 is selected only for the two listed encoder types; with any other encoder
		    // the selection is left as it was.
		    if (typ == TYP.PT200 || typ == TYP.PTLCA)
		    {
		        ((ComboBoxItem)this.ModeCombo.Items[3]).IsEnabled = true;
		        if (k.TypEncoderu == TYPENKODERU._3IMPULZ || k.TypEncoderu == TYPENKODERU._4IMPULZ)
		        {
		            this.ModeCombo.SelectedIndex = 3;
		        }
		    }

		    // This check runs after the type checks and resets the selection to 0, overriding
		    // them.
		    if (CommonParam.jeZarizeniTypHW_E3(((OBJEKTDATA)k).OwnerTreeNodeStructure.Parent.Tag))
		    {
		        ((ComboBoxItem)this.ModeCombo.Items[0]).IsEnabled = true;
		        this.ModeCombo.SelectedIndex = 0;

		        // Uses the type of ParamTree.SystemData, not the parent device type held in typ.
		        if (((OBJEKTDATA)this.ParamTree.SystemData).Typ == TYP.HCQE3)
		        {
		            ((ComboBoxItem)this.ModeCombo.Items[1]).IsEnabled = true;

		            if (((VELICINADATA)k).Bit_VFVstup)
		            {
		                this.ModeCombo.SelectedIndex = 1;
		                // When the flag is set and ParamTree.JeKorekcniCitac1 is true, entry 0 is
		                // disabled, so entry 1 cannot be switched back to 0.
		                if (this.ParamTree.JeKorekcniCitac1)
		                    ((ComboBoxItem)this.ModeCombo.Items[0]).IsEnabled = false;
		            }
		            else
		                this.ModeCombo.SelectedIndex = 0;

		            ((ComboBoxItem)this.ModeCombo.Items[1]).Content = this.Labels[1] + StringLookup.ws(-787174100);
		        }
		    }

		    // Only a CITAC object on input 0 or 1 gets entries 1 and 2; for example, a CITAC on
		    // input 3 gets only entry 0, selected.
		    if (typ == TYP.IOELK3)
		    {
		        if (((OBJEKTDATA)k).Typ == TYP.CITAC && (((VELICINADATA)k).Vstup == (byte)0 || ((VELICINADATA)k).Vstup == (byte)1))
		        {
		            ((ComboBoxItem)this.ModeCombo.Items[1]).IsEnabled = true;
		            ((ComboBoxItem)this.ModeCombo.Items[2]).IsEnabled = true;

		            if (k.TypEncoderu == TYPENKODERU.RS485)
		            {
		                this.ModeCombo.SelectedIndex = 2;
		                this.ValuePanel.IsEnabled = false;
		                this.ImpulsePanel.IsEnabled = false;
		                this.DirectionPanel.IsEnabled = false;
		                this.ScalePanel.IsEnabled = false;
		                this.DecimalsPanel.IsEnabled = false;
		            }
		            else
		            {
		                if (((VELICINADATA)k).Bit_VFVstup)
		                    this.ModeCombo.SelectedIndex = 1;
		                else
		                    this.ModeCombo.SelectedIndex = 0;
		            }
		        }
		        else
		        {
		            ((ComboBoxItem)this.ModeCombo.Items[0]).IsEnabled = true;
		            this.ModeCombo.SelectedIndex = 0;
		        }
		    }

		    // Enables entries 0 and 1 and lets Bit_VFVstup choose between them.
		    if (typ == TYP.ICF)
		    {
		        ((ComboBoxItem)this.ModeCombo.Items[0]).IsEnabled = true;
		        ((ComboBoxItem)this.ModeCombo.Items[1]).IsEnabled = true;

		        if (((VELICINADATA)k).Bit_VFVstup)
		            this.ModeCombo.SelectedIndex = 1;
		        else
		            this.ModeCombo.SelectedIndex = 0;
		    }

		    // Final override: an RS485 encoder together with the flag clears the selection to -1,
		    // so no entry is shown as selected.
		    if (k.TypEncoderu == TYPENKODERU.RS485 && ((VELICINADATA)k).Bit_VFVstup)
		    {
		        this.ModeCombo.SelectedIndex = -1;
		    }

		        
            // Called after the selection is final because it branches on SelectedIndex; an index
            // of -1 takes its text-box branch.
            this.UpdateFieldVisibility(k);

		    // Entry 0 is enabled and relabelled for these three types, even for the VFVODA type
		    // whose own block left it disabled; every other type gets the alternative label.
		    if (typ == TYP.IOELK3 || typ == TYP.VFVZDUCH || typ == TYP.VFVODA)
		    {
		        ((ComboBoxItem)this.ModeCombo.Items[0]).IsEnabled = true;
		        ((ComboBoxItem)this.ModeCombo.Items[0]).Content = CommonCore.Properties.Resources.sNeaktivni;

		        if (typ == TYP.IOELK3)
		        {
		            // The same input rule as the IOELK3 block above: a CITAC on any input other
		            // than 0 or 1 has entry 0 disabled again and relabelled.
		            if (((OBJEKTDATA)k).Typ == TYP.CITAC && ((VELICINADATA)k).Vstup != (byte)0 && ((VELICINADATA)k).Vstup != (byte)1)
		            {
		                ((ComboBoxItem)this.ModeCombo.Items[0]).IsEnabled = false;
		                ((ComboBoxItem)this.ModeCombo.Items[0]).Content = CommonCore.Properties.Resources.sNF;
		            }
		        }
		    }
		    else
		    {
		        ((ComboBoxItem)this.ModeCombo.Items[0]).Content = CommonCore.Properties.Resources.sNF;
		    }

		    // ExtraPanel is shown only when the flag is set and the OEM setting is KAYSER; in
		    // every other case it is collapsed.
		    if (((VELICINADATA)k).Bit_VFVstup && this.ParamTree.ConstParam.oem == OEM_Version.KAYSER)
		    {
		        this.ExtraPanel.Visibility = System.Windows.Visibility.Visible;
		    }
		    else
		    {
		        this.ExtraPanel.Visibility = System.Windows.Visibility.Collapsed;
		    }

		    // Reattached only after all programmatic changes are done.
		    this.ModeCombo.SelectionChanged += this.OnSelectionChanged;
		}

		/// <summary>
		/// Hides all six value controls, then shows the ones that fit the object type; the two type
		/// tests are independent of each other.
		/// </summary>
		internal void UpdateFieldVisibility(OBJEKTDATA k)
		{
		    this.PrimaryTextBox.Visibility = System.Windows.Visibility.Collapsed;
		    this.SecondaryTextBox.Visibility = System.Windows.Visibility.Collapsed;
		    this.FirstValueCombo.Visibility = System.Windows.Visibility.Collapsed;
		    this.SecondValueCombo.Visibility = System.Windows.Visibility.Collapsed;
		    this.PrimaryLabel.Visibility = System.Windows.Visibility.Collapsed;
		    this.SecondaryLabel.Visibility = System.Windows.Visibility.Collapsed;
		    if (k is CITACDATA)
		    {
		        this.PrimaryLabel.Visibility = System.Windows.Visibility.Visible;
		        this.SecondaryLabel.Visibility = System.Windows.Visibility.Visible;
		        // When this ConstParam flag is set, text boxes are shown whatever the selected
		        // mode.
		        if (this.ParamTree.ConstParam.UmiUpravyUS_JednoTlacitko)
		        {
		            this.PrimaryTextBox.Visibility = System.Windows.Visibility.Visible;
		            this.SecondaryTextBox.Visibility = System.Windows.Visibility.Visible;
		        }
		        else
		        {
		            // Index 0 shows the two value combos; any other index, including -1, shows the
		            // text boxes.
		            if (this.ModeCombo.SelectedIndex == 0)
		            {
		                this.FirstValueCombo.Visibility = System.Windows.Visibility.Visible;
		                this.SecondValueCombo.Visibility = System.Windows.Visibility.Visible;
		            }
		            else
		            {
		                this.PrimaryTextBox.Visibility = System.Windows.Visibility.Visible;
		                this.SecondaryTextBox.Visibility = System.Windows.Visibility.Visible;
		            }
		        }
		    }
		    // Applies only to an IMPVYSTUPDATA object when the system object reports Umi_ELCOR3;
		    // nothing in this method collapses ImpulsePanel, so otherwise it keeps its earlier
		    // visibility.
		    if (k is IMPVYSTUPDATA && ((OBJEKTDATA)this.ParamTree.SystemData).Umi_ELCOR3)
		    {
		        this.ImpulsePanel.Visibility = System.Windows.Visibility.Visible;
		        this.PrimaryTextBox.Visibility = System.Windows.Visibility.Visible;
		        this.SecondaryTextBox.Visibility = System.Windows.Visibility.Visible;
		        this.PrimaryLabel.Visibility = System.Windows.Visibility.Visible;
		        this.SecondaryLabel.Visibility = System.Windows.Visibility.Visible;
		    }
		}

		internal void ValidateName()
		{
		    // Both an empty text and the text "0" count as not filled in; whitespace-only text
		    // passes.
		    if (this.NameTextBox3.Text == string.Empty || this.NameTextBox3.Text == "0")
		    {
		        this.NameTextBox3.Background = Brushes.IndianRed;
		        // The error tooltip is built by hostWindow from the resource message.
		        this.NameTextBox3.ToolTip = this.hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sNeniVyplnene);
		    }
		    else
		    {
		        this.NameTextBox3.Background = Brushes.White;
		        this.NameTextBox3.ToolTip = null;
		    }
		}

		/// <summary>
		/// Stores the checked radio choice into SelectedObject; the method acts only when the
		/// sending radio has focus, so Checked events from unfocused radios change nothing.
		/// </summary>
		private void OnRadioChecked(object k, System.Windows.RoutedEventArgs q)
		{
		    if (((RadioButton)k).IsFocused)
		    {
		        TYP typ = this.SelectedObject.Typ;
		        // The numeric type values are grouped by the data class they are cast to: the
		        // first pair is treated as ANALOGTIMESTATDATA, the second as CITACSTATDATA.
		        if (typ == (TYP)84 || typ == (TYP)85)
		        {
		            // Both radios are tested independently; if both report checked, the later
		            // assignment wins.
		            if (k == this.PeakRadio || k == this.OffPeakRadio)
		            {
		                if (Convert.ToBoolean(this.PeakRadio.IsChecked))
		                {
		                    ((ANALOGTIMESTATDATA)this.SelectedObject).HodDenSpotreba = HodDenSpotreba.HODINOVA;
		                }
		                if (Convert.ToBoolean(this.OffPeakRadio.IsChecked))
		                {
		                    ((ANALOGTIMESTATDATA)this.SelectedObject).HodDenSpotreba = HodDenSpotreba.DENNI;
		                }
		            }
		        }
		        else
		        {
		            if (typ == (TYP)82 || typ == (TYP)86)
		            {
		                if (k == this.PeakRadio || k == this.OffPeakRadio)
		                {
		                    if (Convert.ToBoolean(this.PeakRadio.IsChecked))
		                    {
		                        ((CITACSTATDATA)this.SelectedObject).HodDenSpotreba = HodDenSpotreba.HODOVA;
		                    }
		                    if (Convert.ToBoolean(this.OffPeakRadio.IsChecked))
		                    {
		                        ((CITACSTATDATA)this.SelectedObject).HodDenSpotreba = (HodDenSpotreba)4;
		                        ((CITACSTATDATA)this.SelectedObject).Bit_ArchivDenni = false;
		                    }
		                }
		                // The three consumption radios each map to one Spotreba value, and the
		                // last checked radio tested wins.
		                if (k == this.ConsumptionHighRadio || k == this.ConsumptionMidRadio || k == this.ConsumptionLowRadio)
		                {
		                    if (Convert.ToBoolean(this.ConsumptionHighRadio.IsChecked))
		                    {
		                        ((CITACSTATDATA)this.SelectedObject).Spotreba = Spotreba.ODECITANA;
		                    }
		                    if (Convert.ToBoolean(this.ConsumptionMidRadio.IsChecked))
		                    {
		                        ((CITACSTATDATA)this.SelectedObject).Spotreba = Spotreba.DOAPOCTENA;
		                    }
		                    if (Convert.ToBoolean(this.ConsumptionLowRadio.IsChecked))
		                    {
		                        ((CITACSTATDATA)this.SelectedObject).Spotreba = Spotreba.MENEOBECNA;
		                    }
		                }
		            }
		        }
		    }
		}

		/// <summary>
		/// Opens the analog settings dialog modally and refreshes the window only when it returns
		/// true.
		/// </summary>
		private void OnEditClick2(object k, System.Windows.RoutedEventArgs q)
		{
		    if (new AnalogSettingsDialog(this.hostWindow, (ANALOGDATA)this.SelectedObject).ShowDialog() == true)
		    {
		        // In the simulation view with the details expander open, the whole selected view
		        // is reloaded from State.FirstRef.
		        if (this.hostWindow.CurrentViewState == AppConstants.ViewMode.VYKONEK_SIMULACE && this.detailsExpander.IsExpanded)
		        {
		            this.LoadSelectedView(this.State.FirstRef, q);
		        }
		        else
		        {
		            // Otherwise the edited object is first written into the derived quantity, then
		            // the panel set is chosen by type and the analog details are reloaded.
		            this.ParamTree.PrepisDoOdvozeneVeliciny(this.SelectedObject, false);
		            if (this.SelectedObject.Typ.In(TYP.POMOCNAVSTUPVELICINA, (TYP)56))
		            {
		                this.ShowDetailPanels();
		            }
		            else
		            {
		                this.ShowExtendedPanels();
		            }

		            this.LoadAnalogDetails((ANALOGDATA)this.SelectedObject);
		        }
		    }
		}

		/// <summary>
		/// Chooses the port group, and the boolean passed to LoadPortOptions, from the device type;
		/// types that match no case leave the inputs untouched.
		/// </summary>
		internal void ConfigureInputs(ZARIZENIDATA k)
		{
		    TYP typ = ((OBJEKTDATA)k).Typ;
		    switch (typ)
		    {
		        case (TYP)37:
		        case (TYP)38:
		            this.LoadPortOptions(true, AppConstants.PortGroup.IMPULZ, k);
		            // For a sensor node, entry 1 of the source-type combo is disabled after the
		            // port list is loaded.
		            if (this.hostWindow.IsSensorNode(this.ParamTree))
		            {
		                ((ComboBoxItem)this.SourceTypeComboBox.Items[1]).IsEnabled = false;
		            }
		            break;
		        case TYP.SCITAC:
		        case TYP.ICW:
		        case TYP.TCW:
		            this.LoadPortOptions(true, AppConstants.PortGroup.VYSTUP, k);
		            break;
		        case TYP.PT200:
		        case TYP.VFVODA:
		        case TYP.VFVZDUCH:
		        case TYP.IOELK3:
		            this.LoadPortOptions(false, AppConstants.PortGroup.PROUD, k);
		            break;
		        case TYP.PV150:
		            this.LoadPortOptions(true, AppConstants.PortGroup.IMPULZ, k);
		            break;
		        case (TYP)147:
		        case (TYP)148:
		            this.LoadPortOptions(true, AppConstants.PortGroup.PROUD, k);
		            break;
		        case TYP.ICF:
		            this.LoadPortOptions(false, AppConstants.PortGroup.PROUD, k);
		            // CountedCheck shows the inverse of Bit_Nepocitat, and counter options are
		            // refreshed afterwards.
		            this.CountedCheck.IsChecked = !k.Bit_Nepocitat;
		            this.UpdateCounterOptions();
		            break;
		    }
		}

		/// <summary>
		/// Appends one ComboBoxItem per paramList entry without clearing k, so items already in k
		/// remain.
		/// </summary>
		internal void FillCombo(System.Windows.Controls.ComboBox k)
		{
		    for (int index = 0; index < this.paramList.Items.Count; ++index)
		    {
                System.Windows.Controls.ComboBoxItem comboBoxItem = new System.Windows.Controls.ComboBoxItem();
                // A tagged entry is shown by its display name from CommonParam and keeps its tag;
                // an untagged entry copies its text and gets a null tag.
                if (this.paramList.Items[index].Tag != null)
                {
                    comboBoxItem.Content = CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)this.paramList.Items[index].Tag);
                    comboBoxItem.Tag = (object)this.paramList.Items[index].Tag;
                }
                else
                {
                    comboBoxItem.Content = (object)this.paramList.Items[index].Text;
                    comboBoxItem.Tag = (object)null;
                }
                k.Items.Add((object)comboBoxItem);
            }
		}

		/// <summary>
		/// EnableCheck stays enabled while it is checked, so it can always be cleared; otherwise it
		/// is enabled only if the input shifted by a type-dependent offset passes VstupVyhovuje and
		/// the index bounds hold. The method returns false on every path.
		/// </summary>
		internal bool UpdateEnableStates(CITACDATA k)
		{
		    this.StatusLabel2.Content = string.Empty;

		    TYP typ2 = ((OBJEKTDATA)k).Parent.Typ;
		    switch (typ2)
		    {
		        case (TYP)129:
		            // Offset 2 with input below 2: for example, input 1 with PocetImpSmer 2 passes
		            // both bounds and tests input 3.
		            this.EnableCheck.IsEnabled = (this.EnableCheck.IsChecked == true || (this.ParamTree.VstupVyhovuje(Convert.ToByte(((VELICINADATA)k).Vstup + 2), ((OBJEKTDATA)k).Typ, ((OBJEKTDATA)k).Parent.Typ) && ((VELICINADATA)k).Vstup < (byte)2 && ((VELICINADATA)k).Vstup < ((OBJEKTDATA)k).Parent.AttribZarizeni.PocetImpSmer));
		            this.StatusLabel2.Content = "Impulz 4";
		            break;
		        case (TYP)132:
		        case (TYP)135:
		            // Offset 3, and only input 0 passes the bound.
		            this.EnableCheck.IsEnabled = (this.EnableCheck.IsChecked == true || (this.ParamTree.VstupVyhovuje(Convert.ToByte(((VELICINADATA)k).Vstup + 3), ((OBJEKTDATA)k).Typ, ((OBJEKTDATA)k).Parent.Typ) && ((VELICINADATA)k).Vstup < (byte)1 && ((VELICINADATA)k).Vstup < ((OBJEKTDATA)k).Parent.AttribZarizeni.PocetImpSmer));
		            this.StatusLabel2.Content = "Impulz 5";
		            break;
		        case TYP.IOELK3:
		            // Inputs 2 to 4 use offset 3; inputs 0 and 1 use offset 1 and require an even
		            // index, so input 1 can only be enabled while already checked.
		            if (((VELICINADATA)k).Vstup >= (byte)2)
		            {
		                this.EnableCheck.IsEnabled = (this.EnableCheck.IsChecked == true || (this.ParamTree.VstupVyhovuje(Convert.ToByte(((VELICINADATA)k).Vstup + 3), ((OBJEKTDATA)k).Typ, ((OBJEKTDATA)k).Parent.Typ) && ((VELICINADATA)k).Vstup < (byte)5 && ((VELICINADATA)k).Vstup < ((OBJEKTDATA)k).Parent.AttribZarizeni.PocetImpSmer));
		            }
		            else
		            {
		                this.EnableCheck.IsEnabled = (this.EnableCheck.IsChecked == true || (this.ParamTree.VstupVyhovuje(Convert.ToByte(((VELICINADATA)k).Vstup + 1), ((OBJEKTDATA)k).Typ, ((OBJEKTDATA)k).Parent.Typ) && ((VELICINADATA)k).Vstup % 2 == 0 && ((VELICINADATA)k).Vstup < ((OBJEKTDATA)k).Parent.AttribZarizeni.PocetImpSmer));
		            }
		            break;
		        default:
		            // Input+1 may also qualify when it is already used in the counter or flow
		            // occupancy tables; the input must be even and below twice PocetImpSmer. For
		            // example, input 2 with PocetImpSmer 2 tests input 3, while input 3 fails the
		            // even test.
		            this.EnableCheck.IsEnabled = (this.EnableCheck.IsChecked == true || ((this.ParamTree.VstupVyhovuje(Convert.ToByte(((VELICINADATA)k).Vstup + 1), ((OBJEKTDATA)k).Typ, ((OBJEKTDATA)k).Parent.Typ) || this.ParamTree.Obsazeni.VstupuCITAC[(int)(((VELICINADATA)k).Vstup + 1)] > 0 || this.ParamTree.Obsazeni.VstupuPRUTOK[(int)(((VELICINADATA)k).Vstup + 1)] > 0) && ((VELICINADATA)k).Vstup % 2 == 0 && ((VELICINADATA)k).Vstup < ((OBJEKTDATA)k).Parent.AttribZarizeni.PocetImpSmer * 2));
		            break;
		    }
		    return false;
		}
	}
}
