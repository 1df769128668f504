/*
 * Runs a dialog that reads compressibility data from a connected device through the main window
 * and shows it as text in one output box, in one of three views chosen by radio buttons. View one
 * reads the parameter table and one finished table. View two asks the device for single points
 * over a pressure and temperature grid built from the input boxes. View three reads the key and
 * password tables, and only after it completes can the save button write the keys and passwords
 * back through ClassKeyManager. The text of each view is cached in a field so that switching radio
 * buttons restores the last output without another read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KeyManager;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    public sealed partial class CompressibilityWindow : Window
    {
        /// <summary>
        /// Owner window; every device command, log message, permission check and error report goes
        /// through it.
        /// </summary>
        private MainWindow m_mainWindow;
        /// <summary>
        /// Cached output of view one, shown again when its radio button is selected.
        /// </summary>
        private string m_retezecVypisTlakTeplota;
        /// <summary>
        /// Cached output of view two, the point-by-point table.
        /// </summary>
        private string m_retezecVypisKonstanty;
        /// <summary>
        /// Cached output of view three, the key and password reports.
        /// </summary>
        private string m_retezecVypisNadpis;
        /// <summary>
        /// Tables object from the last run of view one or view three; view two uses its own local
        /// copy and leaves this alone.
        /// </summary>
        private TabulkyKompresibility m_tabulky;
        /// <summary>
        /// True only after view three has read its tables; views one and three clear it when they
        /// start.
        /// </summary>
        private bool m_konstantyNacteny;

        /// <summary>
        /// When showKeys is true the dialog opens on view three and starts reading at once.
        /// </summary>
        public CompressibilityWindow(
            MainWindow mainWindow,
            bool showKeys)
        {
            InitializeComponent();
            m_mainWindow = mainWindow;
            // The main window configures this dialog before any of the defaults or reads below.
            m_mainWindow.ConfigureDialogWindow(this);
            // The grid panel starts hidden and is shown only while view two is selected.
            tableGrid.Visibility = Visibility.Collapsed;
            // Default grid inputs: 9 pressure levels from 100000 to 300000 and 3 temperature
            // levels from -20.0 to 30.0, which is 27 points in view two.
            presMinBox.Text = "100000";
            presMaxBox.Text = "300000";
            presCountBox.Text = "9";
            tempMinBox.Text = "-20.0";
            tempMaxBox.Text = "30.0";
            tempCountBox.Text = "3";

            // ProcessButton is async void and not awaited, so the reads run on while the
            // constructor carries on to UpdateButtons.
            if (showKeys)
            {
                radioOption3.IsChecked = true;
                ProcessButton(confirmButton);
            }
            // Sets the save button for the radio state as it stands, so it shows at once when
            // opened on view three and permission allows.
            UpdateButtons();
        }

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Closing the window leaves all cached text behind; nothing is saved.
        /// </summary>
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handles both buttons: confirm runs whichever views are checked, and save writes keys.
        /// Any exception from a read, a cast or a parse goes to the catch at the end and is
        /// reported through the main window.
        /// </summary>
        private async void ProcessButton(object sender)
        {
            try
            {
                // More than one view block can run if more than one radio button is checked; each
                // one tests its own button.
                if (sender == confirmButton)
                {
                    // Output is cleared before reading, so the cache fields hold only the text of
                    // the run that fills them.
                    outputBox.Clear();
                    if (radioOption1.IsChecked == true)
                    {
                        var deserializedTableData = await m_mainWindow.ExecuteCommandAsync(COMMAND.NETWORK_SETTINGS, SUB_COMMAND.READ, null);
                        // The settings read returns the tables object, which gives the addresses
                        // and lengths of the tables read next.
                        m_tabulky = (TabulkyKompresibility)deserializedTableData.dataObject;
                        // A new tables object has no constants loaded, so saving stays blocked
                        // until view three runs again.
                        m_konstantyNacteny = false;
                        // Each network read takes one byte array built from the table's address
                        // and length.
                        Object[] conversionParameters = new byte[][] { m_tabulky.GetAddressAndLength(TabulkyKompresibility.eTABULKY.PARAMETRY) };
                        var tabulkaData = await m_mainWindow.ExecuteCommandAsync(COMMAND.NETWORK_READ, SUB_COMMAND.READ, conversionParameters);
                        // The parameter table must be read before the norm and the finished-table
                        // number below can be used.
                        m_tabulky.DeserializeTab(TabulkyKompresibility.eTABULKY.PARAMETRY, new MemoryStream((byte[])tabulkaData.dataObject));

                        // The norm decides which gas components and reference values follow.
                        AppendLine("Norma", m_tabulky.ParamTab.Hotove.norma.ToString());
                        outputBox.Text += "\n";
                        AppendLine("TMin", m_tabulky.ParamTab.Hotove.TempMin + " °C");
                        AppendLine("TMax", m_tabulky.ParamTab.Hotove.TempMax + " °C");
                        AppendLine("PMin", m_tabulky.ParamTab.Hotove.PresMin + " kPa");
                        AppendLine("PMax", m_tabulky.ParamTab.Hotove.PresMax + " kPa");
                        outputBox.Text += "\n";
                        // For the two AGA8 norms, components are shown multiplied by 100, so a
                        // stored 0.95 shows as 95. AGA8DC92 lists 21 components; AGA8DETAIL skips
                        // H2O, H2S, CO, O2, C7H16 to C10H22 and Ar, leaving 12.
                        if (m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.AGA8DC92 || m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.AGA8DETAIL)
                        {
                            AppendLine("CH4", (m_tabulky.ParamTab.Hotove.C1H4 * 100).ToString());
                            AppendLine("N2", (m_tabulky.ParamTab.Hotove.N2_H2 * 100).ToString());
                            AppendLine("CO2", (m_tabulky.ParamTab.Hotove.CO2 * 100).ToString());
                            AppendLine("C2H6", (m_tabulky.ParamTab.Hotove.C2H6 * 100).ToString());
                            AppendLine("C3H8", (m_tabulky.ParamTab.Hotove.C3H8 * 100).ToString());
                            // These checks leave out the components that AGA8DETAIL doesn't show.
                            if (m_tabulky.ParamTab.Hotove.norma != PREPOCETPODLENORMY.AGA8DETAIL)
                            {
                                AppendLine("H2O", (m_tabulky.ParamTab.Hotove.H2O * 100).ToString());
                                AppendLine("H2S", (m_tabulky.ParamTab.Hotove.H2S * 100).ToString());
                            }
                            AppendLine("H2", (m_tabulky.ParamTab.Hotove.H2 * 100).ToString());
                            if (m_tabulky.ParamTab.Hotove.norma != PREPOCETPODLENORMY.AGA8DETAIL)
                            {
                                AppendLine("CO", (m_tabulky.ParamTab.Hotove.CO * 100).ToString());
                                AppendLine("O2", (m_tabulky.ParamTab.Hotove.O2 * 100).ToString());
                            }
                            AppendLine("iC4H10", (m_tabulky.ParamTab.Hotove.iC4H10 * 100).ToString());
                            AppendLine("nC4H10", (m_tabulky.ParamTab.Hotove.nC4H10 * 100).ToString());
                            AppendLine("iC5H12", (m_tabulky.ParamTab.Hotove.iC5H12 * 100).ToString());
                            AppendLine("nC5H12", (m_tabulky.ParamTab.Hotove.nC5H12 * 100).ToString());
                            AppendLine("C6H14", (m_tabulky.ParamTab.Hotove.C6H14 * 100).ToString());
                            if (m_tabulky.ParamTab.Hotove.norma != PREPOCETPODLENORMY.AGA8DETAIL)
                            {
                                AppendLine("C7H16", (m_tabulky.ParamTab.Hotove.C7H16 * 100).ToString());
                                AppendLine("C8H18", (m_tabulky.ParamTab.Hotove.C8H18 * 100).ToString());
                                AppendLine("C9H20", (m_tabulky.ParamTab.Hotove.C9H20 * 100).ToString());
                                AppendLine("C10H22", (m_tabulky.ParamTab.Hotove.C10H22 * 100).ToString());
                            }
                            AppendLine("He", (m_tabulky.ParamTab.Hotove.He * 100).ToString());
                            if (m_tabulky.ParamTab.Hotove.norma != PREPOCETPODLENORMY.AGA8DETAIL)
                            {
                                AppendLine("Ar", (m_tabulky.ParamTab.Hotove.Ar * 100).ToString());
                            }
                        }
                        else
                        {
                            // AGANOR and IS160 show CO2 and H2, then MMolar and Vrh.
                            if (m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.AGANOR || m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.IS160)
                            {
                                AppendLine("CO2", (m_tabulky.ParamTab.Hotove.CO2 * 100).ToString());
                                AppendLine("H2", (m_tabulky.ParamTab.Hotove.H2 * 100).ToString());
                                outputBox.Text += "\n";
                                AppendLine("MMolar", m_tabulky.ParamTab.Hotove.md.ToString());
                                AppendLine("Vrh", m_tabulky.ParamTab.Hotove.Vyhrevnost.ToString());
                            }
                            else
                            {
                                // ISO5 and ISO3 show CO2 and N2, then MMolar.
                                if (m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.ISO5 ||
                                    m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.ISO3)
                                {
                                    AppendLine("CO2", (m_tabulky.ParamTab.Hotove.CO2 * 100).ToString());
                                    AppendLine("N2", (m_tabulky.ParamTab.Hotove.N2_H2 * 100).ToString());
                                    outputBox.Text += "\n";
                                    AppendLine("MMolar", m_tabulky.ParamTab.Hotove.md.ToString());
                                }
                                else
                                {
                                    // Any other norm shows CO2 and MMolar, adds N2 for ISO162 and
                                    // ISO171, and adds Vrh for ISO172.
                                    AppendLine("CO2", (m_tabulky.ParamTab.Hotove.CO2 * 100).ToString());
                                    if (m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.ISO162 || m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.ISO171)
                                    {
                                        AppendLine("N2", (m_tabulky.ParamTab.Hotove.N2_H2 * 100).ToString());
                                    }
                                    AppendLine("MMolar", m_tabulky.ParamTab.Hotove.md.ToString());
                                    if (m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.ISO172)
                                    {
                                        AppendLine("Vrh", m_tabulky.ParamTab.Hotove.Vyhrevnost.ToString());
                                    }
                                }
                            }
                        }
                        outputBox.Text += "\n";

                        // These five norms keep the reference temperature in kelvin and the
                        // pressure in kPa; the rest keep the temperature in °C and the pressure in
                        // units that need dividing by 1000.
                        if (m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.AGA8DC92 || m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.AGA8DETAIL || m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.ISO172 || m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.ISO162 || m_tabulky.ParamTab.Hotove.norma == PREPOCETPODLENORMY.ISO171)
                        {
                            // Kelvin to °C: a stored 293.15 shows as 20.
                            AppendLine("VztazTeplota", (m_tabulky.ParamTab.Hotove.VztazTeplota - 273.15).ToString() + " °C");
                            AppendLine("VztazTlak", m_tabulky.ParamTab.Hotove.VztazTlak + " kPa");
                        }
                        else
                        {
                            AppendLine("VztazTeplota", m_tabulky.ParamTab.Hotove.VztazTeplota + " °C");
                            // A stored 101325 shows as 101.325 kPa.
                            AppendLine("VztazTlak", (m_tabulky.ParamTab.Hotove.VztazTlak / 1000f) + " kPa");
                        }
                        outputBox.Text += "\n";

                        // Stays a fresh object with no read if the finished-table number is
                        // neither 1 nor 2.
                        KompresibilitaVypocet vypocet = new KompresibilitaVypocet();
                        // The finished-table number picks which of the two tables is read and
                        // printed.
                        byte hotovaTabulka = m_tabulky.ParamTab.HotovaTabulka;
                        switch (hotovaTabulka)
                        {
                            // Table 1 and table 2 are read the same way; only the table id and the
                            // property taken differ.
                            case 1:
                                Object[] parametersTab1 = new byte[][] { m_tabulky.GetAddressAndLength(TabulkyKompresibility.eTABULKY.TAB1) };
                                var dataTab1 = await m_mainWindow.ExecuteCommandAsync(COMMAND.NETWORK_READ, SUB_COMMAND.READ, parametersTab1);
                                m_tabulky.DeserializeTab(TabulkyKompresibility.eTABULKY.TAB1, new MemoryStream((byte[])dataTab1.dataObject));
                                vypocet = m_tabulky.Table1;
                                break;
                            case 2:
                                Object[] parametersTab2 = new byte[][] { m_tabulky.GetAddressAndLength(TabulkyKompresibility.eTABULKY.TAB2) };
                                var dataTab2 = await m_mainWindow.ExecuteCommandAsync(COMMAND.NETWORK_READ, SUB_COMMAND.READ, parametersTab2);
                                m_tabulky.DeserializeTab(TabulkyKompresibility.eTABULKY.TAB2, new MemoryStream((byte[])dataTab2.dataObject));
                                vypocet = m_tabulky.Table2;
                                break;
                        }
                        // Row 0 is the header row and column 0 the header column; each row starts
                        // on a new line.
                        for (int i = 0; i < vypocet.kompTable.Length; i++)
                        {
                            outputBox.Text += "\n";
                            // An extra blank line sets the header row apart from the data rows.
                            if (i == 1)
                            {
                                outputBox.Text += "\n";
                            }

                            for (int j = 0; j < vypocet.kompTable[i].Length; j++)
                            {
                                // The corner cell is blank; the other header-column cells use two
                                // decimals, as with 100000.00.
                                if (j == 0)
                                {
                                    if (j == 0 && i == 0)
                                    {
                                        outputBox.Text += string.Format("{0}", string.Empty) + "\t";
                                    }
                                    else
                                    {
                                        outputBox.Text += string.Format("{0}", string.Format("{0:f}", vypocet.kompTable[i][j])) + "\t";
                                    }
                                }
                                else
                                {
                                    // Data cells take a leading tab and five decimals, as with
                                    // 0.99812.
                                    outputBox.Text += "\t" + string.Format("{0:f5}", vypocet.kompTable[i][j]);
                                }
                            }
                        }
                        outputBox.Text += "\n";

                        // The cache takes the whole box, header parameters and table together.
                        m_retezecVypisTlakTeplota = outputBox.Text;
                    }
                    if (radioOption2.IsChecked == true)
                    {
                        var settingsData = await m_mainWindow.ExecuteCommandAsync(COMMAND.NETWORK_SETTINGS, SUB_COMMAND.READ, null);
                        // A local tables object is used, so m_tabulky and the save flag stay as
                        // they are.
                        TabulkyKompresibility tabulky = (TabulkyKompresibility)settingsData.dataObject;
                        Object[] parameters = new byte[][] { tabulky.GetAddressAndLength(TabulkyKompresibility.eTABULKY.PARAMETRY) };
                        var dataTab0 = await m_mainWindow.ExecuteCommandAsync(COMMAND.NETWORK_READ, SUB_COMMAND.READ, parameters);
                        tabulky.DeserializeTab(TabulkyKompresibility.eTABULKY.PARAMETRY, new MemoryStream((byte[])dataTab0.dataObject));

                        // The point request starts from the finished parameters; PresMin and
                        // TempMin are then set per point below.
                        KompresibilitaJednobodova bod = new KompresibilitaJednobodova();
                        bod.kompresibilita = tabulky.ParamTab.Hotove;
                        // The max values come from the boxes and stay the same for every point.
                        bod.kompresibilita.PresMax = float.Parse(presMaxBox.Text);
                        bod.kompresibilita.TempMax = float.Parse(tempMaxBox.Text);
                        int presCount = Int32.Parse(presCountBox.Text);
                        int tempCount = Int32.Parse(tempCountBox.Text);
                        // Matches the grid size, since BuildGrid makes one entry per temperature
                        // and pressure pair.
                        int pointCount = presCount * tempCount;
                        // The step spreads the levels evenly and includes both ends. With the
                        // defaults, (300000 - 100000) / (9 - 1) = 25000, giving 100000, 125000, …
                        // 300000. The temperatures -20..30 over 3 points step by 25, giving -20, 5
                        // and 30. A count of 1 uses a divisor of 1, so the single level is the
                        // minimum. Parsing uses the current culture, and a bad number throws into
                        // the catch below.
                        float presStep = (Single.Parse(presMaxBox.Text) - Single.Parse(presMinBox.Text)) / (presCount > 1 ? presCount - 1 : 1);
                        float tempStep = (Single.Parse(tempMaxBox.Text) - Single.Parse(tempMinBox.Text)) / (tempCount > 1 ? tempCount - 1 : 1);
                        // Levels run from the minimum by whole steps, so index i gets min + i ×
                        // step and the last one lands on the max.
                        float[] pressureLevels = new float[presCount];
                        float[] temperatureLevels = new float[tempCount];
                        for (int i = 0; i < presCount; i++)
                        {
                            if (i < presCount)
                            {
                                pressureLevels[i] = Single.Parse(presMinBox.Text) + i * presStep;
                            }
                        }
                        for (int i = 0; i < tempCount; i++)
                        {
                            if (i < tempCount)
                            {
                                temperatureLevels[i] = Single.Parse(tempMinBox.Text) + i * tempStep;
                            }
                        }
                        // With the defaults the grid runs temperature first: entries 0 to 8 are at
                        // -20 with pressures 100000 to 300000, entries 9 to 17 at 5, and entries
                        // 18 to 26 at 30.
                        var grid = BuildGrid(temperatureLevels, pressureLevels, temperatureLevels.Length, pressureLevels.Length);

                        // The header row uses the same layout as the data rows added below.
                        AppendRow("Tlak", "Teplota", "Prep.č", "StUrcZp");

                        outputBox.Text += "\n";

                        // One device command per point, awaited in turn, so the 27 default points
                        // mean 27 round trips.
                        for (Single i = 0; i < pointCount; i++)
                        {
                            bod.kompresibilita.PresMin = grid.pressures[(int)i];
                            bod.kompresibilita.TempMin = grid.temperatures[(int)i];
                            Object[] pointParameters = { bod };
                            var pointData = await m_mainWindow.ExecuteCommandAsync(COMMAND.COMPRESIBILITY, SUB_COMMAND.READ, pointParameters);
                            // The returned object replaces bod, so the next point starts from what
                            // the device sent back, with only PresMin and TempMin written again.
                            bod = (KompresibilitaJednobodova)pointData.dataObject;

                            // A point whose error is anything but KOMP_Error_bez_chyby shows
                            // "----" in both result columns, while its pressure and temperature
                            // still show.
                            AppendRow(string.Format("{0:f}", grid.pressures[(int)i]), string.Format("{0:f}", grid.temperatures[(int)i]), bod.error != KOMP_Error_def.KOMP_Error_bez_chyby ? "----" : string.Format("{0:f5}", bod.prepoc_cislo), bod.error != KOMP_Error_def.KOMP_Error_bez_chyby ? "----" : string.Format("{0:f5}", bod.stupenkompres));
                        }
                        // Cached only after every point succeeds; an exception midway leaves the
                        // old cache in place.
                        m_retezecVypisKonstanty = outputBox.Text;
                    }
                    if (radioOption3.IsChecked == true)
                    {
                        var settingsData = await m_mainWindow.ExecuteCommandAsync(COMMAND.NETWORK_SETTINGS, SUB_COMMAND.READ, null);
                        m_tabulky = (TabulkyKompresibility)settingsData.dataObject;
                        // Cleared first, so a failed read leaves saving blocked.
                        m_konstantyNacteny = false;
                        // Both constants tables are read before TAB3, which is read only when its
                        // address is not zero.
                        Object[] parameters = new byte[][] { m_tabulky.GetAddressAndLength(TabulkyKompresibility.eTABULKY.CONSTANTS_BY_USER) };
                        var dataTab4 = await m_mainWindow.ExecuteCommandAsync(COMMAND.NETWORK_READ, SUB_COMMAND.READ, parameters);
                        m_tabulky.DeserializeTab(TabulkyKompresibility.eTABULKY.CONSTANTS_BY_USER, new MemoryStream((byte[])dataTab4.dataObject));
                        Object[] parametersTab5 = new byte[][] { m_tabulky.GetAddressAndLength(TabulkyKompresibility.eTABULKY.CONSTANTS_BY_CLIENT) };
                        var dataTab5 = await m_mainWindow.ExecuteCommandAsync(COMMAND.NETWORK_READ, SUB_COMMAND.READ, parametersTab5);
                        m_tabulky.DeserializeTab(TabulkyKompresibility.eTABULKY.CONSTANTS_BY_CLIENT, new MemoryStream((byte[])dataTab5.dataObject));

                        Object[] parametersTab3 = new byte[][] { m_tabulky.GetAddressAndLength(TabulkyKompresibility.eTABULKY.TAB3) };
                        if (m_tabulky.AdresyTabulek[TabulkyKompresibility.eTABULKY.TAB3] != 0)
                        {
                            var dataTab3 = await m_mainWindow.ExecuteCommandAsync(COMMAND.NETWORK_READ, SUB_COMMAND.READ, parametersTab3);
                            m_tabulky.DeserializeTab(TabulkyKompresibility.eTABULKY.TAB3, new MemoryStream((byte[])dataTab3.dataObject));
                        }

                        // The header text is built in the field and then copied to the box, so the
                        // cache and the display match.
                        m_retezecVypisNadpis = string.Empty;
                        if (m_tabulky.AdresyTabulek[TabulkyKompresibility.eTABULKY.TAB3] != 0)
                        {
                            // The summary is added only when TAB3 exists, ahead of the password
                            // and key reports.
                            m_retezecVypisNadpis += m_mainWindow.BuildPasswordSummary(m_tabulky.ehesloConfig);
                        }

                        m_retezecVypisNadpis += m_mainWindow.BuildPasswordReport(m_tabulky.ehesloConfig);

                        m_retezecVypisNadpis += m_mainWindow.BuildCryptKeyReport(m_tabulky.ekeyCrypt);
                        outputBox.Text = m_retezecVypisNadpis;
                        // Set only when every read above has succeeded; it is what lets the save
                        // button write.
                        m_konstantyNacteny = true;
                    }
                }
                // The save button is visible only in view three with the feature enabled, but
                // permission is checked again below before writing.
                if (sender == keySaveButton)
                {
                    // m_tabulky is set by a display with option 1 or option 3, but only option 3
                    // reads the constants tables, so saving requires it to have completed last.
                    if (m_tabulky != null && m_konstantyNacteny)
                    {
                        if (m_mainWindow.IsFeatureEnabled(ViewModes.FeatureKind.WritingConstants))
                        {
                            // Load fills these by ref; their first entries become the main key and
                            // password.
                            byte[][] keys = null;
                            string[] passwords = null;
                            var constData = await m_mainWindow.ExecuteCommandAsync(COMMAND.READ_CONST_PARAMS, SUB_COMMAND.READ, null);
                            // Keys are loaded by the board serial number read from the device just
                            // before.
                            ClassKeyManager.Load(default(EnumKey), (ulong)constData.constParam.VyrobniCisloDesky, ref keys, ref passwords);
                            m_mainWindow.ValidatePayload(keys, passwords, constData.constParam.VyrobniCisloDesky);
                            // keys[0] and passwords[0] must be read before the arrays are replaced
                            // by the serialized tables below.
                            m_tabulky.ekeyCrypt.CryptKeysMainRaw = keys[0];
                            m_tabulky.ehesloConfig.PasswordMain = passwords[0];
                            keys = m_tabulky.ekeyCrypt.SerializeArray();
                            passwords = m_tabulky.ehesloConfig.SerializeArray();
                            // Saves the full serialized key and password arrays under the board
                            // and device serial numbers.
                            ClassKeyManager.Save(default(EnumKey), constData.constParam.VyrobniCisloDesky, constData.constParam.VyrobniCisloPristroje, ref keys, ref passwords, null);
                            m_mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                        else
                        {
                            m_mainWindow.ShowLogMessage("Nedostatečné oprávnění");
                        }
                    }
                    else
                    {
                        // Shown when view three hasn't completed a read since the last one or
                        // three run.
                        m_mainWindow.ShowLogMessage("Nepotřebné operace");
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in any view or in saving ends up here, and the rest of that run is
                // skipped.
                m_mainWindow.HandleNackError(ex, true);
            }
        }

        /// <summary>
        /// Both buttons share this handler; ProcessButton tells them apart by sender.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ProcessButton(sender);
        }

        /// <summary>
        /// Writes "name\t = value" and a newline, so names and values line up by tab.
        /// </summary>
        internal void AppendLine(String name, String value)
        {
            outputBox.Text += string.Format("{0}\t = {1}", name, value) + "\n";
        }

        /// <summary>
        /// Writes four columns as "a\t = b\t\tc\t d" with a newline, the layout of the view two
        /// table.
        /// </summary>
        internal void AppendRow(String first, String second, String third, String fourth)
        {
            outputBox.Text += string.Format("{0}\t = {1}\t\t{2}\t {3}", first, second, third, fourth) + "\n";
        }

        /// <summary>
        /// Restores the cached text of the chosen view instead of reading again; a view not yet run
        /// shows empty.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            // Only a radio button with focus, as when the user clicks it, takes effect; a change
            // from code while it lacks focus leaves the output and buttons as they are.
            if (rb.IsFocused)
            {
                this.UpdateButtons();
                this.outputBox.Clear();
                // Hidden first and shown again only for view two.
                this.tableGrid.Visibility = Visibility.Collapsed;
                if (this.radioOption1.IsChecked == true)
                {
                    this.outputBox.Text = m_retezecVypisTlakTeplota;
                }
                if (this.radioOption2.IsChecked == true)
                {
                    this.tableGrid.Visibility = Visibility.Visible;
                    this.outputBox.Text = m_retezecVypisKonstanty;
                }
                if (this.radioOption3.IsChecked == true)
                {
                    this.outputBox.Text = m_retezecVypisNadpis;
                }
            }
        }

        /// <summary>
        /// Enter runs the confirm action, the same as clicking the button.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Checks the keyboard state rather than the key in the event, so any key pressed while
            // Return is held also triggers it.
            bool isEnter = Keyboard.IsKeyDown(Key.Return);
            if (isEnter)
            {
                Button_Click(confirmButton, null);
            }
        }

        /// <summary>
        /// Builds the grid temperature first, with pressure running fastest, so entry k has
        /// temperature level k / pressureCount and pressure level k % pressureCount. A count of
        /// zero gives empty lists.
        /// </summary>
        internal SampleGrid BuildGrid(float[] temperatureLevels, float[] pressureLevels, int temperatureCount, int pressureCount)
        {
            SampleGrid grid = default(SampleGrid);
            grid.temperatures = new List<float>();
            grid.pressures = new List<float>();
            for (int i = 0; i < temperatureCount; i++)
            {
                for (int j = 0; j < pressureCount; j++)
                {
                    // Both lists grow together, so they keep the same length and index for each
                    // point.
                    grid.temperatures.Add(temperatureLevels[i]);
                    grid.pressures.Add(pressureLevels[j]);
                }
            }
            return grid;
        }

        /// <summary>
        /// Hides the save button, then shows it only when writing constants is enabled and view
        /// three is selected.
        /// </summary>
        internal void UpdateButtons()
        {
            keySaveButton.Visibility = Visibility.Collapsed;
            if (m_mainWindow.IsFeatureEnabled(ViewModes.FeatureKind.WritingConstants) && radioOption3.IsChecked == true)
            {
                keySaveButton.Visibility = Visibility.Visible;
                // The tooltip comes from the main window, built from the save label text.
                keySaveButton.ToolTip = m_mainWindow.CreateErrorBanner("Uložit klíče a hesla");
            }
        }

        /// <summary>
        /// Two parallel lists of the same length; index k in each gives the temperature and
        /// pressure of the k-th point.
        /// </summary>
        public struct SampleGrid
        {
            public List<float> temperatures;
            public List<float> pressures;
        }
    }
}
