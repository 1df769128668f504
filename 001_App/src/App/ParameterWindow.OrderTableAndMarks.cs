/*
 * Builds and refreshes parts of the parameter window from the shared ParamTree and the host. It
 * fills the display-order grid, marks default names and texts, shows the calibration link state,
 * sets modem control bits from the installed modules, and adds new window-setup records. Most
 * methods read or change the objects in ParamTree and only set visibility, colour or text on
 * controls. CreateWindowData is the only method that adds to the tree, and it calls RefreshModel
 * so the view picks up the new record.
 */
using System;
using System.Windows;
using System.Data;
using CommonCore.Properties;
using CommonCore;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow
    {
        internal void BuildOrderTable()
        {
            // Any exception here, including a failed conversion, is shown by host.ShowMessage, and the
            // grid keeps whatever ItemsSource it had before.
            try
            {
                // A tree has no display order until its first refresh, so there is nothing to show.
                if (ParamTree.StrktParametru.PoradiZobrazeni == null)
                    return;
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(CommonParam.sColValue);
                dataTable.Columns.Add(CommonParam.sColOrder);
                dataTable.Columns.Add(CommonParam.sColDescription);

                for (int i = 0; i < ParamTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni.Length; i++)
                {
                    // The code is Typ in the low byte plus Cislo times 256, so Typ 5 with Cislo 2
                    // gives 517; Convert.ToUInt16 throws for values outside 0 to 65535.
                    var cislo = Convert.ToUInt16((TYP)((int)ParamTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni[i].Typ + (256 * ParamTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni[i].Cislo)));
                    var poradi = ParamTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni[i].Poradi;
                    var oznaceni = ParamTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni[i].Oznaceni;
                    var dataRow = dataTable.NewRow();
                    dataRow[CommonParam.sColValue] = cislo.ToString();
                    dataRow[CommonParam.sColOrder] = poradi.ToString();
                    dataRow[CommonParam.sColDescription] = oznaceni;
                    dataTable.Rows.Add(dataRow);
                }

                // The grid is bound to a new DataView only after every row is built, so it never
                // shows a partly filled table.
                OrderGrid.ItemsSource = new DataView(dataTable);
                OrderGrid.SelectedIndex = 0;
                OrderGrid.Focus();
            }
            catch (Exception ex)
            {
                host.ShowMessage(ex.Message);
            }
        }

        internal void OnModeChanged(OBJEKTDATA item)
        {
            if (host.Device == DisplayMode.Cancel.dje_zGK6PY2CKM7FG8YT6ZLT2H)
            {
                RefreshView2();
                SelectNodeByTag(item);
            }
        }

        internal void ResetModemBits(TreeNodeStructure node)
        {
            // Only the presence of a type CisloVstupuModu_24hod_D1234_3_E3 object with number 0
            // decides the branch; the node argument is not read.
            var pouzeV10 = ParamTree.FindObjectTypCislo(TYP.CisloVstupuModu_24hod_D1234_3_E3,0);
            if (pouzeV10 != null)
            {
                // With that object present, both bits that are Enable go back to Default; Disable
                // and Default values are left as they are.
                if (ParamTree.SystemData.Bit_1_Modem == BitControl_Modem.Enable)
                {
                    ParamTree.SystemData.Bit_1_Modem = BitControl_Modem.Default;
                }

                if (ParamTree.SystemData.Bit_0_Modem == BitControl_Modem.Enable)
                {
                    ParamTree.SystemData.Bit_0_Modem = BitControl_Modem.Default;
                }
            }
            else
            {
                // Without it, the reverse applies: only Disable values go back to Default.
                if (ParamTree.SystemData.Bit_1_Modem == BitControl_Modem.Disable)
                {                    
                    ParamTree.SystemData.Bit_1_Modem = BitControl_Modem.Default;
                }

                if (ParamTree.SystemData.Bit_0_Modem == BitControl_Modem.Disable)
                {
                    ParamTree.SystemData.Bit_0_Modem = BitControl_Modem.Default;
                }
            }
        }

        internal void RefreshDefaultMarks()
        {
            // Dark blue marks a value that is still the default, and its reset button is shown
            // only once the value has been changed.
            if(currentObject is OBJEKTCISLODATA)
            {
                if (((OBJEKTCISLODATA)currentObject).NazevJeDefault)
                {
                    NameText.Foreground = System.Windows.Media.Brushes.DarkBlue;
                    NameDefaultButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    NameText.Foreground = System.Windows.Media.Brushes.Black;
                    NameDefaultButton.Visibility = Visibility.Visible;
                }

                if (((OBJEKTCISLODATA)currentObject).OznaceniJeDefault)
                {
                    LabelText.Foreground = System.Windows.Media.Brushes.DarkBlue;
                    MarkDefaultButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    LabelText.Foreground = System.Windows.Media.Brushes.Black;
                    MarkDefaultButton.Visibility = Visibility.Visible;
                }
            }

            if (currentObject is VELICINABINDATA)
            {
                RefreshTextProLogVisibility((VELICINABINDATA)currentObject);
            }

            // A setpoint has no texts of its own, so the texts of QuantityBinData are marked, when
            // that is set.
            if (currentObject is SETPOINTDATA && QuantityBinData != null)
            {
                RefreshTextProLogVisibility(QuantityBinData);
            }

            // This runs for every selected object type, including ones none of the checks above
            // match.
            HideEditButtons();
        }

        internal void RefreshTextProLogVisibility(VELICINABINDATA quantity)
        {
            if (quantity.TextProLog0JeDefault)
            {
                TextProLog0Box.Foreground = System.Windows.Media.Brushes.DarkBlue;
                TextProLog0DefaultButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                TextProLog0Box.Foreground = System.Windows.Media.Brushes.Black;
                TextProLog0DefaultButton.Visibility = Visibility.Visible;
            }

            if (quantity.TextProLog1JeDefault)
            {
                TextProLog1Box.Foreground = System.Windows.Media.Brushes.DarkBlue;
                TextProLog1DefaultButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                TextProLog1Box.Foreground = System.Windows.Media.Brushes.Black;
                TextProLog1DefaultButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The panel is hidden first, so every early exit and failed check leaves it hidden.
        /// </summary>
        internal void ShowLinkStatus(object selected)
        {
            LinkPanel.Visibility = Visibility.Collapsed;

            if (selected == null)
            {
                return;
            }

            // The hard cast throws InvalidCastException for any non-null object that is not
            // ANALOGDATA.
            var variable = (ANALOGDATA)selected;

            // The panel is shown only for input 3 under a parent whose tag passes the E3 hardware
            // check.
            if (CommonParam.jeZarizeniTypHW_E3(variable.OwnerTreeNodeStructure.Parent.Tag) && variable.Vstup == 3)
            {
                LinkPanel.Visibility = Visibility.Visible;
                if (host.CurrentTest != null)
                {
                    // The text shows sAno when the current test has the calibration-completed
                    // code, otherwise sNe_nesouhlas; with no test it shows sNedostupne.
                    CalibrationStatusBox.Text = host.CurrentTest.ContainsModuleCode(ModuleDirectory.ModuleCode.CalibrationCompleted) ? CommonCore.Properties.Resources.sAno : CommonCore.Properties.Resources.sNe_nesouhlas;
                }
                else
                {
                    CalibrationStatusBox.Text = CommonCore.Properties.Resources.sNedostupne;
                }
            }
        }

        internal bool IsElcor3Restricted()
        {
            // Gives true when the device has too few sensors for its type or lacks Umi_ELCOR3. An
            // AD131 with 3 sensors on IB0 and 4 on IB1 has 7, below 8, so it is true.
            return (ParamTree.SystemData.Typ == TYP.AD130 && (ParamTree.PocetCidelIB0 + ParamTree.PocetCidelIB1) < 2) || 
                   (ParamTree.SystemData.Typ == TYP.AD131 && (ParamTree.PocetCidelIB0 + ParamTree.PocetCidelIB1) < 8) ||
                   (ParamTree.SystemData.Typ == TYP.DIN134 && ParamTree.PocetCidelIB0 < 1) || 
                   !ParamTree.SystemData.Umi_ELCOR3;
        }

        internal void LoadTextProLogs(VELICINABINDATA quantity)
        {
            this.TextProLog0Box.Text = quantity.TextProLog0;
            this.TextProLog1Box.Text = quantity.TextProLog1;
        }

        internal void SetArchiveBit(VELICINADATA quantity, CommonCore.CommonParam.TYP_DS dataSet, bool enable)
        {
            // Only setting the bit is done; a false value changes nothing, so this method never
            // clears a bit.
            if (enable)
            {
                CommonParam.nastavBit(quantity, dataSet, enable);
            }
        }

        internal OKNODATA CreateWindowData(TYPOKNA windowType)
        {
            // The new record gets the byte form of the free input number that JeVolnyVstup returns
            // for a window setup.
            var Okno = (OKNODATA)((UPSDATA)ParamTree.Vypocty).Add(TYP.WindowSetup, (byte)((OBJEKTDATA)ParamTree.Vypocty).OwnerTreeNodeStructure.JeVolnyVstup(TYP.WindowSetup, -1));
            Okno.TypOkna = windowType;
            // The archive bit is set only when the user answers Yes; the record is added and typed
            // either way.
            if (host.AskUser(CommonCore.Properties.Resources.sArchivovatNovouVelicinu) == EventReturn.Yes)
            {
                SetArchiveBit(Okno, CommonParam.TYP_DS.TYP_DS_Setup, true);
            }

            // The model is refreshed after both the type and the archive bit are set, so the view
            // shows their final values.
            RefreshModel();

            return Okno;
        }
    }
}
