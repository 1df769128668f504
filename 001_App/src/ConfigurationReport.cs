/*
 * Builds a printable report from a station's parameter tree, laid out as a single growing table of
 * styled rows. The constructor chooses a tree and fills the header and footer cells and the logo.
 * It then appends the shared rows (system, identity, export time, year, firmware) and then the
 * rows for the requested mode: a walk over every device and quantity for Configuration,
 * date-bounded differences between consecutive table readings for ConsumptionDiagram,
 * semicolon-split label rows for Calibration, or the last thirty table rows for Archive. Every row
 * goes through AddRow, AddLabelRows or AddImageRow into contentTable, which InitializeComponent
 * must have created first. The caller reads exportSucceeded to learn whether the diagram mode
 * produced usable output.
 */
#pragma warning disable

using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using App;

using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

/// <summary>
/// Report whose whole content is built in the constructor. The designer layout places contentTable
/// under the logo in groupHeader, and the station header band repeats on every page.
/// </summary>
public sealed class ConfigurationReport : XtraReport
{
  /// <summary>
  /// Supplies the trees, value and time formatting, images, the device and product text, and
  /// message display used throughout the constructor.
  /// </summary>
  private MainWindow mainWindow;
  /// <summary>
  /// Parameter tree the report reads. It stays null when the main window offers none, and then the
  /// constructor adds no rows and shows an error instead.
  /// </summary>
  private TreeStructure tree;
  private DetailBand detail;
  private TopMarginBand topMargin;
  private BottomMarginBand bottomMargin;
  private XRTable footerTable;
  private XRTableRow footerRow;
  private XRTableCell footerLeftCell;
  private XRTableCell footerMiddleCell;
  private XRTableCell deviceCodeCell;
  private XRLabel productNameLabel;
  private GroupHeaderBand groupHeader;
  private XRPictureBox logoPicture;
  private GroupHeaderBand stationHeader;
  private XRTable headerTable;
  private XRTableRow headerRow;
  private XRTableCell stationNameCell;
  private XRTableCell serialNumberCell;
  private XRControlStyle baseStyle;
  private XRTable separatorTable;
  private GroupFooterBand groupFooter;
  /// <summary>
  /// Receives every dynamic row. The designer row with three empty cells stays first, and the
  /// constructor's rows follow it in call order.
  /// </summary>
  private XRTable contentTable;
  private XRTableRow contentRow;
  private XRTableCell contentCell1;
  private XRTableCell contentCell2;
  private XRTableCell contentCell3;
  /// <summary>
  /// Starts true. Only the ConsumptionDiagram branch clears it: on a cancelled dialog, an
  /// unparseable value, or no row inside the chosen period. The other modes leave it true.
  /// </summary>
  internal bool exportSucceeded = true;

  /// <summary>
  /// Never assigned in this class, so the check in Dispose always skips it.
  /// </summary>
  private System.ComponentModel.IContainer components = null;

