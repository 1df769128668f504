/*
 * Builds a printable report from a device's parameter tree. The constructor picks a tree structure
 * from the main window, fills the header and bottom-margin controls created by
 * InitializeComponent, and then appends rows to xrTable3 according to the requested export kind.
 * Parameter exports list system settings, gas composition, ports, and every device with its
 * quantities. Consumption exports list differences between successive archive values in a chosen
 * date range, calibration exports show semicolon-split label lines, and archive exports show up to
 * thirty latest records. All rows pass through AddRow, AddSplitRows or AddImageRow, which append
 * to xrTable3 in call order. The isValid flag starts true and is cleared when a consumption export
 * is cancelled, meets a non-numeric value or finds no data in range.
 */
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using DevExpress.XtraReports.UI;
using Telves.Comms.Core;
using System.Windows.Media.Imaging;
using App.Configuration;
using CommonCore;
using static Telves.Comms.Core.DataFabric.PARAM;

/// <summary>
/// Reprezentuje export parametrů 
/// </summary>  
public sealed partial class DeviceReport : DevExpress.XtraReports.UI.XtraReport
{
    /// <summary> Okno </summary>
    private MainWindow mainWindow;
    /// <summary> Struktura </summary>
    private Telves.Comms.Core.DataFabric.PARAM.TreeStructure structure;
    /// <summary> Kontrola  </summary>
    internal bool isValid = true;

