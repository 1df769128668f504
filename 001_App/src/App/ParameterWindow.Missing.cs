/*
 * Members the pieces of the parameter window call that no piece, twin or other version holds;
 * each is written from its callers and the neighbouring code (Configuration's
 * ParameterEditorWindow is the twin named below).
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Controls;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow
    {
        /// <summary>
        /// The norm list under the names its pieces read it by: one control, as the calculator's ChoiceBox272 (filled ParameterEditorWindow.ComboLists.cs:19,
        /// selected from the tree ParameterEditorWindow.DeviceView.cs:72-86, read .StandardLayout.cs:18-143 and .TreeBuilding.cs:139-151, its change .ComboSelection.cs:123).
        /// </summary>
        internal ComboBox NormCombo => NormTypeCombo;
        internal ComboBox cmbxPrepocetPodleNormy => NormTypeCombo;
        internal ComboBox TypeCombo => NormTypeCombo;
        internal ComboBox fieldsComboBox => NormTypeCombo;

        /// <summary>
        /// The station name under the names its pieces read it by: one box, as the calculator's StationNameBox (filled
        /// ParameterEditorWindow.xaml.cs:138-141, limited .FieldLimits.cs:28-29, edited .TextFields.cs:426-431).
        /// </summary>
        internal TextBox stationNameTextBox => txt_nazevStanice_KURZY;
        internal TextBox tbNazevMereni => txt_nazevStanice_KURZY;

        /// <summary>
        /// The name and mark boxes under the names the selection, the default marks and the default buttons read them by: one box each with
        /// the edit (ApplyTextEdit), as the calculator's FirstValueBox and DesignationBox (UpdateDefaultIndicators, OnClearButtonClick).
        /// </summary>
        internal TextBox NameText => NameTextBox;
        internal TextBox LabelText => MarkTextBox;

        /// <summary>
        /// The next-error and next-warning borders under the names their click reads them by: one border each with the
        /// hover, the leave and the click, as the calculator's LayoutBorder42 and LayoutBorder44 (ParameterEditorWindow.xaml:32, :34).
        /// </summary>
        internal Border nextErrorBorder => NextErrorBorder;
        internal Border nextWarningBorder => NextWarningBorder;

        /// <summary>
        /// The channel page under the names the free-input add reads it by: its toggle ToggleFour (whose branch of
        /// OnModeToggleChecked replays the tab of selection.Index5), its channel list ObjectList (OnOptionChecked2 fills it
        /// for the tab) and the free-input list's header DetailHeaderLabel (RefreshDeviceList shows it with DetailList), as
        /// the calculator's ChannelTab, ChannelList and FieldLabel97 (ParameterEditorWindow.ButtonHandlers.cs:26-46).
        /// </summary>
        internal CheckBox ToggleParametrizationBlockButton => ToggleFour;
        internal ListView ListParametrizationBlockItem => ObjectList;
        internal Label LabelParametrizationBlockItem => DetailHeaderLabel;

        /// <summary>
        /// The output's source list under the names its pieces read it by: one combo, filled by RefreshLinkedCombo
        /// (ParameterWindow.AnalogOutputLoaders.cs:224) for the pulse and analog outputs and by RegistrujObjekt for the setpoint's output
        /// (both headed by OutputLabel), its pick handled and written by the equation branch of OnNormSelectionChanged
        /// (ParameterWindow.ComboSelection.cs:665-795), AddEquation and the scale formula, as the calculator's OutputCombo.
        /// </summary>
        internal ComboBox equationComboBox => cmb_VstupSpinac;
        internal ComboBox cbx_ScaleOperand_KURZY => cmb_VstupSpinac;

        /// <summary>
        /// The analog output's coefficients A and B (the values at 4 mA and 20 mA) under the names their pieces read them by:
        /// one box each, filled by RefreshLinkedCombo, emptied by the source pick and edited into the scale formula
        /// (ParameterWindow.TextEdits.cs:582-605), as the calculator's CoefficientABox and CoefficientBBox.
        /// </summary>
        internal TextBox tb_KoefDigit => txt_ScaleFactor_KURZY;
        internal TextBox RangeLowBox => txt_ScaleFactor_KURZY;
        internal TextBox tb_KoefReal => txt_ScaleOffset_KURZY;
        internal TextBox RangeHighBox => txt_ScaleOffset_KURZY;

        /// <summary>
        /// The pulse output's and the analog range's fields under the names LoadOutputData and LoadAnalogData fill them by:
        /// one box each with the one OnParameterTextChanged stores from (ParameterWindow.TextEdits.cs:98-128, :639-665, :744-752).
        /// </summary>
        internal TextBox tb_PulsuNaJednotku => txtBox_CitacDigCteni;
        internal TextBox tb_JednotekNaPuls => txtBox_CitacDigValue;
        internal TextBox tb_CasSepnuti => txt_ImpulsStav_IMPVYSTUP;
        internal TextBox tb_CasRozepnuti => txt_DelkaRozepnuti_IMPVYSTUP;
        internal TextBox tb_MinMeritkoSpodniChyby => txt_MinMeric_ANALOG;
        internal TextBox tb_MaxMeritkoHorniChyby => txt_MaxMeric_ANALOG;

        /// <summary>
        /// The last analog unit left in the unit combo (its selection handler keeps it).
        /// </summary>
        private byte previousUnit;

        /// <summary>
        /// The system data the system section was last opened with.
        /// </summary>
        private SYSTEMDATA ConstSystem;

        /// <summary>
        /// Set nowhere: the extended billing display stays off, as for a client below version 17.0.
        /// </summary>
        private bool jeVerzePcKlient_17_0;

        /// <summary>
        /// The window's access mode that the panel helpers and LoadContent read (Configuration's twins
        /// read the host's view and access mode at the same places). Nothing in the program switches it:
        /// it keeps project mode, so a loaded content is parsed and the extended panels stay hidden.
        /// </summary>
        internal static class ArchiveContext
        {
            internal static AccessKind.AccessMode CurrentMode = AccessKind.AccessMode.Project;
        }

        /// <summary>
        /// The objects a source combo offers for a port type (Configuration's CollectRelatedObjects,
        /// type 50 and 52, which FillInputCombo names cCTR and cPrevodnik): for the first, every
        /// quantity of the listed types; for the second, types 53 and 33 and the replacement counter
        /// of each type-46 number.
        /// </summary>
        private List<OBJEKTCISLODATA> dejayCentra(TYP type)
        {
            List<OBJEKTCISLODATA> related = new List<OBJEKTCISLODATA>();
            foreach (OBJEKTCISLODATA current in ParamTree.ListOfVeliciny(null))
            {
                if (current != null && type == TYP.cCTR)
                {
                    if (Enums.In(((OBJEKTDATA)current).Typ, new TYP[] {
                        (TYP)30, (TYP)56, (TYP)58, (TYP)50, (TYP)36, (TYP)47, (TYP)74, (TYP)75, (TYP)76, (TYP)32,
                        (TYP)53, (TYP)49, (TYP)45, (TYP)54, (TYP)57, (TYP)52, (TYP)33, (TYP)46, (TYP)72, (TYP)73,
                        (TYP)68, (TYP)79, (TYP)69, (TYP)34, (TYP)87, (TYP)35, (TYP)77, (TYP)78 }))
                        related.Add(current);
                }
                if (current != null && type == TYP.cPrevodnik)
                {
                    if (Enums.In(((OBJEKTDATA)current).Typ, new TYP[] { (TYP)53, (TYP)33 }))
                        related.Add(current);
                    if (((OBJEKTDATA)current).Typ == (TYP)46)
                    {
                        OBJEKTCISLODATA replacement = ParamTree.FindObjectTypCislo((TYP)46, current.Cislo);
                        if (replacement != null)
                            related.Add(replacement);
                    }
                }
            }
            return related;
        }

        /// <summary>
        /// Whether the averaging tab replaces the read-only averaging width. No device property names
        /// it: the width stays shown.
        /// </summary>
        private bool RecznePrumerovani()
        {
            return false;
        }

        /// <summary>
        /// The label of the input list of a quantity: the input, followed (E3 constants) by the port
        /// the caller adds (as Configuration's GetDeviceHeader).
        /// </summary>
        private string GetDeviceName()
        {
            return CommonCore.Properties.Resources.sVstup;
        }

        /// <summary>
        /// No rule names a quantity whose input choice is hidden: the value panel stays shown.
        /// </summary>
        private bool ShouldHideValuePanel()
        {
            return false;
        }

        /// <summary>
        /// No text describes a type: the info tooltip shows the description alone.
        /// </summary>
        private string GetTypeDescription(TYP type)
        {
            return string.Empty;
        }

        /// <summary>
        /// The single-button option stays editable.
        /// </summary>
        private bool IsSingleButtonEditable()
        {
            return true;
        }

        /// <summary>
        /// Reads the selected object's node into the editor (Configuration's RefreshObjectEditor).
        /// </summary>
        internal void RefreshObjectView()
        {
            if (currentObject == null)
                return;
            ParamTree.SelectedNode = currentObject.OwnerTreeNodeStructure;
            UpdateDetailsForSelectedNode();
        }

        /// <summary>
        /// The address change of a bus sensor: the device node with the given serial number gets the
        /// new address, and the tree is written to the device as the write button writes it.
        /// </summary>
        private async Task ChangePasswordAsync(uint serialNumber, byte address)
        {
            foreach (OBJEKTDATA device in ParamTree.ListOfAll(PredicateCache.Shared.IsListedDevice))
            {
                if (device is TLAKELGASDATA && ((TLAKELGASDATA)device).VyrobniCislo == serialNumber)
                    ((DISPLAYDATA)device).Adresa = address;
            }
            await host.ExecuteCommandAsync(COMMAND.WRITE_OBJEKT, SUB_COMMAND.READ_DATA, new object[] { ParamTree });
        }

        /// <summary>
        /// Sets the device clock to the date the user picks (the clock window's set command).
        /// </summary>
        private async Task SetClockAsync()
        {
            DateTimeDialog dialog = new DateTimeDialog(host, true, string.Empty);
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                await host.ExecuteCommandAsync(COMMAND.EL_SET_TIMESTAMP6C, SUB_COMMAND.EC_SET_TIMESTAMP6C__DATA, new object[] { new DATETIMEFabric(dialog.Output.SelectedDate) });
                host.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
            }
        }

        /// <summary>
        /// The embedded icon of a menu entry's type, named as GetTypeIcon names a type's icon.
        /// </summary>
        private string GetTypeLabel(AvailableTyp availableType)
        {
            return CommonCore.Ikony.DejStringIkony(CommonCore.Ikony.DejTypIcony((byte)availableType.Typ)) + StringTable.Get(-434644946);
        }

        /// <summary>
        /// Read by the button dispatcher before the clock branch; no command runs in the background.
        /// </summary>
        internal bool IsBusy;

        /// <summary>
        /// The device part of a device node's view (the twins call, at the same place, a body that
        /// no version holds): the group header shows the device's name, as the port combo's
        /// handler writes it there.
        /// </summary>
        private void ShowDeviceData(OBJEKTDATA device)
        {
            ObjectGroup.Header = ((ZARIZENIDATA)device).Nazev;
        }

        /// <summary>
        /// Writes a bit's check box back into the diagnostics object: the list of the status the
        /// radios pick (as ShowDiagnostics picks it), errors or warnings by the list that holds the
        /// box's row; the rows are then refreshed (the calculator's SetStatusBit).
        /// </summary>
        private void ToggleStatusBit(CheckBox box, int bitIndex)
        {
            DIAGNOSTIKADATA diagnostics = (DIAGNOSTIKADATA)ParamTree.FindObjectTypCislo(TYP.TYP_DIAGNOSTIKA, 0);
            if (diagnostics == null)
                return;
            DIAGNOSTIC_STATUS status = DIAGNOSTIC_STATUS.SMRT;
            if (CautionStatusRadio.IsChecked == true)
                status = DIAGNOSTIC_STATUS.POZOR;
            if (WarningStatusRadio.IsChecked == true)
                status = DIAGNOSTIC_STATUS.CHYBA;
            Dictionary<int, INFORMACEBITUSTATUSU> bits = ErrorsList.Items.Contains(box.Tag) ? diagnostics.Errors[status] : diagnostics.Warnings[status];
            bits[bitIndex].Stav = box.IsChecked == true;
            ShowDiagnostics(true);
        }

        /// <summary>
        /// The MCC code table the restriction summary looks the four restriction codes up in (code,
        /// text; the calculator's CodeTable at the same place). No table of codes exists in the
        /// tree, so every code falls through to the summary's own wording with the raw numbers.
        /// </summary>
        internal static class RestrictionTable
        {
            internal static readonly object[,] Cells = new object[0, 2];
        }

        /// <summary>
        /// Clears the detail view before an object is shown in it (the calculator's ResetObjectView
        /// at the same call): every detail panel collapses and the scroll area is shown.
        /// </summary>
        private void ResetDetails()
        {
            CollapseAllPanels();
            ContentScroller.Visibility = System.Windows.Visibility.Visible;
            ContentScroller.IsEnabled = true;
        }

        /// <summary>
        /// Whether a counter is shown without its range, digit and flow settings: the limited
        /// access mode (the calculator's twin asks for its basic access level at this call, the
        /// level Grid's host names Limited where both collapse the same extras).
        /// </summary>
        private bool UseNewRanges()
        {
            return host.Device == DisplayMode.Cancel.Limited;
        }

        /// <summary>
        /// The sources a compression object's pressure and temperature lists offer (the
        /// calculator's twin lists the objects of its pressure and temperature types there): the
        /// differential pressure inputs and the temperature counters. No version names a
        /// compressibility source, so none is listed as one.
        /// </summary>
        private static class dejONIDATA2CBAryAnalog
        {
            internal static bool dejIsAnalogTlak(OBJEKTDATA item)
            {
                return item.Typ == TYP.ANALOG_TLAKDIF;
            }

            internal static bool dejIsAnalogTeplota(OBJEKTDATA item)
            {
                return item.Typ == TYP.TYP_CITAC_TEPLOTA;
            }

            internal static bool dejIsAnalogKompres(OBJEKTDATA item)
            {
                return false;
            }
        }

        /// <summary>
        /// The node a factory-key middle click jumps back to; nothing in any version sets it, so it
        /// stays empty and the click selects nothing.
        /// </summary>
        private OBJEKTDATA dje_z7PHPADL6LYDK5LJZXNETTEYGSUNQ_ejd;

        /// <summary>
        /// The group toggle's list (the other versions' list fillers at that toggle take the same
        /// flag, true for the outputs, false for the inputs): this window's output or input loader.
        /// </summary>
        private void FillGroupList(bool outputs, ListView list)
        {
            if (outputs)
                LoadOutputQuantities(list);
            else
                LoadInputQuantities(list);
        }
    }
}
