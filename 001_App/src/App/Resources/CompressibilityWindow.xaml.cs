/*
 * Reads compressibility data from a connected device through the owner window's
 * ExecuteOperationAsync and writes it as text into outputBox, in one of three modes chosen by
 * radio buttons. Mode one reads TAB0, prints gas composition and reference conditions by norm,
 * then reads and prints the TAB1 or TAB2 grid. Mode two builds a pressure by temperature grid from
 * the text boxes and sends one write operation per point, printing what comes back. Mode three
 * reads TAB4, TAB5 and, when present, TAB3, prints passwords and keys, and enables saving them
 * through KeyManager. Each mode caches its text so that switching radio buttons restores it
 * without a new read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static AHoHASP.HASP;
using Telves.Comms.Core.Drivers;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App.Resources
{
    public sealed partial class CompressibilityWindow : Window
    {
        /// <summary>
        /// Owner passed to the constructor; every device operation, error report, status message
        /// and the config table go through it.
        /// </summary>
        private MainWindow mainWindow;

        /// <summary>
        /// Text of the last completed mode-one run, put back by OnOptionChecked; null until that
        /// mode has run once.
        /// </summary>
        private string tableText;
        /// <summary>
        /// Text of the last completed mode-two run, put back by OnOptionChecked.
        /// </summary>
        private string calculationText;
        /// <summary>
        /// Text of the last completed mode-three run, put back by OnOptionChecked.
        /// </summary>
        private string keysText;
        /// <summary>
        /// Object returned by READ_PROPERTY_61 in modes one and three, then filled by
        /// DeserializeTab; mode two uses its own local copy and leaves this untouched.
        /// </summary>
        private TabulkyKompresibility tables;
        /// <summary>
        /// Cleared at the start of modes one and three and set only after mode three has printed
        /// everything, so the save branch runs only when tables holds deserialized TAB4 and TAB5
        /// data.
        /// </summary>
        private bool keysRead;

        /// <summary>
        /// When showKeys is true, the window selects mode three and starts the read at once;
        /// ExecuteAction is async void, so the constructor returns before the read finishes.
        /// </summary>
        public CompressibilityWindow(MainWindow owner, bool showKeys)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            // The result grid is shown only in mode two, and OnOptionChecked toggles it later.
            resultGrid.Visibility = Visibility.Collapsed;
            // Default grid range and step counts; mode two parses these six boxes on every run.
            pressureMinBox.Text = ResourceLookup.jl(1752813071);
            pressureMaxBox.Text = ResourceLookup.jl(1752813056);
            pressureStepsBox.Text = ResourceLookup.jl(1752813076);
            temperatureMinBox.Text = ResourceLookup.jl(1752813100);
            temperatureMaxBox.Text = ResourceLookup.jl(1752813094);
            temperatureStepsBox.Text = ResourceLookup.jl(1752813119);
            if (showKeys)
            {
                // The radio is set before ExecuteAction because ExecuteAction picks its mode by
                // reading the radio states.
                radioThree.IsChecked = true;
                ExecuteAction(calculateButton);
            }
            // Runs after the radio choice, so the save button already reflects mode three when
            // showKeys is true.
            UpdateKeyButtonVisibility();
        }

        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shared handler for the calculate and save buttons, told apart by comparing sender. It is
        /// async void and nothing awaits it, so every failure has to be caught by the catch block
        /// at the end.
        /// </summary>
        private async void ExecuteAction(object sender)
        {
            try
            {
                if (sender == calculateButton)
                {
                    // Each mode appends to an empty box, and at the end its text is copied into
                    // that mode's cache field.
                    outputBox.Clear();
                    if (radioOne.IsChecked == true)
                    {
                        // READ_PROPERTY_61 with no arguments returns the TabulkyKompresibility
                        // whose GetAddressAndLength supplies the location of each tab, so it must
                        // come before any tab read.
                        structReadData statusData = await mainWindow.ExecuteOperationAsync(COMMAND.READ_PROPERTY_61, 0, null);
                        tables = (TabulkyKompresibility)statusData.dataObject;
                        // Reset before tables is replaced, so a later save cannot use an object
                        // that has no keys deserialized into it.
                        keysRead = false;
                        // One address and length pair, wrapped in a jagged array, is the argument
                        // to READ_ENERGETIK_STATUS_60; the returned bytes are parsed by
                        // DeserializeTab into the matching tab.
                        byte[][] paramAddress = new byte[][]
                        {
                            tables.GetAddressAndLength(TabulkyKompresibility.eTABULKY.TAB0)
                        };
                        structReadData paramData = await mainWindow.ExecuteOperationAsync(COMMAND.READ_ENERGETIK_STATUS_60, 0, paramAddress);
                        tables.DeserializeTab(TabulkyKompresibility.eTABULKY.TAB0, new MemoryStream((byte[])paramData.dataObject));
                        AppendLabelValue(ResourceLookup.jl(1752814182), tables.ParamTab.Hotove.norma.ToString());
                        outputBox.Text += ResourceLookup.jl(1752815692);
                        AppendLabelValue(ResourceLookup.jl(1752814196), tables.ParamTab.Hotove.TempMin.ToString() + ResourceLookup.jl(1752814080));
                        AppendLabelValue(ResourceLookup.jl(1752814106), tables.ParamTab.Hotove.TempMax.ToString() + ResourceLookup.jl(1752814080));
                        AppendLabelValue(ResourceLookup.jl(1752814118), tables.ParamTab.Hotove.PresMin.ToString() + ResourceLookup.jl(1752814135));
                        AppendLabelValue(ResourceLookup.jl(1752814282), tables.ParamTab.Hotove.PresMax.ToString() + ResourceLookup.jl(1752814135));
                        outputBox.Text += ResourceLookup.jl(1752815692);
                        // The norm decides which composition fields are printed; every fraction is
                        // multiplied by 100, so 0.95 prints as 95. gerg2008 shares this list but
                        // skips H2O, H2S, CO, O2, C7H16 to C10H22 and Ar.
                        if (tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.GOST_322332007_SMESI
                            || tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.gerg2008)
                        {
                            AppendLabelValue(ResourceLookup.jl(1752814299), (tables.ParamTab.Hotove.C1H4 * 100.0f).ToString());
                            AppendLabelValue(ResourceLookup.jl(1752814312), (tables.ParamTab.Hotove.N2_H2 * 100.0f).ToString());
                            AppendLabelValue(ResourceLookup.jl(1752814307), (tables.ParamTab.Hotove.CO2 * 100.0f).ToString());
                            AppendLabelValue(ResourceLookup.jl(1752814327), (tables.ParamTab.Hotove.C2H6 * 100.0f).ToString());
                            AppendLabelValue(ResourceLookup.jl(1752814212), (tables.ParamTab.Hotove.C3H8 * 100.0f).ToString());
                            if (tables.ParamTab.Hotove.norma != PREPOCETPODLENORMY.gerg2008)
                                AppendLabelValue(ResourceLookup.jl(1752814233), (tables.ParamTab.Hotove.H2O * 100.0f).ToString());
                            if (tables.ParamTab.Hotove.norma != PREPOCETPODLENORMY.gerg2008)
                                AppendLabelValue(ResourceLookup.jl(1752814253), (tables.ParamTab.Hotove.H2S * 100.0f).ToString());
                            AppendLabelValue(ResourceLookup.jl(1752814241), (tables.ParamTab.Hotove.H2 * 100.0f).ToString());
                            if (tables.ParamTab.Hotove.norma != PREPOCETPODLENORMY.gerg2008)
                            {
                                AppendLabelValue(ResourceLookup.jl(1752814260), (tables.ParamTab.Hotove.CO * 100.0f).ToString());
                                AppendLabelValue(ResourceLookup.jl(1752814415), (tables.ParamTab.Hotove.O2 * 100.0f).ToString());
                            }
                            AppendLabelValue(ResourceLookup.jl(1752814402), (tables.ParamTab.Hotove.iC4H10 * 100.0f).ToString());
                            AppendLabelValue(ResourceLookup.jl(1752814444), (tables.ParamTab.Hotove.nC4H10 * 100.0f).ToString());
                            AppendLabelValue(ResourceLookup.jl(1752814462), (tables.ParamTab.Hotove.iC5H12 * 100.0f).ToString());
                            AppendLabelValue(ResourceLookup.jl(1752814344), (tables.ParamTab.Hotove.nC5H12 * 100.0f).ToString());
                            AppendLabelValue(ResourceLookup.jl(1752814362), (tables.ParamTab.Hotove.C6H14 * 100.0f).ToString());
                            if (tables.ParamTab.Hotove.norma != PREPOCETPODLENORMY.gerg2008)
                            {
                                AppendLabelValue(ResourceLookup.jl(1752814372), (tables.ParamTab.Hotove.C7H16 * 100.0f).ToString());
                                AppendLabelValue(ResourceLookup.jl(1752814390), (tables.ParamTab.Hotove.C8H18 * 100.0f).ToString());
                                AppendLabelValue(ResourceLookup.jl(1752814528), (tables.ParamTab.Hotove.C9H20 * 100.0f).ToString());
                                AppendLabelValue(ResourceLookup.jl(1752814546), (tables.ParamTab.Hotove.C10H22 * 100.0f).ToString());
                            }
                            AppendLabelValue(ResourceLookup.jl(1752814589), (tables.ParamTab.Hotove.He * 100.0f).ToString());
                            if (tables.ParamTab.Hotove.norma != PREPOCETPODLENORMY.gerg2008)
                                AppendLabelValue(ResourceLookup.jl(1752814576), (tables.ParamTab.Hotove.Ar * 100.0f).ToString());
                        }
                        else if (tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.api_831001986
                                 || tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.sgerg_881990)
                        {
                            AppendLabelValue(ResourceLookup.jl(1752814307), (tables.ParamTab.Hotove.CO2 * 100.0f).ToString());
                            AppendLabelValue(ResourceLookup.jl(1752814241), (tables.ParamTab.Hotove.H2 * 100.0f).ToString());
                            outputBox.Text += ResourceLookup.jl(1752815692);
                            AppendLabelValue(ResourceLookup.jl(1752814475), tables.ParamTab.Hotove.md.ToString());
                            AppendLabelValue(ResourceLookup.jl(1752814509), tables.ParamTab.Hotove.Vyhrevnost.ToString());
                        }
                        else if (tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.MORE_NORM_5314_1996
                                 || tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.MORE_GOST_2201_1991)
                        {
                            AppendLabelValue(ResourceLookup.jl(1752814307), (tables.ParamTab.Hotove.CO2 * 100.0f).ToString());
                            AppendLabelValue(ResourceLookup.jl(1752814312), (tables.ParamTab.Hotove.N2_H2 * 100.0f).ToString());
                            outputBox.Text += ResourceLookup.jl(1752815692);
                            AppendLabelValue(ResourceLookup.jl(1752814475), tables.ParamTab.Hotove.md.ToString());
                        }
                        else
                        {
                            AppendLabelValue(ResourceLookup.jl(1752814307), (tables.ParamTab.Hotove.CO2 * 100.0f).ToString());
                            if (tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.MORE_MPOT_1201_2002
                                || tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.MORE_MVI_3211_2004)
                                AppendLabelValue(ResourceLookup.jl(1752814312), (tables.ParamTab.Hotove.N2_H2 * 100.0f).ToString());
                            AppendLabelValue(ResourceLookup.jl(1752814475), tables.ParamTab.Hotove.md.ToString());
                            if (tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.MORE_ISO6976)
                                AppendLabelValue(ResourceLookup.jl(1752814509), tables.ParamTab.Hotove.Vyhrevnost.ToString());
                        }
                        outputBox.Text += ResourceLookup.jl(1752815692);
                        // For these five norms 273.15 is subtracted from the reference temperature
                        // and the pressure is printed as stored, so 293.15 prints as 20. All other
                        // norms print the temperature unchanged and divide the pressure by 1000,
                        // so 101325 prints as 101.325.
                        if (tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.GOST_322332007_SMESI
                            || tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.gerg2008
                            || tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.MORE_ISO6976
                            || tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.MORE_MPOT_1201_2002
                            || tables.ParamTab.Hotove.norma == PREPOCETPODLENORMY.MORE_MVI_3211_2004)
                        {
                            AppendLabelValue(ResourceLookup.jl(1752814522), (tables.ParamTab.Hotove.VztazTeplota - 273.15).ToString() + ResourceLookup.jl(1752814080));
                            AppendLabelValue(ResourceLookup.jl(1752812627), tables.ParamTab.Hotove.VztazTlak.ToString() + ResourceLookup.jl(1752814135));
                        }
                        else
                        {
                            AppendLabelValue(ResourceLookup.jl(1752814522), tables.ParamTab.Hotove.VztazTeplota.ToString() + ResourceLookup.jl(1752814080));
                            AppendLabelValue(ResourceLookup.jl(1752812627), (tables.ParamTab.Hotove.VztazTlak / 1000.0f).ToString() + ResourceLookup.jl(1752814135));
                        }
                        outputBox.Text += ResourceLookup.jl(1752815692);
                        // Only HotovaTabulka values 1 and 2 read a table from the device; for any
                        // other value the printing loop runs over this fresh instance.
                        KompresibilitaVypocet table = new KompresibilitaVypocet();
                        switch (tables.ParamTab.HotovaTabulka)
                        {
                            case 0x01:
                                // The same address-then-deserialize pattern as for TAB0, reading
                                // only the tab that HotovaTabulka names.
                                byte[][] table1Address = new byte[][]
                                {
                                    tables.GetAddressAndLength(TabulkyKompresibility.eTABULKY.TAB1)
                                };
                                structReadData table1Data = await mainWindow.ExecuteOperationAsync(COMMAND.READ_ENERGETIK_STATUS_60, 0, table1Address);
                                tables.DeserializeTab(TabulkyKompresibility.eTABULKY.TAB1, new MemoryStream((byte[])table1Data.dataObject));
                                table = tables.Table1;
                                break;
                            case 0x02:
                                byte[][] table2Address = new byte[][]
                                {
                                    tables.GetAddressAndLength(TabulkyKompresibility.eTABULKY.TAB2)
                                };
                                structReadData table2Data = await mainWindow.ExecuteOperationAsync(COMMAND.READ_ENERGETIK_STATUS_60, 0, table2Address);
                                tables.DeserializeTab(TabulkyKompresibility.eTABULKY.TAB2, new MemoryStream((byte[])table2Data.dataObject));
                                table = tables.Table2;
                                break;
                        }
                        // Prints kompTable row by row. Column 0 uses its own format plus a
                        // separator string, while the other columns use a second format, and an
                        // extra break before row 1 sets row 0 apart.
                        for (int i = 0; i < table.kompTable.Length; i++)
                        {
                            outputBox.Text += ResourceLookup.jl(1752815692);
                            if (i == 1)
                                outputBox.Text += ResourceLookup.jl(1752815692);
                            for (int j = 0; j < table.kompTable[i].Length; j++)
                            {
                                if (j == 0)
                                {
                                    // The corner cell at row 0, column 0 is formatted from an
                                    // empty string, so no value from the table is printed there.
                                    if (j == 0 && i == 0)
                                        outputBox.Text += String.Format(ResourceLookup.jl(1752812558), String.Format(String.Empty, String.Empty)) + ResourceLookup.jl(1752812547);
                                    else
                                        outputBox.Text += String.Format(ResourceLookup.jl(1752812558), String.Format(ResourceLookup.jl(1752812571), table.kompTable[i][j])) + ResourceLookup.jl(1752812547);
                                }
                                else
                                {
                                    outputBox.Text += ResourceLookup.jl(1752812586) + String.Format(ResourceLookup.jl(1752812604), table.kompTable[i][j]);
                                }
                            }
                        }
                        outputBox.Text += ResourceLookup.jl(1752817403);
                        tableText = outputBox.Text;
                    }
                    // Mode two reads TAB0 into a local object, so tables and keysRead keep what
                    // mode three stored and a later save is not affected.
                    if (radioTwo.IsChecked == true)
                    {
                        structReadData statusData = await mainWindow.ExecuteOperationAsync(COMMAND.READ_PROPERTY_61, 0, null);
                        TabulkyKompresibility calculationTables = (TabulkyKompresibility)statusData.dataObject;
                        byte[][] paramAddress = new byte[][]
                        {
                            calculationTables.GetAddressAndLength(TabulkyKompresibility.eTABULKY.TAB0)
                        };
                        structReadData paramData = await mainWindow.ExecuteOperationAsync(COMMAND.READ_ENERGETIK_STATUS_60, 0, paramAddress);
                        calculationTables.DeserializeTab(TabulkyKompresibility.eTABULKY.TAB0, new MemoryStream((byte[])paramData.dataObject));
                        KompresibilitaJednobodova calculation = new KompresibilitaJednobodova();
                        // The stored parameters seed the calculation; PresMax and TempMax come
                        // from the boxes here, while PresMin and TempMin are set per point below.
                        calculation.kompresibilita = calculationTables.ParamTab.Hotove;
                        // float.Parse and Int32.Parse throw on text they cannot parse and use the
                        // current culture; such an exception reaches the catch block at the end.
                        calculation.kompresibilita.PresMax = float.Parse(pressureMaxBox.Text);
                        calculation.kompresibilita.TempMax = float.Parse(temperatureMaxBox.Text);
                        int pressureSteps = Int32.Parse(pressureStepsBox.Text);
                        int temperatureSteps = Int32.Parse(temperatureStepsBox.Text);
                        // Equals the number of entries BuildSamplePoints produces, so every index
                        // below is in range; 3 pressure steps and 2 temperature steps give 6
                        // points.
                        int pointCount = pressureSteps * temperatureSteps;
                        // Steps counts grid points including both ends, so the gap is the range
                        // divided by steps minus one. Min 0, max 10 and steps 6 give a step of 2
                        // and pressures 0, 2, 4, 6, 8, 10. Steps 1 divides by 1 and gives only the
                        // minimum.
                        float pressureStep = (float.Parse(pressureMaxBox.Text) - float.Parse(pressureMinBox.Text)) / (pressureSteps > 1 ? pressureSteps - 1 : 1);
                        // Same spacing rule as for pressure, applied to the temperature boxes.
                        float temperatureStep = (float.Parse(temperatureMaxBox.Text) - float.Parse(temperatureMinBox.Text)) / (temperatureSteps > 1 ? temperatureSteps - 1 : 1);
                        float[] pressureValues = new float[pressureSteps];
                        float[] temperatureValues = new float[temperatureSteps];
                        // Each value is the minimum plus p steps; the last one lands on the
                        // maximum up to float rounding.
                        for (int p = 0; p < pressureSteps; p++)
                        {
                            pressureValues[p] = float.Parse(pressureMinBox.Text) + p * pressureStep;
                        }
                        for (int p = 0; p < temperatureSteps; p++)
                        {
                            temperatureValues[p] = float.Parse(temperatureMinBox.Text) + p * temperatureStep;
                        }
                        // Temperature is the outer loop, so all pressures of the first temperature
                        // come before those of the second.
                        var points = BuildSamplePoints(temperatureValues, pressureValues, temperatureValues.Length, pressureValues.Length);
                        AppendRow(ResourceLookup.jl(1752812751), ResourceLookup.jl(1752812764), ResourceLookup.jl(1752812752), ResourceLookup.jl(1752812770));
                        outputBox.Text += ResourceLookup.jl(1752815692);
                        // The counter walks the points in the order BuildSamplePoints built them
                        // and is cast to int for indexing.
                        for (float index = 0; index < pointCount; index++)
                        {
                            // Only PresMin and TempMin change per point; PresMax and TempMax keep
                            // the box maxima on every call.
                            calculation.kompresibilita.PresMin = points.pressures[(int)index];
                            calculation.kompresibilita.TempMin = points.temperatures[(int)index];
                            object[] parameters = new object[1];
                            parameters[0] = calculation;
                            // The calculation travels as the single argument of WRITE_PROPERTY_62.
                            // Calls are awaited one after another, and each result replaces
                            // calculation, so the next point sends the returned object with its
                            // minima overwritten.
                            structReadData result = await mainWindow.ExecuteOperationAsync(COMMAND.WRITE_PROPERTY_62, 0, parameters);
                            calculation = (KompresibilitaJednobodova)result.dataObject;
                            // When error is not KOMP_OK, both result columns show the same fixed
                            // text in place of prepoc_cislo and stupenkompres.
                            AppendRow(String.Format(ResourceLookup.jl(1752812786), points.pressures[(int)index]), String.Format(ResourceLookup.jl(1752812786), points.temperatures[(int)index]),
                                calculation.error != KOMP_Error_def.KOMP_OK ? ResourceLookup.jl(1752812674) : String.Format(ResourceLookup.jl(1752812604), calculation.prepoc_cislo),
                                calculation.error != KOMP_Error_def.KOMP_OK ? ResourceLookup.jl(1752812674) : String.Format(ResourceLookup.jl(1752812604), calculation.stupenkompres));
                        }
                        calculationText = outputBox.Text;
                    }
                    // Mode three always reads TAB4 and then TAB5, and reads TAB3 only when its
                    // entry in AdresyTabulek is non-zero.
                    if (radioThree.IsChecked == true)
                    {
                        structReadData statusData = await mainWindow.ExecuteOperationAsync(COMMAND.READ_PROPERTY_61, 0, null);
                        tables = (TabulkyKompresibility)statusData.dataObject;
                        keysRead = false;
                        byte[][] table4Address = new byte[][]
                        {
                            tables.GetAddressAndLength(TabulkyKompresibility.eTABULKY.TAB4)
                        };
                        structReadData table4Data = await mainWindow.ExecuteOperationAsync(COMMAND.READ_ENERGETIK_STATUS_60, 0, table4Address);
                        tables.DeserializeTab(TabulkyKompresibility.eTABULKY.TAB4, new MemoryStream((byte[])table4Data.dataObject));
                        byte[][] table5Address = new byte[][]
                        {
                            tables.GetAddressAndLength(TabulkyKompresibility.eTABULKY.TAB5)
                        };
                        structReadData table5Data = await mainWindow.ExecuteOperationAsync(COMMAND.READ_ENERGETIK_STATUS_60, 0, table5Address);
                        tables.DeserializeTab(TabulkyKompresibility.eTABULKY.TAB5, new MemoryStream((byte[])table5Data.dataObject));
                        byte[][] table3Address = new byte[][]
                        {
                            tables.GetAddressAndLength(TabulkyKompresibility.eTABULKY.TAB3)
                        };
                        if (tables.AdresyTabulek[TabulkyKompresibility.eTABULKY.TAB3] != 0)
                        {
                            structReadData table3Data = await mainWindow.ExecuteOperationAsync(COMMAND.READ_ENERGETIK_STATUS_60, 0, table3Address);
                            tables.DeserializeTab(TabulkyKompresibility.eTABULKY.TAB3, new MemoryStream((byte[])table3Data.dataObject));
                        }
                        // The old-config read and write passwords are printed only in the case
                        // where TAB3 was read above.
                        if (tables.AdresyTabulek[TabulkyKompresibility.eTABULKY.TAB3] != 0)
                        {
                            outputBox.Text += ResourceLookup.jl(1752812694) + tables.ehesloOldConfig.HesloCteni + ResourceLookup.jl(1752815692);
                            outputBox.Text += ResourceLookup.jl(1752812879) + tables.ehesloOldConfig.HesloZapis + ResourceLookup.jl(1752817403);
                        }
                        outputBox.Text += ResourceLookup.jl(1752812912);
                        // Heslo is printed one byte at a time; before indexes 0, 10, 20, 30 and 40
                        // a label string is inserted, which splits the bytes into groups of ten.
                        for (int j = 0; j < tables.ehesloConfig.Heslo.Length; j++)
                        {
                            switch (j)
                            {
                                case 0x00: outputBox.Text += ResourceLookup.jl(1752812831); break;
                                case 0x0A: outputBox.Text += ResourceLookup.jl(1752812840); break;
                                case 0x14: outputBox.Text += ResourceLookup.jl(1752812858); break;
                                case 0x1E: outputBox.Text += ResourceLookup.jl(1752812996); break;
                                case 0x28: outputBox.Text += ResourceLookup.jl(1752813014); break;
                            }
                            outputBox.Text += String.Format(ResourceLookup.jl(1752813024), tables.ehesloConfig.Heslo[j]) + ResourceLookup.jl(1752813045);
                        }
                        outputBox.Text += ResourceLookup.jl(1752815692);
                        // A warning text is appended only when the CRC flag is false; a valid CRC
                        // adds nothing.
                        outputBox.Text += (tables.ehesloConfig.isOK_CRC) ? String.Empty : ResourceLookup.jl(1752812942);
                        outputBox.Text += ResourceLookup.jl(1752815692);
                        outputBox.Text += ResourceLookup.jl(1752812945);
                        // Each key goes on its own line with its bytes uppercased. i + 1 is
                        // evaluated as integer addition before the concatenation, so the first key
                        // is numbered 1.
                        for (int i = 0; i < tables.ekeyCrypt.CryptKeys.Length; i++)
                        {
                            outputBox.Text += i + 1 + ResourceLookup.jl(1752817651);
                            for (int j = 0; j < tables.ekeyCrypt.CryptKeys[i].Length; j++)
                            {
                                outputBox.Text += String.Format(ResourceLookup.jl(1752813024), tables.ekeyCrypt.CryptKeys[i][j]).ToUpper();
                            }
                            outputBox.Text += ResourceLookup.jl(1752815692);
                        }
                        outputBox.Text += (tables.ekeyCrypt.isOK_CRC) ? String.Empty : ResourceLookup.jl(1752813134);
                        keysText = outputBox.Text;
                        // Set only after the whole mode-three output is written; an exception
                        // earlier leaves it false and keeps the save disabled.
                        keysRead = true;
                    }
                }
                // Keys are saved only when the last read was a completed mode three.
                if (sender == saveKeysButton && keysRead)
                {
                    // Saving also requires HaspInfo.Je_VYVOJ_SW and an int value of 2 in the first
                    // row of the owner's config table, so that table must have at least one row.
                    if (HaspInfo.Je_VYVOJ_SW && mainWindow.ConfigTable.Rows[0].Field<int>(ResourceLookup.jl(1752813181)) == 2)
                    {
                        byte[][] keys = null;
                        string[] passwords = null;
                        // The version read supplies the two serial numbers used to load and save
                        // the key set.
                        structReadData versionResult = await mainWindow.ExecuteOperationAsync(COMMAND.READ_VERSION_03, 0, null);
                        structReadData versionData = versionResult;
                        // Load fills keys and passwords by ref. Device entry i then replaces slot
                        // i + 1, so slot 0 keeps its loaded value and both arrays need at least
                        // one more slot than the device data.
                        KeyManager.ClassKeyManager.Load(KeyManager.EnumKey.energetik, versionData.constParam.VyrobniCisloDesky, ref keys, ref passwords);
                        // tables holds what the last completed read in mode three stored, with TAB4
                        // and TAB5 deserialized into it.
                        for (int i = 0; i < tables.ekeyCrypt.CryptKeys.Length; i++)
                            keys[i + 1] = tables.ekeyCrypt.CryptKeys[i];
                        for (int i = 0; i < tables.ehesloConfig.Heslo.Length; i++)
                            passwords[i + 1] = tables.ehesloConfig.Heslo[i];
                        // Writes back the merged arrays under both the board and device serial
                        // numbers.
                        KeyManager.ClassKeyManager.Save(
                            type: KeyManager.EnumKey.energetik,
                            VyrobniCisloDesky: versionData.constParam.VyrobniCisloDesky,
                            VyrobniCisloPristroje: versionData.constParam.VyrobniCisloPristroje,
                            keys: ref keys,
                            hesla: ref passwords);
                        mainWindow.ShowStatusMessage(AppResources.LocalizedString1752771303());
                    }
                }
            }
            catch (Exception ex)
            {
                // Device errors, parse failures and cast failures from any branch all end here.
                mainWindow.HandleCommunicationError(ex, true);
            }
        }

        /// <summary>
        /// Both buttons route here, and the sender tells ExecuteAction which branch to run.
        /// </summary>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            ExecuteAction(sender);
        }

        /// <summary>
        /// Formats a label and value pair, then appends the separator string that ExecuteAction
        /// also uses between blocks.
        /// </summary>
        internal void AppendLabelValue(string label, string value)
        {
            outputBox.Text += String.Format(ResourceLookup.jl(1752813111), label, value) + ResourceLookup.jl(1752815692);
        }
        /// <summary>
        /// Four-column row used for the mode-two header and for each computed point.
        /// </summary>
        internal void AppendRow(string first, string second, string third, string fourth)
        {
            outputBox.Text += String.Format(ResourceLookup.jl(1752813277), first, second, third, fourth) + ResourceLookup.jl(1752815692);
        }
        /// <summary>
        /// Acts only for a radio that has focus, so a check set from code on an unfocused button is
        /// skipped. Switching mode restores that mode's cached text without any device read; only
        /// the calculate button refreshes it.
        /// </summary>
        private void OnOptionChecked(object sender, RoutedEventArgs e)
        {
            if (((RadioButton)sender).IsFocused)
            {
                UpdateKeyButtonVisibility();
                outputBox.Clear();
                resultGrid.Visibility = Visibility.Collapsed;
                if (radioOne.IsChecked == true)
                {
                    outputBox.Text = tableText;
                }
                if (radioTwo.IsChecked == true)
                {
                    resultGrid.Visibility = Visibility.Visible;
                    outputBox.Text = calculationText;
                }
                if (radioThree.IsChecked == true)
                {
                    outputBox.Text = keysText;
                }
            }
        }
        /// <summary>
        /// Return triggers the same path as the calculate button; the event args are null because
        /// OnButtonClick ignores them.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.Return))
            {
                OnButtonClick(calculateButton, null);
            }
        }

        /// <summary>
        /// Builds two parallel lists of equal length with temperature in the outer loop.
        /// Temperatures [10, 20] and pressures [1, 2, 3] give temperatures 10, 10, 10, 20, 20, 20
        /// and pressures 1, 2, 3, 1, 2, 3. The counts must not exceed the array lengths.
        /// </summary>
        internal CompressibilityWindow.SamplePoints BuildSamplePoints(float[] temperatureValues, float[] pressureValues, int temperatureCount, int pressureCount)
        {
            // Both fields of the struct local are assigned before it is returned, as C# definite
            // assignment requires.
            CompressibilityWindow.SamplePoints points;
            points.temperatures = new List<float>();
            points.pressures = new List<float>();
            for (int i = 0; i < temperatureCount; i++)
            {
                for (int j = 0; j < pressureCount; j++)
                {
                    points.temperatures.Add(temperatureValues[i]);
                    points.pressures.Add(pressureValues[j]);
                }
            }
            return points;
        }
        /// <summary>
        /// The save button starts hidden and is shown only for Je_VYVOJ_SW with mode three checked;
        /// comparing to true treats a null IsChecked as unchecked. Saving itself is still gated on
        /// the config value and keysRead.
        /// </summary>
        internal void UpdateKeyButtonVisibility()
        {
            bool expected = true;
            saveKeysButton.Visibility = Visibility.Collapsed;
            if (HaspInfo.Je_VYVOJ_SW && radioThree.IsChecked == expected)
            {
                saveKeysButton.Visibility = Visibility.Visible;
                saveKeysButton.ToolTip = mainWindow.CreateMessagePanel(ResourceLookup.jl(1752813311));
            }
        }

        /// <summary>
        /// Index k of both lists together gives one grid point, in the order BuildSamplePoints
        /// fills them.
        /// </summary>
        public struct SamplePoints
        {
            public List<float> temperatures;
            public List<float> pressures;
        }
    }
}
