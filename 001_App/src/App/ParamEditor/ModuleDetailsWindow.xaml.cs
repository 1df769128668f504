/*
 * Shows the details of the device module that is selected in the tree. It fills the serial,
 * hardware, software, CRC, address and status boxes from the node's module info. In service view
 * it also writes hex dumps of the module's RAM and flash/EEPROM blocks, plus correction-counter
 * summaries, into outputBox. It lists the node's analog children in a grid, and one row of that
 * grid can be read back through a device command and exported as a PDF report. The constructor
 * fixes the order of work: it builds the two CorrectionRecord fields first because the dump reads
 * them, then it fills the fields and the table, then it locks the read controls if the table is
 * empty, and it settles the Read button last. flashTeplotaLiteElcor3Dict is state shared between
 * smeruj_Param, which fills it, and infoButton_Click, which prints it.
 */
using Telves.Comms.Core;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Input;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
    // =======================================================================
    /// <summary>
    /// Informace o zarizeni
    /// </summary>
    // =======================================================================
    public sealed partial class ModuleDetailsWindow : Window
    {
        /// <summary>
        /// Ulozeni strukturovaneho stromu hledaneho prvku
        /// </summary>
        // -------------------------------------------------------------------
        private TreeStructure m_Tree;
        /// <summary>
        /// Built by BuildDataTable with six columns, one of them holding the ANALOGDATA node
        /// itself, and bound to tableGrid through a DataView.
        /// </summary>
        private DataTable m_dataTable;
        /// <summary>
        /// Ukazatel na instanci zavadece
        /// </summary>
        // -------------------------------------------------------------------
        private MainWindow m_Driver;
        /// <summary>
        /// The last writer wins here. smeruj_Param first stores the ELCOR3 lite temperature flash,
        /// then the module info if present, then, for HW_E3 devices, the barometric pressure flash
        /// if present. It stays null when none of them exists, and infoButton_Click then shows a
        /// fallback message.
        /// </summary>
        private Dictionary<string, object> flashTeplotaLiteElcor3Dict;
        /// <summary>
        /// Built in the constructor only when FlashKorekcniCitac1 is non-null; otherwise it stays a
        /// default struct with a null coefficient list. Every place that reads it first checks that
        /// the same flash is non-null.
        /// </summary>
        private CorrectionRecord m_KorekcniCitac1;
        private CorrectionRecord m_KorekcniCitac2;
        /// <summary>
        /// The node that was selected when the window was built; all later methods work on this
        /// reference rather than re-reading m_Tree.SelectedNode.
        /// </summary>
        private Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure m_node;

        /// <summary>
        /// Znalost kontextu
        /// </summary>
        /// <param name="param"></param>
        /// <param name="driver"></param>
        // -------------------------------------------------------------------
        public ModuleDetailsWindow(TreeStructure param, MainWindow driver)
        {
            // Must run first, because every named control used below is created by it.
            InitializeComponent();
            m_Driver = driver;
            m_Driver.ConfigureWindowLayout(this);
            m_Tree = param;

            // The constructor casts the node's Tag straight to ZARIZENIDATA, so a node with any
            // other Tag type throws InvalidCastException and the window is never built.
            m_node = m_Tree.SelectedNode;
            // The records must exist before vypis_LoadConfigData runs below, because its
            // correction-counter sections format them.
            if (((ZARIZENIDATA)m_node.Tag).FlashKorekcniCitac1 != null)
            {
                m_KorekcniCitac1 = ToCorrectionRecord(((ZARIZENIDATA)m_node.Tag).FlashKorekcniCitac1);
            }
            if (((ZARIZENIDATA)m_node.Tag).FlashKorekcniCitac2 != null)
            {
                m_KorekcniCitac2 = ToCorrectionRecord(((ZARIZENIDATA)m_node.Tag).FlashKorekcniCitac2);
            }

            // Only the service view builds and shows the raw dump; in every other view the grid is
            // collapsed and outputBox is never filled.
            if (m_Driver.CurrentViewState == AppConstants.ViewMode.Service)
            {
                contentGrid.Visibility = Visibility.Visible;
                vypis_LoadConfigData();
            }
            else
            {
                contentGrid.Visibility = Visibility.Collapsed;
            }

            // Fills the info boxes and, for the listed types, the table; the emptiness test below
            // depends on it having run.
            smeruj_Param();

            // With no rows there is nothing to read, so the table is hidden and Read plus all
            // three radio buttons are disabled. UpdateWriteButton returns early on an empty table,
            // so they stay disabled.
            if (tableGrid.Items.Count == 0)
            {
                tablePanel.Visibility = Visibility.Collapsed;
                readButton.IsEnabled = firstReadRadio.IsEnabled = secondReadRadio.IsEnabled = thirdReadRadio.IsEnabled = false;
            }

            // Hidden by default; only the factory key flag makes it visible.
            infoButton.Visibility = Visibility.Collapsed;
            //HASP klic jen pro udaje ze vyroby
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                infoButton.Visibility = Visibility.Visible;
                // The tooltip is a panel built by the main window from a looked-up string.
                infoButton.ToolTip = m_Driver.BuildErrorPanel(StringLookup.ws(-787177566));
            }
            // This runs last, so for the types it handles with table rows its result decides Read.
            UpdateWriteButton();
        }

        /// <summary>
        /// Bound to the Help command but does nothing.
        /// </summary>
        public void OnHelpExecuted(object sender, ExecutedRoutedEventArgs e) { }

        /// <summary>
        /// Bound to the Close command; closes the window without setting DialogResult.
        /// </summary>
        public void OnCloseExecuted(object sendern, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// This handler is async void, so every failure is caught inside it and passed to
        /// HandleNackError rather than escaping to the caller. Only readButton does anything here.
        /// Each checked radio button sends its own sub-command; if none is checked, readResult
        /// stays a fresh default structReadData.
        /// </summary>
        private async void vyvolej_PrikazCtenaEditace(object sender)
        {
            try
            {
                if (sender == readButton)
                {
                    // The hidden sixth column holds the ANALOGDATA node itself, and this key must
                    // match the one used in BuildDataTable. No selected row throws here and
                    // ends in the catch below.
                    ANALOGDATA param = (ANALOGDATA)((DataRowView)tableGrid.SelectedItem).Row.Field<object>(StringLookup.ws(-787202115));

                    // The command receives the selected ANALOGDATA, the tree and a configuration
                    // value in this order.
                    object[] data = new object[] { param, m_Tree, MainApplication.GetConfigValueA() };
                    structReadData readResult = new structReadData();

                    if (firstReadRadio.IsChecked == true)
                    {
                        readResult = await m_Driver.ExecuteDeviceOperationAsync(COMMAND.Kal_korekce, SUB_COMMAND.alignRead1, data);
                    }
                    if (secondReadRadio.IsChecked == true)
                    {
                        readResult = await m_Driver.ExecuteDeviceOperationAsync(COMMAND.Kal_korekce, SUB_COMMAND.alignRead2, data);
                    }
                    if (thirdReadRadio.IsChecked == true)
                    {
                        readResult = await m_Driver.ExecuteDeviceOperationAsync(COMMAND.Kal_korekce, SUB_COMMAND.alignRead3, data);
                    }

                    // The confirmation is shown before the export and the close, so it appears
                    // even if the cast or the export below throws.
                    m_Driver.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);

                    // The returned lines and the read quantity feed a ReadValues PDF export.
                    AppConstants.ExportSettings param1 = new AppConstants.ExportSettings();
                    param1.Kind = AppConstants.ExportKind.ReadValues;
                    param1.Source = param;
                    // Any dataObject that is not a List<string> throws InvalidCastException here,
                    // which ends in the catch and skips the export.
                    param1.Lines = (List<string>)readResult.dataObject;
                    m_Driver.ExportReportToPdf(null, param1, string.Empty, m_Tree);
                    // Setting DialogResult needs the window to have been opened with ShowDialog;
                    // WPF throws otherwise, and that exception would also reach the catch.
                    DialogResult = true;
                    Close();
                }
            }
            catch (Exception ex)
            {
                m_Driver.HandleNackError(ex, true);
            }
        }

        /// <summary>
        /// Fills the info boxes from ModulInfo according to the node type, picks which data backs
        /// the info dictionary, sets whether the status and pressure panels are shown, and builds
        /// the analog table for the types that have one.
        /// </summary>
        private void smeruj_Param()
        {
            // A later step may overwrite this dictionary: the ModulInfo block below replaces it,
            // and for HW_E3 devices the barometric flash replaces it again.
            if (((ZARIZENIDATA)m_node.Tag).FlashTeplotaLiteELCOR3 != null)
                flashTeplotaLiteElcor3Dict = ((ZARIZENIDATA)m_node.Tag).FlashTeplotaLiteELCOR3.ToDictionary();

            if (((ZARIZENIDATA)m_node.Tag).ModulInfo != null)
            {
                flashTeplotaLiteElcor3Dict = ((ZARIZENIDATA)m_node.Tag).ModulInfo.ToDictionary();

                // Each case casts ModulInfo to the class it expects for that type, so a mismatch
                // throws InvalidCastException. Types not listed leave the boxes as the XAML
                // defines them.
                switch (m_node.Tag.Typ)
                {
                    case TYP.DI3:
                    case TYP.DO12:
                    case TYP.RS485:
                    case TYP.USB:
                    case TYP.HWMBUS:
                        // These types leave crcBox untouched, unlike the branches that clear it or
                        // fill it.
                        var param3 = (PARAMDIO8)((ZARIZENIDATA)m_node.Tag).ModulInfo;
                        serialBox.Text = param3.VyrobniCislo.ToString();
                        hwVersionBox.Text = param3.VerzeHW;
                        swVersionBox.Text = param3.VerzeSW;
                        addressBox.Text = param3.AdresaModulu.ToString();
                        statusBox.Text = stringStatus(param3.Status, Constants.TXTPoleSStatusDIO8);
                        break;

                    case TYP.Kal_korekce:
                    case TYP.HW_EL2:
                        var tlakTeplota = (PARAMTLAKTEPLOTA)((ZARIZENIDATA)m_node.Tag).ModulInfo;
                        serialBox.Text = tlakTeplota.VyrobniCislo.ToString();
                        hwVersionBox.Text = tlakTeplota.VerzeHW;
                        swVersionBox.Text = tlakTeplota.VerzeSW;
                        // These types have no CRC to show, so the box is explicitly emptied.
                        crcBox.Text = string.Empty;
                        addressBox.Text = tlakTeplota.AdresaModulu.ToString();
                        statusBox.Text = stringStatus(tlakTeplota.Status, Constants.TXTPoleSStatusEDT);
                        break;

                    case TYP.SCR_NAMUR:
                    case TYP.SCR_NAMUR2:
                    case TYP.SCR_NAMUR3:
                        var scrNamur = (PARAMSCRNAMUR3)((ZARIZENIDATA)m_node.Tag).ModulInfo;
                        serialBox.Text = scrNamur.VyrobniCislo.ToString();
                        hwVersionBox.Text = scrNamur.VerzeHW;
                        swVersionBox.Text = scrNamur.VerzeSW;
                        // The loader and application CRCs are both formatted with the same format
                        // string and joined by a separator string.
                        crcBox.Text = scrNamur.CRC_LDR_Vypoctene.ToString(StringLookup.ws(-787204492)) + StringLookup.ws(-787203248) + scrNamur.CRC_APP_Vypoctene.ToString(StringLookup.ws(-787204492));
                        addressBox.Text = scrNamur.AdresaModulu.ToString();
                        statusBox.Text = stringStatus(scrNamur.Status, Constants.TXTPoleSStatusEncoderHF);
                        break;

                    case TYP.HW_EL3:
                    case TYP.HW_EL3M:
                    case TYP.HW_EL4:
                    case TYP.HW_EL5:
                    case TYP.ET:
                    case TYP.PT:
                        var modul2 = (PARAMMAXIELCOR)((ZARIZENIDATA)m_node.Tag).ModulInfo;
                        // The common fields are read through a PARAMDIO8 cast, while the program
                        // CRC is read from the PARAMMAXIELCOR type itself.
                        serialBox.Text = ((PARAMDIO8)modul2).VyrobniCislo.ToString();
                        hwVersionBox.Text = ((PARAMDIO8)modul2).VerzeHW;
                        swVersionBox.Text = ((PARAMDIO8)modul2).VerzeSW;
                        crcBox.Text = modul2.CRCProgramu.ToString(StringLookup.ws(-787204492));

                        addressBox.Text = ((PARAMDIO8)modul2).AdresaModulu.ToString();
                        statusBox.Text = stringStatus(((PARAMDIO8)modul2).Status, Constants.TXTPoleSStatusHWElcor2);
                        break;

                    case TYP.EDT129:
                        var edt129 = (PARAMEDT129)((ZARIZENIDATA)m_node.Tag).ModulInfo;
                        serialBox.Text = edt129.VyrobniCislo.ToString();
                        hwVersionBox.Text = edt129.VerzeHW;
                        swVersionBox.Text = edt129.VerzeSW;
                        crcBox.Text = string.Empty;
                        addressBox.Text = edt129.AdresaModulu.ToString();
                        statusBox.Text = stringStatus(edt129.Status, Constants.TXTPoleSStatusEDT129);
                        break;

                    case TYP.PT4W:
                        var PT4W = (PARAMTEPLOTA_4W)((ZARIZENIDATA)m_node.Tag).ModulInfo;
                        serialBox.Text = PT4W.VyrobniCislo.ToString();
                        hwVersionBox.Text = PT4W.VerzeHW;
                        swVersionBox.Text = PT4W.VerzeSW;
                        crcBox.Text = string.Empty;
                        addressBox.Text = PT4W.AdresaModulu.ToString();
                        statusBox.Text = stringStatus(PT4W.Status, Constants.TXTPoleSStatusPT4W);
                        break;

                    case TYP.EncoderHF:
                    case TYP.EncoderHF_G01:
                    case TYP.EncoderHF_UR4:
                    case TYP.EncoderUR3:
                    case TYP.EncoderInd:
                        // The encoder types share the PARAM_EXT1 layout and the same two-CRC
                        // display as the SCR_NAMUR types, and they also use the EncoderHF status
                        // texts.
                        var param2 = (PARAM_EXT1)((ZARIZENIDATA)m_node.Tag).ModulInfo;
                        serialBox.Text = param2.VyrobniCislo.ToString();
                        hwVersionBox.Text = param2.VerzeHW;
                        swVersionBox.Text = param2.VerzeSW;
                        crcBox.Text = param2.CRC_LDR_Vypoctene.ToString(StringLookup.ws(-787204492)) + StringLookup.ws(-787203248) + param2.CRC_APP_Vypoctene.ToString(StringLookup.ws(-787204492));
                        addressBox.Text = param2.AdresaModulu.ToString();
                        statusBox.Text = stringStatus(param2.Status, Constants.TXTPoleSStatusEncoderHF);
                        break;
                }

                // This must follow the switch, which is what puts the serial number into
                // serialBox. uint.Parse reads it back from the text; a type the switch leaves out
                // keeps the box empty, and there is nothing to swap.
                if (m_Tree.ConstParam.Umi_a_ma_CidloLite && serialBox.Text != string.Empty)
                {
                    serialBox.Text = Telves.Comms.Core.ElgasConvert.ProhodLong(uint.Parse(serialBox.Text)).ToString();
                }
            }

            // The status panel is shown for every type except HW_E3 and HW_E2 devices, Kal_korekce
            // and HW_EL2.
            if (CommonCore.CommonParam.jeZarizeniTypHW_E3(m_node.Tag) == false && CommonCore.CommonParam.jeZarizeniTypHW_E2(m_node.Tag) == false && m_node.Tag.Typ != TYP.Kal_korekce && !(m_node.Tag.Typ == TYP.HW_EL2))
            {
                statusPanel.Visibility = Visibility.Visible;
            }
            else
            {
                statusPanel.Visibility = Visibility.Collapsed;
            }

            // For HW_E3 devices the pressure panel is always hidden, and the barometric flash,
            // when present, becomes the dictionary shown by the info button.
            if (CommonCore.CommonParam.jeZarizeniTypHW_E3(m_node.Tag))
            {
                pressurePanel.Visibility = Visibility.Collapsed;
                if ((EntityFabric)((ZARIZENIDATA)m_node.Tag).FlashBaromTlak != null)
                {
                    flashTeplotaLiteElcor3Dict = ((ZARIZENIDATA)m_node.Tag).FlashBaromTlak.ToDictionary();
                }
            }

            // Only these types get an analog table; for any other type tableGrid stays empty and
            // the constructor disables reading.
            if (Telves.Comms.Core.Enums.In(m_node.Tag.Typ,
                                                 TYP.Kal_korekce,
                                                 TYP.HW_EL2,
                                                 TYP.PT4W,
                                                 TYP.Teplota,
                                                 TYP.EDT129,
                                                 TYP.HW_EL3,
                                                 TYP.HW_EL4,
                                                 TYP.HW_EL5,
                                                 TYP.AI2,
                                                 TYP.HART,
                                                 TYP.TeplotaTlak,
                                                 TYP.AI2Trf,
                                                 TYP.AX3,
                                                 TYP.HW_EL3M,
                                                 TYP.ET,
                                                 TYP.EncoderHF,
                                                 TYP.EncoderInd,
                                                 TYP.EncoderHF_G01))
                BuildDataTable();
        }

        /// <summary>
        /// Turns a status bit mask into text. Bit i selects statusErr[i], and each set bit with a
        /// non-empty key whose resource text is non-empty adds that text plus a separator. For
        /// example, status 5 sets bits 0 and 2, so entries 0 and 2 are appended in that order. If
        /// nothing is added, the OK resource text is returned.
        /// </summary>
        private string stringStatus(ulong status, string[] statusErr)
        {
            string st = string.Empty;

            for (int i = 0; i < statusErr.Length; ++i)
            {
                // The one is shifted as a ulong, so bits above 31 are tested correctly; only as
                // many bits as statusErr has entries are checked.
                if (((status & Convert.ToUInt64(1) << i) > 0) && (statusErr[i].Length != 0))
                {
                    string str = ResourceString.GetString(statusErr[i]);
                    if (str != string.Empty)
                        st += str + StringLookup.ws(-787202933);
                }
            }

            if (st.Length == 0)
                st = CommonCore.Properties.Resources.sOK;

            return st;
        }

        /// <summary>
        /// Passes the clicked button along, because vyvolej_PrikazCtenaEditace acts only when the
        /// sender is readButton.
        /// </summary>
        private void btn_tlacitko_Click(object sender, RoutedEventArgs e)
        {
            vyvolej_PrikazCtenaEditace(sender);
        }

        /// <summary>
        /// Rebuilds outputBox as a text dump. Each block present is appended in a fixed order:
        /// module RAM, pressure EEPROM, temperature flash, ELCOR3 lite flash, pressure-temperature
        /// EEPROM, barometric flash, the two current-input flashes, the two correction counters,
        /// encoder info, keyboard info and module configuration. Every block after the first is
        /// preceded by a separator when the box already has text. The hex blocks print eight
        /// two-byte items per line after an offset label.
        /// </summary>
        private void vypis_LoadConfigData()
        {
            outputBox.Clear();
            ZARIZENIDATA zarizeniData = m_node.Tag as ZARIZENIDATA;
            if (zarizeniData != null)
            {
                // The RAM dump is written only for a non-null, non-empty array.
                bool result1 = zarizeniData.RamModulu != null
                            && zarizeniData.RamModulu.Length > 0;

                if (result1)
                {
                    for (int i = 0; i <= (zarizeniData.RamModulu.Length / 2 - 1) / 8; ++i)
                    {
                        // The RAM label is the item index i*8, cast to ushort, not a byte offset.
                        outputBox.AppendText(String.Format(StringLookup.ws(-787177887), (ushort)(i * 8)));
                        for (int j = 0; j < 8; ++j) // Process 16 bytes per line
                        {
                            // Stops the last, partial line once every whole two-byte item has been
                            // printed.
                            if (i * 8 + j >= zarizeniData.RamModulu.Length / 2)
                                break;

                            // Each item is formatted from the pair of bytes at even index 2k and
                            // 2k+1, passed in that order.
                            outputBox.AppendText(String.Format(StringLookup.ws(-787177902), zarizeniData.RamModulu[i * 8 * 2 + j * 2], zarizeniData.RamModulu[i * 8 * 2 + j * 2 + 1]));
                        }
                        outputBox.AppendText(StringLookup.ws(-787191316));
                    }
                    //ELX
                    if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && m_node.Tag.Typ == TYP.EncoderUR3)
                    {
                        if (zarizeniData.RamModulu[0] == ((byte)'B'))
                            this.Title += StringLookup.ws(-787177914);
                        if (zarizeniData.RamModulu[0] == ((byte)'K'))
                            this.Title += StringLookup.ws(-787177947);
                    }
                }

                if (m_node.Tag is ZARIZENIDATA)
                {
                    // Unlike the blocks after it, this one does not check Data for null before
                    // reading its length.
                    if (zarizeniData.AnalogEepromTlak != null &&
                        zarizeniData.AnalogEepromTlak.Data.Length > 0)
                    {
                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        // Each block header is built from two resource texts plus fixed separator
                        // strings.
                        outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177980)) + StringLookup.ws(-787202851)
                            + Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177729)) + StringLookup.ws(-787191333));

                        for (int i = 0; i <= (zarizeniData.AnalogEepromTlak.Data.Length / 2 - 1) / 8; ++i)
                        {
                            // The label here is a byte offset, i*16, cast to byte, so it wraps
                            // back to 0 from the seventeenth line on; several of the blocks below
                            // use the same label.
                            outputBox.AppendText(String.Format(StringLookup.ws(-787177774), (byte)(i * 16)));
                            for (int j = 0; j < 8; ++j) // Process 16 bytes per line
                            {
                                if (i * 8 + j >= zarizeniData.AnalogEepromTlak.Data.Length / 2)
                                    break;

                                outputBox.AppendText(String.Format(StringLookup.ws(-787177902), zarizeniData.AnalogEepromTlak.Data[i * 8 * 2 + j * 2], zarizeniData.AnalogEepromTlak.Data[i * 8 * 2 + j * 2 + 1]));
                            }
                            outputBox.AppendText(StringLookup.ws(-787191316));
                        }
                    }

                    if (zarizeniData.AnalogFlashTeplota != null &&
                        zarizeniData.AnalogFlashTeplota.Data != null &&
                        zarizeniData.AnalogFlashTeplota.Data.Length > 0)
                    {
                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177980)) + StringLookup.ws(-787202851)
                            + Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177789)) + StringLookup.ws(-787191333));

                        for (int i = 0; i <= (zarizeniData.AnalogFlashTeplota.Data.Length / 2 - 1) / 8; ++i)
                        {
                            outputBox.AppendText(String.Format(StringLookup.ws(-787177774), (byte)(i * 16)));
                            for (int j = 0; j < 8; ++j) // Process 16 bytes per line
                            {
                                if (i * 8 + j >= zarizeniData.AnalogFlashTeplota.Data.Length / 2)
                                    break;

                                outputBox.AppendText(String.Format(StringLookup.ws(-787177902), zarizeniData.AnalogFlashTeplota.Data[i * 8 * 2 + j * 2], zarizeniData.AnalogFlashTeplota.Data[i * 8 * 2 + j * 2 + 1]));
                            }
                            outputBox.AppendText(StringLookup.ws(-787191316));
                        }
                    }

                    // This block's lines are labelled with i*8, per the existing note, and it ends
                    // with a line stating whether the CRC, the factory signature and the service
                    // signature are OK, each chosen from one of two resource texts.
                    if (zarizeniData.FlashTeplotaLiteELCOR3 != null &&
                        zarizeniData.FlashTeplotaLiteELCOR3.Data != null &&
                        zarizeniData.FlashTeplotaLiteELCOR3.Data.Length > 0)
                    {
                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177980)) + StringLookup.ws(-787202851)
                            + Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177789)) + StringLookup.ws(-787191333));

                        for (int i = 0; i <= (zarizeniData.FlashTeplotaLiteELCOR3.Data.Length / 2 - 1) / 8; ++i)
                        {
                            outputBox.AppendText(String.Format(StringLookup.ws(-787177774), (byte)(i * 8))); //8 values only here
                            for (int j = 0; j < 8; ++j) // Process 16 bytes per line
                            {
                                if (i * 8 + j >= zarizeniData.FlashTeplotaLiteELCOR3.Data.Length / 2)
                                    break;

                                outputBox.AppendText(String.Format(StringLookup.ws(-787177902), zarizeniData.FlashTeplotaLiteELCOR3.Data[i * 8 * 2 + j * 2], zarizeniData.FlashTeplotaLiteELCOR3.Data[i * 8 * 2 + j * 2 + 1]));
                            }
                            outputBox.AppendText(StringLookup.ws(-787191316));
                        }

                        outputBox.AppendText(StringLookup.ws(-787202933) + String.Format(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177797)),
                                                                        zarizeniData.FlashTeplotaLiteELCOR3.CRC_OK ? Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177831)) : Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177810)),
                                                                        zarizeniData.FlashTeplotaLiteELCOR3.SignFactory_OK ? Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177831)) : Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177810)),
                                                                        zarizeniData.FlashTeplotaLiteELCOR3.SignService_OK ? Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177831)) : Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177810))) + StringLookup.ws(-787191316));
                    }

                    // Here the label is the int i*16, so it does not wrap as the byte-cast labels
                    // do.
                    if (zarizeniData.AnalogEepromTlakTeplota != null &&
                        zarizeniData.AnalogEepromTlakTeplota.Data != null &&
                        zarizeniData.AnalogEepromTlakTeplota.Data.Length > 0)
                    {
                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177980)) + StringLookup.ws(-787202851)
                            + Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177849)) + StringLookup.ws(-787191333));

                        for (int i = 0; i <= (zarizeniData.AnalogEepromTlakTeplota.Data.Length / 2 - 1) / 8; ++i)
                        {
                            outputBox.AppendText(String.Format(StringLookup.ws(-787177774), i * 16));
                            for (int j = 0; j < 8; ++j) // Process 16 bytes per line
                            {
                                if (i * 8 + j >= zarizeniData.AnalogEepromTlakTeplota.Data.Length / 2)
                                    break;

                                outputBox.AppendText(String.Format(StringLookup.ws(-787177902), zarizeniData.AnalogEepromTlakTeplota.Data[i * 8 * 2 + j * 2], zarizeniData.AnalogEepromTlakTeplota.Data[i * 8 * 2 + j * 2 + 1]));
                            }
                            outputBox.AppendText(StringLookup.ws(-787191316));
                        }
                    }

                    if (zarizeniData.FlashBaromTlak != null &&
                        zarizeniData.FlashBaromTlak.Data != null &&
                        zarizeniData.FlashBaromTlak.Data.Length > 0)
                    {
                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177980)) + StringLookup.ws(-787202851) + Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787178141)) + StringLookup.ws(-787191333));

                        for (int i = 0; i <= (zarizeniData.FlashBaromTlak.Data.Length / 2 - 1) / 8; ++i)
                        {
                            outputBox.AppendText(String.Format(StringLookup.ws(-787177774), (byte)(i * 16)));
                            for (int j = 0; j < 8; ++j) // Process 16 bytes per line
                            {
                                if (i * 8 + j >= zarizeniData.FlashBaromTlak.Data.Length / 2)
                                    break;

                                outputBox.AppendText(String.Format(StringLookup.ws(-787177902), zarizeniData.FlashBaromTlak.Data[i * 8 * 2 + j * 2], zarizeniData.FlashBaromTlak.Data[i * 8 * 2 + j * 2 + 1]));
                            }
                            outputBox.AppendText(StringLookup.ws(-787191316));
                        }
                    }

                    // The header adds the 1-based input number, read from the object the
                    // current-value address points to. That object must cast through ANALOGDATA to
                    // VELICINADATA, or an InvalidCastException is thrown.
                    if (zarizeniData.AnalogFlashProud1 != null &&
                       zarizeniData.AnalogFlashProud1.Data != null &&
                       zarizeniData.AnalogFlashProud1.Data.Length > 0)
                    {
                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));
                        int ptr = ((VELICINADATA)(ANALOGDATA)zarizeniData.AnalogFlashProud1.AdresaOkamzitychHodnot.TypCisloObjekt).Vstup + 1;
                        outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177980)) + StringLookup.ws(-787202851)
                            + Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787178149)) + StringLookup.ws(-787202851) + ptr.ToString() + StringLookup.ws(-787191333));

                        for (int i = 0; i <= (zarizeniData.AnalogFlashProud1.Data.Length / 2 - 1) / 8; ++i)
                        {
                            outputBox.AppendText(String.Format(StringLookup.ws(-787177774), (byte)(i * 16)));
                            for (int j = 0; j < 8; ++j) // Process 16 bytes per line
                            {
                                if (i * 8 + j >= zarizeniData.AnalogFlashProud1.Data.Length / 2)
                                    break;

                                outputBox.AppendText(String.Format(StringLookup.ws(-787177902),
                                                       zarizeniData.AnalogFlashProud1.Data[i * 8 * 2 + j * 2],
                                                       zarizeniData.AnalogFlashProud1.Data[i * 8 * 2 + j * 2 + 1]));
                            }
                            outputBox.AppendText(StringLookup.ws(-787191316));
                        }
                    }

                    if (zarizeniData.AnalogFlashProud2 != null &&
                       zarizeniData.AnalogFlashProud2.Data != null &&
                       zarizeniData.AnalogFlashProud2.Data.Length > 0)
                    {
                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        int ptr = ((VELICINADATA)(ANALOGDATA)zarizeniData.AnalogFlashProud2.AdresaOkamzitychHodnot.TypCisloObjekt).Vstup + 1;
                        outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177980)) + StringLookup.ws(-787202851)
                            + Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787178149)) + StringLookup.ws(-787202851) + ptr.ToString() + StringLookup.ws(-787191333));

                        for (int i = 0; i <= (zarizeniData.AnalogFlashProud2.Data.Length / 2 - 1) / 8; ++i)
                        {
                            outputBox.AppendText(String.Format(StringLookup.ws(-787177774), (byte)(i * 16)));
                            for (int j = 0; j < 8; ++j) // Process 16 bytes per line
                            {
                                if (i * 8 + j >= zarizeniData.AnalogFlashProud2.Data.Length / 2)
                                    break;

                                outputBox.AppendText(String.Format(StringLookup.ws(-787177902),
                                                       zarizeniData.AnalogFlashProud2.Data[i * 8 * 2 + j * 2],
                                                       zarizeniData.AnalogFlashProud2.Data[i * 8 * 2 + j * 2 + 1]));
                            }
                            outputBox.AppendText(StringLookup.ws(-787191316));
                        }
                    }

                    // Because && binds tighter than ||, this reads as: module counter 1, or
                    // (sensor node and counter 1), or gas meter counter 1, combined with a
                    // non-empty counter 1 flash.
                    if ((this.m_Tree.JeKorekcniCitacModulu1 || (m_Driver.IsSensorNode(m_Tree) && m_Tree.JeKorekcniCitac1 || m_Tree.JeCitacPlynomeru1)) &&
                        (zarizeniData.FlashKorekcniCitac1 != null && zarizeniData.FlashKorekcniCitac1.Data != null) &&
                         zarizeniData.FlashKorekcniCitac1.Data.Length > 0)
                    {
                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        int dataLengthInByte = zarizeniData.FlashKorekcniCitac1.Data.Length;
                        byte[] data = zarizeniData.FlashKorekcniCitac1.Data;

                        outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177980)) + StringLookup.ws(-787202851)
                                                                              + ResourceString.GetString(StringLookup.ws(-787178167)) + StringLookup.ws(-787178180));

                        for (int i = 0; i <= ((dataLengthInByte + 1) / 2 - 1) / 8; ++i)
                        {
                            outputBox.AppendText(String.Format(StringLookup.ws(-787177774), (byte)(i * 16)));
                            for (int j = 0; j < 8; ++j) // Process 16 bytes per line
                            {
                                if (i * 8 + j >= (dataLengthInByte + 1) / 2)
                                    break;

                                // True only for the lone last byte of an odd-length array, which
                                // is printed with a one-byte format instead of a pair.
                                if (i * 8 * 2 + j * 2 + 1 == dataLengthInByte)
                                {
                                    outputBox.AppendText(String.Format(StringLookup.ws(-787178200), data[i * 8 * 2 + j * 2]));
                                }
                                else
                                {
                                    outputBox.AppendText(String.Format(StringLookup.ws(-787177902), data[i * 8 * 2 + j * 2], data[i * 8 * 2 + j * 2 + 1]));
                                }
                            }
                            outputBox.AppendText(StringLookup.ws(-787191316));
                        }

                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        // Gas-meter-capable devices use the nine-field summary, which adds meter
                        // type, digit and correction per digit; all others use the five-field
                        // summary. Within each, a record marked tableEnabled prints only a fixed
                        // text. Otherwise the summary is followed by the coefficient lines when
                        // coefficients exist, or, when there are none, a summary is printed with a
                        // different resource key.
                        if (this.m_Tree.ConstParam.UmiBytPlynomer)
                        {
                            // Safe to read here because m_KorekcniCitac1 was built in the
                            // constructor whenever FlashKorekcniCitac1 is non-null, as the
                            // condition above requires.
                            if (m_KorekcniCitac1.tableEnabled)
                            {
                                outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787178214)) + StringLookup.ws(-787202933));
                            }
                            else if (m_KorekcniCitac1.tabCoefficients.Count > 0)
                            {
                                AppendCorrectionDouble(StringLookup.ws(-787177988), m_KorekcniCitac1);
                                AppendTableCoefficients(m_KorekcniCitac1);
                            }
                            else
                            {
                                AppendCorrectionDouble(StringLookup.ws(-787178038), m_KorekcniCitac1);
                            }
                        }
                        else
                        {
                            if (m_KorekcniCitac1.tableEnabled)
                            {
                                outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787178214)) + StringLookup.ws(-787202933));
                            }
                            else if (m_KorekcniCitac1.tabCoefficients.Count > 0)
                            {
                                AppendCorrectionSingle(StringLookup.ws(-787178096), m_KorekcniCitac1);
                                AppendTableCoefficients(m_KorekcniCitac1);
                            }
                            else
                            {
                                AppendCorrectionSingle(StringLookup.ws(-787178370), m_KorekcniCitac1);
                            }
                        }
                    }

                    // Counter 2 has no gas meter alternative, unlike counter 1; otherwise this
                    // mirrors the counter 1 section, with its own header text.
                    if ((m_Tree.JeKorekcniCitacModulu2 || (m_Driver.IsSensorNode(m_Tree) && m_Tree.JeKorekcniCitac2)) &&
                        (zarizeniData.FlashKorekcniCitac2 != null && zarizeniData.FlashKorekcniCitac2.Data != null) &&
                       zarizeniData.FlashKorekcniCitac2.Data.Length > 0)
                    {
                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        int dataLengthInByte = zarizeniData.FlashKorekcniCitac2.Data.Length;
                        byte[] data = zarizeniData.FlashKorekcniCitac2.Data;

                        outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177980)) + StringLookup.ws(-787202851)
                                                                              + ResourceString.GetString(StringLookup.ws(-787178167)) + StringLookup.ws(-787178428));

                        for (int i = 0; i <= ((dataLengthInByte + 1) / 2 - 1) / 8; ++i)
                        {
                            outputBox.AppendText(String.Format(StringLookup.ws(-787177774), (byte)(i * 16)));
                            for (int j = 0; j < 8; ++j) // Process 16 bytes per line
                            {
                                if (i * 8 + j >= (dataLengthInByte + 1) / 2)
                                    break;

                                if (i * 8 * 2 + j * 2 + 1 == dataLengthInByte)
                                {
                                    outputBox.AppendText(String.Format(StringLookup.ws(-787178200), data[i * 8 * 2 + j * 2]));
                                }
                                else
                                {
                                    outputBox.AppendText(String.Format(StringLookup.ws(-787177902), data[i * 8 * 2 + j * 2], data[i * 8 * 2 + j * 2 + 1]));
                                }
                            }
                            outputBox.AppendText(StringLookup.ws(-787191316));
                        }

                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        if (m_Tree.ConstParam.UmiBytPlynomer)
                        {
                            if (m_KorekcniCitac2.tableEnabled)
                            {
                                outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787178214)) + StringLookup.ws(-787202933));
                            }
                            else if (m_KorekcniCitac2.tabCoefficients.Count > 0)
                            {
                                AppendCorrectionDouble(StringLookup.ws(-787177988), m_KorekcniCitac2);
                                AppendTableCoefficients(m_KorekcniCitac2);
                            }
                            else
                            {
                                AppendCorrectionDouble(StringLookup.ws(-787178038), m_KorekcniCitac2);
                            }
                        }
                        else
                        {
                            if (m_KorekcniCitac2.tableEnabled)
                            {
                                outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787178214)) + StringLookup.ws(-787202933));
                            }
                            else if (m_KorekcniCitac2.tabCoefficients.Count > 0)
                            {
                                AppendCorrectionSingle(StringLookup.ws(-787178096), m_KorekcniCitac2);
                                AppendTableCoefficients(m_KorekcniCitac2);
                            }
                            else
                            {
                                AppendCorrectionSingle(StringLookup.ws(-787178370), m_KorekcniCitac2);
                            }
                        }
                    }

                    // PlynDrev devices with a correction counter 1 flash always show it in the
                    // single format, without the flags checked above.
                    if (this.m_node.Tag.Typ == TYP.PlynDrev && zarizeniData.FlashKorekcniCitac1 != null)
                    {
                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        // The record exists because the constructor built it from the same
                        // non-null flash; no hex dump is written in this path, only the summary.
                        if (m_KorekcniCitac1.tableEnabled)
                        {
                            outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787178214)) + StringLookup.ws(-787202933));
                        }
                        else if (m_KorekcniCitac1.tabCoefficients.Count > 0)
                        {
                            AppendCorrectionSingle(StringLookup.ws(-787178096), m_KorekcniCitac1);
                            AppendTableCoefficients(m_KorekcniCitac1);
                        }
                        else
                        {
                            AppendCorrectionSingle(StringLookup.ws(-787178370), m_KorekcniCitac1);
                        }
                    }

                    // Shown for these three types when either Namur source has encoder info lines.
                    if (Telves.Comms.Core.Enums.In(this.m_node.Tag.Typ,
                            TYP.SCR_NAMUR2,
                            TYP.EncoderHF,
                            TYP.EncoderInd) &&
                            ((zarizeniData.Namur1 != null && zarizeniData.Namur1.InformaceEnkoderList.Count > 0) ||
                            (zarizeniData.Namur2 != null && zarizeniData.Namur2.InformaceEnkoderList.Count > 0)))
                    {
                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        // This test runs after the line above may have appended a separator, so a
                        // box that already had text gets two separators before the header.
                        outputBox.AppendText(outputBox.Text.Length > 0 ? StringLookup.ws(-787191316) : string.Empty);
                        outputBox.AppendText(ResourceString.GetString(StringLookup.ws(-787177980)) + StringLookup.ws(-787202851)
                            + ResourceString.GetString(StringLookup.ws(-787178448)) + StringLookup.ws(-787191333));
                        if (zarizeniData.Namur1 != null)
                        {
                            // Namur1 lines are appended exactly as stored, with no separator added
                            // between them.
                            foreach (string s in zarizeniData.Namur1.InformaceEnkoderList)
                            {
                                outputBox.AppendText(s);
                            }
                        }
                        // Namur2 gets its own header, using the same resource key, only when its
                        // list is non-empty.
                        if (zarizeniData.Namur2?.InformaceEnkoderList.Count > 0)
                        {
                            outputBox.AppendText(StringLookup.ws(-787191316));
                            outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177980)) + StringLookup.ws(-787202851)
                                + ResourceString.GetString(StringLookup.ws(-787178448)) + StringLookup.ws(-787191333));
                            foreach (string s in zarizeniData.Namur2?.InformaceEnkoderList)
                            {
                                outputBox.AppendText(s);
                            }
                        }
                    }

                    // For SCR_NAMUR3 the encoder lines come from the SCR object, and each is
                    // followed by a separator.
                    if (m_node.Tag.Typ == TYP.SCR_NAMUR3 && !zarizeniData.SCR.IsEmpty())
                    {
                        if (zarizeniData.SCR.InformaceEnkoderList.Count > 0)
                        {
                            if (outputBox.Text.Length > 0)
                                outputBox.AppendText(StringLookup.ws(-787191316));

                            outputBox.AppendText(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787177980)) + StringLookup.ws(-787202851)
                                + ResourceString.GetString(StringLookup.ws(-787178450)) + StringLookup.ws(-787191333));
                            for (int i = 0; i < zarizeniData.SCR.InformaceEnkoderList.Count; i++)
                            {
                                outputBox.AppendText(zarizeniData.SCR.InformaceEnkoderList[i] + StringLookup.ws(-787191316));
                            }
                        }
                    }

                    if (zarizeniData.Klavesnice != null &&
                        zarizeniData.Klavesnice.Data?.Length > 0)
                    {
                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        // One resource format line with the keyboard's firmware, CRC and Id, in
                        // that order.
                        outputBox.AppendText(string.Format(Telves.Comms.Core.ResourceString.GetString(StringLookup.ws(-787178490)),
                                                        zarizeniData.Klavesnice.FW,
                                                        zarizeniData.Klavesnice.CRC,
                                                        zarizeniData.Klavesnice.Id));
                    }

                    // For HW_E3 devices with at least one configured module, the configuration
                    // text is formatted for the system object's type.
                    if (CommonCore.CommonParam.jeZarizeniTypHW_E3(m_node.Tag)
                        && m_Tree.ZarizeniHW.KonfiguraceModulu != null
                        && m_Tree.ZarizeniHW.KonfiguraceModulu.Moduly.Count > 0)
                    {
                        if (outputBox.Text.Length > 0)
                            outputBox.AppendText(StringLookup.ws(-787191316));

                        var rmrk = m_Tree.ZarizeniHW.KonfiguraceModulu.ToString(((OBJEKTDATA)m_Tree.SystemData).Typ);

                        outputBox.AppendText(rmrk);
                    }
                }
            }
        }

        /// <summary>
        /// For the listed types with table rows, Read is enabled unless the input is a base
        /// quantity. The metrological key or the report window's aqg flag overrides that. Other
        /// types, and an empty table, keep their current state.
        /// </summary>
        internal void UpdateWriteButton()
        {
            if (tableGrid.Items.Count == 0)
            {
                return;
            }
            switch (m_node.Tag.Typ)
            {
                case TYP.Teplota:
                case TYP.Kal_korekce:
                case TYP.HW_EL2:
                case TYP.Tlak:
                case TYP.TeplotaTlak:
                case TYP.PT4W:
                    // For example, a base quantity with neither the metrological key nor the
                    // report window's flag set gives false, and setting either flag makes it true
                    // again.
                    readButton.IsEnabled = !((ZARIZENIDATA)m_node.Tag).Bit_ZakladniVelicina
                                           || AHoHASP.HASP.HaspInfo.jeMetrologickyKlic
                                           || m_Driver.ActiveReportWindow.isLocked;
                    break;
            }
        }

        /// <summary>
        /// Prints the shared dictionary in a message, but only for ELCOR3-capable systems. A string
        /// value prints as key, separator and value. A List&lt;object&gt; prints the key and then
        /// its items with running indexes, expanding dictionary items pair by pair. Any other
        /// value, null included, adds a fixed text. A null dictionary and an empty result each show
        /// their own message.
        /// </summary>
        private void infoButton_Click(object sender, RoutedEventArgs e)
        {
            if (((OBJEKTDATA)m_Tree.SystemData).Umi_ELCOR3)
            {
                if (flashTeplotaLiteElcor3Dict != null)
                {
                    string text = string.Empty;
                    foreach (KeyValuePair<string, object> item in flashTeplotaLiteElcor3Dict)
                    {
                        if (item.Value is string)
                        {
                            text = text + item.Key + StringLookup.ws(-787202185) + item.Value?.ToString() + StringLookup.ws(-787202933);
                        }

                        if (item.Value is List<object>)
                        {
                            int index = 0;
                            text = text + item.Key + StringLookup.ws(-787191777);
                            foreach (object value in (List<object>)item.Value)
                            {
                                if (value is Dictionary<string, object>)
                                {
                                    text = text + StringLookup.ws(-787203213) + (index++).ToString() + StringLookup.ws(-787202916);
                                    foreach (KeyValuePair<string, object> pair in (Dictionary<string, object>)value)
                                    {
                                        // Dictionary items are indented and each pair gets its own
                                        // line; a blank line follows each item.
                                        text = text + StringLookup.ws(-787202851) + pair.Key + StringLookup.ws(-787202185) + pair.Value.ToString() + StringLookup.ws(-787202933);
                                    }
                                    text += StringLookup.ws(-787202933);
                                }
                                else
                                {
                                    // Non-dictionary list items print on one line after their
                                    // index.
                                    text = text + StringLookup.ws(-787203213) + (index++).ToString() + StringLookup.ws(-787178247) + value.ToString() + StringLookup.ws(-787202933);
                                }
                            }
                            text += StringLookup.ws(-787202933);
                        }

                        // Catches every value the two checks above skipped, so no dictionary entry
                        // is ever silently dropped.
                        if (!(item.Value is string) && !(item.Value is List<object>))
                        {
                            text += StringLookup.ws(-787178272);
                        }
                    }

                    if (text != string.Empty)
                        m_Driver.ShowMessage(text);
                    else
                        m_Driver.ShowMessage(StringLookup.ws(-787178299));
                }
                else
                {
                    m_Driver.ShowMessage(StringLookup.ws(-787178327));
                }
            }
            else
            {
                m_Driver.ShowMessage(StringLookup.ws(-787178728));
            }
        }

        /// <summary>
        /// Ulozeni dulezitych parametru
        /// </summary>
        /// <param name="k"></param>
        internal CorrectionRecord ToCorrectionRecord(FLASHKOREKCEPLYNOMERU k)
        {
            CorrectionRecord param = new CorrectionRecord();
            if ((k is FLASHKOREKCEPLYNOMERU_1))
            {
                // tableEnabled is true whenever TabulkaPlatna is anything other than 0xA5, and
                // then the summaries print only the fixed text.
                param.tableEnabled = ((FLASHKOREKCEPLYNOMERU_1)k).TabulkaPlatna != 0xA5;

                param.tabCoefficients = ((FLASHKOREKCEPLYNOMERU_1)k).TabKoef;
                param.meterSerialText = ((FLASHKOREKCEPLYNOMERU_1)k).VyrobniCisloPlynomeruText;
                param.certificateNumber = ((FLASHKOREKCEPLYNOMERU_1)k).CisloCertifikatu;
                param.correctionMethod = ((FLASHKOREKCEPLYNOMERU_1)k).CorrectionMethod;
                // The first layout has no meter type or digit fields, so those stay at their
                // default zero.
                param.flowMin = ((FLASHKOREKCEPLYNOMERU_1)k).QMin;
                param.flowMax = ((FLASHKOREKCEPLYNOMERU_1)k).QMax;
            }
            else
            {
                param.tableEnabled = ((FLASHKOREKCEPLYNOMERU_2)k).TabulkaPlatna != 0xA5;

                param.tabCoefficients = ((FLASHKOREKCEPLYNOMERU_2)k).TabKoef;
                param.meterSerialText = ((FLASHKOREKCEPLYNOMERU_2)k).VyrobniCisloPlynomeruText;
                param.certificateNumber = ((FLASHKOREKCEPLYNOMERU_2)k).CisloCertifikatu;
                param.correctionMethod = ((FLASHKOREKCEPLYNOMERU_2)k).CorrectionMethod;
                param.meterType = ((FLASHKOREKCEPLYNOMERU_2)k).TypPlynomeru;
                param.digit = ((FLASHKOREKCEPLYNOMERU_2)k).Digit;
                // correctionPerDigit is the digit correction divided by the digit; for example, a
                // correction of 0.5 with digit 0.1 gives 5.
                param.correctionPerDigit = ((FLASHKOREKCEPLYNOMERU_2)k).KorekceDigit / ((FLASHKOREKCEPLYNOMERU_2)k).Digit;
                param.digitCorrection = ((FLASHKOREKCEPLYNOMERU_2)k).KorekceDigit;
                param.flowMin = ((FLASHKOREKCEPLYNOMERU_2)k).QMin;
                param.flowMax = ((FLASHKOREKCEPLYNOMERU_2)k).QMax;
            }

            return param;
        }

        /// <summary>
        /// The resource found under tabmark is used as a format string with five slots: meter
        /// serial, certificate, method, Qmin and Qmax.
        /// </summary>
        internal void AppendCorrectionSingle(string tabmark, CorrectionRecord param)
        {
            outputBox.AppendText(string.Format(Telves.Comms.Core.ResourceString.GetString(tabmark),
                                               param.meterSerialText,
                                               param.certificateNumber,
                                               param.correctionMethod,
                                               param.flowMin,
                                               param.flowMax));
        }

        /// <summary>
        /// The format has nine slots: meter serial, certificate, method, meter type, digit,
        /// correction per digit (computed here from digitCorrection/digit), digit correction, Qmin
        /// and Qmax.
        /// </summary>
        internal void AppendCorrectionDouble(string tabmark, CorrectionRecord param)
        {
            outputBox.AppendText(string.Format(Telves.Comms.Core.ResourceString.GetString(tabmark),
                                               param.meterSerialText,
                                               param.certificateNumber,
                                               param.correctionMethod,
                                               param.meterType,
                                               param.digit,
                                               param.digitCorrection / param.digit,
                                               param.digitCorrection,
                                               param.flowMin,
                                               param.flowMax));
        }

        /// <summary>
        /// One formatted line per coefficient, giving its q and k values, in list order; the list
        /// must be non-null, which callers ensure by testing Count first.
        /// </summary>
        internal void AppendTableCoefficients(CorrectionRecord param)
        {
            for (int i = 0; i < param.tabCoefficients.Count; ++i)
            {
                outputBox.AppendText(string.Format(StringLookup.ws(-787178541),
                                                            param.tabCoefficients[i].q,
                                                            param.tabCoefficients[i].k));
            }
        }

        /// <summary>
        /// Rebuilds the analog table from the node's children and binds it to tableGrid. A child
        /// becomes a row only when its Tag is an ANALOGDATA that is not AKV, a module is found for
        /// it, and it is also a VELICINADATA. EncoderUR3 nodes never get rows, so their table stays
        /// empty and reading is disabled.
        /// </summary>
        internal void BuildDataTable()
        {
            m_dataTable = new DataTable();

            m_Driver.AddColumn(m_dataTable, StringLookup.ws(-787174469), StringLookup.ws(-787191035));
            m_Driver.AddColumn(m_dataTable, StringLookup.ws(-787178550), StringLookup.ws(-787191024));
            m_Driver.AddColumn(m_dataTable, StringLookup.ws(-787178570), StringLookup.ws(-787191035));
            m_Driver.AddColumn(m_dataTable, StringLookup.ws(-787178590), StringLookup.ws(-787177712));
            m_Driver.AddColumn(m_dataTable, StringLookup.ws(-787178604), StringLookup.ws(-787177712));
            // The sixth column's key is the same one vyvolej_PrikazCtenaEditace uses to get the
            // node back from the selected row.
            m_Driver.AddColumn(m_dataTable, StringLookup.ws(-787202115), StringLookup.ws(-787178609));

            for (int i = 0; i < m_node.Nodes.Count; i++)
            {
                // The single & evaluates both sides, so the Typ check also runs for children that
                // are not ANALOGDATA.
                if (((m_node.Nodes[i].Tag is ANALOGDATA) & (!(m_node.Nodes[i].Tag.Typ == TYP.AKV))))
                {
                    var Plist = m_node.Nodes[i];
                    DataRow row = m_dataTable.NewRow();

                    EntityModul modul = ElgasIIDriver.NajdiModul((ANALOGDATA)m_node.Nodes[i].Tag);
                    if (((EntityFabric)modul != null) && (m_node.Nodes[i].Tag is VELICINADATA))
                    {
                        // These defaults, digit 1 and offset 0, are what the row shows if
                        // GetDigitOffset leaves them unchanged.
                        float digit = 1f;
                        float ofSet = 0f;
                        modul.GetDigitOffset((VELICINADATA)m_node.Nodes[i].Tag, ref digit, ref ofSet);

                        row[StringLookup.ws(-787174469)] = CommonCore.CommonParam.dejOznaceniKoncovka((OBJEKTCISLODATA)(ANALOGDATA)Plist.Tag);
                        // The input number is stored 1-based.
                        row[StringLookup.ws(-787178550)] = ((VELICINADATA)(ANALOGDATA)Plist.Tag).Vstup + 1;
                        row[StringLookup.ws(-787178570)] = ((OBJEKTCISLODATA)(ANALOGDATA)Plist.Tag).Nazev;
                        row[StringLookup.ws(-787202115)] = Plist.Tag;
                        row[StringLookup.ws(-787178590)] = digit;
                        row[StringLookup.ws(-787178604)] = ofSet;

                        if (!(m_node.Tag.Typ == TYP.EncoderUR3))
                        {
                            m_dataTable.Rows.Add(row);
                        }
                    }
                }
            }

            // Selecting index 0 gives Read a default row to act on when the table has rows.
            tableGrid.ItemsSource = new System.Data.DataView(m_dataTable);
            tableGrid.SelectedIndex = 0;
        }

        /// <summary>
        /// A value type filled by ToCorrectionRecord. A default instance has null strings and a
        /// null coefficient list, and its numeric fields are zero.
        /// </summary>
        public struct CorrectionRecord
        {
            public bool tableEnabled;
            public List<FLASHKOREKCEPLYNOMERU.TABKOEF> tabCoefficients;
            public string meterSerialText;
            public string certificateNumber;
            public byte correctionMethod;
            public byte meterType;
            public double correctionPerDigit;
            public double digit;
            public double digitCorrection;
            public float flowMin;
            public float flowMax;
        }
    }
}
