using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.ParamEditor
{
    /// <summary>
    /// Members of the editor that its view (ParameterWindow.xaml, from the Connect) and its pieces
    /// use and that no piece holds, written as the calculator's twin of this window has them.
    /// </summary>
    public sealed partial class ParameterWindow
    {
        /// <summary>
        /// Asks whether the changes are to be saved (only while IsDirty) and, on yes, runs the
        /// command of ReadAllButton, as the calculator's twin (ConfirmAndSaveAsync) runs its button of the same
        /// Connect case. Either way IsDirty is cleared. The shell runs it before it closes, before
        /// the next window and before the key is checked again.
        /// </summary>
        internal async System.Threading.Tasks.Task<bool> GetIzvozFileAsync()
        {
            bool save = IsDirty && hostWindow.AskUserConfirmation(Title + ": " + CommonCore.Properties.Resources.sUlozit) == EventReturn.Yes;
            if (save)
            {
                await ReadDataAsync(ReadAllButton);
            }
            IsDirty = false;
            return save;
        }

        // The entries of ParamTree.ListChyb / ListWarning that the next click on the error or
        // warning border selects (HandleBorderClick advances them).
        private int currentErrorIndex;
        private int currentWarningIndex;

        // The push setup (0 to 3) the DLMS server page shows, picked by channel0Radio..channel3Radio.
        private int selectedChannel;

        // Set by every focused edit; the shell clears it once the configuration is written or saved.
        public bool IsDirty;

        // The extended main display (display value 128) that BindData reads off the tree.
        public bool IsExtended;

        // Where the tree came from (file or device), set by the constructors.
        internal AppConstants.SourceKind2 sourceKind;

        // Lock and service switch states BindData reads before it enables the pages.
        internal bool isLocked;
        private bool isServiceSwitch;

        // Set when the module detail page changes a value, so the page knows to write it back.
        private bool isDataChanged;

        // The equation the formula editor works on.
        private ROVNICEDATA currentEquation;

        // The modem's special init string split by ParseInitString into the part before the
        // editable command, the command and the part after it.
        internal LabelSet specialInitState = default;

        // The period combos' selections when their drop-downs opened.
        private System.Collections.Generic.List<int> selectedIndices;

        // The column the item list was last sorted by, and in which direction.
        private GridViewColumnHeader lastSortedHeader;
        private System.ComponentModel.ListSortDirection sortDirection;

        // The unit tag the unit combo held before its selection changed.
        private byte previousUnitTag;

        // The mode radio last checked on the settings page.
        private object activeModeSender;

        // The conversion objects of the two channels (coefficients, converted and plain counters,
        // analog inputs), looked up in the tree by LoadCoefficientsAndSummary.
        internal ChannelTable Fabric = default;

        private void HighlightErrorBorder(object sender, MouseEventArgs e)
        {
            if (ParamTree != null)
            {
                Border border = (Border)sender;
                border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFB3E7FF"));
                border.BorderThickness = new Thickness(2);
                // The tooltip names the entry the next click selects, numbered from 1.
                if (sender == errorBorder && ParamTree.ListChyb.Chyby.Count > currentErrorIndex)
                {
                    errorBorder.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sDalsiErr + " " + (currentErrorIndex + 1) + ": " + ParamTree.ListChyb.Chyby[currentErrorIndex].Message);
                }
                if (sender == warningBorder && ParamTree.ListWarning.Chyby.Count > currentWarningIndex)
                {
                    warningBorder.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sDalsiWar + " " + (currentWarningIndex + 1) + ": " + ParamTree.ListWarning.Chyby[currentWarningIndex].Message);
                }
            }
        }

        private void ClearBorderHighlight(object sender, MouseEventArgs e)
        {
            Border border = (Border)sender;
            border.BorderBrush = Brushes.Transparent;
            border.BorderThickness = new Thickness(0);
        }

        // The default buttons beside the name, designation and both log texts empty their box and
        // store the empty text.
        private void ClearFieldClick(object sender, RoutedEventArgs e)
        {
            TextBox box = null;
            if (sender == NameDefaultButton) box = NameTextBox;
            if (sender == DesignationDefaultButton) box = DesignationTextBox;
            if (sender == TextProLog0DefaultButton) box = TextProLog0TextBox;
            if (sender == TextProLog1DefaultButton) box = TextProLog1TextBox;
            if (box != null)
            {
                box.Text = string.Empty;
                ApplyTextBoxChange(box, true);
            }
        }

        private void OnReadChannelChanged(object sender, RoutedEventArgs e)
        {
            if (SelectedObject is DLMSSERVERDATA)
            {
                if (channel0Radio.IsChecked == true) selectedChannel = 0;
                if (channel1Radio.IsChecked == true) selectedChannel = 1;
                if (channel2Radio.IsChecked == true) selectedChannel = 2;
                if (channel3Radio.IsChecked == true) selectedChannel = 3;
                LoadDlmsServerSettings((DLMSSERVERDATA)SelectedObject);
            }
        }

        // Shows obj in the detail group: its name and designation in the header and in their
        // boxes (the calculator's twin is ShowObject). The panels are left as the caller set them:
        // every caller shows its object's panels before it loads the object.
        internal void LoadObject(OBJEKTCISLODATA obj)
        {
            SelectedObject = obj;
            OutputGroup.Header = CommonCore.CommonParam.dejNazevOznaceni(obj);
            NameTextBox.Text = obj.Nazev;
            DesignationTextBox.Text = obj.Oznaceni;
        }

        internal void RefreshObjectView()
        {
            RefreshValidation();
        }
        // Resets the detail view before a caller fills it for another object (the calculator's
        // twin calls ResetDetailView at the same places): every detail panel is collapsed, so the
        // caller shows only the panels its object needs.
        private void ResetDetailView()
        {
            HideAllPanels();
        }

        // The label and code tables PopulateCombos fills its combos from: the calculator's twin
        // (PageSetup.PopulateComboBoxes) fills the same combos from these CommonParam tables.
        private string[] ModeLabels => CommonCore.CommonParam.TxtPoleCislaPred_zobrazeni();
        private int[] ModeCodes => CommonCore.CommonParam.TxtPoleCislaPred_hodnoty;
        private string[] Labels => CommonCore.CommonParam.TxtPoleObjemyVystup_zobrazeni(ParamTree);
        private int[] OptionCodes => CommonCore.CommonParam.TxtPoleObjemyVystup_hodnoty;
        private string[] UnitLabels => CommonCore.CommonParam.TxtPoleTypyNorem_zobrazeni();
        private string[] ChannelLabels => CommonCore.CommonParam.TxtPoleKompres_zobrazeni();
        private string[] PeriodLabels => CommonCore.CommonParam.TxtPolebaseVolume_NumberOfDigit_zobrazeni();
        private int[] PeriodCodes => CommonCore.CommonParam.TxtPolebaseVolume_NumberOfDigit_hodnoty;
        private string[] ModemTypeLabels => CommonCore.CommonParam.TxtPoleAktivniUroven_zobrazeni();
        private byte[] MeterTypeCodes => CommonCore.CommonParam.TxtPoleTypyModemu_poradi;
        private string[] AuthModeLabels => CommonCore.CommonParam.TxtPoleCitacFiltr_zobrazeni;
        // The window types by number, one per text of Constants.TxtPoleTypOkna (PopulateCombos labels
        // item n with text n, which names type n, as Dict_ZobrazeniEnum reads it; the window page
        // disables its ALERT item, so the list holds more than the clock types).
        private Telves.Comms.Core.Enums.TYPOKNA[] WindowTypes => System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, Telves.Comms.Core.Constants.TxtPoleTypOkna.Length), n => (Telves.Comms.Core.Enums.TYPOKNA)n));
        private string[] VolanLabels => CommonCore.CommonParam.TxtPoleTypMapyVolaniModem();
        private string[] RegionLabels => CommonCore.CommonParam.TxtPoleModCas();
        private string[] StepLabels => CommonCore.CommonParam.TxtPoleParita();
        private string[] ConstantLabels => CommonCore.CommonParam.TxtPoleCasovacMod();
        private string[] MultiplierLabels => CommonCore.CommonParam.TxtPoleCasovacSmer();
        private string[] TariffLabels => CommonCore.CommonParam.TxtPoleCasovac_Citani_i_Nulovani();
        private string[] MapLabels => CommonCore.CommonParam.TxtPoleCasovacCinnost();

        // The members below have a twin at the same statement in the calculator's editor
        // (ParameterEditorWindow) or in GridApplication's ParameterWindow; each names it.

        // Re-runs the checks after an edit (the calculator's RefreshAll at the same statements).
        internal void ReloadChecks()
        {
            RefreshValidation();
        }

        // Shows the result of the checks: the panels, the summary text and the border tooltips
        // (the calculator's RefreshCheckStatus). Both browsing cursors go back to the first entry.
        internal void RefreshReport()
        {
            string status = string.Empty;
            currentErrorIndex = 0;
            currentWarningIndex = 0;
            okPanel.Visibility = Visibility.Collapsed;
            errorPanel.Visibility = Visibility.Collapsed;
            statusGrid.Visibility = Visibility.Collapsed;
            warningPanel.Visibility = Visibility.Collapsed;
            problemPanel.Visibility = Visibility.Collapsed;
            hintPanel.Visibility = Visibility.Collapsed;
            summaryText.Text = string.Empty;
            if (AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY)
                status = status + hostWindow.FormatLongDate(System.DateTime.Now) + System.Environment.NewLine;
            else
                status = status + hostWindow.FormatShortDate(System.DateTime.Now) + System.Environment.NewLine;
            // [0] holds the error text and [1] the warning text.
            System.Collections.Generic.List<string> checkResults = CommonCore.CommonParam.dejStringKontrolaJadro(ParamTree);
            RefreshErrorMarks();
            if (ParamTree.ListChyb.Chyby.Count > 0)
            {
                status = status + CommonCore.Properties.Resources.sChyby.ToUpper() + " : " + checkResults[0];
                status += System.Environment.NewLine + CommonCore.Properties.Resources.sCelkem + " " + CommonCore.Properties.Resources.sChyby.ToLower() + " : " + ParamTree.ListChyb.Chyby.Count;
                errorPanel.Visibility = Visibility.Visible;
            }
            if (ParamTree.ListChyb.Chyby.Count > 0 && ParamTree.ListWarning.Chyby.Count > 0)
                status = status + System.Environment.NewLine;
            if (ParamTree.ListWarning.Chyby.Count > 0)
            {
                status = status + CommonCore.Properties.Resources.sUpozorneni.ToUpper() + " : " + checkResults[1];
                status += System.Environment.NewLine + CommonCore.Properties.Resources.sCelkem + " " + CommonCore.Properties.Resources.sUpozorneni.ToLower() + " : " + ParamTree.ListWarning.Chyby.Count;
                warningPanel.Visibility = Visibility.Visible;
            }
            if (ParamTree.ListChyb.Chyby.Count == 0 && ParamTree.ListWarning.Chyby.Count == 0)
            {
                status = status + CommonCore.Properties.Resources.sKontrolaParametry + " " + CommonCore.Properties.Resources.sOK + System.Environment.NewLine;
                okPanel.Visibility = Visibility.Visible;
            }
            else
            {
                statusGrid.Visibility = Visibility.Visible;
                problemPanel.Visibility = Visibility.Visible;
                hintPanel.Visibility = Visibility.Visible;
            }
            string versionTag = BuildVersionPrefix();
            if (versionTag != string.Empty)
                status = status + System.Environment.NewLine + versionTag;
            summaryText.Text = status;
            refreshBorder.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sRefresh.ToUpper() + " " + CommonCore.Properties.Resources.sKontrolaParametry);
            okBorder.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sKontrolaParametry + " " + CommonCore.Properties.Resources.sOK + System.Environment.NewLine);
            errorBorder.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sDalsiErr);
            warningBorder.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sDalsiWar);
            summaryBorder.ToolTip = hostWindow.BuildErrorPanel(status);
        }

        // The module page refreshes the check display under this name (GridApplication calls
        // RefreshLayout at its region change too).
        internal void RefreshLayout()
        {
            RefreshReport();
        }

        // A region or time-sync mode change refreshes the checks it affects (GridApplication's
        // RefreshLayout at the same statements).
        private void RefreshRegionSettings()
        {
            RefreshLayout();
        }

        // Stores a diagnostic bit the user (un)checked in its list (errors or warnings) for the
        // status the radios select, then redraws both lists (the calculator's SetStatusBit).
        private void UpdateStatusBit(CheckBox box, int bitIndex)
        {
            DIAGNOSTIKADATA diagnostics = (DIAGNOSTIKADATA)ParamTree.FindObjectTypCislo(Telves.Comms.Core.Enums.TYP.gk, 0);
            if (diagnostics == null)
                return;
            Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS status = Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS.FILL;
            if (statusWarningRadio.IsChecked == true)
                status = Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS.FLOW;
            if (statusErrorRadio.IsChecked == true)
                status = Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS.EMPTY;
            bool isError = errorList.Items.Contains(box.Tag);
            var bits = isError ? diagnostics.Errors[status] : diagnostics.Warnings[status];
            bits[bitIndex].Stav = box.IsChecked == true;
            UpdateDiagnostics(true);
        }

        // A setpoint's archive status bit is mirrored into the diagnostic bits of the channel or
        // flow it watches (the calculator's UpdateDiagnosticStatus, the same statements; the
        // diagnostics object is looked up as this editor's UpdateDiagnostics looks it up).
        internal void UpdateDiagnosticStatus(SETPOINTDATA setpoint)
        {
            DIAGNOSTIKADATA diagnostics = (DIAGNOSTIKADATA)ParamTree.FindObjectTypCislo(Telves.Comms.Core.Enums.TYP.gk, 0);
            OBJEKTCISLODATA source = setpoint.AdresaDatVeliciny.TypCisloObjekt;
            PRUTOKDATA flow = (PRUTOKDATA)ParamTree.FindObjectTypCislo((Telves.Comms.Core.Enums.TYP)34, 0);
            PRUTOKPREPDATA correctedFlow = (PRUTOKPREPDATA)ParamTree.FindObjectTypCislo((Telves.Comms.Core.Enums.TYP)35, 0);
            switch (source?.Typ)
            {
                case (Telves.Comms.Core.Enums.TYP)30:
                    SetDiagnosticPair(diagnostics, Fabric.AnalogFirst, source, 34, setpoint.Bit_ArchivStatus);
                    SetDiagnosticPair(diagnostics, Fabric.AnalogSecond, source, 50, setpoint.Bit_ArchivStatus);
                    SetDiagnosticPair(diagnostics, Fabric.AnalogThird, source, 39, setpoint.Bit_ArchivStatus);
                    SetDiagnosticPair(diagnostics, Fabric.AnalogFourth, source, 55, setpoint.Bit_ArchivStatus);
                    break;
                case (Telves.Comms.Core.Enums.TYP)34:
                case (Telves.Comms.Core.Enums.TYP)35:
                    SetDiagnosticPair(diagnostics, flow, source, 42, setpoint.Bit_ArchivStatus);
                    SetDiagnosticPair(diagnostics, correctedFlow, source, 44, setpoint.Bit_ArchivStatus);
                    break;
            }
        }

        // Both bits of a pair always get the same value.
        private static void SetDiagnosticPair(DIAGNOSTIKADATA diagnostics, OBJEKTCISLODATA channel, OBJEKTCISLODATA source, int firstBit, bool value)
        {
            if (channel != null && channel == source)
            {
                diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, firstBit, value);
                diagnostics.SetStav((Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS)0, firstBit + 1, value);
            }
        }

        // Marks the main meter in the detail header (the calculator's ApplyMainCounterHeader).
        internal void MarkMainMeter(CITACDATA counter)
        {
            if (Fabric.CitacFirst != null && Fabric.CitacFirst == counter)
                OutputGroup.Header += " (" + CommonCore.Properties.Resources.sHlavniCitac + ")";
        }

        // A sensor device gets its two serial rows, whose buttons (read the object, change its
        // address by serial number) act on a TLAKELGASDATA (LoadAnalogDetails shows them for
        // quantities of such a sensor); HideAllPanels collapsed them before.
        private void ApplyDeviceOptions(OBJEKTDATA device)
        {
            if (device is TLAKELGASDATA)
            {
                serialLabelPanel.Visibility = Visibility.Visible;
                serialValuePanel.Visibility = Visibility.Visible;
            }
        }

        // The calculator's ResetSchemaToggle at the same statement is this editor's
        // ResetEquationSelection.
        private void RefreshSelectionState()
        {
            ResetEquationSelection();
        }

        // Shows the selected object's node in the editor (the calculator's RefreshObjectEditor).
        private void RefreshSelection()
        {
            if (SelectedObject == null)
                return;
            ParamTree.SelectedNode = SelectedObject.OwnerTreeNodeStructure;
            ApplySelectedNode();
        }

        // The calculator's UpdateNodeVisibility at the same statement is this editor's
        // SetBypassVisibility.
        private void UpdateViewState()
        {
            SetBypassVisibility();
        }

        // The calculator's UpdateEnableStates at the same statements (the input pairing check).
        private void NastavPoziciPripojenehoZarizeni(CITACDATA counter)
        {
            UpdateEnableStates(counter);
        }

        private void ResetEncoderParam(CITACDATA counter)
        {
            UpdateEnableStates(counter);
        }

        // Shows the items of the filled combo whose tags the region allows (6 and 7 only in
        // region 4) and selects the number of whole digits of the converted volume (the
        // calculator's FillSetpointItems).
        private void FilterComboItems(ComboBox combo)
        {
            for (int i = 0; i < combo.Items.Count; i++)
            {
                int tag = System.Convert.ToInt32(((ComboBoxItem)combo.Items[i]).Tag);
                ((ComboBoxItem)combo.Items[i]).Visibility = Visibility.Visible;
                if ((tag == 6 || tag == 7) && !Telves.Comms.Core.Enums.In(ParamTree.SystemData.RegionPouziti, (Telves.Comms.Core.Enums.REGIONPOUZITI)4))
                    ((ComboBoxItem)combo.Items[i]).Visibility = Visibility.Collapsed;
            }
            combo.SelectedIndex = -1;
            for (int i = 0; i < combo.Items.Count; i++)
            {
                if (System.Convert.ToInt32(((ComboBoxItem)combo.Items[i]).Tag) == ParamTree.SystemData.PocetCelychMistObjemPrep)
                {
                    combo.SelectedIndex = i;
                    break;
                }
            }
        }

        // The absolute-pressure option of a pressure input, offered for unit types 2 to 13
        // (the calculator's UpdateUnitPanel).
        private void ShowPressureOption(ANALOGDATA analog)
        {
            absPressurePanel.Visibility = Visibility.Collapsed;
            if (Telves.Comms.Core.Enums.In(analog.Parent.Typ, PressureDeviceTypes))
            {
                absPressureLabel.Content = Telves.Comms.Core.ResourceString.GetString("Zobrazit absolutní tlak");
                if ((int)analog.TypJednotky >= 2 && (int)analog.TypJednotky <= 13)
                {
                    absPressureCheck.IsChecked = analog.Bit_TlakABS;
                    absPressurePanel.Visibility = Visibility.Visible;
                }
            }
        }

        private static readonly Telves.Comms.Core.Enums.TYP[] PressureDeviceTypes =
        {
            (Telves.Comms.Core.Enums.TYP)4, (Telves.Comms.Core.Enums.TYP)6, (Telves.Comms.Core.Enums.TYP)16, (Telves.Comms.Core.Enums.TYP)26,
            (Telves.Comms.Core.Enums.TYP)27, (Telves.Comms.Core.Enums.TYP)29, (Telves.Comms.Core.Enums.TYP)37, (Telves.Comms.Core.Enums.TYP)39,
            (Telves.Comms.Core.Enums.TYP)40, (Telves.Comms.Core.Enums.TYP)41, (Telves.Comms.Core.Enums.TYP)101, (Telves.Comms.Core.Enums.TYP)104,
            (Telves.Comms.Core.Enums.TYP)107, (Telves.Comms.Core.Enums.TYP)109, (Telves.Comms.Core.Enums.TYP)113, Telves.Comms.Core.Enums.TYP.TAII,
            (Telves.Comms.Core.Enums.TYP)121, (Telves.Comms.Core.Enums.TYP)123, (Telves.Comms.Core.Enums.TYP)129, Telves.Comms.Core.Enums.TYP.TGSMAII,
            Telves.Comms.Core.Enums.TYP.TGSMAIA, Telves.Comms.Core.Enums.TYP.TOSAII, (Telves.Comms.Core.Enums.TYP)140, (Telves.Comms.Core.Enums.TYP)143,
            (Telves.Comms.Core.Enums.TYP)147, (Telves.Comms.Core.Enums.TYP)148, Telves.Comms.Core.Enums.TYP.TNZAII, (Telves.Comms.Core.Enums.TYP)154,
            (Telves.Comms.Core.Enums.TYP)155,
        };

        // The DLMS server's scheduled time: only years 2001 to 2099 are stored; another year
        // resets the text to now (the calculator's OnDateTimeChanged).
        private void OnScheduledTimeChanged(object sender, TextChangedEventArgs e)
        {
            if (SelectedObject is DLMSSERVERDATA)
            {
                dateTimeEditor.RemoveTextChanged(OnScheduledTimeChanged);
                Telves.Comms.Core.DataFabric.DATETIMEFabric planned = new Telves.Comms.Core.DataFabric.DATETIMEFabric(dateTimeEditor.GetDateTime());
                if (planned.Year <= 2000 || planned.Year >= 2100)
                {
                    hostWindow.ShowMessage(CommonCore.Properties.Resources.sChyba + " " + Telves.Comms.Core.ResourceString.GetString("Čas dokončení:") + " - " + CommonCore.Properties.Resources.sRok + " " + CommonCore.Properties.Resources.sMin + " " + CommonCore.Properties.Resources.sMax + ")");
                    dateTimeEditor.DateText.Text = hostWindow.FormatShortDate(System.DateTime.Now);
                }
                else
                {
                    ((DLMSSERVERDATA)SelectedObject).IM_assocLockSetup.scheduled_time = planned;
                }
                dateTimeEditor.AddTextChanged(OnScheduledTimeChanged);
            }
        }

        // The schedule page lists the time windows (type 48, which OpenItemEditor edits in
        // OkNoWindow), as the other pages list their objects.
        private void LoadScheduleList(bool clear, ListView list)
        {
            if (clear)
                list.Items.Clear();
            foreach (OBJEKTCISLODATA window in ParamTree.ListOfVeliciny(PredicateCache.Instance.IsTypeSet48))
                AddListItem(list, window);
            UpdateMetrologyMarks(list);
        }

        // The label of a quantity's input list (the calculator's GetDeviceHeader).
        internal string BuildTitleText()
        {
            return CommonCore.Properties.Resources.sVstup;
        }

        // No version names a rule for these; each gives the answer that changes nothing, as
        // GridApplication's twins do (RecznePrumerovani, ShouldHideValuePanel, GetTypeDescription,
        // IsSingleButtonEditable): the output panel and the input options stay shown, the info
        // tooltip shows the type alone, the single-button option stays editable, and the full
        // counter page is shown (the calculator's twin of the last is IsBasicView).
        private bool SupportsAverageWithoutZeros()
        {
            return false;
        }

        internal bool IsOptionsPanelHidden()
        {
            return false;
        }

        private string GetTypeInfoText(Telves.Comms.Core.Enums.TYP type)
        {
            return string.Empty;
        }

        internal bool CanUseSingleButton()
        {
            return true;
        }

        private bool JeZarizeniTypHWE3_Glas()
        {
            return false;
        }

        // The binding list PARAM.NaplnNastavComboVazby fills; the source combos copy its items.
        private readonly ListStructure paramList = new ListStructure();

        // The name the string constructor loads the tree from.
        private string searchText;

        // The separator between an IP address and its port in the GSM page's address boxes.
        private static class IpAddressFormat
        {
            internal const string Separator = ":";
        }

        // The filter the setpoint buttons pass to ListOfVeliciny: the setpoints that watch the
        // analog input (the minimum and maximum of its range).
        private sealed class AnalogAddressFilter
        {
            public ANALOGDATA AnalogData;

            internal bool MatchesAnalogAddress(OBJEKTCISLODATA item)
            {
                return item is SETPOINTDATA && ((SETPOINTDATA)item).AdresaDatVeliciny.TypCisloObjekt == AnalogData;
            }
        }

        // The tree filters and sort keys the pieces hand to ListOfVeliciny and OrderBy, each one
        // what its name says (GridApplication's editor keeps its own set the same way).
        private sealed class PredicateCache
        {
            public static readonly PredicateCache Instance = new PredicateCache();

            internal bool IsNotNullCislo(OBJEKTCISLODATA item)
            {
                return (object)item != null;
            }

            internal bool IsTypeSet89(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)89 });
            }

            internal bool IsTypeSet32Or53(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)32, (Telves.Comms.Core.Enums.TYP)53 });
            }

            internal bool IsTypeSet30(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)30 });
            }

            internal bool IsTypeSet48(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)48 });
            }

            internal bool HasType141(OBJEKTCISLODATA item)
            {
                return item.Typ == (Telves.Comms.Core.Enums.TYP)141;
            }

            internal byte GetNumber(OBJEKTCISLODATA item)
            {
                return item.Cislo;
            }
        }
    }
}
