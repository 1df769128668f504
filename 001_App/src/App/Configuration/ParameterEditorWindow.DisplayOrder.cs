/*
 * Part of the parameter editor window. Radio buttons write a difference mode onto the selected
 * counter object. Two buttons reorder a display-order grid, which is converted to and from the
 * tree's display-order array through a packed Typ/Cislo key. Indicator methods colour text boxes
 * and show or hide reset buttons according to the default flags. EnsureModemData uses FindObject
 * to check what already exists, then adds the superior modem object and, after user confirmation,
 * any missing companion quantities, windows and diagnostics. Methods that add objects finish with
 * RefreshAll.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

using System.Windows.Threading;
using CommonCore;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for ParameterEditorWindow.xaml
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window
    {
        private void OnRozdilChecked(object sender, RoutedEventArgs e)
        {
            // A Checked event raised while the button has no focus, such as one caused by setting
            // IsChecked from code, is ignored, so only a user's click writes Rozdil back to the
            // object.
            if (!((RadioButton)sender).IsFocused)
            {
                return;
            }
            // Mapping: DiffNoneRadio gives COMMON, DiffForwardRadio gives VAR2, DiffAbsoluteRadio
            // gives VAR1. The cast requires SelectedObject to be a CITACROZDILDATA, otherwise an
            // InvalidCastException is thrown.
            if (sender == (object)DiffNoneRadio && DiffNoneRadio.IsChecked == true)
            {
                ((CITACROZDILDATA)SelectedObject).Rozdil = Rozdil.COMMON;
            }
            if (sender == (object)DiffForwardRadio && DiffForwardRadio.IsChecked == true)
            {
                ((CITACROZDILDATA)SelectedObject).Rozdil = Rozdil.VAR2;
            }
            if (sender == (object)DiffAbsoluteRadio && DiffAbsoluteRadio.IsChecked == true)
            {
                ((CITACROZDILDATA)SelectedObject).Rozdil = Rozdil.VAR1;
            }
        }
        private void OnShowHideClick(object sender, RoutedEventArgs e)
        {
            // The boolean passed to hostWindow.MoveSelectedRow selects the direction for each
            // button; the host window performs the actual row move in DisplayOrderGrid.
            if (sender == (object)ActionButton134)
            {
                hostWindow.MoveSelectedRow(DisplayOrderGrid, true);
            }
            if (sender == (object)ActionButton135)
            {
                hostWindow.MoveSelectedRow(DisplayOrderGrid, false);
            }
            // Runs after every click, including from a sender that matches neither button, so the
            // tree is updated from the grid's current order.
            SetDisplayOrder(Tree);
        }
        /// <summary>
        /// Rebuilds the display-order array from the grid, one node per row, in the row order
        /// currently shown; this is the inverse of LoadDisplayOrderGrid.
        /// </summary>
        internal PORADIZOBRAZENI BuildDisplayOrder()
        {
            PORADIZOBRAZENI order = new PORADIZOBRAZENI();
            order.PolePoradiZobrazeni = new PORADIZOBRAZENI.PORADIZOBRAZENINODE[DisplayOrderGrid.Items.Count];
            for (int i = 0; i < DisplayOrderGrid.Items.Count; i++)
            {
                DataRow row = ((DataRowView)DisplayOrderGrid.Items[i]).Row;
                // Column 0 holds Typ in the low byte and Cislo in the high byte. For example,
                // "773" gives Typ 773 & 0xFF = 5 and Cislo 773 >> 8 = 3. ushort.Parse throws on
                // text that is not a number in 0..65535.
                order.PolePoradiZobrazeni[i].Typ = (TYP)(ushort.Parse(row.ItemArray[0].ToString()) & 0xFF);  // Item[0] ... rowTyp + rowCislo * 256
                order.PolePoradiZobrazeni[i].Cislo = (byte)(ushort.Parse(row.ItemArray[0].ToString()) >> 8);   // Item[0] ... rowTyp + rowCislo * 256
                // byte.Parse requires the Poradi text to be 0..255; anything else throws a
                // FormatException or OverflowException.
                order.PolePoradiZobrazeni[i].Poradi = byte.Parse(row.ItemArray[1].ToString());               // Item[1] ... Poradi
                order.PolePoradiZobrazeni[i].Oznaceni = row.ItemArray[2].ToString();                         // Item[2] ... Oznaceni
            }
            return order;
        }
        internal void LoadDisplayOrderGrid()
        {
            try
            {
                // Columns created with just a name are string columns, so every value is stored as
                // text and parsed back in BuildDisplayOrder.
                DataTable table = new DataTable();
                table.Columns.Add("Typ + Cislo * 256");
                table.Columns.Add("Poradi");
                table.Columns.Add("Oznaceni");
                PORADIZOBRAZENI.PORADIZOBRAZENINODE[] nodes = Tree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni;
                for (int i = 0; i < nodes.Length; i++)
                {
                    // Packs the key as Typ + 256 * Cislo; Typ 5, Cislo 3 gives 773.
                    // Convert.ToUInt16 throws OverflowException if the sum exceeds 65535.
                    ushort key = Convert.ToUInt16((TYP)nodes[i].Typ + 256 * nodes[i].Cislo);
                    byte position = nodes[i].Poradi;
                    string designation = nodes[i].Oznaceni;
                    DataRow row = table.NewRow();
                    row["Typ + Cislo * 256"] = key.ToString();
                    row["Poradi"] = position.ToString();
                    row["Oznaceni"] = designation;
                    table.Rows.Add(row);
                }
                // Only reached when all rows were built; any earlier exception goes to the empty
                // catch, so the grid keeps its previous ItemsSource.
                DisplayOrderGrid.ItemsSource = new DataView(table);
                // Selects the first row and focuses the grid so that the selected-row moves in
                // OnShowHideClick have a row to act on.
                DisplayOrderGrid.SelectedIndex = 0;
                DisplayOrderGrid.Focus();
            }
            catch { }
        }
        internal void RefreshForObject(OBJEKTDATA item)
        {
            // Outside the Service access level the call does nothing: the views are neither
            // refreshed nor reselected.
            if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Service)
            {
                RefreshViews();
                SelectItemByTag(item);
            }
        }
        /// <summary>
        /// With superior modem number 0 present, pending ZADOST requests on both modem bits become
        /// DONE. Without it, KONTROLA states become DONE instead. Any other state is left
        /// unchanged. EnsureModemData sets Bit_0_Modem to KONTROLA when it creates modem 0.
        /// </summary>
        internal void ResetModemBits(TreeNodeStructure node)
        {
            OBJEKTCISLODATA modem = Tree.FindObjectTypCislo(TYP.MODEMNADRAZENY, 0);
            if ((EntityFabric)modem != (EntityFabric)null)
            {
                if (Tree.SystemData.Bit_1_Modem == BitControl_Modem.ZADOST)
                {
                    Tree.SystemData.Bit_1_Modem = BitControl_Modem.DONE;
                }
                if (Tree.SystemData.Bit_0_Modem == BitControl_Modem.ZADOST)
                {
                    Tree.SystemData.Bit_0_Modem = BitControl_Modem.DONE;
                }
            }
            else
            {
                if (Tree.SystemData.Bit_1_Modem == BitControl_Modem.KONTROLA)
                {
                    Tree.SystemData.Bit_1_Modem = BitControl_Modem.DONE;
                }
                if (Tree.SystemData.Bit_0_Modem == BitControl_Modem.KONTROLA)
                {
                    Tree.SystemData.Bit_0_Modem = BitControl_Modem.DONE;
                }
            }
        }
        /// <summary>
        /// For each default flag the same pattern applies: a default value shows in dark blue with
        /// its reset button collapsed, and a changed value shows in black with the button visible.
        /// </summary>
        internal void UpdateDefaultIndicators()
        {
            if (SelectedObject is OBJEKTCISLODATA)
            {
                if (((OBJEKTCISLODATA)SelectedObject).NazevJeDefault)
                {
                    FirstValueBox.Foreground = Brushes.DarkBlue;
                    ActionButton202.Visibility = Visibility.Collapsed;
                }
                else
                {
                    FirstValueBox.Foreground = Brushes.Black;
                    ActionButton202.Visibility = Visibility.Visible;
                }
                if (((OBJEKTCISLODATA)SelectedObject).OznaceniJeDefault)
                {
                    DesignationBox.Foreground = Brushes.DarkBlue;
                    ActionButton205.Visibility = Visibility.Collapsed;
                }
                else
                {
                    DesignationBox.Foreground = Brushes.Black;
                    ActionButton205.Visibility = Visibility.Visible;
                }
            }
            if (SelectedObject is VELICINABINDATA)
            {
                UpdateTextProLogIndicators((VELICINABINDATA)SelectedObject);
            }
            // For a setpoint the indicators come from the binValue field; they are skipped when
            // that field is null.
            if (SelectedObject is SETPOINTDATA && (EntityFabric)binValue != (EntityFabric)null)
            {
                UpdateTextProLogIndicators(binValue);
            }
            // Runs for every selection type, including ones matched by none of the branches above.
            HideUnusedPanels();
        }
        /// <summary>
        /// Applies the default-flag colour and reset-button pattern to the two log texts;
        /// Log0TextBox shows TextProLog0 and FourthValueBox shows TextProLog1, matching
        /// LoadTextProLogs.
        /// </summary>
        internal void UpdateTextProLogIndicators(VELICINABINDATA binary)
        {
            if (binary.TextProLog0JeDefault)
            {
                Log0TextBox.Foreground = Brushes.DarkBlue;
                ActionButton445.Visibility = Visibility.Collapsed;
            }
            else
            {
                Log0TextBox.Foreground = Brushes.Black;
                ActionButton445.Visibility = Visibility.Visible;
            }
            if (binary.TextProLog1JeDefault)
            {
                FourthValueBox.Foreground = Brushes.DarkBlue;
                ActionButton448.Visibility = Visibility.Collapsed;
            }
            else
            {
                FourthValueBox.Foreground = Brushes.Black;
                ActionButton448.Visibility = Visibility.Visible;
            }
        }
        internal void UpdateAnalogPanel(object item)
        {
            // The panel is collapsed first, so a null item or any item failing the test below
            // leaves it hidden.
            AnalogPanel.Visibility = Visibility.Collapsed;
            if (item != null)
            {
                ANALOGDATA analog = (ANALOGDATA)item;
                // Shown only when the owning device's parent tag is an E3 hardware type and the
                // quantity is on input 3. Parent must be non-null or this throws.
                bool isE3Input3 = CommonCore.CommonParam.jeZarizeniTypHW_E3(analog.OwnerTreeNodeStructure.Parent.Tag) && ((VELICINADATA)analog).Vstup == 3;
                if (isE3Input3)
                {
                    AnalogPanel.Visibility = Visibility.Visible;
                    if (hostWindow.ParameterSet != null)
                    {
                        // Reports whether the loaded parameter set contains the AnalogInput3
                        // module; with no parameter set loaded, the not-available resource text is
                        // used.
                        AnalogStatusTextBox.Text = hostWindow.ParameterSet.ContainsModuleId(ModuleList.ModuleId.AnalogInput3) ? CommonCore.Properties.Resources.sAno : CommonCore.Properties.Resources.sNe_nesouhlas;
                    }
                    else
                    {
                        AnalogStatusTextBox.Text = CommonCore.Properties.Resources.sNedostupne;
                    }
                }
            }
        }
        internal bool HasValidCounterSetup()
        {
            // Because && binds tighter than ||, the setup is valid if any one of these holds: a
            // CTRL device with IB0 + IB1 <= 1, an IOM device with IB0 + IB1 <= 7, an IOE device
            // with no IB0 sensors, or no Umi_ELCOR3 support. For example, an IOM with 4 + 3 = 7 is
            // valid and 4 + 4 = 8 is not. Any other type that supports ELCOR3 is always invalid.
            bool valid = (Tree.SystemData.Typ == TYP.ELCOR_IO_CTRL && Tree.PocetCidelIB0 + Tree.PocetCidelIB1 <= 1
				|| Tree.SystemData.Typ == TYP.ELCOR_IO_IOM && Tree.PocetCidelIB0 + Tree.PocetCidelIB1 <= 7
				|| Tree.SystemData.Typ == TYP.ELCOR_IO_IOE && Tree.PocetCidelIB0 <= 0
				|| !Tree.SystemData.Umi_ELCOR3);
            return valid;
        }
        internal void LoadTextProLogs(VELICINABINDATA binary)
        {
            Log0TextBox.Text = binary.TextProLog0;
            FourthValueBox.Text = binary.TextProLog1;
        }
        /// <summary>
        /// Only sets a bit, and always passes true. A false request does nothing, so this never
        /// clears a bit that is already set.
        /// </summary>
        internal void SetBitIfRequested(VELICINADATA quantity, CommonParam.TYP_DS kind, bool requested)
        {
            if (requested)
            {
                CommonParam.nastavBit(quantity, kind, requested);
            }
        }
        internal OKNODATA CreateWindowObject(TYPOKNA windowType)
        {
            // Adds the window under Vypocty on the first free OKNO input reported by JeVolnyVstup
            // (the -1 argument is passed through as is).
            OKNODATA window = (OKNODATA)((UPSDATA)Tree.Vypocty).Add(TYP.OKNO, (byte)((OBJEKTDATA)Tree.Vypocty).OwnerTreeNodeStructure.JeVolnyVstup(TYP.OKNO, -1));
            window.TypOkna = windowType;
            // The DS_ZMEN archive bit is set only if the user confirms; the window is created and
            // refreshed either way.
            if (hostWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sArchivovatNovouVelicinu) == EventReturn.CONFIRMED)
            {
                SetBitIfRequested(window, CommonParam.TYP_DS.DS_ZMEN, true);
            }
            RefreshAll();
            return window;
        }
        internal MODEMDATA EnsureModemData()
        {
            // Each hardware attribute gives an input number, with -1 meaning none. An add flag is
            // true only when an input is given and no quantity of that type already sits on it.
            int signalInput = ((OBJEKTDATA)Tree.ZarizeniHW).AttribZarizeni.GsmSilaSignalu;
            bool addSignal = signalInput != -1 && (VELICINADATA)FindObject(Tree, TYP.SKALARINT, signalInput) == (EntityFabric)null;
            int batteryVoltageInput = ((OBJEKTDATA)Tree.ZarizeniHW).AttribZarizeni.NapetiBaterieModemu;
            bool addBatteryVoltage = batteryVoltageInput != -1 && (VELICINADATA)FindObject(Tree, TYP.SKALARINT, batteryVoltageInput) == (EntityFabric)null;
            int batteryCapacityInput = ((OBJEKTDATA)Tree.ZarizeniHW).AttribZarizeni.KapacitaBaterieModemu;
            bool addBatteryCapacity = batteryCapacityInput != -1 && (VELICINADATA)FindObject(Tree, TYP.SKALARINT, batteryCapacityInput) == (EntityFabric)null;
            int powerInput = ((OBJEKTDATA)Tree.ZarizeniHW).AttribZarizeni.NapajeniModemu;
            bool addPower = powerInput != -1 && (VELICINADATA)FindObject(Tree, TYP.BOOLEANCUSTOMDATA, powerInput) == (EntityFabric)null;
            int externalPowerInput = ((OBJEKTDATA)Tree.ZarizeniHW).AttribZarizeni.ExterniNapajeniModemu;
            bool addExternalPower = externalPowerInput != -1 && (VELICINADATA)FindObject(Tree, TYP.BOOLEANCUSTOMDATA, externalPowerInput) == (EntityFabric)null;
            // For OKNO, FindObject compares the input argument with TypOkna, so 2 and 4 here are
            // window-type values, not inputs.
            bool addServiceWindow = (OKNODATA)FindObject(Tree, TYP.OKNO, 2) == (EntityFabric)null;
            bool addCallWindow = (OKNODATA)FindObject(Tree, TYP.OKNO, 4) == (EntityFabric)null;
            bool addDiagnostics = (VELICINADATA)FindObject(Tree, TYP.DIAGNOSTIKADATA, 0) == (EntityFabric)null;
            MODEMDATA result = null;
            bool createOthers = false;
            bool archive = false;
            // One prompt covers every missing companion item, and the archive question is asked
            // only after it is confirmed. If the user declines, no companions are created, but the
            // modem step below still runs.
            if (addSignal | addBatteryVoltage | addBatteryCapacity | addPower | addExternalPower | addServiceWindow | addCallWindow | addDiagnostics)
            {
                if (hostWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sOstatniVelicinyModem) == EventReturn.CONFIRMED)
                {
                    createOthers = true;
                    if (hostWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sArchivovatNovouVelicinu) == EventReturn.CONFIRMED)
                    {
                        archive = true;
                    }
                }
            }
            if (createOthers)
            {
                if (addSignal)
                {
                    // Convert.ToByte throws OverflowException for inputs above 255.
                    VELICINADATA signal = (VELICINADATA)((UPSDATA)Tree.ZarizeniHW).Add(TYP.SKALARINT, Convert.ToByte(signalInput));
                    SetBitIfRequested(signal, CommonParam.TYP_DS.DS_ULOZ, archive);
                    // The database id is assigned only when no existing object already uses it, so
                    // duplicates are avoided and the new quantity keeps its default id otherwise.
                    // The same applies to each id below.
                    if (!HasObjectWithId(26))
                    {
                        signal.IDVDatabazi = 26;
                    }
                }
                if (addBatteryVoltage)
                {
                    VELICINADATA batteryVoltage = (VELICINADATA)((UPSDATA)Tree.ZarizeniHW).Add(TYP.SKALARINT, Convert.ToByte(batteryVoltageInput));
                    SetBitIfRequested(batteryVoltage, CommonParam.TYP_DS.DS_ULOZ, archive);
                    // Battery voltage also receives SPEC_LOG when archiving; the other scalar
                    // quantities get only DS_ULOZ.
                    SetBitIfRequested(batteryVoltage, CommonParam.TYP_DS.SPEC_LOG, archive);
                    if (!HasObjectWithId(24))
                    {
                        batteryVoltage.IDVDatabazi = 24;
                    }
                }
                if (addBatteryCapacity)
                {
                    VELICINADATA batteryCapacity = (VELICINADATA)((UPSDATA)Tree.ZarizeniHW).Add(TYP.SKALARINT, Convert.ToByte(batteryCapacityInput));
                    SetBitIfRequested(batteryCapacity, CommonParam.TYP_DS.DS_ULOZ, archive);
                    if (!HasObjectWithId(25))
                    {
                        batteryCapacity.IDVDatabazi = 25;
                    }
                }
                if (addPower)
                {
                    VELICINADATA power = (VELICINADATA)((UPSDATA)Tree.ZarizeniHW).Add(TYP.BOOLEANCUSTOMDATA, Convert.ToByte(powerInput));
                    // Boolean quantities are archived on change (DS_ZMEN) rather than with
                    // DS_ULOZ.
                    SetBitIfRequested(power, CommonParam.TYP_DS.DS_ZMEN, archive);
                    if (!HasObjectWithId(28))
                    {
                        power.IDVDatabazi = 28;
                    }
                }
                if (addExternalPower)
                {
                    VELICINADATA externalPower = (VELICINADATA)((UPSDATA)Tree.ZarizeniHW).Add(TYP.BOOLEANCUSTOMDATA, Convert.ToByte(externalPowerInput));
                    SetBitIfRequested(externalPower, CommonParam.TYP_DS.DS_ZMEN, archive);
                    if (!HasObjectWithId(49))
                    {
                        externalPower.IDVDatabazi = 49;
                    }
                }
            }
            bool modemFound = false;
            // Modem 0 is created first and marks Bit_0_Modem as KONTROLA. If modem 0 exists, modem
            // 1 is created if missing. If both exist, result stays null.
            if ((MODEMDATA)FindObject(Tree, TYP.MODEMNADRAZENY, 0) != (EntityFabric)null)
            {
                modemFound = true;
            }
            else
            {
                MODEMDATA modem = (MODEMDATA)((UPSDATA)Tree.Vypocty).Add(TYP.MODEMNADRAZENY, 0);
                Tree.SystemData.Bit_0_Modem = BitControl_Modem.KONTROLA;
                result = modem;
            }
            if (modemFound)
            {
                if ((MODEMDATA)FindObject(Tree, TYP.MODEMNADRAZENY, 1) == (EntityFabric)null)
                {
                    MODEMDATA modem = (MODEMDATA)((UPSDATA)Tree.Vypocty).Add(TYP.MODEMNADRAZENY, 1);
                    result = modem;
                }
            }
            // Windows and diagnostics are added after the modem, under Vypocty rather than
            // ZarizeniHW.
            if (createOthers)
            {
                if (addServiceWindow)
                {
                    // Each window asks JeVolnyVstup for a free input at the moment it is added,
                    // after any earlier additions in this call.
                    OKNODATA serviceWindow = (OKNODATA)((UPSDATA)Tree.Vypocty).Add(TYP.OKNO, (byte)((OBJEKTDATA)Tree.Vypocty).OwnerTreeNodeStructure.JeVolnyVstup(TYP.OKNO, -1));
                    serviceWindow.TypOkna = TYPOKNA.WINDOWSERVICE;
                    ((OBJEKTCISLODATA)serviceWindow).Nazev = CommonCore.Properties.Resources.sServisniOkno;
                    SetBitIfRequested(serviceWindow, CommonParam.TYP_DS.DS_ZMEN, archive);
                    if (!HasObjectWithId(31))
                    {
                        ((VELICINADATA)serviceWindow).IDVDatabazi = 31;
                    }
                }
                if (addCallWindow)
                {
                    OKNODATA callWindow = (OKNODATA)((UPSDATA)Tree.Vypocty).Add(TYP.OKNO, (byte)((OBJEKTDATA)Tree.Vypocty).OwnerTreeNodeStructure.JeVolnyVstup(TYP.OKNO, -1));
                    callWindow.TypOkna = TYPOKNA.WINDOWCALL;
                    ((OBJEKTCISLODATA)callWindow).Nazev = CommonCore.Properties.Resources.sVolaciOkno;
                    SetBitIfRequested(callWindow, CommonParam.TYP_DS.DS_ZMEN, archive);
                    if (!HasObjectWithId(30))
                    {
                        ((VELICINADATA)callWindow).IDVDatabazi = 30;
                    }
                }
                if (addDiagnostics)
                {
                    // Diagnostics never receive an archive bit, even when archive is true.
                    OBJEKTDATA diagnostics = ((UPSDATA)Tree.Vypocty).Add(TYP.DIAGNOSTIKADATA, 0);
                    if (!HasObjectWithId(39))
                    {
                        ((VELICINADATA)diagnostics).IDVDatabazi = 39;
                    }
                }
            }
            RefreshAll();
            // Returns the modem created in this call, or null when both modems already existed.
            return result;
        }
        internal OBJEKTDATA FindObject(TreeStructure tree, TYP type, int input)
        {
            // Scans every non-null quantity in the tree and returns the first match, or null if
            // none matches. Quantities match on Typ and Vstup, windows on TypOkna, and modems and
            // diagnostics on Cislo.
            foreach (OBJEKTCISLODATA item in tree.ListOfVeliciny((candidate) => { return candidate != null; }))
            {
                if (item is VELICINADATA && item.Typ == type)
                {
                    if (((VELICINADATA)item).Vstup == input)
                    {
                        return (VELICINADATA)item;
                    }
                }
                if (item is OKNODATA && type == TYP.OKNO)
                {
                    if ((int)((OKNODATA)item).TypOkna == input)
                    {
                        return (OKNODATA)item;
                    }
                }
                if (item is MODEMDATA && type == TYP.MODEMNADRAZENY)
                {
                    if (item.Cislo == input)
                    {
                        return (MODEMDATA)item;
                    }
                }
                if (item is DIAGNOSTIKADATA && type == TYP.DIAGNOSTIKADATA)
                {
                    if (item.Cislo == input)
                    {
                        return (DIAGNOSTIKADATA)item;
                    }
                }
            }
            return null;
        }
    }
}