  /// <summary>
  /// The request's mode picks both which tree is read and which branch of the switch fills the
  /// body. The table is read only by the diagram and archive modes.
  /// </summary>
  public ConfigurationReport(MainWindow window, DataTable table, AccessKind.ReportRequest request)
  {
    InitializeComponent();
    mainWindow = window;

    // Configuration reads only ParamTree. Every other mode prefers selectedTree and falls back to
    // ParamTree when no selection exists.
    if (request.Mode == AccessKind.ReportMode.Configuration)
    {
      // When ParamTree is null, tree keeps its default null and the error branch at the end runs.
      if (mainWindow.ParamTree != null)
        tree = mainWindow.ParamTree;
    }
    else
    {
      if (mainWindow.selectedTree != null)
        tree = mainWindow.selectedTree;
      else
        tree = mainWindow.ParamTree;
    }

    if (tree != null)
    {

      // Built on the same tree so the COM port visibility checks, the counter status text and the
      // equation coefficient parsing further down all see the same data as the rows.
      ParameterWindow paramWindow = new ParameterWindow(mainWindow, tree);
      // Paired with EndInit after the switch, so every row appended by the branches is added
      // inside one initialization block.
      contentTable.BeginInit();

      //Nazev
      stationNameCell.Text = CommonCore.Properties.Resources.sIdentifikaceStanice + StringLookup.dje_zR4969SHZ_ejd(-434671496) + tree.SystemData.NazevStanice;
      // Fills the cells of the header band, which the designer marks to repeat on every page, so
      // these two texts head each printed page.
      serialNumberCell.Text = CommonCore.Properties.Resources.sVyrobniC + StringLookup.dje_zR4969SHZ_ejd(-434671496) + tree.ConstParam.VyrobniCisloPristroje.ToString();
      deviceCodeCell.Text = mainWindow.DeviceCode;
      productNameLabel.Text = mainWindow.ProductName;

      //Logo
      System.Drawing.Bitmap ba = ToBitmap(mainWindow.BackgroundImage);
      // Replaces the designer's logo with the main window's background image, converted by
      // ToBitmap because the picture box takes a System.Drawing bitmap, not a WPF image.
      logoPicture.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(ba);

      // Kind 0 prints a large bold title and kind 4 a bold section heading; both ignore the label
      // argument.
      AddRow(0, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sSystem);

      AddRow(4, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sOther);

      // Spolecne polozky
      AddRow(3, CommonCore.Properties.Resources.sIdentifikaceStanice + StringLookup.dje_zR4969SHZ_ejd(-434671496), tree.SystemData.NazevStanice);
      // Kind 3 rows are label and value pairs: the label is indented and the value is printed in
      // green in a second cell.
      AddRow(3, CommonCore.Properties.Resources.sVyrobniC + StringLookup.dje_zR4969SHZ_ejd(-434671496), tree.ConstParam.VyrobniCisloPristrojeText);
      AddRow(3, CommonCore.Properties.Resources.sZarizeni + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.CommonParam.dejNazevSystemuBezAdresy(tree));
      AddRow(3, CommonCore.Properties.Resources.sCas + StringLookup.dje_zR4969SHZ_ejd(-434671531) + CommonCore.Properties.Resources.sExport + StringLookup.dje_zR4969SHZ_ejd(-434671496), mainWindow.FormatTime(System.DateTime.Now));

      // Vyrobni cislo prselky
      string evc = string.Empty;
      // Substring(0, 2) throws when the serial text is null or shorter than two characters, and
      // the catch then substitutes the not-found text. For example, a serial text of "1912345"
      // gives "19".
      try
      {
        evc = tree.ConstParam.VyrobniCisloPristrojeText.Substring(0, 2);
      }
      catch
      {
        evc = CommonCore.Properties.Resources.sNenalezeno;
      }

      AddRow(4, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sDalsi);
      AddRow(3, CommonCore.Properties.Resources.sRokVyroby + StringLookup.dje_zR4969SHZ_ejd(-434671496), StringLookup.dje_zR4969SHZ_ejd(-434662707) + evc);
      // Carries a label and value for each of three firmware parts. Each part is followed by its
      // own CRC row, which reuses the shared text_CRC label.
      CommonCore.CommonParam.InfoFW fw = CommonCore.CommonParam.dejInfoFW(tree);
      AddRow(4, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sFirmware1);
      AddRow(3, fw.text_A, fw.fw_A);
      AddRow(3, fw.text_CRC, fw.crc_A);
      AddRow(3, fw.text_L, fw.fw_L);
      AddRow(3, fw.text_CRC, fw.crc_L);
      AddRow(3, fw.text_M, fw.fw_M);
      AddRow(3, fw.text_CRC, fw.crc_M);

      // Every mode has already received the common rows above. The cases below only append.
      AccessKind.ReportMode mode = request.Mode;
      switch (mode)
      {
        // Info o obecnych nastavenich prselky
        case AccessKind.ReportMode.Configuration:
          {
            AddRow(4, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sKompresibilita);
            // The compressibility method enum is cast to int and used as an index into the display
            // array, so its values must stay within that array's bounds.
            AddRow(3, CommonCore.Properties.Resources.sCompressibilityMethod + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.CommonParam.TxtPoleTypyNorem_zobrazeni()[(int)tree.SystemData.PrepocetPodleNormy]);
            AddRow(3, CommonCore.Properties.Resources.sRelativnihustota + StringLookup.dje_zR4969SHZ_ejd(-434671496), string.Format(StringLookup.dje_zR4969SHZ_ejd(-434680670), tree.SystemData.Hutnota.ToString()) + StringLookup.dje_zR4969SHZ_ejd(-434664579));
            AddRow(3, CommonCore.Properties.Resources.sSpalneTeploProTeplotuHoreni + StringLookup.dje_zR4969SHZ_ejd(-434671496), mainWindow.FormatValue(tree.SystemData.SpalneTeplo, tree.SystemData.TypSpalneTeploDefaultJednotka) + StringLookup.dje_zR4969SHZ_ejd(-434670410) + Telves.Comms.Core.ResourceString.GetJednotky(tree.SystemData.TypSpalneTeploDefaultJednotka) + StringLookup.dje_zR4969SHZ_ejd(-434670774));
            AddRow(4, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sVztazneHodnoty);
            AddRow(3, CommonCore.Properties.Resources.sPressure + StringLookup.dje_zR4969SHZ_ejd(-434671496), mainWindow.FormatValue(tree.SystemData.VztaznyTlak, tree.SystemData.TypTlakDefaultJednotka) + StringLookup.dje_zR4969SHZ_ejd(-434670410) +
              Telves.Comms.Core.ResourceString.GetJednotky(tree.SystemData.TypTlakDefaultJednotka) + StringLookup.dje_zR4969SHZ_ejd(-434670774));
            AddRow(3, CommonCore.Properties.Resources.sTemperature + StringLookup.dje_zR4969SHZ_ejd(-434671496), mainWindow.FormatValue(tree.SystemData.VztaznaTeplota, tree.SystemData.TypTeplotaDefaultJednotka) + StringLookup.dje_zR4969SHZ_ejd(-434670410) +
              Telves.Comms.Core.ResourceString.GetJednotky(tree.SystemData.TypTeplotaDefaultJednotka) + StringLookup.dje_zR4969SHZ_ejd(-434670774));
            AddRow(4, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sVychoziJednotky);
            AddRow(3, CommonCore.Properties.Resources.sTlaky + StringLookup.dje_zR4969SHZ_ejd(-434671496), Telves.Comms.Core.ResourceString.GetJednotky(tree.SystemData.TypTlakDefaultJednotka));
            AddRow(3, CommonCore.Properties.Resources.sTeploty + StringLookup.dje_zR4969SHZ_ejd(-434671496), Telves.Comms.Core.ResourceString.GetJednotky(tree.SystemData.TypTeplotaDefaultJednotka));
            AddRow(3, CommonCore.Properties.Resources.sCalorificValue + StringLookup.dje_zR4969SHZ_ejd(-434671496), Telves.Comms.Core.ResourceString.GetJednotky(tree.SystemData.TypSpalneTeploDefaultJednotka));
            AddRow(3, CommonCore.Properties.Resources.sHustota + StringLookup.dje_zR4969SHZ_ejd(-434671496), Telves.Comms.Core.ResourceString.GetJednotky(tree.SystemData.TypHutnotaDefaultJednotka));
            AddRow(3, CommonCore.Properties.Resources.sVyskaNadMorem + StringLookup.dje_zR4969SHZ_ejd(-434671496), Telves.Comms.Core.ResourceString.GetJednotky(tree.SystemData.TypVyskaDefaultJednotka));
            AddRow(4, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sSlozeniPlynuProcenta);
            // For SGERG88 and GERG91 only the H2 and CO rows appear. Every other method also gets
            // the components before and after them, in the order shown: 7 + 2 + 12 rows in all.
            if (tree.SystemData.PrepocetPodleNormy != PREPOCETPODLENORMY.SGERG88 && tree.SystemData.PrepocetPodleNormy != PREPOCETPODLENORMY.GERG91)
            {
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648612), tree.SystemData.C1H4.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648629), tree.SystemData.N2_H2.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648640), tree.SystemData.CO2.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648578), tree.SystemData.C2H6.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648587), tree.SystemData.C3H8.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648608), tree.SystemData.H2O.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648674), tree.SystemData.H2S.ToString());
            }
            AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648684), tree.SystemData.H2.ToString());
            AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648691), tree.SystemData.CO.ToString());

            if (tree.SystemData.PrepocetPodleNormy != PREPOCETPODLENORMY.SGERG88 && tree.SystemData.PrepocetPodleNormy != PREPOCETPODLENORMY.GERG91)
            {
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648646), tree.SystemData.O2.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648653), tree.SystemData.iC4H10.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648660), tree.SystemData.nC4H10.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648487), tree.SystemData.iC5H12.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648502), tree.SystemData.nC5H12.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648505), tree.SystemData.C6H14.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648464), tree.SystemData.C7H16.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648467), tree.SystemData.C8H18.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648546), tree.SystemData.C9H20.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648565), tree.SystemData.C10H22.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648571), tree.SystemData.He.ToString());
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434648526), tree.SystemData.Ar.ToString());
            }

            // Info o komunikacich
            AddRow(4, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sKomunikacniPorty);

            AddRow(4, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sIR_Hlavice);
            // The stored speed is an index into the Rychlosti table, which turns it into the
            // printed baud value.
            AddRow(3, CommonCore.Properties.Resources.sRychlost + StringLookup.dje_zR4969SHZ_ejd(-434671496), Telves.Comms.Core.Constants.Rychlosti[(int)tree.SystemData.Rychlost_IRHlavice].ToString());
            AddRow(3, CommonCore.Properties.Resources.sProtokol + StringLookup.dje_zR4969SHZ_ejd(-434671496), GetProtocolName(tree.SystemData.Protokol_IRHlavice));

            // Both calls must run before the three visibility checks below, because they set the
            // controls on paramWindow whose Visibility decides whether COM0, COM1 and COM2 get a
            // section.
            mainWindow.ResetDetailVisibility(paramWindow);
            mainWindow.UpdateVisibilityForSelection(paramWindow);

            // Each port section is printed only when its control is visible for this tree. The IR
            // head section above is printed unconditionally.
            if (paramWindow.ToggleDefault.Visibility == System.Windows.Visibility.Visible)
            {
              AddRow(4, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sCOM0);
              AddRow(3, CommonCore.Properties.Resources.sRychlost + StringLookup.dje_zR4969SHZ_ejd(-434671496), Telves.Comms.Core.Constants.Rychlosti[(int)tree.SystemData.Rychlost_0].ToString());
              AddRow(3, CommonCore.Properties.Resources.sProtokol + StringLookup.dje_zR4969SHZ_ejd(-434671496), GetProtocolName(tree.SystemData.Protokol_0));
            }
            if (paramWindow.CanvLocalization.Visibility == System.Windows.Visibility.Visible)
            {
              AddRow(4, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sCOM1);
              AddRow(3, CommonCore.Properties.Resources.sRychlost + StringLookup.dje_zR4969SHZ_ejd(-434671496), Telves.Comms.Core.Constants.Rychlosti[(int)tree.SystemData.Rychlost_1].ToString());
              AddRow(3, CommonCore.Properties.Resources.sProtokol + StringLookup.dje_zR4969SHZ_ejd(-434671496), GetProtocolName(tree.SystemData.Protokol_1));
            }
            if (paramWindow.CanvCommunicationRepeaterIoT.Visibility == System.Windows.Visibility.Visible)
            {
              AddRow(4, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sCOM2);
              AddRow(3, CommonCore.Properties.Resources.sRychlost + StringLookup.dje_zR4969SHZ_ejd(-434671496), Telves.Comms.Core.Constants.Rychlosti[(int)tree.SystemData.Rychlost_2].ToString());
              AddRow(3, CommonCore.Properties.Resources.sProtokol + StringLookup.dje_zR4969SHZ_ejd(-434671496), GetProtocolName(tree.SystemData.Protokol_2));
            }

            // Vypis sezanmu velicin v aplikaci
            AddRow(0, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sZarizeni + StringLookup.dje_zR4969SHZ_ejd(-434669433) + CommonCore.Properties.Resources.sVeliciny);
            // Walks two levels: the children of tree.Nodes[0] give kind 1 device rows, and their
            // children give kind 2 quantity rows. Each block below uses a separate type test, so a
            // tag whose type derives from more than one tested type adds rows from every matching
            // block.
            for (int i = 0; i < tree.Nodes[0].Nodes.Count; i++)
            {
              AddRow(1, StringLookup.dje_zR4969SHZ_ejd(-434671531), tree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Text);
              if (tree.Nodes[0].Nodes[i].Tag is ZARIZENIDATA)
              {
                ZARIZENIDATA dejDatZ = (ZARIZENIDATA)tree.Nodes[0].Nodes[i].Tag;
                // Vypis seznamu velicin ke kontrole
                if (dejDatZ.Typ.In(TYP.ELGAS, TYP.ELGASBUS))
                {
                  // ELGAS devices reach their serial number through a cast via object to
                  // TLAKELGASDATA.
                  AddRow(3, CommonCore.Properties.Resources.sVyrobniC + StringLookup.dje_zR4969SHZ_ejd(-434671496), string.Format(StringLookup.dje_zR4969SHZ_ejd(-434639222), ((TLAKELGASDATA)(object)dejDatZ).VyrobniCislo.ToString()));
                  AddRow(3, CommonCore.Properties.Resources.sAdresa + StringLookup.dje_zR4969SHZ_ejd(-434671496), dejDatZ.Adresa.ToString());
                }
              }
              for (int j = 0; j < tree.Nodes[0].Nodes[i].Nodes.Count; j++)
              {
                AddRow(2, StringLookup.dje_zR4969SHZ_ejd(-434671531), tree.Nodes[0].Nodes[i].Nodes[j].Tag.OwnerTreeNodeStructure.Text);
                if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is VELICINADATA)
                {
                  VELICINADATA dejDatVel = (VELICINADATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag;
                  // A Vstup of 255 prints no input row. Other values print one-based, so a Vstup
                  // of 0 is shown as input 1.
                  if (dejDatVel.Vstup != 255 && dejDatVel.Typ.In(TYP.DIGITALPULS, TYP.FREKVENCE))
                  {
                    AddRow(3, CommonCore.Properties.Resources.sVstup + StringLookup.dje_zR4969SHZ_ejd(-434671496), (dejDatVel.Vstup + 1).ToString());
                  }

                  if (dejDatVel.Typ == TYP.ANALOG)
                  {
                    // Prints the range as two formatted values joined by a separator, for example
                    // a minimum of 0 and a maximum of 10 in one value cell.
                    AddRow(3, CommonCore.Properties.Resources.sRozsahOdDo + StringLookup.dje_zR4969SHZ_ejd(-434671496), string.Format(StringLookup.dje_zR4969SHZ_ejd(-434680670), ((ANALOGDATA)dejDatVel).MinMericiRozsah) + StringLookup.dje_zR4969SHZ_ejd(-434664600) + string.Format(StringLookup.dje_zR4969SHZ_ejd(-434680670), ((ANALOGDATA)dejDatVel).MaxMericiRozsah));
                    AddRow(3, CommonCore.Properties.Resources.sDigit + StringLookup.dje_zR4969SHZ_ejd(-434671496), ((ANALOGDATA)dejDatVel).Digit.ToString());
                    AddRow(3, CommonCore.Properties.Resources.sOffset + StringLookup.dje_zR4969SHZ_ejd(-434671496), ((ANALOGDATA)dejDatVel).Offset.ToString());
                  }

                }

                if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is CITACDATA)
                {
                  CITACDATA dejDatC = (CITACDATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag;
                  AddRow(3, CommonCore.Properties.Resources.sVyrobniC + StringLookup.dje_zR4969SHZ_ejd(-434671496), dejDatC.VyrobniCisloPlynomeru);
                  AddRow(3, CommonCore.Properties.Resources.sMaxPrutok + StringLookup.dje_zR4969SHZ_ejd(-434671496), dejDatC.MaxPrutok.ToString() + StringLookup.dje_zR4969SHZ_ejd(-434670410) + dejDatC.Jednotky + StringLookup.dje_zR4969SHZ_ejd(-434664602));
                  AddRow(3, CommonCore.Properties.Resources.sTyp + StringLookup.dje_zR4969SHZ_ejd(-434671496), paramWindow.GetStatusText(dejDatC));
                  // The meter constant comes from a cast of the counter data to CITACDIGITYDATA.
                  // It is printed with the counter's units between fixed text pieces.
                  AddRow(3, CommonCore.Properties.Resources.sKonstantaPlynomeru + StringLookup.dje_zR4969SHZ_ejd(-434671496), ((CITACDIGITYDATA)dejDatC).DigitZakladni.ToString() + StringLookup.dje_zR4969SHZ_ejd(-434664686) + dejDatC.Jednotky + StringLookup.dje_zR4969SHZ_ejd(-434670774));
                }

                if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is VELICINABINDATA)
                {
                  VELICINABINDATA dejDatVBin = (VELICINABINDATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag;
                  // Convert.ToInt32 turns the active-level flag into 0 or 1.
                  AddRow(3, CommonCore.Properties.Resources.sAktivniUroven + StringLookup.dje_zR4969SHZ_ejd(-434671496), Convert.ToInt32(dejDatVBin.Bit_Aktivni).ToString());
                  AddRow(3, CommonCore.Properties.Resources.sbinText0 + StringLookup.dje_zR4969SHZ_ejd(-434671496), dejDatVBin.TextProLog0);
                  AddRow(3, CommonCore.Properties.Resources.sbinText1 + StringLookup.dje_zR4969SHZ_ejd(-434671496), dejDatVBin.TextProLog1);
                }

                if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is VELICINAJEDNDESETINYDATA)
                {
                  VELICINAJEDNDESETINYDATA dejDatJD = (VELICINAJEDNDESETINYDATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag;
                  AddRow(3, CommonCore.Properties.Resources.sJednotky + StringLookup.dje_zR4969SHZ_ejd(-434671496), dejDatJD.Jednotky);
                  AddRow(3, CommonCore.Properties.Resources.sDesMista + StringLookup.dje_zR4969SHZ_ejd(-434671496), dejDatJD.Desetiny.ToString());
                }

                if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is SETPOINTDATA)
                {
                  SETPOINTDATA dejDatSP = (SETPOINTDATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag;
                  var adresaDatOdm = dejDatSP.AdresaDatVeliciny.TypCisloObjekt;
                  // A setpoint whose source address does not resolve adds no rows at all, not even
                  // the active flag or the limit.
                  if(adresaDatOdm != null)
                  {
                    AddRow(3, CommonCore.Properties.Resources.sVstup + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.CommonParam.dejNazevOznaceni(adresaDatOdm));
                    AddRow(3, CommonCore.Properties.Resources.sAktivni + StringLookup.dje_zR4969SHZ_ejd(-434671496), dejDatSP.Bit_Aktivni ? StringLookup.dje_zR4969SHZ_ejd(-434664691) : StringLookup.dje_zR4969SHZ_ejd(-434651744));
                    AddRow(3, CommonCore.Properties.Resources.sLimit + StringLookup.dje_zR4969SHZ_ejd(-434671496), dejDatSP.Hodnota.ToString());
                  }
                }

                if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is ROVNICEDATA)
                {
                  ROVNICEDATA dejDatR = (ROVNICEDATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag;
                  // Equation rows show the resolved source name and the stored expression. The
                  // range rows below appear only for the CUSTOMROVNICE source type.
                  var adresaDatOdm = dejDatR.AdresaDatVeliciny.TypCisloObjekt;
                  if (adresaDatOdm != null)
                    AddRow(3, CommonCore.Properties.Resources.sVstup + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.CommonParam.dejNazevOznaceni(adresaDatOdm));
                  AddRow(3, CommonCore.Properties.Resources.sRovnice + StringLookup.dje_zR4969SHZ_ejd(-434671496), dejDatR.MatVyraz);

                  if (adresaDatOdm != null && adresaDatOdm.Typ == TYP.CUSTOMROVNICE)
                  {
                    // ParseCoefficients is called once here and again for the min and max rows.
                    // Each call parses dejDatR again, so the three values come from three separate
                    // results.
                    var poleAktMax = paramWindow.ParseCoefficients(dejDatR).Quantity;
                    if (poleAktMax != null)
                    {
                      var unit = string.Empty;
                      // The unit suffix is taken only when the referenced quantity carries units
                      // and decimals; otherwise the min and max rows end with an empty unit.
                      if (poleAktMax is VELICINAJEDNDESETINYDATA)
                        unit = ((VELICINAJEDNDESETINYDATA)(object)poleAktMax).Jednotky;
                      AddRow(3, CommonCore.Properties.Resources.sVelicina + StringLookup.dje_zR4969SHZ_ejd(-434671496), ((OBJEKTCISLODATA)poleAktMax).Nazev + StringLookup.dje_zR4969SHZ_ejd(-434671531) +
                        CommonCore.CommonParam.dejOznaceniKoncovka((OBJEKTCISLODATA)poleAktMax));
                      AddRow(3, CommonCore.Properties.Resources.sMin + StringLookup.dje_zR4969SHZ_ejd(-434664699), paramWindow.ParseCoefficients(dejDatR).At4mA.ToString() + StringLookup.dje_zR4969SHZ_ejd(-434671531) + unit);
                      AddRow(3, CommonCore.Properties.Resources.sMax + StringLookup.dje_zR4969SHZ_ejd(-434664662), paramWindow.ParseCoefficients(dejDatR).At20mA.ToString() + StringLookup.dje_zR4969SHZ_ejd(-434671531) + unit);
                    }
                  }
                }

                if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is CITACPREPDATA)
                {
                  CITACPREPDATA dejDatCP = (CITACPREPDATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag;
                  // Vypis pouzitych datovych adres pro vypocet spotreby plynu
                  var adresaDatCit = dejDatCP.AdresaDatCitace.TypCisloObjekt;
                  // Each source row for the converted counter is printed only when its address
                  // resolves, so a counter can show zero, one or two rows here.
                  if (adresaDatCit != null)
                  {
                    AddRow(3, CommonCore.Properties.Resources.sHlavniCitac + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.CommonParam.dejNazevOznaceni(adresaDatCit));
                  }

                  var adresaDatCPrep = dejDatCP.AdresaDatPrepoctu.TypCisloObjekt;
                  if (adresaDatCPrep != null)
                  {
                    AddRow(3, CommonCore.Properties.Resources.sConversionFactor + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.CommonParam.dejNazevOznaceni(adresaDatCPrep));
                  }
                }

                if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is MODEMDATA)
                {
                  MODEMDATA mod = (MODEMDATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag;
                  // The modem type enum indexes the type text table, and the resource lookup turns
                  // the entry into the displayed name.
                  AddRow(3, CommonCore.Properties.Resources.sTyp + StringLookup.dje_zR4969SHZ_ejd(-434671496), Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleTypModemu[(int)mod.TypModemu]));

                  // The switch-off row shows the controlling input's name when one is linked.
                  // Otherwise it shows the always or never text, chosen by Bit_VypinatModem.
                  var adresaDatBitVyp = mod.AdresaVstBituOvlModemu.TypCisloObjekt;
                  if (adresaDatBitVyp != null)
                  {
                    AddRow(3, CommonCore.Properties.Resources.sVypinani + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.CommonParam.dejNazevOznaceni(adresaDatBitVyp));
                  }
                  else
                  {
                    if (mod.Bit_VypinatModem)
                      AddRow(3, CommonCore.Properties.Resources.sVypinani + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.Properties.Resources.sVzdy);
                    else
                      AddRow(3, CommonCore.Properties.Resources.sVypinani + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.Properties.Resources.sNikdy);
                  }

                  // The control row shows the linked output's name, or the none text when no
                  // output is linked.
                  var adresaDatBitOvl = mod.AdresaVystBituOvlModemu.TypCisloObjekt;
                  if (adresaDatBitOvl != null)
                  {
                    AddRow(3, CommonCore.Properties.Resources.sNa + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.CommonParam.dejNazevOznaceni(adresaDatBitOvl));
                  }
                  else
                  {
                    AddRow(3, CommonCore.Properties.Resources.sNa + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.Properties.Resources.sNeni);
                  }
                  AddRow(3, CommonCore.Properties.Resources.sPin + StringLookup.dje_zR4969SHZ_ejd(-434671496), mod.PIN);
                  AddRow(3, CommonCore.Properties.Resources.sHeslo + StringLookup.dje_zR4969SHZ_ejd(-434671496), mod.Heslo);
                  AddRow(3, CommonCore.Properties.Resources.sUzivJmeno + StringLookup.dje_zR4969SHZ_ejd(-434671496), mod.UzivatelskeJmeno);
                  AddRow(3, CommonCore.Properties.Resources.sAPN + StringLookup.dje_zR4969SHZ_ejd(-434671496), mod.SpecialInicializace);
                  AddRow(3, CommonCore.Properties.Resources.sVolaniCislo + StringLookup.dje_zR4969SHZ_ejd(-434671496), mod.ModemVytoceni);
                  AddRow(3, CommonCore.Properties.Resources.sSmsCislo + StringLookup.dje_zR4969SHZ_ejd(-434671496), mod.CislaSMS);
                  AddRow(3, CommonCore.Properties.Resources.sInicializace + StringLookup.dje_zR4969SHZ_ejd(-434671496), mod.ModemInicializace);
                  // Prints the alarm IP address and port in one cell, joined by a separator
                  // string.
                  AddRow(3, CommonCore.Properties.Resources.sIpAdd + StringLookup.dje_zR4969SHZ_ejd(-434671496), mod.IPAdresaAlarm + StringLookup.dje_zR4969SHZ_ejd(-434674436) + mod.SWPortAlarm.ToString());
                }


                if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is KOEFPREPDATA)
                {
                  KOEFPREPDATA dejKPD = (KOEFPREPDATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag;

                  // Modifikace veliciny Tlak
                  if (!dejKPD.ModVypoctuTlaku)
                    AddRow(3, CommonCore.Properties.Resources.sPressure + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.Properties.Resources.sKonstantniHodnota);
                  else
                  {
                    var adresaDatTlaku = dejKPD.AdresaDatTlaku.TypCisloObjekt;
                    if (adresaDatTlaku != null)
                      AddRow(3, CommonCore.Properties.Resources.sPressure + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.CommonParam.dejNazevOznaceni(adresaDatTlaku));
                  }
                  UNIT jednotkaTlaku;
                  // The substitute pressure's unit is that of the linked analog quantity when one
                  // exists, and otherwise the system default pressure unit. The same rule is
                  // applied to temperature below.
                  var analogTlaku = (object)dejKPD.AdresaDatTlaku.TypCisloObjekt as ANALOGDATA;
                  if (analogTlaku != null)
                    jednotkaTlaku = analogTlaku.TypJednotky;
                  else
                    jednotkaTlaku = tree.SystemData.TypTlakDefaultJednotka;
                  AddRow(3, CommonCore.Properties.Resources.sNahradniHodnota + StringLookup.dje_zR4969SHZ_ejd(-434671496), mainWindow.FormatValue(dejKPD.NahradniTlak, jednotkaTlaku) + StringLookup.dje_zR4969SHZ_ejd(-434670410) + Telves.Comms.Core.ResourceString.GetJednotky(jednotkaTlaku) + StringLookup.dje_zR4969SHZ_ejd(-434670774));

                  UNIT jednotkaTeploty;
                  // The temperature unit is resolved before the temperature rows, but it is only
                  // used for the substitute value row that follows them.
                  var analogTeploty = (object)dejKPD.AdresaDatTeploty.TypCisloObjekt as ANALOGDATA;
                  if (analogTeploty != null)
                    jednotkaTeploty = analogTeploty.TypJednotky;
                  else
                    jednotkaTeploty = tree.SystemData.TypTeplotaDefaultJednotka;

                  // Modifikace veliciny Teplota
                  if (!dejKPD.ModVypoctuTeploty)
                    AddRow(3, CommonCore.Properties.Resources.sTemperature + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.Properties.Resources.sKonstantniHodnota);
                  else
                  {
                    var adresaDatTeploty = dejKPD.AdresaDatTeploty.TypCisloObjekt;
                    if (adresaDatTeploty != null)
                      AddRow(3, CommonCore.Properties.Resources.sTemperature + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.CommonParam.dejNazevOznaceni(adresaDatTeploty));
                  }
                  AddRow(3, CommonCore.Properties.Resources.sNahradniHodnota + StringLookup.dje_zR4969SHZ_ejd(-434671496), mainWindow.FormatValue(dejKPD.NahradniTeplota, jednotkaTeploty) +
                    StringLookup.dje_zR4969SHZ_ejd(-434670410) + Telves.Comms.Core.ResourceString.GetJednotky(jednotkaTeploty) + StringLookup.dje_zR4969SHZ_ejd(-434670774));

                  // Modifikace veliciny Kompresibilita
                  if (!dejKPD.ModVypoctuKompres)
                    AddRow(3, CommonCore.Properties.Resources.sKompresibilita + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.Properties.Resources.sKonstantniHodnota);
                  else
                    AddRow(3, CommonCore.Properties.Resources.sKompresibilita + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.Properties.Resources.sPocitana);
                  // The substitute compressibility has no unit, so it is printed with plain
                  // ToString and no unit suffix.
                  AddRow(3, CommonCore.Properties.Resources.sNahradniHodnota + StringLookup.dje_zR4969SHZ_ejd(-434671496), dejKPD.NahradniKompresibilita.ToString());
                }

                if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is KOMPRESDATA)
                {
                  KOMPRESDATA dejKMDT = (KOMPRESDATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag;
                  // Vypis pouzitych datovych adres pro vypocet kompresibility
                  var adresaDatCPrep = dejKMDT.AdresaDatPrepoctu.TypCisloObjekt;
                  if (adresaDatCPrep != null)
                  {
                    AddRow(3, CommonCore.Properties.Resources.sConversionFactor + StringLookup.dje_zR4969SHZ_ejd(-434671496), CommonCore.CommonParam.dejNazevOznaceni(adresaDatCPrep));
                  }
                }
              }
            }

            // Only the OEM_4 variant appends two full-width image rows after the device list.
            if (mainWindow.OemVersion == OEM_Version.OEM_4)
            {
              AddImageRow(StringLookup.dje_zR4969SHZ_ejd(-434664488));
              AddImageRow(StringLookup.dje_zR4969SHZ_ejd(-434664500));
            }

            break;

          }
        // Vypis odberoveho diagramu
        case AccessKind.ReportMode.ConsumptionDiagram:
          {
            // Running total of all printed consumption values. It appears in the closing row even
            // when the loop stops early.
            double icek = 0;
            // Cancelling the dialog adds no diagram rows and marks the export as failed.
            DateRangeDialog2 dialog = new DateRangeDialog2(mainWindow);
            if (dialog.ShowDialog() == true)
            {
              //Vypis detailu
              var casOd = dialog.Result.StartDate;
              var casDo = dialog.Result.EndDate;
              // Stays true unless at least one table row falls inside the chosen period.
              var chybaDat = true;

              AddRow(4, string.Empty, CommonCore.Properties.Resources.sOdberovyDiagram);
              AddRow(3, CommonCore.Properties.Resources.sOdCasu + StringLookup.dje_zR4969SHZ_ejd(-434671496), casOd.ToString() + StringLookup.dje_zR4969SHZ_ejd(-434671608) + casDo.ToString());
              // The table is read as column 0 holding timestamps and column 1 holding the
              // readings; column 1's name labels the quantity.
              AddRow(3, CommonCore.Properties.Resources.sVelicina + StringLookup.dje_zR4969SHZ_ejd(-434671496), table.Columns[1].ColumnName);
              // Kind 3 row with empty label and value, used as a spacer.
              AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434671531), StringLookup.dje_zR4969SHZ_ejd(-434671531));
              for (int i = 0; i < table.Rows.Count; i++)
              {

                // DateTime.Parse uses the current culture and throws on text it cannot read, so
                // every row's first column must hold a parsable date.
                DateTime aktDat = DateTime.Parse(table.Rows[i].ItemArray[0].ToString());

                // Data splnuji zadany poziadavek
                if (aktDat >= casOd && aktDat <= casDo)
                {
                  // Any row inside the period clears the no-data flag, including the rows that
                  // only print a timestamp.
                  chybaDat = false;
                  if (i < table.Rows.Count)
                  {
                    double odber = 0;
                    // A row dated exactly at the end of the period, or the table's last row, has
                    // no next reading to subtract, so it prints its time with an empty value.
                    if (aktDat == casDo || i == table.Rows.Count - 1)
                    {
                      AddRow(3, aktDat.ToString(), string.Empty);
                    }
                    else
                    {
                      // Vypocitam odber
                      double kk = 0;
                      double kn = 0;
                      if (double.TryParse(table.Rows[i].ItemArray[1].ToString(), out kk) && double.TryParse(table.Rows[i + 1].ItemArray[1].ToString(), out kn))
                      {
                        // Consumption is this row's reading minus the next row's reading. For
                        // example, 1500 followed by 1420 prints 80 and adds 80 to icek. The next
                        // row is used even when its date lies outside the period.
                        odber = Convert.ToDouble(table.Rows[i].ItemArray[1].ToString()) - Convert.ToDouble(table.Rows[i + 1].ItemArray[1].ToString());
                        icek += odber;
                        AddRow(3, aktDat.ToString(), odber.ToString());
                      }
                      else
                      {
                        // An unparseable reading shows a message, clears exportSucceeded and
                        // leaves the loop. Rows already added stay, and the total row is still
                        // appended.
                        mainWindow.ShowMessage(CommonCore.Properties.Resources.sChybaDiagram);

                        exportSucceeded = false;
                        break;
                      }
                    }
                  }
                }
              }
              //Vypis celkove spotreby
              AddRow(4, string.Empty, CommonCore.Properties.Resources.sOdberovyDiagram + StringLookup.dje_zR4969SHZ_ejd(-434671496) + CommonCore.Properties.Resources.sSoucet.ToUpper() + icek.ToString());

              // With no row in range, the total row reading 0 has already been added. This then
              // shows a message and marks the export as failed.
              if (chybaDat == true)
              {
                mainWindow.ShowMessage(CommonCore.Properties.Resources.sCasNemaData);
                exportSucceeded = false;
              }
            }
            else
              exportSucceeded = false;
            break;
          }
        case AccessKind.ReportMode.Calibration:
          {
            // The calibration mode expects the request's object to be analog data. Its designation
            // and its parent's tree text form the heading.
            var nodeAlk = (ANALOGDATA)request.AnalogInput;
            AddRow(3, StringLookup.dje_zR4969SHZ_ejd(-434671531), StringLookup.dje_zR4969SHZ_ejd(-434671531));
            AddRow(4, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sKalibrace + StringLookup.dje_zR4969SHZ_ejd(-434671496) + CommonCore.CommonParam.dejNazevOznaceni(nodeAlk) + StringLookup.dje_zR4969SHZ_ejd(-434649783) + nodeAlk.Parent.OwnerTreeNodeStructure.Text);
            // With more than two entries, the first entry is removed and the new first is replaced
            // by a fixed header string. For example, [a, b, c] becomes [header, c]. The list is
            // the request's own instance, so the request sees these changes too.
            if (request.LabelLines.Count > 2)
            {
              var dejPopisky = request.LabelLines;
              dejPopisky.RemoveAt(0);
              dejPopisky[0] = StringLookup.dje_zR4969SHZ_ejd(-434664464);
              AddLabelRows(dejPopisky);
            }
            break;
          }
        case AccessKind.ReportMode.Archive:
          {
            AddRow(0, StringLookup.dje_zR4969SHZ_ejd(-434671531), CommonCore.Properties.Resources.sArchiv + table.TableName);
            // Number of most recent rows printed in archive mode.
            int vypisPosledniNRecord = 30;
            // Takes up to thirty rows from the end in reverse order, and the next line reverses
            // them back. For example, a 100-row table prints its rows 71 to 100 in their original
            // order.
            var firstX = table.Rows.Count > 0 ? table.AsEnumerable().Reverse().Take(vypisPosledniNRecord).CopyToDataTable() : table.Clone();
            var winnerdinner = firstX.Rows.Count > 0 ? firstX.AsEnumerable().Reverse().Take(vypisPosledniNRecord).CopyToDataTable() : firstX.Clone();

            for (int i = 0; i < winnerdinner.Rows.Count; i++)
            {
              // Each record gets a bold heading numbered from 1 in print order, followed by one
              // label and value row per column.
              AddRow(4, string.Empty, StringLookup.dje_zR4969SHZ_ejd(-434664519) + CommonCore.Properties.Resources.sZaznam + StringLookup.dje_zR4969SHZ_ejd(-434671496) + (i + 1).ToString());

              for (int j = 0; j < winnerdinner.Columns.Count; j++)
              {
                AddRow(3, winnerdinner.Columns[j].ColumnName, winnerdinner.Rows[i].ItemArray[j].ToString());
              }
            }
            break;
          }
      }
      contentTable.EndInit();
    }
    else
    {
      mainWindow.ShowError(CommonCore.Properties.Resources.sChybaOperace + StringLookup.dje_zR4969SHZ_ejd(-434671589) + CommonCore.Properties.Resources.sParametryPrazdne + StringLookup.dje_zR4969SHZ_ejd(-434671600));
    }
  }

  /// <summary>
  /// kind chooses the layout. 0 is a 14pt title; 1 is a 12pt red device line prefixed with the
  /// device text and indented 20; 2 is a 9pt bold quantity line indented 50; 3 is a label cell
  /// indented 70 plus a green value cell; 4 is a bold heading; 5 is plain text. Only kind 3 uses
  /// label. Any other kind appends a row with no cells.
  /// </summary>
  internal void AddRow(int kind, string label, string value)
  {
    XRTableRow rad = new XRTableRow();
    XRTableCell sloupec = new XRTableCell();
    XRTableCell hodnotaSloupec = new XRTableCell();
    switch (kind)
    {
      case 0:
        sloupec.Text = value;
        // A new Font is created on every call, with the family name from the shared lookup and the
        // size chosen per kind.
        sloupec.Font = new System.Drawing.Font(StringLookup.dje_zR4969SHZ_ejd(-434700184), 14, System.Drawing.FontStyle.Bold);
        sloupec.Padding = new PaddingInfo(0, 0, 0, 10);
        rad.Cells.Add(sloupec);
        break;
      case 1:
        sloupec.Text = CommonCore.Properties.Resources.sZarizeni + StringLookup.dje_zR4969SHZ_ejd(-434671496) + value;
        sloupec.Font = new System.Drawing.Font(StringLookup.dje_zR4969SHZ_ejd(-434700184), 12, System.Drawing.FontStyle.Bold);
        sloupec.Padding = new PaddingInfo(20, 0, 0, 5);
        sloupec.ForeColor = System.Drawing.Color.IndianRed;
        rad.Cells.Add(sloupec);
        break;
      case 2:
        sloupec.Text = CommonCore.Properties.Resources.sVelicina + StringLookup.dje_zR4969SHZ_ejd(-434671496) + value;
        sloupec.Font = new System.Drawing.Font(StringLookup.dje_zR4969SHZ_ejd(-434700184), 9, System.Drawing.FontStyle.Bold);
        sloupec.Padding = new PaddingInfo(50, 0, 0, 5);
        rad.Cells.Add(sloupec);
        break;
      case 3:
        // Only this kind fills the second cell, so rows in contentTable hold one or two cells and
        // never the designer row's three.
        sloupec.Text = label;
        sloupec.Font = new System.Drawing.Font(StringLookup.dje_zR4969SHZ_ejd(-434700184), 10, System.Drawing.FontStyle.Regular);
        sloupec.Padding = new PaddingInfo(70, 0, 0, 0);
        rad.Cells.Add(sloupec);

        hodnotaSloupec.Text = value;
        hodnotaSloupec.Font = new System.Drawing.Font(StringLookup.dje_zR4969SHZ_ejd(-434700184), 10, System.Drawing.FontStyle.Regular);
        hodnotaSloupec.ForeColor = System.Drawing.Color.Green;
        rad.Cells.Add(hodnotaSloupec);

        break;
      case 4:
        sloupec.Text = value;
        sloupec.Font = new System.Drawing.Font(StringLookup.dje_zR4969SHZ_ejd(-434700184), 10, System.Drawing.FontStyle.Bold);
        rad.Cells.Add(sloupec);
        break;
      case 5:
        sloupec.Text = value;
        sloupec.Font = new System.Drawing.Font(StringLookup.dje_zR4969SHZ_ejd(-434700184), 10, System.Drawing.FontStyle.Regular);
        rad.Cells.Add(sloupec);
        break;
    }

    // Rows are appended in call order, which is the only ordering the report has.
    contentTable.Rows.Add(rad);
  }

  /// <summary>
  /// Each string becomes one row, with one cell per semicolon-separated part. For example, "a;b;c"
  /// gives three cells and "a" gives one, so rows can differ in width.
  /// </summary>
  public void AddLabelRows(List<string> labels)
  {
    foreach (var udaj in labels)
    {
      XRTableRow mojeRadka = new XRTableRow();
      var r = udaj.Split(';');
      foreach (var x in r)
      {
        var buuka = new XRTableCell();
        buuka.Text = x;
        mojeRadka.Cells.Add(buuka);
      }
      contentTable.Rows.Add(mojeRadka);
    }
  }

  /// <summary>
  /// Encodes the WPF image as BMP into a memory stream and loads it as a GDI+ bitmap. It then
  /// returns a copy, because a GDI+ bitmap loaded from a stream depends on that stream, which is
  /// disposed when the method returns.
  /// </summary>
  private System.Drawing.Bitmap ToBitmap(System.Windows.Media.Imaging.BitmapImage image)
  {
    using (var abc = new MemoryStream())
    {
      var priangularis = new System.Windows.Media.Imaging.BmpBitmapEncoder();
      priangularis.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(image));
      priangularis.Save(abc);
      using (var pargovsk = new System.Drawing.Bitmap(abc))
      {
        return new System.Drawing.Bitmap(pargovsk);
      }
    }
  }

  /// <summary>
  /// The NEURCENY protocol is named according to the window's OEM version. Any other protocol
  /// indexes the protocol text table, whose entry is resolved through the resource strings.
  /// </summary>
  internal string GetProtocolName(PROTOCOLS protocol)
  {
    if (protocol == PROTOCOLS.NEURCENY)
      return CommonCore.CommonParam.dejNazevPelmelioProtokol(mainWindow.OemVersion);
    else
      return Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleProtokolu[protocol]);
  }

  /// <summary>
  /// Adds a one-cell row holding the named icon image, stretched to 700 by 990 report units, which
  /// is about the width of the 750-unit content table.
  /// </summary>
  internal void AddImageRow(string imageName)
  {
    XRTableRow rada = new XRTableRow();
    XRTableCell sloupec = new XRTableCell();
    XRPictureBox boxObrazku = new XRPictureBox();
    System.Drawing.Bitmap bitm = ToBitmap(mainWindow.LoadIconImage(imageName));
    boxObrazku.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(bitm);
    boxObrazku.Sizing = ImageSizeMode.StretchImage;
    boxObrazku.WidthF = 700;
    boxObrazku.HeightF = 990;
    sloupec.Controls.Add(boxObrazku);
    rada.Cells.Add(sloupec);
    contentTable.Rows.Add(rada);
  }

  /// <summary>
  /// Disposes the designer container when it exists, then lets the report base class release its
  /// bands and controls.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  /// <summary>
  /// Designer layout. The bottom margin holds the footer table and the product label. The level 1
  /// station header repeats on every page, and the group header holds the logo and contentTable.
  /// The constructor later overwrites the texts of the header and footer cells, the product label
  /// and the logo set here.
  /// </summary>
  private void InitializeComponent()
  {
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationReport));
    this.detail = new DevExpress.XtraReports.UI.DetailBand();
    this.topMargin = new DevExpress.XtraReports.UI.TopMarginBand();
    this.bottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
    this.footerTable = new DevExpress.XtraReports.UI.XRTable();
    this.footerRow = new DevExpress.XtraReports.UI.XRTableRow();
    this.footerLeftCell = new DevExpress.XtraReports.UI.XRTableCell();
    this.footerMiddleCell = new DevExpress.XtraReports.UI.XRTableCell();
    this.deviceCodeCell = new DevExpress.XtraReports.UI.XRTableCell();
    this.productNameLabel = new DevExpress.XtraReports.UI.XRLabel();
    this.groupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
    this.logoPicture = new DevExpress.XtraReports.UI.XRPictureBox();
    this.contentTable = new DevExpress.XtraReports.UI.XRTable();
    this.contentRow = new DevExpress.XtraReports.UI.XRTableRow();
    this.contentCell1 = new DevExpress.XtraReports.UI.XRTableCell();
    this.contentCell2 = new DevExpress.XtraReports.UI.XRTableCell();
    this.contentCell3 = new DevExpress.XtraReports.UI.XRTableCell();
    this.stationHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
    this.headerTable = new DevExpress.XtraReports.UI.XRTable();
    this.headerRow = new DevExpress.XtraReports.UI.XRTableRow();
    this.stationNameCell = new DevExpress.XtraReports.UI.XRTableCell();
    this.serialNumberCell = new DevExpress.XtraReports.UI.XRTableCell();
    this.baseStyle = new DevExpress.XtraReports.UI.XRControlStyle();
    this.separatorTable = new DevExpress.XtraReports.UI.XRTable();
    this.groupFooter = new DevExpress.XtraReports.UI.GroupFooterBand();
    ((System.ComponentModel.ISupportInitialize)(this.footerTable)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.contentTable)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.headerTable)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.separatorTable)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
    //
    // detail
    //
    this.detail.Expanded = false;
    this.detail.HeightF = 77.88065F;
    this.detail.KeepTogether = true;
    this.detail.Name = StringLookup.dje_zR4969SHZ_ejd(-434664523);
    this.detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
    this.detail.StyleName = StringLookup.dje_zR4969SHZ_ejd(-434664538);
    this.detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
    //
    // topMargin
    //
    this.topMargin.HeightF = 25F;
    this.topMargin.Name = StringLookup.dje_zR4969SHZ_ejd(-434664375);
    this.topMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
    this.topMargin.StylePriority.UseBackColor = false;
    this.topMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
    //
    // bottomMargin
    //
    this.bottomMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
      this.footerTable,
      this.productNameLabel});
    this.bottomMargin.HeightF = 50.00006F;
    this.bottomMargin.Name = StringLookup.dje_zR4969SHZ_ejd(-434664327);
    this.bottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
    this.bottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
    //
    // footerTable
    //
    this.footerTable.BorderColor = System.Drawing.Color.FromArgb(213, 211, 205);
    this.footerTable.Font = new System.Drawing.Font(StringLookup.dje_zR4969SHZ_ejd(-434664340), 7.75F);
    this.footerTable.LocationFloat = new DevExpress.Utils.PointFloat(281.0009F, 24.99997F);
    this.footerTable.Name = StringLookup.dje_zR4969SHZ_ejd(-434664417);
    this.footerTable.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
      this.footerRow});
    this.footerTable.SizeF = new System.Drawing.SizeF(468.9991F, 15F);
    this.footerTable.StylePriority.UseBorderColor = false;
    this.footerTable.StylePriority.UseFont = false;
    //
    // footerRow
    //
    this.footerRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
      this.footerLeftCell,
      this.footerMiddleCell,
      this.deviceCodeCell});
    this.footerRow.Name = StringLookup.dje_zR4969SHZ_ejd(-434664443);
    this.footerRow.Weight = 1D;
    //
    // footerLeftCell
    //
    this.footerLeftCell.CanGrow = false;
    this.footerLeftCell.CanShrink = true;
    this.footerLeftCell.Name = StringLookup.dje_zR4969SHZ_ejd(-434664403);
    this.footerLeftCell.StylePriority.UseTextAlignment = false;
    this.footerLeftCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
    this.footerLeftCell.Weight = 0.8268468029299842D;
    //
    // footerMiddleCell
    //
    this.footerMiddleCell.CanGrow = false;
    this.footerMiddleCell.CanShrink = true;
    this.footerMiddleCell.Multiline = true;
    this.footerMiddleCell.Name = StringLookup.dje_zR4969SHZ_ejd(-434664239);
    this.footerMiddleCell.StylePriority.UseBorders = false;
    this.footerMiddleCell.StylePriority.UseTextAlignment = false;
    this.footerMiddleCell.Text = StringLookup.dje_zR4969SHZ_ejd(-434693632);
    this.footerMiddleCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
    this.footerMiddleCell.Weight = 1.0824527300533544D;
    //
    // deviceCodeCell
    //
    this.deviceCodeCell.CanGrow = false;
    this.deviceCodeCell.CanShrink = true;
    this.deviceCodeCell.Multiline = true;
    this.deviceCodeCell.Name = StringLookup.dje_zR4969SHZ_ejd(-434664249);
    this.deviceCodeCell.StylePriority.UseBorders = false;
    this.deviceCodeCell.StylePriority.UseTextAlignment = false;
    this.deviceCodeCell.Text = StringLookup.dje_zR4969SHZ_ejd(-434664195);
    this.deviceCodeCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
    this.deviceCodeCell.Weight = 1.8031027028411128D;
    //
    // productNameLabel
    //
    this.productNameLabel.CanGrow = false;
    this.productNameLabel.Font = new System.Drawing.Font(StringLookup.dje_zR4969SHZ_ejd(-434664340), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
    this.productNameLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 24.99997F);
    this.productNameLabel.Name = StringLookup.dje_zR4969SHZ_ejd(-434664213);
    this.productNameLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
    this.productNameLabel.SizeF = new System.Drawing.SizeF(149.9596F, 15.0001F);
    this.productNameLabel.StylePriority.UseFont = false;
    this.productNameLabel.StylePriority.UseTextAlignment = false;
    this.productNameLabel.Text = StringLookup.dje_zR4969SHZ_ejd(-434664289);
    this.productNameLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
    //
    // groupHeader
    //
    this.groupHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
      this.logoPicture,
      this.contentTable});
    this.groupHeader.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
      new DevExpress.XtraReports.UI.GroupField(StringLookup.dje_zR4969SHZ_ejd(-434664311), DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
    this.groupHeader.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
    this.groupHeader.HeightF = 91.45867F;
    this.groupHeader.Name = StringLookup.dje_zR4969SHZ_ejd(-434664259);
    this.groupHeader.StyleName = StringLookup.dje_zR4969SHZ_ejd(-434664538);
    this.groupHeader.StylePriority.UseBackColor = false;
    //
    // logoPicture
    //
    this.logoPicture.BackColor = System.Drawing.Color.Transparent;
    this.logoPicture.BorderColor = System.Drawing.Color.Transparent;
    this.logoPicture.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.TopRight;
    this.logoPicture.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(StringLookup.dje_zR4969SHZ_ejd(-434664288), resources.GetString(StringLookup.dje_zR4969SHZ_ejd(-434664098)));
    this.logoPicture.LocationFloat = new DevExpress.Utils.PointFloat(623.667F, 0F);
    this.logoPicture.Name = StringLookup.dje_zR4969SHZ_ejd(-434664069);
    this.logoPicture.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
    this.logoPicture.SizeF = new System.Drawing.SizeF(126.333F, 53.75001F);
    this.logoPicture.Sizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;
    this.logoPicture.StylePriority.UseBackColor = false;
    this.logoPicture.StylePriority.UseBorderColor = false;
    this.logoPicture.StylePriority.UseBorders = false;
    this.logoPicture.StylePriority.UsePadding = false;
    //
    // contentTable
    //
    this.contentTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 53.75001F);
    this.contentTable.Name = StringLookup.dje_zR4969SHZ_ejd(-434664088);
    this.contentTable.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
    this.contentTable.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
      this.contentRow});
    this.contentTable.SizeF = new System.Drawing.SizeF(750F, 25F);
    //
    // contentRow
    //
    this.contentRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
      this.contentCell1,
      this.contentCell2,
      this.contentCell3});
    this.contentRow.Name = StringLookup.dje_zR4969SHZ_ejd(-434664166);
    this.contentRow.Weight = 1D;
    //
    // contentCell1
    //
    this.contentCell1.Multiline = true;
    this.contentCell1.Name = StringLookup.dje_zR4969SHZ_ejd(-434664184);
    this.contentCell1.Weight = 2.7100080588679227D;
    //
    // contentCell2
    //
    this.contentCell2.Multiline = true;
    this.contentCell2.Name = StringLookup.dje_zR4969SHZ_ejd(-434664129);
    this.contentCell2.Weight = 2.4120771139677046D;
    //
    // contentCell3
    //
    this.contentCell3.Multiline = true;
    this.contentCell3.Name = StringLookup.dje_zR4969SHZ_ejd(-434664158);
    this.contentCell3.Weight = 2.3779152433942192D;
    //
    // stationHeader
    //
    this.stationHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
      this.headerTable});
    this.stationHeader.HeightF = 34.79166F;
    this.stationHeader.Level = 1;
    this.stationHeader.Name = StringLookup.dje_zR4969SHZ_ejd(-434663983);
    this.stationHeader.RepeatEveryPage = true;
    this.stationHeader.StyleName = StringLookup.dje_zR4969SHZ_ejd(-434664538);
    //
    // headerTable
    //
    this.headerTable.BorderColor = System.Drawing.Color.FromArgb(203, 201, 194);
    this.headerTable.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
    this.headerTable.Font = new System.Drawing.Font(StringLookup.dje_zR4969SHZ_ejd(-434664340), 8F);
    this.headerTable.ForeColor = System.Drawing.Color.FromArgb(90, 86, 85);
    this.headerTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
    this.headerTable.Name = StringLookup.dje_zR4969SHZ_ejd(-434663996);
    this.headerTable.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 5, 0, 100F);
    this.headerTable.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
      this.headerRow});
    this.headerTable.SizeF = new System.Drawing.SizeF(750F, 32F);
    this.headerTable.StylePriority.UseBorderColor = false;
    this.headerTable.StylePriority.UseBorders = false;
    this.headerTable.StylePriority.UseFont = false;
    this.headerTable.StylePriority.UseForeColor = false;
    this.headerTable.StylePriority.UsePadding = false;
    //
    // headerRow
    //
    this.headerRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
      this.stationNameCell,
      this.serialNumberCell});
    this.headerRow.Name = StringLookup.dje_zR4969SHZ_ejd(-434663958);
    this.headerRow.Weight = 11.5D;
    //
    // stationNameCell
    //
    this.stationNameCell.Name = StringLookup.dje_zR4969SHZ_ejd(-434664033);
    this.stationNameCell.StylePriority.UsePadding = false;
    this.stationNameCell.Text = StringLookup.dje_zR4969SHZ_ejd(-434664061);
    this.stationNameCell.Weight = 1.4036465128389075D;
    //
    // serialNumberCell
    //
    this.serialNumberCell.Name = StringLookup.dje_zR4969SHZ_ejd(-434664009);
    this.serialNumberCell.StylePriority.UseTextAlignment = false;
    this.serialNumberCell.Text = StringLookup.dje_zR4969SHZ_ejd(-434663845);
    this.serialNumberCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
    this.serialNumberCell.Weight = 1.4002151995909338D;
    //
    // baseStyle
    //
    this.baseStyle.Font = new System.Drawing.Font(StringLookup.dje_zR4969SHZ_ejd(-434664340), 9.75F);
    this.baseStyle.Name = StringLookup.dje_zR4969SHZ_ejd(-434664538);
    this.baseStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
    //
    // separatorTable
    //
    this.separatorTable.BorderColor = System.Drawing.Color.FromArgb(203, 201, 194);
    this.separatorTable.Font = new System.Drawing.Font(StringLookup.dje_zR4969SHZ_ejd(-434664340), 8F);
    this.separatorTable.ForeColor = System.Drawing.Color.FromArgb(90, 86, 85);
    this.separatorTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10.00001F);
    this.separatorTable.Name = StringLookup.dje_zR4969SHZ_ejd(-434663856);
    this.separatorTable.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 5, 0, 100F);
    this.separatorTable.SizeF = new System.Drawing.SizeF(650F, 2F);
    this.separatorTable.StylePriority.UseBorderColor = false;
    this.separatorTable.StylePriority.UseFont = false;
    this.separatorTable.StylePriority.UseForeColor = false;
    this.separatorTable.StylePriority.UsePadding = false;
    //
    // groupFooter
    //
    this.groupFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
      this.separatorTable});
    this.groupFooter.Expanded = false;
    this.groupFooter.HeightF = 12.00001F;
    this.groupFooter.Name = StringLookup.dje_zR4969SHZ_ejd(-434663868);
    this.groupFooter.StyleName = StringLookup.dje_zR4969SHZ_ejd(-434664538);
    //
    // ConfigurationReport
    //
    this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
      this.detail,
      this.topMargin,
      this.bottomMargin,
      this.groupHeader,
      this.groupFooter,
      this.stationHeader});
    this.Font = new System.Drawing.Font(StringLookup.dje_zR4969SHZ_ejd(-434678516), 9.75F);
    this.Margins = new System.Drawing.Printing.Margins(50, 50, 25, 50);
    this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
      this.baseStyle});
    this.Version = StringLookup.dje_zR4969SHZ_ejd(-434663829);
    ((System.ComponentModel.ISupportInitialize)(this.footerTable)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.contentTable)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.headerTable)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.separatorTable)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
  }
}
#pragma warning restore