    /// <summary>
    /// Inicializuje novou instanci třídy
    /// </summary>
    /// <param name="caller"> Okno </param>
    /// <param name="archTable"> DataTable </param>
    /// <param name="exportType"> Typ exportu </param>
    public DeviceReport(MainWindow caller, System.Data.DataTable archTable, ViewModes.PdfReportRequest exportType)
    {
        // These three locals are declared once for the whole constructor and are reassigned inside
        // the device loop, for each limit, coefficient or equation that needs them, before being
        // read.
        Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA limitInput;
        Telves.Comms.Core.Enums.UNIT pressureUnit;
        Telves.Comms.Core.DataFabric.PARAM.VELICINADATA equationQuantity;

        // InitializeComponent runs first so that the designer-created cells, label and picture box
        // exist before their texts and image are overwritten below.
        InitializeComponent();
        mainWindow = caller;
        // A parameter export uses only the current structure, and structure stays null when that
        // is missing. Every other kind prefers the parameter tree source and falls back to the
        // current structure.
        if (exportType.Kind == ViewModes.ReadDialogKind.Parameters)
        {
            if (mainWindow.CurrentStructure != null) structure = mainWindow.CurrentStructure;
        }
        else
        {
            if (mainWindow.ParameterTreeSource != null) structure = mainWindow.ParameterTreeSource; else structure = mainWindow.CurrentStructure;
        }
        // When no structure is found, no rows are added and only an error message is shown;
        // isValid keeps its initial true value in that case.
        if (structure != null)
        {
            // The editor window is built over the same structure and serves only as a helper here.
            // Its detail visibility decides which COM ports appear, and it resolves counter type
            // labels and equation calibrations.
            ParameterEditorWindow editor = new ParameterEditorWindow(mainWindow, structure);
            // Every row added by AddRow, AddSplitRows and AddImageRow goes into xrTable3, so all
            // additions are bracketed by BeginInit here and EndInit at the end of this branch.
            xrTable3.BeginInit();
            //header
            xrTableCell8.Text = CommonCore.Properties.Resources.sIdentifikaceStanice + ": " + structure.SystemData.NazevStanice;
            // The page header shows the station name and device serial number in place of the
            // designer's placeholder texts. The serial number here uses its numeric value, while
            // the detail rows below use its text form.
            xrTableCell9.Text = CommonCore.Properties.Resources.sVyrobniC + ": " + structure.ConstParam.VyrobniCisloPristroje.ToString();
            // The caption goes to the right-hand cell of the bottom-margin table and the base
            // title to the label at its left edge, so both print in the bottom margin of each
            // page.
            xrTableCell3.Text = mainWindow.Caption;
            xrLabel1.Text = mainWindow.BaseTitle;
            // The main window's preview bitmap is a WPF image, and the report picture box takes a
            // System.Drawing image source, so it is converted first.
            System.Drawing.Bitmap headerBitmap = ToDrawingBitmap(mainWindow.PreviewBitmap);
            xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(headerBitmap);
            //other
            AddRow(0, "", CommonCore.Properties.Resources.sSystem);
            AddRow(4, "", CommonCore.Properties.Resources.sOther);
            AddRow(3, CommonCore.Properties.Resources.sIdentifikaceStanice + ": ", structure.SystemData.NazevStanice);
            AddRow(3, CommonCore.Properties.Resources.sVyrobniC + ": ", structure.ConstParam.VyrobniCisloPristrojeText);
            AddRow(3, CommonCore.Properties.Resources.sZarizeni + ": ", CommonCore.CommonParam.dejNazevSystemuBezAdresy(structure));
            // The export time is the current local time formatted by the main window, so it shows
            // when the report was built.
            AddRow(3, CommonCore.Properties.Resources.sCas + " " + CommonCore.Properties.Resources.sExport + ": ", mainWindow.FormatDateShort(System.DateTime.Now));
            // Rok výroby //
            string yearPrefix = string.Empty;
            // The production year is "20" followed by the first two characters of the serial
            // number text, so a text starting with "19" gives "2019". If that text is shorter than
            // two characters or reading it fails, the not-found resource text follows "20"
            // instead.
            try { yearPrefix = structure.ConstParam.VyrobniCisloPristrojeText.Substring(0, 2); }
            catch { yearPrefix = CommonCore.Properties.Resources.sNenalezeno; }
            AddRow(4, "", CommonCore.Properties.Resources.sDalsi);
            AddRow(3, CommonCore.Properties.Resources.sRokVyroby + ": ", "20" + yearPrefix);
            // Firmware //
            CommonCore.CommonParam.InfoFW firmwareInfo = CommonCore.CommonParam.dejInfoFW(structure);
            // Three firmware parts are listed, each followed by its own checksum row. The same
            // text_CRC label is reused for all three checksum rows.
            AddRow(4, "", CommonCore.Properties.Resources.sFirmware1);
            AddRow(3, firmwareInfo.text_A, firmwareInfo.fw_A);
            AddRow(3, firmwareInfo.text_CRC, firmwareInfo.crc_A);
            AddRow(3, firmwareInfo.text_L, firmwareInfo.fw_L);
            AddRow(3, firmwareInfo.text_CRC, firmwareInfo.crc_L);
            AddRow(3, firmwareInfo.text_M, firmwareInfo.fw_M);
            AddRow(3, firmwareInfo.text_CRC, firmwareInfo.crc_M);
            // The export kind decides the body. A kind other than the four handled here leaves
            // only the common rows above.
            switch (exportType.Kind)
            {
                case ViewModes.ReadDialogKind.Parameters:
                    AddRow(4, "", CommonCore.Properties.Resources.sKompresibilita);
                    // The compressibility method name is found by using the enum value of
                    // PrepocetPodleNormy as an index into the display text array, so that array's
                    // order has to follow the enum order.
                    AddRow(3, CommonCore.Properties.Resources.sCompressibilityMethod + ": ", CommonCore.CommonParam.TxtPoleTypyNorem_zobrazeni()[(int)structure.SystemData.PrepocetPodleNormy]);
                    AddRow(3, CommonCore.Properties.Resources.sRelativnihustota + ": ", structure.SystemData.Hutnota + " ");
                    // Stored reference values are converted to the default unit as value times
                    // DigitJednotek plus OffsetJednotek for that unit. For example, with a factor
                    // of 2 and an offset of 1, a stored 10 prints as 21 followed by the unit name.
                    // Pressure and temperature below use the same formula.
                    AddRow(3, CommonCore.Properties.Resources.sSpalneTeploProTeplotuHoreni + ": ", (Convert.ToDouble(structure.SystemData.SpalneTeplo.ToString()) * Telves.Comms.Core.Constants.DigitJednotek[structure.SystemData.TypSpalneTeploDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[structure.SystemData.TypSpalneTeploDefaultJednotka]) + " " + Telves.Comms.Core.ResourceString.GetJednotky(structure.SystemData.TypSpalneTeploDefaultJednotka) + " ");
                    AddRow(4, "", CommonCore.Properties.Resources.sVztazneHodnoty);
                    AddRow(3, CommonCore.Properties.Resources.sPressure + ": ", (Convert.ToDouble(structure.SystemData.VztaznyTlak.ToString()) * Telves.Comms.Core.Constants.DigitJednotek[structure.SystemData.TypTlakDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[structure.SystemData.TypTlakDefaultJednotka]) + " " + Telves.Comms.Core.ResourceString.GetJednotky(structure.SystemData.TypTlakDefaultJednotka) + " ");
                    AddRow(3, CommonCore.Properties.Resources.sTemperature + ": ", (Convert.ToDouble(structure.SystemData.VztaznaTeplota.ToString()) * Telves.Comms.Core.Constants.DigitJednotek[structure.SystemData.TypTeplotaDefaultJednotka] + Telves.Comms.Core.Constants.OffsetJednotek[structure.SystemData.TypTeplotaDefaultJednotka]) + " " + Telves.Comms.Core.ResourceString.GetJednotky(structure.SystemData.TypTeplotaDefaultJednotka) + " ");
                    AddRow(4, "", CommonCore.Properties.Resources.sVychoziJednotky);
                    // Only unit names are listed here. They come from the same default unit fields
                    // that the reference values above were converted with.
                    AddRow(3, CommonCore.Properties.Resources.sTlaky + ": ", Telves.Comms.Core.ResourceString.GetJednotky(structure.SystemData.TypTlakDefaultJednotka));
                    AddRow(3, CommonCore.Properties.Resources.sTeploty + ": ", Telves.Comms.Core.ResourceString.GetJednotky(structure.SystemData.TypTeplotaDefaultJednotka));
                    AddRow(3, CommonCore.Properties.Resources.sCalorificValue + ": ", Telves.Comms.Core.ResourceString.GetJednotky(structure.SystemData.TypSpalneTeploDefaultJednotka));
                    AddRow(3, CommonCore.Properties.Resources.sHustota + ": ", Telves.Comms.Core.ResourceString.GetJednotky(structure.SystemData.TypHutnotaDefaultJednotka));
                    AddRow(3, CommonCore.Properties.Resources.sVyskaNadMorem + ": ", Telves.Comms.Core.ResourceString.GetJednotky(structure.SystemData.TypVyskaDefaultJednotka));

                    AddRow(4, "", CommonCore.Properties.Resources.sSlozeniPlynuProcenta);
                    // For the CZ_EuDig and BO_Uni methods only hydrogen and carbon monoxide are
                    // listed. The other components appear only for the remaining methods, in two
                    // blocks placed around those two rows.
                    if (structure.SystemData.PrepocetPodleNormy != Telves.Comms.Core.Enums.PREPOCETPODLENORMY.CZ_EuDig && structure.SystemData.PrepocetPodleNormy != Telves.Comms.Core.Enums.PREPOCETPODLENORMY.BO_Uni)
                    {
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bHK), structure.SystemData.C1H4.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bDN), structure.SystemData.N2_H2.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bOX), structure.SystemData.CO2.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bMetan), structure.SystemData.C2H6.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bEtan), structure.SystemData.C3H8.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bPropan), structure.SystemData.H2O.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bButan), structure.SystemData.H2S.ToString());
                    }
                    AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bHydrogen), structure.SystemData.H2.ToString());
                    AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bCarbonmonoxide), structure.SystemData.CO.ToString());
                    if (structure.SystemData.PrepocetPodleNormy != Telves.Comms.Core.Enums.PREPOCETPODLENORMY.CZ_EuDig && structure.SystemData.PrepocetPodleNormy != Telves.Comms.Core.Enums.PREPOCETPODLENORMY.BO_Uni)
                    {
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bMethanol), structure.SystemData.O2.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.biButan), structure.SystemData.iC4H10.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bButan), structure.SystemData.nC4H10.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.biPentan), structure.SystemData.iC5H12.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bPentan), structure.SystemData.nC5H12.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bHexan), structure.SystemData.C6H14.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bHeptan), structure.SystemData.C7H16.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bOktan), structure.SystemData.C8H18.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bNonan), structure.SystemData.C9H20.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bDekan), structure.SystemData.C10H22.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bHelium), structure.SystemData.He.ToString());
                        AddRow(3, Telves.Comms.Core.ResourceString.GetStringR(eResourceString.bArgon), structure.SystemData.Ar.ToString());
                    }
                    AddRow(4, "", CommonCore.Properties.Resources.sKomunikacniPorty);
                    AddRow(4, "", CommonCore.Properties.Resources.sIR_Hlavice);
                    // The baud rate is read from the Rychlosti table indexed by the stored speed
                    // value, and the protocol name comes from GetProtocolName. The same pair of
                    // rows is repeated for each visible COM port.
                    AddRow(3, CommonCore.Properties.Resources.sRychlost + ": ", Telves.Comms.Core.Constants.Rychlosti[(int)structure.SystemData.Rychlost_IRHlavice].ToString());
                    AddRow(3, CommonCore.Properties.Resources.sProtokol + ": ", GetProtocolName(structure.SystemData.Protokol_IRHlavice));
                    // The editor's detail visibility is reset and then recomputed here. The three
                    // port sections below are included only when the matching filter toggle is
                    // visible after these calls.
                    mainWindow.ResetDetailVisibility(editor);
                    mainWindow.UpdateDetailVisibility(editor);
                    if (editor.FilterToggle103.Visibility == System.Windows.Visibility.Visible)
                    {
                        AddRow(4, "", CommonCore.Properties.Resources.sCOM0);
                        AddRow(3, CommonCore.Properties.Resources.sRychlost + ": ", Telves.Comms.Core.Constants.Rychlosti[(int)structure.SystemData.Rychlost_0].ToString());
                        AddRow(3, CommonCore.Properties.Resources.sProtokol + ": ", GetProtocolName(structure.SystemData.Protokol_0));
                    }
                    if (editor.FilterToggle104.Visibility == System.Windows.Visibility.Visible)
                    {
                        AddRow(4, "", CommonCore.Properties.Resources.sCOM1);
                        AddRow(3, CommonCore.Properties.Resources.sRychlost + ": ", Telves.Comms.Core.Constants.Rychlosti[(int)structure.SystemData.Rychlost_1].ToString());
                        AddRow(3, CommonCore.Properties.Resources.sProtokol + ": ", GetProtocolName(structure.SystemData.Protokol_1));
                    }
                    if (editor.FilterToggle105.Visibility == System.Windows.Visibility.Visible)
                    {
                        AddRow(4, "", CommonCore.Properties.Resources.sCOM2);
                        AddRow(3, CommonCore.Properties.Resources.sRychlost + ": ", Telves.Comms.Core.Constants.Rychlosti[(int)structure.SystemData.Rychlost_2].ToString());
                        AddRow(3, CommonCore.Properties.Resources.sProtokol + ": ", GetProtocolName(structure.SystemData.Protokol_2));
                    }
                    // The device section walks two levels of the tree. Each child of the first
                    // root node is a device with a level 1 heading, and each of its children is a
                    // quantity with a level 2 heading followed by its level 3 details.
                    AddRow(0, "", CommonCore.Properties.Resources.sZarizeni + " " + CommonCore.Properties.Resources.sVeliciny);
                    for (int x = 0; x < structure.Nodes[0].Nodes.Count; x++)
                    {
                        AddRow(1, "", structure.Nodes[0].Nodes[x].Tag.OwnerTreeNodeStructure.Text);
                        if (structure.Nodes[0].Nodes[x].Tag is Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)
                        {
                            Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA device = (Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)structure.Nodes[0].Nodes[x].Tag;
                            // Devices of the two listed types are read as TLAKELGASDATA to get a
                            // serial number, printed after a fixed "88", plus their address. Other
                            // devices get only their heading.
                            if (Telves.Comms.Core.Enums.In(device.Typ, Telves.Comms.Core.Enums.TYP.TLAK_ELGAS, Telves.Comms.Core.Enums.TYP.TEPLOTA_ELGAS))
                            {
                                AddRow(3, CommonCore.Properties.Resources.sVyrobniC + ": ", "88" + ((Telves.Comms.Core.DataFabric.PARAM.TLAKELGASDATA)device).VyrobniCislo.ToString());
                                AddRow(3, CommonCore.Properties.Resources.sAdresa + ": ", device.Adresa.ToString());
                            }
                        }
                        for (int y = 0; y < structure.Nodes[0].Nodes[x].Nodes.Count; y++)
                        {
                            AddRow(2, "", structure.Nodes[0].Nodes[x].Nodes[y].Tag.OwnerTreeNodeStructure.Text);
                            // The type checks below are separate if statements, not an else chain,
                            // so a tag matching several of the tested types gets each matching
                            // block in turn.
                            if (structure.Nodes[0].Nodes[x].Nodes[y].Tag is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)
                            {
                                Telves.Comms.Core.DataFabric.PARAM.VELICINADATA quantity = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)structure.Nodes[0].Nodes[x].Nodes[y].Tag;
                                // The input number is shown one-based, so a stored Vstup of 0
                                // prints as 1. The value 0xFF is skipped, and only analog voltage
                                // sources and impulse counters get this row.
                                if (quantity.Vstup != 0xFF && Telves.Comms.Core.Enums.In(quantity.Typ, Telves.Comms.Core.Enums.TYP.SOURCE_ANALOG_NAPETI, Telves.Comms.Core.Enums.TYP.COUNTER_IMPULSY)) AddRow(3, CommonCore.Properties.Resources.sVstup + ": ", (quantity.Vstup + 1).ToString());
                                if (quantity.Typ == Telves.Comms.Core.Enums.TYP.ANALOG)
                                {
                                    // The measuring range prints each limit with three decimals,
                                    // minimum first and maximum second, followed by digit and
                                    // offset as plain numbers.
                                    AddRow(3, CommonCore.Properties.Resources.sRozsahOdDo + ": ", ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)quantity).MinMericiRozsah.ToString("N3") + " ¸ " + ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)quantity).MaxMericiRozsah.ToString("N3"));
                                    AddRow(3, CommonCore.Properties.Resources.sDigit + ": ", ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)quantity).Digit.ToString());
                                    AddRow(3, CommonCore.Properties.Resources.sOffset + ": ", ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)quantity).Offset.ToString());
                                }
                            }
                            //parametry prepocet
                            if (structure.Nodes[0].Nodes[x].Nodes[y].Tag is Telves.Comms.Core.DataFabric.PARAM.CITACDATA)
                            {
                                Telves.Comms.Core.DataFabric.PARAM.CITACDATA counter = (Telves.Comms.Core.DataFabric.PARAM.CITACDATA)structure.Nodes[0].Nodes[x].Nodes[y].Tag;
                                AddRow(3, CommonCore.Properties.Resources.sVyrobniC + ": ", counter.VyrobniCisloPlynomeru);
                                AddRow(3, CommonCore.Properties.Resources.sMaxPrutok + ": ", counter.MaxPrutok + " " + counter.Jednotky + " ");
                                // The counter type text comes from the editor, which is why the
                                // editor is created before this loop.
                                AddRow(3, CommonCore.Properties.Resources.sTyp + ": ", editor.ResolveValueLabel(counter));
                                // The meter constant joins DigitZakladni with "imp/" and the
                                // counter's units, so a constant of 10 prints as "10 imp/"
                                // followed by those units.
                                AddRow(3, CommonCore.Properties.Resources.sKonstantaPlynomeru + ": ", counter.DigitZakladni + " imp/" + counter.Jednotky + " ");
                            }
                            if (structure.Nodes[0].Nodes[x].Nodes[y].Tag is Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)
                            {
                                Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA binary = (Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)structure.Nodes[0].Nodes[x].Nodes[y].Tag;
                                // The active level prints as 1 for true and 0 for false, followed
                                // by the texts shown for logical 0 and 1.
                                AddRow(3, CommonCore.Properties.Resources.sAktivniUroven + ": ", Convert.ToInt32(binary.Bit_Aktivni).ToString());
                                AddRow(3, CommonCore.Properties.Resources.sbinText0 + ": ", binary.TextProLog0);
                                AddRow(3, CommonCore.Properties.Resources.sbinText1 + ": ", binary.TextProLog1);
                            }
                            if (structure.Nodes[0].Nodes[x].Nodes[y].Tag is Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)
                            {
                                Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA decimalQuantity = (Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)structure.Nodes[0].Nodes[x].Nodes[y].Tag;
                                AddRow(3, CommonCore.Properties.Resources.sJednotky + ": ", decimalQuantity.Jednotky);
                                AddRow(3, CommonCore.Properties.Resources.sDesMista + ": ", decimalQuantity.Desetiny.ToString());
                            }
                            // limity
                            if (structure.Nodes[0].Nodes[x].Nodes[y].Tag is Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)
                            {
                                Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA setpoint = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)structure.Nodes[0].Nodes[x].Nodes[y].Tag;
                                limitInput = setpoint.AdresaDatVeliciny.TypCisloObjekt;
                                // Limit details are printed only when the limit's data address
                                // resolves to an object; otherwise the limit gets its heading
                                // alone.
                                if (limitInput != null)
                                {
                                    AddRow(3, CommonCore.Properties.Resources.sVstup + ": ", CommonCore.CommonParam.dejNazevOznaceni(limitInput));
                                    AddRow(3, CommonCore.Properties.Resources.sAktivni + ": ", setpoint.Bit_Aktivni ? CommonCore.Properties.Resources.sAno : CommonCore.Properties.Resources.sNe);
                                    AddRow(3, CommonCore.Properties.Resources.sLimit + ": ", setpoint.Hodnota.ToString());
                                }
                            }
                            // Rovnice
                            if (structure.Nodes[0].Nodes[x].Nodes[y].Tag is Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)
                            {
                                Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA equation = (Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)structure.Nodes[0].Nodes[x].Nodes[y].Tag;
                                Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA equationInput = equation.AdresaDatVeliciny.TypCisloObjekt;
                                // The input row is skipped when the equation's address resolves to
                                // nothing, but the expression itself is always printed.
                                if (equationInput != null) AddRow(3, CommonCore.Properties.Resources.sVstup + ": ", CommonCore.CommonParam.dejNazevOznaceni(equationInput));
                                AddRow(3, CommonCore.Properties.Resources.sRovnice + ": ", equation.MatVyraz);
                                // Min and max are added only when the input is a shared math
                                // expression and the calibration returns a quantity.
                                // ComputeCalibration is called again for the Min and Max values.
                                if (equationInput != null && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)equationInput).Typ == Telves.Comms.Core.Enums.TYP.SPOLECNY_MAT_VYRAZ)
                                {
                                    equationQuantity = editor.ComputeCalibration(equation).Quantity;
                                    if (equationQuantity != null)
                                    {
                                        // The units are appended after Min and Max only when the
                                        // calibrated quantity is a VELICINAJEDNDESETINYDATA;
                                        // otherwise those values are followed by a blank.
                                        string units = string.Empty; if (equationQuantity is Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA) units = ((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)equationQuantity).Jednotky;
                                        AddRow(3, CommonCore.Properties.Resources.sVelicina + ": ", ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)equationQuantity).Nazev + " " + CommonCore.CommonParam.dejOznaceniKoncovka((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)equationQuantity));
                                        AddRow(3, CommonCore.Properties.Resources.sMin + ": ", editor.ComputeCalibration(equation).Min + " " + units);
                                        AddRow(3, CommonCore.Properties.Resources.sMax + ": ", editor.ComputeCalibration(equation).Max + " " + units);
                                    }
                                }
                            }
                            // korekce
                            if (structure.Nodes[0].Nodes[x].Nodes[y].Tag is Telves.Comms.Core.DataFabric.PARAM.CITACPREPDATA)
                            {
                                Telves.Comms.Core.DataFabric.PARAM.CITACPREPDATA counterConversion = (Telves.Comms.Core.DataFabric.PARAM.CITACPREPDATA)structure.Nodes[0].Nodes[x].Nodes[y].Tag;
                                Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA counterInput = counterConversion.AdresaDatCitace.TypCisloObjekt;
                                // Conversion counters list the main counter and the conversion
                                // factor source, each only when its address resolves to an object.
                                if (counterInput != null) AddRow(3, CommonCore.Properties.Resources.sHlavniCitac + ": ", CommonCore.CommonParam.dejNazevOznaceni(counterInput));
                                Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA conversionInput = counterConversion.AdresaDatPrepoctu.TypCisloObjekt;
                                if (conversionInput != null) AddRow(3, CommonCore.Properties.Resources.sConversionFactor + ": ", CommonCore.CommonParam.dejNazevOznaceni(conversionInput));
                            }
                            // modem
                            if (structure.Nodes[0].Nodes[x].Nodes[y].Tag is Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)
                            {
                                Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modem = (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)structure.Nodes[0].Nodes[x].Nodes[y].Tag;
                                // The modem type text is found by the TypModemu value in
                                // TxtPoleTypModemu and then translated through ResourceString.
                                AddRow(3, CommonCore.Properties.Resources.sTyp + ": ", Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleTypModemu[(int)modem.TypModemu]));
                                Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA switchInput = modem.AdresaVstBituOvlModemu.TypCisloObjekt;
                                // Switching shows the controlling input when one is addressed.
                                // Without it, Bit_VypinatModem chooses between the always and
                                // never texts.
                                if (switchInput != null) AddRow(3, CommonCore.Properties.Resources.sVypinani + ": ", CommonCore.CommonParam.dejNazevOznaceni(switchInput));
                                else
                                {
                                    if (modem.Bit_VypinatModem) AddRow(3, CommonCore.Properties.Resources.sVypinani + ": ", CommonCore.Properties.Resources.sVzdy);
                                    else AddRow(3, CommonCore.Properties.Resources.sVypinani + ": ", CommonCore.Properties.Resources.sNikdy);
                                }
                                Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA switchOutput = modem.AdresaVystBituOvlModemu.TypCisloObjekt;
                                // The output row falls back to the none text when no output is
                                // addressed, so this row is always present.
                                if (switchOutput != null) AddRow(3, CommonCore.Properties.Resources.sNa + ": ", CommonCore.CommonParam.dejNazevOznaceni(switchOutput));
                                else AddRow(3, CommonCore.Properties.Resources.sNa + ": ", CommonCore.Properties.Resources.sNeni);
                                // The remaining modem settings are printed as stored, one row
                                // each. The alarm target is printed as address and port joined by
                                // a colon.
                                AddRow(3, CommonCore.Properties.Resources.sPin + ": ", modem.PIN);
                                AddRow(3, CommonCore.Properties.Resources.sHeslo + ": ", modem.Heslo);
                                AddRow(3, CommonCore.Properties.Resources.sUzivJmeno + ": ", modem.UzivatelskeJmeno);
                                AddRow(3, CommonCore.Properties.Resources.sAPN + ": ", modem.SpecialInicializace);
                                AddRow(3, CommonCore.Properties.Resources.sVolaniCislo + ": ", modem.ModemVytoceni);
                                AddRow(3, CommonCore.Properties.Resources.sSmsCislo + ": ", modem.CislaSMS);
                                AddRow(3, CommonCore.Properties.Resources.sInicializace + ": ", modem.ModemInicializace);
                                AddRow(3, CommonCore.Properties.Resources.sIpAdd + ": ", modem.IPAdresaAlarm + ":" + modem.SWPortAlarm.ToString());
                            }
                            // koeficienty
                            if (structure.Nodes[0].Nodes[x].Nodes[y].Tag is Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)
                            {
                                Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA coefficients = (Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)structure.Nodes[0].Nodes[x].Nodes[y].Tag;
                                // Pressure and temperature each print either the constant-value
                                // text or the source input name. Each is followed by its
                                // substitute value, converted with the same factor and offset
                                // formula as the reference values.
                                if (!coefficients.ModVypoctuTlaku) AddRow(3, CommonCore.Properties.Resources.sPressure + ": ", CommonCore.Properties.Resources.sKonstantniHodnota);
                                else
                                {
                                    Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA pressureInput = coefficients.AdresaDatTlaku.TypCisloObjekt;
                                    if (pressureInput != null) AddRow(3, CommonCore.Properties.Resources.sPressure + ": ", CommonCore.CommonParam.dejNazevOznaceni(pressureInput));
                                }
                                pressureUnit = Telves.Comms.Core.Enums.UNIT.bez;
                                // The unit for the substitute pressure is taken from the analog
                                // source when the pressure address points to ANALOGDATA, and from
                                // the system default pressure unit otherwise. Temperature below
                                // follows the same rule.
                                Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA pressureSource = coefficients.AdresaDatTlaku.TypCisloObjekt as Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA; if (pressureSource != null) pressureUnit = pressureSource.TypJednotky;
                                else { pressureUnit = structure.SystemData.TypTlakDefaultJednotka; }
                                AddRow(3, CommonCore.Properties.Resources.sNahradniHodnota + ": ", (Convert.ToDouble(coefficients.NahradniTlak) * Telves.Comms.Core.Constants.DigitJednotek[pressureUnit] + Telves.Comms.Core.Constants.OffsetJednotek[pressureUnit]) + " " + Telves.Comms.Core.ResourceString.GetJednotky(pressureUnit) + " ");
                                Telves.Comms.Core.Enums.UNIT temperatureUnit = Telves.Comms.Core.Enums.UNIT.bez;
                                Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA temperatureSource = coefficients.AdresaDatTeploty.TypCisloObjekt as Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA; if (temperatureSource != null) temperatureUnit = temperatureSource.TypJednotky;
                                else { temperatureUnit = structure.SystemData.TypTeplotaDefaultJednotka; }
                                if (!coefficients.ModVypoctuTeploty) AddRow(3, CommonCore.Properties.Resources.sTemperature + ": ", CommonCore.Properties.Resources.sKonstantniHodnota);
                                else
                                {
                                    Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA temperatureInput = coefficients.AdresaDatTeploty.TypCisloObjekt;
                                    if (temperatureInput != null) AddRow(3, CommonCore.Properties.Resources.sTemperature + ": ", CommonCore.CommonParam.dejNazevOznaceni(temperatureInput));
                                }
                                AddRow(3, CommonCore.Properties.Resources.sNahradniHodnota + ": ", (Convert.ToDouble(coefficients.NahradniTeplota) * Telves.Comms.Core.Constants.DigitJednotek[temperatureUnit] + Telves.Comms.Core.Constants.OffsetJednotek[temperatureUnit]) + " " + Telves.Comms.Core.ResourceString.GetJednotky(temperatureUnit) + " ");
                                // Compressibility shows the constant or computed text according to
                                // its mode flag. Its substitute value is printed without unit
                                // conversion.
                                if (!coefficients.ModVypoctuKompres) AddRow(3, CommonCore.Properties.Resources.sKompresibilita + ": ", CommonCore.Properties.Resources.sKonstantniHodnota);
                                else AddRow(3, CommonCore.Properties.Resources.sKompresibilita + ": ", CommonCore.Properties.Resources.sPocitana);
                                AddRow(3, CommonCore.Properties.Resources.sNahradniHodnota + ": ", coefficients.NahradniKompresibilita.ToString());
                            }
                            // kompres
                            if (structure.Nodes[0].Nodes[x].Nodes[y].Tag is Telves.Comms.Core.DataFabric.PARAM.KOMPRESDATA)
                            {
                                Telves.Comms.Core.DataFabric.PARAM.KOMPRESDATA compressibility = (Telves.Comms.Core.DataFabric.PARAM.KOMPRESDATA)structure.Nodes[0].Nodes[x].Nodes[y].Tag;
                                Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA compressibilityInput = compressibility.AdresaDatPrepoctu.TypCisloObjekt;
                                // Compressibility entries list only their conversion source, and
                                // only when that address resolves.
                                if (compressibilityInput != null) AddRow(3, CommonCore.Properties.Resources.sConversionFactor + ": ", CommonCore.CommonParam.dejNazevOznaceni(compressibilityInput));
                            }
                        }
                    }
                    // For this OEM version, two bundled images are appended after all parameter
                    // rows, each on its own picture row.
                    if (mainWindow.OemVersion == Telves.Comms.Core.Enums.OEM_Version.GPRSNORM_G06_G16)
                    {
                        AddImageRow("GPRSNorm_G06_G16.jpg");
                        AddImageRow("GPRSNorm_G06ICore.jpg");
                    }
                    break;
                case ViewModes.ReadDialogKind.Consumption:
                    // The sum starts at zero and collects every difference added in the loop, so
                    // it prints as zero when no pair of values is found.
                    double total = 0;
                    DateRangeDialog dialog = new DateRangeDialog(mainWindow);
                    // Closing the date dialog without confirming marks the report invalid and adds
                    // no consumption rows.
                    if (dialog.ShowDialog() == true)
                    {
                        bool noData = true;
                        System.DateTime rangeFrom = dialog.Result.StartDate;
                        System.DateTime rangeTo = dialog.Result.EndDate;
                        AddRow(4, "", CommonCore.Properties.Resources.sOdberovyDiagram);
                        AddRow(3, CommonCore.Properties.Resources.sOdCasu + ": ", rangeFrom.ToString() + " - " + rangeTo.ToString());
                        // The first column is read as the time stamp and the second as the counter
                        // value, so the second column's header names the quantity.
                        AddRow(3, CommonCore.Properties.Resources.sVelicina + ": ", archTable.Columns[1].ColumnName);
                        AddRow(3, "", "");
                        for (int x = 0; x < archTable.Rows.Count; x++)
                        {
                            // Each row's time is parsed from the text of its first column. Only
                            // rows between the chosen start and end, both included, are listed.
                            System.DateTime time = DateTime.Parse(archTable.Rows[x].ItemArray[0].ToString());
                            if (time >= rangeFrom && time <= rangeTo)
                            {
                                noData = false;
                                if (x < archTable.Rows.Count)
                                {
                                    double difference = 0;
                                    // The row at the end time, and the table's last row, are
                                    // printed with their time only, because no following row is
                                    // used for them.
                                    if (time == rangeTo || x == archTable.Rows.Count - 1) AddRow(3, time.ToString(), "");
                                    else
                                    {
                                        double parsedValue, nextValue;
                                        // Every other row in range prints its value minus the next
                                        // row's value. For values 150 and 120, the row shows 30
                                        // and the sum grows by 30. The next row is used even when
                                        // its time lies past the end of the range.
                                        if (double.TryParse(archTable.Rows[x].ItemArray[1].ToString(), out parsedValue) && double.TryParse(archTable.Rows[x + 1].ItemArray[1].ToString(), out nextValue))
                                        {
                                            difference = Convert.ToDouble(archTable.Rows[x].ItemArray[1].ToString()) - Convert.ToDouble(archTable.Rows[x + 1].ItemArray[1].ToString());
                                            total += difference;
                                            AddRow(3, time.ToString(), difference + "");
                                        }
                                        else
                                        {
                                            // If either value is not a number, a message is
                                            // logged, the report is marked invalid and the loop
                                            // stops. The sum row below is still added, with the
                                            // total gathered so far.
                                            this.mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sChybaDiagram);
                                            isValid = false;
                                            break;
                                        }
                                    }

                                }
                            }
                        }
                        // The closing heading combines the diagram title with the upper-cased sum
                        // text and the total.
                        AddRow(4, "", CommonCore.Properties.Resources.sOdberovyDiagram + ": " + CommonCore.Properties.Resources.sSoucet.ToUpper() + total);
                        // Finding no row inside the range logs a message and marks the report
                        // invalid, though the heading rows above stay in the table.
                        if (noData == true) { this.mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sCasNemaData); isValid = false; }
                    }
                    else isValid = false;
                    break;
                case ViewModes.ReadDialogKind.Calibration:
                    // For calibration the export request carries the analog input. It is cast to
                    // ANALOGDATA, and its name and its parent's tree text form the heading.
                    Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA sensor = (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)exportType.AnalogInput;
                    AddRow(3, "", "");
                    AddRow(4, "", CommonCore.Properties.Resources.sKalibrace + ": " + CommonCore.CommonParam.dejNazevOznaceni(sensor) + " - " + sensor.Parent.OwnerTreeNodeStructure.Text);
                    // With two lines or fewer, only the two heading rows above are added for a
                    // calibration export.
                    if (exportType.LabelLines.Count > 2)
                    {
                        System.Collections.Generic.List<string> calibrationLines = exportType.LabelLines;
                        // The list is used by reference, so these edits change exportType.LabelLines
                        // itself. The first line is dropped, and the new first line is replaced by
                        // the heading text. More than two lines are required, so at least one data
                        // line remains below the heading.
                        calibrationLines.RemoveAt(0);
                        calibrationLines[0] = CommonCore.Properties.Resources.sCitacRtic;
                        AddSplitRows(calibrationLines);
                    }
                    break;
                case ViewModes.ReadDialogKind.Archive:
                    // The archive title joins the archive resource text directly to the table
                    // name, with no separator.
                    AddRow(0, "", CommonCore.Properties.Resources.sArchiv + archTable.TableName);
                    int rowLimit = 30; // number of latest rows
                    // Taking the last 30 rows of the reversed table yields the latest records
                    // newest first. The second reversal below restores chronological order, and
                    // its Take changes nothing. If the table has no rows, an empty copy of its
                    // columns is used.
                    System.Data.DataTable archiveRows = archTable.Rows.Count > 0 ? archTable.AsEnumerable().Reverse().Take(rowLimit).CopyToDataTable() : archTable.Clone();
                    if (archiveRows.Rows.Count > 0) archiveRows = archiveRows.AsEnumerable().Reverse().Take(rowLimit).CopyToDataTable();
                    // Each record gets a bold heading numbered from 1, followed by one label and
                    // value row per column, so a record with 4 columns adds 5 rows.
                    for (int x = 0; x < archiveRows.Rows.Count; x++)
                    {
                        AddRow(4, "", CommonCore.Properties.Resources.sCasArchivu + ": " + CommonCore.Properties.Resources.sZaznam + ": " + (x + 1));
                        for (int y = 0; y < archiveRows.Columns.Count; y++)
                        {
                            AddRow(3, archiveRows.Columns[y].ColumnName, archiveRows.Rows[x].ItemArray[y].ToString());
                        }
                    }
                    break;
            }
            xrTable3.EndInit();
        }
        else mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sChybaOperace + ": " + CommonCore.Properties.Resources.sParametryPrazdne + "!");
    }


    /// <summary>
    /// Prida schéma
    /// </summary>
    /// <param name="level"> Pole schemat </param>
    /// <param name="label"> Popisek </param>
    /// <param name="text"> Text </param>
    internal void AddRow(int level, string label, string text)
    {
        // Each call builds a fresh row and appends it to the end of xrTable3, so rows appear in
        // the order of the calls.
        DevExpress.XtraReports.UI.XRTableRow row = new DevExpress.XtraReports.UI.XRTableRow();
        DevExpress.XtraReports.UI.XRTableCell labelCell = new DevExpress.XtraReports.UI.XRTableCell();
        DevExpress.XtraReports.UI.XRTableCell valueCell = new DevExpress.XtraReports.UI.XRTableCell();
        // Level 0 is a large bold title, 1 a device heading in red with the device prefix, 2 a
        // quantity heading with the quantity prefix, 3 a label cell plus a green value cell, 4 a
        // bold line and 5 a plain line. Any other level appends a row with no cells. The label
        // argument is used only by level 3.
        switch (level)
        {
            case 0:
                labelCell.Text = text;
                labelCell.Font = new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Bold);
                labelCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10);
                row.Cells.Add(labelCell);
                break;
            case 1:
                labelCell.Text = CommonCore.Properties.Resources.sZarizeni + ": " + text;
                labelCell.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold);
                labelCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 0, 5);
                labelCell.ForeColor = System.Drawing.Color.IndianRed;
                row.Cells.Add(labelCell);
                break;
            case 2:
                labelCell.Text = CommonCore.Properties.Resources.sVelicina + ": " + text;
                labelCell.Font = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Bold);
                labelCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(50, 0, 0, 5);
                row.Cells.Add(labelCell);
                break;
            case 3:
                labelCell.Text = label;
                labelCell.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular);
                // A left padding of 70 indents level 3 labels past the quantity headings at 50 and
                // the device headings at 20. The value cell gets no padding of its own.
                labelCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(70, 0, 0, 0);
                row.Cells.Add(labelCell);
                valueCell.Text = text;
                valueCell.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular);
                valueCell.ForeColor = System.Drawing.Color.Green;
                row.Cells.Add(valueCell);
                break;
            case 4:
                labelCell.Text = text;
                labelCell.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold);
                row.Cells.Add(labelCell);
                break;
            case 5:
                labelCell.Text = text;
                labelCell.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular);
                row.Cells.Add(labelCell);
                break;
        }
        this.xrTable3.Rows.Add(row);
    }


    /// <summary>
    /// Prida popisek
    /// </summary>
    /// <param name="lines"> Popisek </param>
    public void AddSplitRows(System.Collections.Generic.List<string> lines)
    {
        // Each line becomes one row, and each field between semicolons becomes one cell, so
        // "a;b;c" gives three cells. An empty line still gives one empty cell, and lines with
        // different field counts give rows with different cell counts.
        foreach (string p in lines)
        {
            DevExpress.XtraReports.UI.XRTableRow xrTableRow = new DevExpress.XtraReports.UI.XRTableRow();
            string[] c_fields = p.Split(';');
            foreach (string caption in c_fields)
            {
                DevExpress.XtraReports.UI.XRTableCell xrTableCell = new DevExpress.XtraReports.UI.XRTableCell();
                xrTableCell.Text = caption;
                xrTableRow.Cells.Add(xrTableCell);
            }
            xrTable3.Rows.Add(xrTableRow);
        }
        return;
    }

    /// <summary>
    /// Nastaví formát obrázku
    /// </summary>
    /// <param name="image"> Obrázek </param>
    /// <returns> Bitmapa </returns>
    private System.Drawing.Bitmap ToDrawingBitmap(BitmapImage image)
    {
        // The WPF image is encoded as BMP into a memory stream so that GDI+ can read it back as a
        // System.Drawing bitmap.
        using (System.IO.MemoryStream outStream = new System.IO.MemoryStream())
        {
            BitmapEncoder enc = new BmpBitmapEncoder();
            enc.Frames.Add(BitmapFrame.Create(image));
            enc.Save(outStream);
            // A GDI+ bitmap built from a stream needs that stream to stay open. A copy is
            // therefore returned, and the stream-backed bitmap and the stream are disposed when
            // the using blocks end.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(outStream))
                return new System.Drawing.Bitmap(bitmap);
        }
    }

    /// <summary>
    /// Vrati protokol
    /// </summary>
    /// <param name="protocol"> Protokol </param>
    /// <returns> Text </returns>
    internal string GetProtocolName(Telves.Comms.Core.Enums.PROTOCOLS protocol)
    {
        string name = "";
        // FULLELGAS26 gets a name that depends on the main window's OEM version. Every other
        // protocol is looked up in TxtPoleProtokolu by its value and translated.
        if (protocol == Telves.Comms.Core.Enums.PROTOCOLS.FULLELGAS26)
        {
            name = CommonCore.CommonParam.dejNazevPelmelioProtokol(mainWindow.OemVersion);
        }
        else name = Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleProtokolu[protocol]);
        return name;
    }

    /// <summary>
    /// Prida obrazek
    /// </summary>
    /// <param name="imageName"> Popisek </param>
    internal void AddImageRow(string imageName)
    {
        //vložení obrázku
        DevExpress.XtraReports.UI.XRTableRow row = new DevExpress.XtraReports.UI.XRTableRow();
        DevExpress.XtraReports.UI.XRTableCell cell = new DevExpress.XtraReports.UI.XRTableCell();
        DevExpress.XtraReports.UI.XRPictureBox pictureBox = new DevExpress.XtraReports.UI.XRPictureBox();
        // The named image is loaded by the main window and converted the same way as the header
        // image.
        System.Drawing.Bitmap bitmap = ToDrawingBitmap(mainWindow.LoadBitmap(imageName));
        pictureBox.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(bitmap);
        pictureBox.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
        // The picture is stretched to 700 by 990 units regardless of its own proportions, inside a
        // single cell on its own row.
        pictureBox.WidthF = 700; pictureBox.HeightF = 990;
        cell.Controls.Add(pictureBox);
        row.Cells.Add(cell);
        this.xrTable3.Rows.Add(row);
    }
}
