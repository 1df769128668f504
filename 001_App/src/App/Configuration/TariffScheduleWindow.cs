/*
 * Loads a tariff template into four editable schedule tables, lets the user edit them, and writes
 * them back into the template on save. Tables 0 and 1 belong to tariff 0, and tables 2 and 3
 * belong to tariff 1. In each pair, the even table uses the first switch day and month and the odd
 * table uses the second. Src splits the template's flat row array into the tables using the four
 * stored row counts. The save handler rebuilds that array in table order and writes the counts
 * back. Per-tariff header controls are filled by Rozbal and pushed back into every row of both
 * tables of that tariff by the checkbox and text box handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows;
using static Telves.Comms.Core.Enums;

using Compass._Mapy;
using System.Windows.Controls;
using System.Windows.Input;
using static Telves.Comms.Core.DataFabric.PARAM;
using CommonResources = CommonCore.Properties.Resources;


namespace App.Configuration
{
  public sealed partial class TariffScheduleWindow : Window
  {
    /// <summary>
    /// Main window that supplies the shared helpers: column creation, date formatting, field
    /// parsing, import/export, logging and grid button state.
    /// </summary>
    private MainWindow Okno;
    /// <summary>
    /// Template being edited. Src reads it, and only the save handler writes to it, so closing any
    /// other way leaves it unchanged.
    /// </summary>
    private OKNOTARIFNOVYDATA _TemplateOknaTaF;
    /// <summary>
    /// Cached index (0–3) of the active schedule table. Okno_Zakladu keeps the previous value when
    /// no main tab is selected.
    /// </summary>
    private int _Index_Aktivni_Zalozky_Tarifu;
    /// <summary>
    /// Grid i shows table i. For tariff-wide data, i / 2 selects the tariff and i &amp; 1 selects
    /// which switch day/month pair applies.
    /// </summary>
    private DataGrid[] OknaTabulky = new DataGrid[4];
    /// <summary>
    /// Backing tables. Each row's Cislo column holds the table's own index, which lets export merge
    /// the tables and import split them again.
    /// </summary>
    private DataTable[] DT_OknaTarifu = new DataTable[4];
    /// <summary>
    /// Start-day combo for each of the four tables. Its SelectedIndex is written to the rows as a
    /// zero-based day.
    /// </summary>
    private ComboBox[] dnMenuComboboxy = new ComboBox[4];
    /// <summary>
    /// Start-month combo for each of the four tables, handled the same zero-based way as the day
    /// combos.
    /// </summary>
    private ComboBox[] meMenuComboboxy = new ComboBox[4];
    /// <summary>
    /// Controls indexed by tariff (0 or 1); each one feeds both tables 2k and 2k+1 of tariff k.
    /// </summary>
    private CheckBox[] cbxTarif_Aktivni = new CheckBox[2];
    private TextBox[] tbxTarif_Novy_Rok = new TextBox[2];
    private TextBox[] tbxTarif_Novy_ID = new TextBox[2];
    private TextBox[] tbxTarif_Defautni = new TextBox[2];
    private TextBox[] tbxTarif_Svatek = new TextBox[2];
    /// <summary>
    /// Activation date per tariff, refreshed by Rozbal from the first row of a non-empty table.
    /// </summary>
    private DateTime[] datum_aktivace_tarifu = new DateTime[2];

    /// <summary>
    /// Add and remove buttons per table, enabled and disabled through UpdateGridButtons.
    /// </summary>
    private Button[] ButtonyPridat = new Button[4];
    private Button[] ButtonyOdebrat = new Button[4];

    /// <summary>
    /// Six period labels; only the first four are offered in the period column, with values 0 to 3.
    /// </summary>
    public string[] PeriodNames = { CommonResources.sHodinova, CommonResources.sDenni, CommonResources.sTydenni, CommonResources.sMesicne, CommonResources.sUzivDefDen, CommonResources.sUzivDefMesic };

    /// <summary>
    /// Konstruktor okna pro nastavení tarifních oken
    /// </summary>
    /// <param name="p">Hlavní okno, které toto okno vytvořilo</param>
    /// <param name="template">Šablona tarifních dat</param>
    public TariffScheduleWindow(MainWindow p
      , ref OKNOTARIFNOVYDATA template)
    {
      // The steps that follow must run in this order. Src must bind every grid's ItemsSource
      // before Rozbal, which casts ItemsSource to DataView, and before UpdateGridButtons.
      InitializeComponent();
      Okno = p;
      
      
      Okno.ConfigureDialogWindow(this);

      OknaTabulky[0] = Schedule1Grid;
      OknaTabulky[1] = Schedule2Grid;
      OknaTabulky[2] = Schedule3Grid;
      OknaTabulky[3] = Schedule4Grid;

      DT_OknaTarifu[0] = new DataTable();
      DT_OknaTarifu[1] = new DataTable();
      DT_OknaTarifu[2] = new DataTable();
      DT_OknaTarifu[3] = new DataTable();

      dnMenuComboboxy[0] = Schedule1DayCombo;
      dnMenuComboboxy[1] = Schedule2DayCombo;
      dnMenuComboboxy[2] = Schedule3DayCombo;
      dnMenuComboboxy[3] = Schedule4DayCombo;

      meMenuComboboxy[0] = Schedule1MonthCombo;
      meMenuComboboxy[1] = Schedule2MonthCombo;
      meMenuComboboxy[2] = Schedule3MonthCombo;
      meMenuComboboxy[3] = Schedule4MonthCombo;

      cbxTarif_Aktivni[0] = TariffOneActiveBox;
      cbxTarif_Aktivni[1] = TariffTwoActiveBox;

      tbxTarif_Novy_Rok[0] = TariffOneYearBox;
      tbxTarif_Novy_Rok[1] = TariffTwoYearBox;

      tbxTarif_Novy_ID[0] = TariffOneIdBox;
      tbxTarif_Novy_ID[1] = TariffTwoIdBox;

      tbxTarif_Defautni[0] = TariffOneDefaultBox;
      tbxTarif_Defautni[1] = TariffTwoDefaultBox;

      tbxTarif_Svatek[0] = TariffOneHolidayBox;
      tbxTarif_Svatek[1] = TariffTwoHolidayBox;

      // Both tariffs' activation dates are shown in the pickers from the template first. Rozbal
      // later overwrites a tariff's date only if one of its tables has rows.
      datum_aktivace_tarifu[0] = template.Tarif[0].DatumAktivace;
      datum_aktivace_tarifu[1] = template.Tarif[1].DatumAktivace;

      TariffOneActivationPicker.DateTextBox.Text = Okno.FormatDateShort(datum_aktivace_tarifu[0]);
      TariffTwoActivationPicker.DateTextBox.Text = Okno.FormatDateShort(datum_aktivace_tarifu[1]);

      ButtonyPridat[0] = Schedule1AddButton;
      ButtonyPridat[1] = Schedule2AddButton;
      ButtonyPridat[2] = Schedule3AddButton;
      ButtonyPridat[3] = Schedule4AddButton;

      ButtonyOdebrat[0] = Schedule1RemoveButton;
      ButtonyOdebrat[1] = Schedule2RemoveButton;
      ButtonyOdebrat[2] = Schedule3RemoveButton;
      ButtonyOdebrat[3] = Schedule4RemoveButton;

      _TemplateOknaTaF = template;

      // Creates the columns, binds the four grids and fills them from the template.
      Src(_TemplateOknaTaF);

      // Removes the first three columns of every grid once the tables are bound.
      for (int i = 0; i < OknaTabulky.Length; i++)
        for (int j = 0; j < 3; j++)
          OknaTabulky[i].Columns.RemoveAt(0);

      // Copies header values from the tables' first rows into the tariff controls and combos.
      Rozbal();
      Okno.UpdateGridButtons(OknaTabulky, Okno_Zakladu(), ButtonyPridat, ButtonyOdebrat);
    }

    private void btnUložtAaOdejít_Click(object sender, RoutedEventArgs e)
    {
      DataRow row;

      // Picker dates have to be pushed into the rows before the rows are read below. Otherwise the
      // saved activation date would be whatever the rows held.
      EmptyPickers();



      Compass._Mapy.TemplateTarifni tempTar;

      List<RADKYOKENTARIF> tempList = new List<RADKYOKENTARIF>();

      // The row counts tell Src how to split RadkyOkenTarif on the next load. They are cast to
      // byte, and the Add button caps a table at 15 rows.
      _TemplateOknaTaF.Tarif[0].PocetRadkuOken = (byte)((DataView)OknaTabulky[0].ItemsSource).Table.Rows.Count;
      _TemplateOknaTaF.Tarif[0].PocetRadkuOken1 = (byte)((DataView)OknaTabulky[1].ItemsSource).Table.Rows.Count;
      _TemplateOknaTaF.Tarif[1].PocetRadkuOken = (byte)((DataView)OknaTabulky[2].ItemsSource).Table.Rows.Count;
      _TemplateOknaTaF.Tarif[1].PocetRadkuOken1 = (byte)((DataView)OknaTabulky[3].ItemsSource).Table.Rows.Count;

      // Rows are appended to tempList in table order 0, 1, 2, 3, which matches the order Src uses
      // to read them back with these counts.
      for (int per = 0; per < OknaTabulky.Length; per++) // počet tabulek okýnek
      {
        // založení nového row pro každou řádku v datagridu
        foreach (DataRow item in ((DataView)OknaTabulky[per].ItemsSource).Table.Rows)
        {
          row = item;

          tempTar = new Compass._Mapy.TemplateTarifni(row);

          RADKYOKENTARIF novák = new RADKYOKENTARIF();

          int ktery_tarif = 0;      // ordinalka pro správný tarif zda jestli je první nebo druhý

          if (per == 0 || per == 1)
            ktery_tarif = 0;
          else
            ktery_tarif = 1;

          // Tariff header fields are rewritten from every row of that tariff's two tables, so the
          // last row read wins. A tariff whose two tables are both empty keeps its template
          // values.
          _TemplateOknaTaF.Tarif[ktery_tarif].Aktivni = Convert.ToByte(tempTar.Active);
          _TemplateOknaTaF.Tarif[ktery_tarif].DatumAktivace = tempTar.DateActivation;
          // Packs the ID and year into one ushort, the reverse of the split in Src. For example,
          // ID 5 and year 24 give 5 + 24 * 256 = 6149.
          _TemplateOknaTaF.Tarif[ktery_tarif].ID = (ushort)(tempTar.TariffID + (tempTar.TariffYear << 8));
          // The default tariff is shown one-based and stored zero-based; shown value 1 is stored
          // as 0.
          _TemplateOknaTaF.Tarif[ktery_tarif].DefaultTarif = (byte)(tempTar.DefaultTarif - 1);
          _TemplateOknaTaF.Tarif[ktery_tarif].PublicHoliday = (ushort)tempTar.PublicHoliday;

          // Even tables fill the first switch date and odd tables fill the second. The table
          // values are zero-based, so 1 is added; day index 0 is stored as 1.
          if ((per & 1) == 0)
          {
            _TemplateOknaTaF.Tarif[ktery_tarif].DatumPrepnutiDen = (byte)(tempTar.StartDay + 1);
            _TemplateOknaTaF.Tarif[ktery_tarif].DatumPrepnutiMesic = (byte)(tempTar.StartMonth + 1);
          }
          else
          {
            _TemplateOknaTaF.Tarif[ktery_tarif].DatumPrepnuti1Den = (byte)(tempTar.StartDay + 1);
            _TemplateOknaTaF.Tarif[ktery_tarif].DatumPrepnuti1Mesic = (byte)(tempTar.StartMonth + 1);
          }

          novák.Enable = tempTar.Enable;
          novák.Period = tempTar.Period;

          // Tariff values 1 to 4 are stored as 0 to 3; any value outside that range is stored as
          // 0.
          if ((tempTar.Tariff > 4) || (tempTar.Tariff <= 0))
            novák.hodnota = 0;
          else
            novák.hodnota = (byte)(tempTar.Tariff - 1);

          switch (novák.Period)
          {
            case OKNO_PERIOD.T_MESICNI:
              novák.Hour = (byte)tempTar.Hour;
              novák.Minute = (byte)tempTar.Minute;
              novák.Second = (byte)tempTar.Second;

              // Days 0–30 are stored unchanged. The three "last" choices (31, 32, 33) become 255,
              // 254 and 253 through 286 - Day. Src undoes this with 286 - field.
              if (tempTar.Day < 31)
                novák.field = (byte)(tempTar.Day % 31);
              else
                novák.field = (byte)((286 - tempTar.Day) % 256);
              break;
            case OKNO_PERIOD.T_TYDENNI:
              novák.Hour = (byte)tempTar.Hour;
              novák.Minute = (byte)tempTar.Minute;
              novák.Second = (byte)tempTar.Second;

              // Weekday bits are rotated by whole days contained in Hour. With Hour 10, den is 0,
              // so Monday sets bit 0 and Sunday sets bit 6. With Hour 25, den is 1, so Monday sets
              // bit 1 and Sunday sets bit 0.
              uint den = (uint)tempTar.Hour / 24;

              // The bits are OR-ed onto the field of the new RADKYOKENTARIF, so only weekdays that
              // are checked add bits.
              if (tempTar.Monday)
                novák.field |= (byte)(1 << (int)(den % 7));
              if (tempTar.Tuesday)
                novák.field |= (byte)(1 << (int)((1 + den) % 7));
              if (tempTar.Wednesday)
                novák.field |= (byte)(1 << (int)((2 + den) % 7));
              if (tempTar.Thursday)
                novák.field |= (byte)(1 << (int)((3 + den) % 7));
              if (tempTar.Friday)
                novák.field |= (byte)(1 << (int)((4 + den) % 7));
              if (tempTar.Saturday)
                novák.field |= (byte)(1 << (int)((5 + den) % 7));
              if (tempTar.Sunday)
                novák.field |= (byte)(1 << (int)((6 + den) % 7));
              break;
            case OKNO_PERIOD.T_DENNI:
            case OKNO_PERIOD.T_ROCNI:
              novák.Hour = (byte)tempTar.Hour;
              novák.Minute = (byte)tempTar.Minute;
              novák.Second = (byte)tempTar.Second;
              break;
            case OKNO_PERIOD.T_HODINOVA:
              // Hourly windows keep only minute and second; the hour is stored as 0.
              novák.Hour = 0;
              novák.Minute = (byte)tempTar.Minute;
              novák.Second = (byte)tempTar.Second;
              break;
          }

          tempList.Add(novák);
        }
      }

      _TemplateOknaTaF.RadkyOkenTarif = tempList.ToArray();

      _TemplateOknaTaF.Align();

      // Setting DialogResult true is what tells the caller the template was updated.
      this.DialogResult = true;
      this.Close();


    }

    private void btnNacist_Click(object sender, RoutedEventArgs e)
    {
      // načtení tarifních dat ze souboru
      ViewModes.LookupResult DR_Tarify_Data = Okno.ImportDataFile(CommonResources.sTarifniData);

      if (DR_Tarify_Data.Success)
      {
        #region Inicializace UK

        // All four tables are emptied before importing, so a file without rows for a given Cislo
        // leaves that table empty.
        for (int i = 0; i < DT_OknaTarifu.Length; i++)
          DT_OknaTarifu[i].Rows.Clear();

        // File rows go back to the table whose index the export wrote into their Cislo column (0
        // to 3), and rows with any other Cislo are dropped.
        DataRow[] tempOkAkt = DR_Tarify_Data.Table.Select("[" + CommonResources.sCislo + "]=0");
        for (int i = 0; i < tempOkAkt.Length; i++)
        {
          DT_OknaTarifu[0].ImportRow(tempOkAkt[i]);
        }

        DataRow[] tempOkPas = DR_Tarify_Data.Table.Select("[" + CommonResources.sCislo + "]=1");
        for (int i = 0; i < tempOkPas.Length; i++)
        {
          DT_OknaTarifu[1].ImportRow(tempOkPas[i]);
        }

        DataRow[] tempOdAkt = DR_Tarify_Data.Table.Select("[" + CommonResources.sCislo + "]=2");
        for (int i = 0; i < tempOdAkt.Length; i++)
        {
          DT_OknaTarifu[2].ImportRow(tempOdAkt[i]);
        }

        DataRow[] tempOdPas = DR_Tarify_Data.Table.Select("[" + CommonResources.sCislo + "]=3");
        for (int i = 0; i < tempOdPas.Length; i++)
        {
          DT_OknaTarifu[3].ImportRow(tempOdPas[i]);
        }

        // New DataViews are bound because Rozbal and the button handlers read rows through each
        // grid's ItemsSource.
        for (int i = 0; i < OknaTabulky.Length; i++)
          OknaTabulky[i].ItemsSource = new DataView(DT_OknaTarifu[i]);

        #endregion

        // Refreshes the tariff controls from the imported rows.
        Rozbal();
        Okno.ShowLogMessage(DR_Tarify_Data.Message);
      }
    }

    private void btnExportovat_Click(object sender, RoutedEventArgs e)
    {
      // Merges all four tables into one. Every row carries its table index in Cislo, which the
      // import handler uses to split them again.
      DataTable vsechnyTarify = new DataTable();

      for (int i = 0; i < DT_OknaTarifu.Length; i++)
        vsechnyTarify.Merge(DT_OknaTarifu[i]);

      Okno.ExportTable(CommonResources.sTarifniData, vsechnyTarify, "Tarify_" + Okno.FormatDateLong(DateTime.Now));
    }

    public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e)
    {

    }

    public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      // Closes without setting DialogResult, and the template is untouched because only the save
      // handler writes to it.
      this.Close();
    }

    /// <summary>
    /// Adds the 23 typed columns to table okno and binds grid okno to it. The combo lists for all
    /// four grids are rebuilt on every call, so calling it for each table leaves every grid's
    /// combos set.
    /// </summary>
    private void Inicializovat(int okno)
    {

      #region Sloupce

      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sCislo, CommonResources.sByteC);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sTarif_0, CommonResources.sBool);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sPerioda, CommonResources.sByteC);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sPo, CommonResources.sBool);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sUt, CommonResources.sBool);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sSt, CommonResources.sBool);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sCt, CommonResources.sBool);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sPa, CommonResources.sBool);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sSo, CommonResources.sBool);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sNe, CommonResources.sBool);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.s1, CommonResources.sByteC);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.s2, CommonResources.sByteC);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.s3, CommonResources.sByteC);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.s4, CommonResources.sByteC);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.s5, CommonResources.sByteC);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sOkNe, CommonResources.sBool);

      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sIDTar, CommonResources.sByteC);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sRok, CommonResources.sByteC);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sDT, CommonResources.sByteC);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sSVT, CommonResources.sByteC);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sDT_A, CommonResources.sDate);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sPD, CommonResources.sByteC);
      Okno.AddTypedColumn(DT_OknaTarifu[okno], CommonResources.sPM, CommonResources.sByteC);
      #endregion

      #region Den
      List<MyClassComboItem> MCDny = new List<MyClassComboItem>();

      // Day items show 1–31 and carry values 1–31. The handlers and Rozbal use SelectedIndex, so
      // the stored day is zero-based.
      for (int row = 0; row < 31; row++)
        MCDny.Add(new MyClassComboItem(null, (row + 1).ToString(), row + 1));

      Schedule1DayCombo.DisplayMemberPath = CommonResources.sPopisek;
      Schedule1DayCombo.SelectedValuePath = CommonResources.sHodnota;
      Schedule1DayCombo.ItemsSource = MCDny;

      Schedule2DayCombo.DisplayMemberPath = CommonResources.sPopisek;
      Schedule2DayCombo.SelectedValuePath = CommonResources.sHodnota;
      Schedule2DayCombo.ItemsSource = MCDny;

      Schedule3DayCombo.DisplayMemberPath = CommonResources.sPopisek;
      Schedule3DayCombo.SelectedValuePath = CommonResources.sHodnota;
      Schedule3DayCombo.ItemsSource = MCDny;

      Schedule4DayCombo.DisplayMemberPath = CommonResources.sPopisek;
      Schedule4DayCombo.SelectedValuePath = CommonResources.sHodnota;
      Schedule4DayCombo.ItemsSource = MCDny;
      #endregion

      #region Měsíc
      List<MyClassComboItem> MCMesice = new List<MyClassComboItem>();

      for (int row = 0; row < 12; row++)
        MCMesice.Add(new MyClassComboItem(null, (row + 1).ToString(), row + 1));

      Schedule1MonthCombo.DisplayMemberPath = CommonResources.sPopisek;
      Schedule1MonthCombo.SelectedValuePath = CommonResources.sHodnota;
      Schedule1MonthCombo.ItemsSource = MCMesice;

      Schedule2MonthCombo.DisplayMemberPath = CommonResources.sPopisek;
      Schedule2MonthCombo.SelectedValuePath = CommonResources.sHodnota;
      Schedule2MonthCombo.ItemsSource = MCMesice;

      Schedule3MonthCombo.DisplayMemberPath = CommonResources.sPopisek;
      Schedule3MonthCombo.SelectedValuePath = CommonResources.sHodnota;
      Schedule3MonthCombo.ItemsSource = MCMesice;

      Schedule4MonthCombo.DisplayMemberPath = CommonResources.sPopisek;
      Schedule4MonthCombo.SelectedValuePath = CommonResources.sHodnota;
      Schedule4MonthCombo.ItemsSource = MCMesice;
      #endregion

      #region Pořadí týdne
      List<MyClassComboItem> MCPoradi = new List<MyClassComboItem>();

      for (int row = 0; row < 4; row++)
        MCPoradi.Add(new MyClassComboItem(null, (row + 1).ToString(), row + 1));

      Schedule1WeekOrdinalColumn.SelectedValueBinding = Schedule1WeekOrdinalValueColumn.Binding;
      Schedule1WeekOrdinalColumn.DisplayMemberPath = CommonResources.sPopisek;
      Schedule1WeekOrdinalColumn.SelectedValuePath = CommonResources.sHodnota;
      Schedule1WeekOrdinalColumn.ItemsSource = MCPoradi;

      Schedule2WeekOrdinalColumn.SelectedValueBinding = Schedule2WeekOrdinalValueColumn.Binding;
      Schedule2WeekOrdinalColumn.DisplayMemberPath = CommonResources.sPopisek;
      Schedule2WeekOrdinalColumn.SelectedValuePath = CommonResources.sHodnota;
      Schedule2WeekOrdinalColumn.ItemsSource = MCPoradi;

      Schedule3WeekOrdinalColumn.SelectedValueBinding = Schedule3WeekOrdinalValueColumn.Binding;
      Schedule3WeekOrdinalColumn.DisplayMemberPath = CommonResources.sPopisek;
      Schedule3WeekOrdinalColumn.SelectedValuePath = CommonResources.sHodnota;
      Schedule3WeekOrdinalColumn.ItemsSource = MCPoradi;

      Schedule4WeekOrdinalColumn.SelectedValueBinding = Schedule4WeekOrdinalValueColumn.Binding;
      Schedule4WeekOrdinalColumn.DisplayMemberPath = CommonResources.sPopisek;
      Schedule4WeekOrdinalColumn.SelectedValuePath = CommonResources.sHodnota;
      Schedule4WeekOrdinalColumn.ItemsSource = MCPoradi;

      #endregion

      #region Perioda
      List<MyClassComboItem> cbMPrepinani = new List<MyClassComboItem>();
      // Skips the last two names in PeriodNames, which leaves four items with values 0 to 3.
      for (int i = 0; i < PeriodNames.Length - 2; i++)
        cbMPrepinani.Add(new MyClassComboItem(null, PeriodNames[i], i));

      Schedule1PeriodColumn.SelectedValueBinding = Schedule1PeriodValueColumn.Binding;
      Schedule1PeriodColumn.DisplayMemberPath = CommonResources.sPopisek;
      Schedule1PeriodColumn.SelectedValuePath = CommonResources.sHodnota;
      Schedule1PeriodColumn.ItemsSource = cbMPrepinani;

      Schedule2PeriodColumn.SelectedValueBinding = Schedule2PeriodValueColumn.Binding;
      Schedule2PeriodColumn.DisplayMemberPath = CommonResources.sPopisek;
      Schedule2PeriodColumn.SelectedValuePath = CommonResources.sHodnota;
      Schedule2PeriodColumn.ItemsSource = cbMPrepinani;

      Schedule3PeriodColumn.SelectedValueBinding = Schedule3PeriodValueColumn.Binding;
      Schedule3PeriodColumn.DisplayMemberPath = CommonResources.sPopisek;
      Schedule3PeriodColumn.SelectedValuePath = CommonResources.sHodnota;
      Schedule3PeriodColumn.ItemsSource = cbMPrepinani;

      Schedule4PeriodColumn.SelectedValueBinding = Schedule4PeriodValueColumn.Binding;
      Schedule4PeriodColumn.DisplayMemberPath = CommonResources.sPopisek;
      Schedule4PeriodColumn.SelectedValuePath = CommonResources.sHodnota;
      Schedule4PeriodColumn.ItemsSource = cbMPrepinani;



      #endregion

      #region Výjimka

      List<MyClassComboItem> cbMsVyjimka = new List<MyClassComboItem>();
      // Shown 1–31 but valued 0–30, followed by the three "last" choices valued 31, 32 and 33.
      // These match the Day range that the save handler encodes.
      for (int row = 0; row < 31; row++)
        cbMsVyjimka.Add(new MyClassComboItem(null, (row + 1).ToString(), row));

      cbMsVyjimka.Add(new MyClassComboItem(null, CommonResources.sPosledni, 31));
      cbMsVyjimka.Add(new MyClassComboItem(null, CommonResources.sPosledni + " pátek", 32));
      cbMsVyjimka.Add(new MyClassComboItem(null, CommonResources.sPosledni + " neděle", 33));


      Schedule1DayColumn.SelectedValueBinding = Schedule1DayValueColumn.Binding;
      Schedule1DayColumn.DisplayMemberPath = CommonResources.sPopisek;
      Schedule1DayColumn.SelectedValuePath = CommonResources.sHodnota;
      Schedule1DayColumn.ItemsSource = cbMsVyjimka;

      Schedule2DayColumn.SelectedValueBinding = Schedule2DayValueColumn.Binding;
      Schedule2DayColumn.DisplayMemberPath = CommonResources.sPopisek;
      Schedule2DayColumn.SelectedValuePath = CommonResources.sHodnota;
      Schedule2DayColumn.ItemsSource = cbMsVyjimka;

      Schedule3DayColumn.SelectedValueBinding = Schedule3DayValueColumn.Binding;
      Schedule3DayColumn.DisplayMemberPath = CommonResources.sPopisek;
      Schedule3DayColumn.SelectedValuePath = CommonResources.sHodnota;
      Schedule3DayColumn.ItemsSource = cbMsVyjimka;

      Schedule4DayColumn.SelectedValueBinding = Schedule4DayValueColumn.Binding;
      Schedule4DayColumn.DisplayMemberPath = CommonResources.sPopisek;
      Schedule4DayColumn.SelectedValuePath = CommonResources.sHodnota;
      Schedule4DayColumn.ItemsSource = cbMsVyjimka;

      #endregion

      ((DataGrid)OknaTabulky[okno]).ItemsSource = new DataView(DT_OknaTarifu[okno]);
    }

    private DataRow GetRow(int okno)
    {
      // Builds, but does not add, a default row for table okno. The caller adds it.
      DataRow row = DT_OknaTarifu[okno].NewRow();

      // Cislo comes from the active tab. buttonAdd passes that same index as okno, so the two
      // agree there.
      row[CommonResources.sCislo] = Okno_Zakladu();

      row[CommonResources.sTarif_0] = false;
      row[CommonResources.sPerioda] = OKNO_PERIOD.T_MESICNI;
      row[CommonResources.sPo] = false;
      row[CommonResources.sUt] = false;
      row[CommonResources.sSt] = false;
      row[CommonResources.sCt] = false;
      row[CommonResources.sPa] = false;
      row[CommonResources.sSo] = false;
      row[CommonResources.sNe] = false;
      row[CommonResources.s1] = 0;
      row[CommonResources.s2] = 0;
      row[CommonResources.s3] = 0;
      row[CommonResources.s4] = 0;
      // A new row starts with tariff value 1, which is stored as 0 on save.
      row[CommonResources.s5] = 1;
      row[CommonResources.sOkNe] = false;

      row[CommonResources.sIDTar] = 0;
      row[CommonResources.sRok] = 0;
      row[CommonResources.sDT] = 0;
      row[CommonResources.sSVT] = 0;
      // A fixed activation date; EmptyPickers replaces it with the picker date on save.
      row[CommonResources.sDT_A] = new DateTime(2000, 1, 1);
      row[CommonResources.sPD] = 0;
      row[CommonResources.sPM] = 0;

      // A new row takes its scheme's values from a row already in this table or its sibling table.
      DataTable vzor = DT_OknaTarifu[okno].Rows.Count > 0 ? DT_OknaTarifu[okno] : DT_OknaTarifu[okno ^ 1];
      if (vzor.Rows.Count > 0)
        foreach (string sloupec in new string[] { CommonResources.sOkNe, CommonResources.sIDTar, CommonResources.sRok, CommonResources.sDT, CommonResources.sSVT })
          row[sloupec] = vzor.Rows[0][sloupec];

      // Switch day and month are copied only from the same table, because the sibling uses the
      // other switch date pair.
      if (DT_OknaTarifu[okno].Rows.Count > 0)
      {
        row[CommonResources.sPD] = DT_OknaTarifu[okno].Rows[0][CommonResources.sPD];
        row[CommonResources.sPM] = DT_OknaTarifu[okno].Rows[0][CommonResources.sPM];
      }

      return row;
    }

    private void Src(object template)
    {
      DataRow row;

      // Every table must have its columns and binding before any row is added.
      for (int i = 0; i < 4; i++)
        Inicializovat(i);

      // rozdělení řádků šablony do čtyř tabulek okýnek
      int konecOkna0 = _TemplateOknaTaF.Tarif[0].PocetRadkuOken;
      int konecOkna1 = konecOkna0 + _TemplateOknaTaF.Tarif[0].PocetRadkuOken1;
      int konecOkna2 = konecOkna1 + _TemplateOknaTaF.Tarif[1].PocetRadkuOken;
      int konecOkna3 = konecOkna2 + _TemplateOknaTaF.Tarif[1].PocetRadkuOken1;

      for (int radek = 0; radek < konecOkna3; radek++)
      {
        // Counts how many ends the row index has passed. With ends 2, 5, 5, 6, row 4 goes to table
        // 1 and row 5 goes to table 3, skipping the empty table 2.
        int okno = (radek < konecOkna0 ? 0 : 1) + (radek < konecOkna1 ? 0 : 1) + (radek < konecOkna2 ? 0 : 1);
        RADKYOKENTARIF radekOkna = _TemplateOknaTaF.RadkyOkenTarif[radek];

        row = DT_OknaTarifu[okno].NewRow();

        row[CommonResources.sCislo] = okno;
        row[CommonResources.sTarif_0] = radekOkna.Enable;
        row[CommonResources.sPerioda] = radekOkna.Period;
        // Tariff value stored as 0–3 is shown as 1–4.
        row[CommonResources.s5] = radekOkna.hodnota + 1;

        // Clears all seven weekday columns, which sit at consecutive ordinals starting at Po. Only
        // the weekly case sets them again.
        for (int den = 0; den < 7; den++)
          row[row.Table.Columns[CommonResources.sPo].Ordinal + den] = false;

        switch ((OKNO_PERIOD)row[CommonResources.sPerioda])
        {
          case OKNO_PERIOD.T_MESICNI:
            // Values below 31 are the day itself. 255, 254 and 253 map back to 31, 32 and 33, the
            // "last" choices.
            if (radekOkna.field < 31)
              row[CommonResources.s1] = radekOkna.field;
            else
              row[CommonResources.s1] = 286 - radekOkna.field;

            row[CommonResources.s2] = radekOkna.Hour;
            row[CommonResources.s3] = radekOkna.Minute;
            row[CommonResources.s4] = radekOkna.Second;
            break;
          case OKNO_PERIOD.T_TYDENNI:
            // Column Po + den reads bit (den + Hour / 24) % 7, the bit the save set for that day;
            // below hour 24 bit 0 is the first weekday column.
            for (int den = 0; den < 7; den++)
              row[row.Table.Columns[CommonResources.sPo].Ordinal + den] = (radekOkna.field & (1 << (den + radekOkna.Hour / 24) % 7)) != 0;

            // Columns that a period does not use are set to DBNull, matching what Okno_Datagrid
            // clears when the period changes.
            row[CommonResources.s1] = DBNull.Value;
            row[CommonResources.s2] = radekOkna.Hour;
            row[CommonResources.s3] = radekOkna.Minute;
            row[CommonResources.s4] = radekOkna.Second;
            break;
          case OKNO_PERIOD.T_DENNI:
          case OKNO_PERIOD.T_ROCNI:
            row[CommonResources.s1] = DBNull.Value;
            row[CommonResources.s2] = radekOkna.Hour;
            row[CommonResources.s3] = radekOkna.Minute;
            row[CommonResources.s4] = radekOkna.Second;
            break;
          case OKNO_PERIOD.T_HODINOVA:
            row[CommonResources.s1] = DBNull.Value;
            row[CommonResources.s2] = DBNull.Value;
            row[CommonResources.s3] = radekOkna.Minute;
            row[CommonResources.s4] = radekOkna.Second;
            break;
        }

        // Each row gets a copy of its tariff's header fields (tariff okno / 2), so the save
        // handler can read them back from any row.
        row[CommonResources.sOkNe] = _TemplateOknaTaF.Tarif[okno / 2].Aktivni;
        // Low byte of the packed ID goes to sIDTar and the high byte goes to sRok. 6149 gives 5
        // and 24.
        row[CommonResources.sIDTar] = _TemplateOknaTaF.Tarif[okno / 2].ID & 255;
        row[CommonResources.sRok] = _TemplateOknaTaF.Tarif[okno / 2].ID >> 8;
        row[CommonResources.sDT] = _TemplateOknaTaF.Tarif[okno / 2].DefaultTarif + 1;
        row[CommonResources.sSVT] = _TemplateOknaTaF.Tarif[okno / 2].PublicHoliday;
        row[CommonResources.sDT_A] = _TemplateOknaTaF.Tarif[okno / 2].DatumAktivace;

        // Even tables use the first switch date pair and odd tables use the second. Both are
        // stored one-based and shown zero-based.
        if ((okno & 1) == 0)
        {
          row[CommonResources.sPD] = _TemplateOknaTaF.Tarif[okno / 2].DatumPrepnutiDen - 1;
          row[CommonResources.sPM] = _TemplateOknaTaF.Tarif[okno / 2].DatumPrepnutiMesic - 1;
        }
        else
        {
          row[CommonResources.sPD] = _TemplateOknaTaF.Tarif[okno / 2].DatumPrepnuti1Den - 1;
          row[CommonResources.sPM] = _TemplateOknaTaF.Tarif[okno / 2].DatumPrepnuti1Mesic - 1;
        }

        DT_OknaTarifu[okno].Rows.Add(row);
      }
    }

    #region kalendarove akce
    /// <summary>
    /// Start-day combo of table i: writes its SelectedIndex into every row of table i. The wrapper
    /// is discarded after the assignment, so the loop's effect lies in what that setter does with
    /// the row.
    /// </summary>
    private void cbNin_Den_V_Tydnu_C0_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      for (int i = 0; i < dnMenuComboboxy.Length; i++)
        if (sender == dnMenuComboboxy[i])
        {
          foreach (DataRow dRow in DT_OknaTarifu[i].Rows)
          {
            Compass._Mapy.TemplateTarifni tarif = new Compass._Mapy.TemplateTarifni(dRow);
            tarif.StartDay = ((ComboBox)sender).SelectedIndex;
          }
        }
    }

    /// <summary>
    /// Start-month combo of table i: same handling as the day combo, using StartMonth.
    /// </summary>
    private void cbNin_Den_V_Tydnu_C0_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
    {
      for (int i = 0; i < meMenuComboboxy.Length; i++)
        if (sender == meMenuComboboxy[i])
        {
          foreach (DataRow dRow in DT_OknaTarifu[i].Rows)
          {
            Compass._Mapy.TemplateTarifni tarif = new Compass._Mapy.TemplateTarifni(dRow);
            tarif.StartMonth = ((ComboBox)sender).SelectedIndex;
          }
        }
    }

    #endregion
    /// <summary>
    /// Tariff-active checkbox j applies to both tables 2j and 2j+1.
    /// </summary>
    private void CheckboxChanged(object sender, RoutedEventArgs e)
    {
      bool val = true;
      int cbxNumber = -1;

      for (int j = 0; j < cbxTarif_Aktivni.Length; j++)
      {
        if (sender == cbxTarif_Aktivni[j])
        {
          cbxNumber = j;
          break;
        }
      }

      if (cbxNumber != -1)
      {
        Compass._Mapy.TemplateTarifni tarTable;

        // IsChecked is a nullable bool, so an unchecked or indeterminate box both give false.
        bool zmensenaHodnota = cbxTarif_Aktivni[cbxNumber].IsChecked == val;

        foreach (DataRow drTarifTable in DT_OknaTarifu[cbxNumber * 2].Rows)
        {
          tarTable = new Compass._Mapy.TemplateTarifni(drTarifTable);
          tarTable.Active = zmensenaHodnota;
        }

        foreach (DataRow drTarifTable in DT_OknaTarifu[(cbxNumber * 2) + 1].Rows)
        {
          tarTable = new Compass._Mapy.TemplateTarifni(drTarifTable);
          tarTable.Active = zmensenaHodnota;
        }

      }
    }
    /// <summary>
    /// Rejects any text input containing a character other than 0–9 and logs a prompt. Pasted text
    /// is not covered by this event.
    /// </summary>
    private void txtBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      Regex regex = new Regex("[^0-9]+");

      e.Handled = regex.IsMatch(e.Text);

      if (e.Handled == true)
        Okno.ShowLogMessage(CommonResources.sZadejteCislo);
    }
    
    private void TextBoxChanged(object sender, TextChangedEventArgs e)
    {
      // Works out which kind of header field changed, then which tariff (0 or 1) the box belongs
      // to.
      TextBox[] temporaryTbs = null;

      if (sender == TariffOneYearBox || sender == TariffTwoYearBox)
        temporaryTbs = tbxTarif_Novy_Rok;

      else if (sender == TariffOneIdBox || sender == TariffTwoIdBox)
        temporaryTbs = tbxTarif_Novy_ID;

      else if (sender == TariffOneDefaultBox || sender == TariffTwoDefaultBox)
        temporaryTbs = tbxTarif_Defautni;

      else if (sender == TariffOneHolidayBox || sender == TariffTwoHolidayBox)
        temporaryTbs = tbxTarif_Svatek;

      if (temporaryTbs != null)
      {
        int tempNumb = -1;

        for (int k = 0; k < temporaryTbs.Length; k++)
          if (sender == temporaryTbs[k])
            tempNumb = k;


        if (tempNumb != -1)
        {
          try
          {
            // Writes the value to both tables of tariff k, that is tables 2k and 2k+1. Any
            // exception is reported as a request to enter a number.
            ApplyTariffValue(tempNumb * 2, sender);
            ApplyTariffValue((tempNumb * 2) + 1, sender);
          }
          catch (Exception)
          {
            Okno.ShowLogMessage(CommonResources.sZadejteCislo);
          }

        }

      }
    }


    /// <summary>
    /// Parses the text box once per row and skips rows when parsing fails. An empty table or
    /// unparsable text leaves the rows unchanged. The box identity decides which field receives the
    /// value.
    /// </summary>
    internal void ApplyTariffValue(int okno, object tetxbx)
    {
      foreach (DataRow drTarifTable in DT_OknaTarifu[okno].Rows)
      {
        Compass._Mapy.TemplateTarifni tarTable = new Compass._Mapy.TemplateTarifni(drTarifTable);

        if (Okno.ParseField((TextBox)tetxbx, ViewModes.FieldKind.Integer).HasError)
          continue;

        int hodnota = System.Convert.ToInt32(Okno.ParseField((TextBox)tetxbx, ViewModes.FieldKind.Integer).Value);

        if (tetxbx == TariffOneYearBox || tetxbx == TariffTwoYearBox)
          tarTable.TariffYear = hodnota;

        else if (tetxbx == TariffOneIdBox || tetxbx == TariffTwoIdBox)
          tarTable.TariffID = hodnota;

        else if (tetxbx == TariffOneDefaultBox || tetxbx == TariffTwoDefaultBox)
          tarTable.DefaultTarif = hodnota;

        else if (tetxbx == TariffOneHolidayBox || tetxbx == TariffTwoHolidayBox)
          tarTable.PublicHoliday = hodnota;
      }
    }

    /// <summary>
    /// Writes the first picker's date into tables 0 and 1 and the second picker's date into tables
    /// 2 and 3. The save handler calls this before reading the rows.
    /// </summary>
    private void EmptyPickers()
    {
      DataRow drTarifTable;
      for (int i = 0; i < 4; i++)
      {
        if (i <= 1)
        {
          foreach (DataRow dt in DT_OknaTarifu[i].Rows)
          {
            drTarifTable = dt;
            Compass._Mapy.TemplateTarifni tarTable = new Compass._Mapy.TemplateTarifni(drTarifTable);
            tarTable.DateActivation = TariffOneActivationPicker.ParseDateFromText();
          }
        }
        else
        {
          foreach (DataRow dt in DT_OknaTarifu[i].Rows)
          {
            drTarifTable = dt;
            Compass._Mapy.TemplateTarifni tarTable = new Compass._Mapy.TemplateTarifni(drTarifTable);
            tarTable.DateActivation = TariffTwoActivationPicker.ParseDateFromText();
          }
        }
      }
    }

    private void txtBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Opens the combo's drop-down on any key except Escape. The sender must be a ComboBox.
      if (e.Key != Key.Escape)
        ((ComboBox)sender).IsDropDownOpen = true;
    }

    private void Combobox_DropClose_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ((ComboBox)sender).DropDownClosed -= Combobox_DropClose_Changed;
      ((ComboBox)sender).DropDownClosed += Combobox_DropClose_Changed;

      // Acts only on four-item lists. The period list built in Inicializovat has four items, and
      // so does the week-ordinal list.
      if ((((ComboBox)sender).Items.Count == 4) && (e.AddedItems != null) && (e.AddedItems.Count > 0))
      {
        int index = Okno_Zakladu();

        if ((OknaTabulky[index].SelectedIndex != -1) && (e.AddedItems[0] is MyClassComboItem))
        {
          DataRow row = ((DataRowView)OknaTabulky[index].SelectedItem).Row;
          Compass._Mapy.TemplateTarifni tmpTarifRow = new Compass._Mapy.TemplateTarifni(row);
          int selection = ((MyClassComboItem)e.AddedItems[0]).ValueMember;

          // Writes the chosen value as the period of the selected row of the active table. The
          // column locks are refreshed later when the drop-down closes.
          tmpTarifRow.Period = (OKNO_PERIOD)selection;
        }
      }
    }

    private void Combobox_DropClose_Changed(object sender, EventArgs e)
    {
      // Re-applies the clearing and read-only rules for the current cell once the drop-down
      // closes.
      Okno_Datagrid_Selected();
    }

    private void SelectionChanged(object sender, SelectionChangedEventArgs e)
    {


      Okno.UpdateGridButtons(OknaTabulky, Okno_Zakladu(), ButtonyPridat, ButtonyOdebrat);
    }

    private void buttonAdd_Click(object sender, RoutedEventArgs e)
    {
      // The active tab decides which table both buttons act on.
      int index = Okno_Zakladu();



      if ((sender == Schedule1AddButton) || (sender == Schedule2AddButton) || (sender == Schedule3AddButton) || (sender == Schedule4AddButton))
      {
        // Each table is capped at 15 rows.
        if (((DataView)OknaTabulky[index].ItemsSource).Table.Rows.Count < 15)
        {
          DataRow row = GetRow(index);

          ((DataView)OknaTabulky[index].ItemsSource).Table.Rows.Add(row);
          Okno.ScrollGridToEnd(OknaTabulky[index], 1);
        }
        else
          Okno.ShowLogMessage(CommonResources.sMax15Zaznamu);
      }

      if ((sender == Schedule1RemoveButton) || (sender == Schedule2RemoveButton) || (sender == Schedule3RemoveButton) || (sender == Schedule4RemoveButton))
      {
        if (((DataView)OknaTabulky[index].ItemsSource).Table.Rows.Count > 0)
        {
          // Handlers are detached while the row is removed and the selection is moved, so they do
          // not react to the intermediate state. They are re-attached afterwards.
          OknaTabulky[index].SelectionChanged -= SelectionChanged;
          OknaTabulky[index].SelectedCellsChanged -= Okno_Datagrid_SelectedCellsChanged;

          DataRowView vybrany = OknaTabulky[index].SelectedItem as DataRowView;
          if (vybrany != null)
            ((DataView)OknaTabulky[index].ItemsSource).Table.Rows.Remove(vybrany.Row);
          // Selects the last remaining row, or -1 when the table is now empty.
          OknaTabulky[index].SelectedIndex = OknaTabulky[index].Items.Count - 1;

          if (OknaTabulky[index].SelectedIndex != -1)
            Okno_Datagrid(0, OknaTabulky[index].SelectedIndex, index);

          OknaTabulky[index].SelectionChanged += SelectionChanged;
          OknaTabulky[index].SelectedCellsChanged += Okno_Datagrid_SelectedCellsChanged;
        }
      }

      // Refreshes button enabled state for the active table after either action.
      Okno.UpdateGridButtons(OknaTabulky, index, ButtonyPridat, ButtonyOdebrat);
    }

    private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      Okno.UpdateGridButtons(OknaTabulky, Okno_Zakladu(), ButtonyPridat, ButtonyOdebrat);
    }


    #region metody

    /// <summary>
    /// Podle periody vybraného řádku vyčistí a zamkne nepoužívané sloupce
    /// </summary>
    /// <param name="column">Index sloupce, ve kterém se změna provedla</param>
    /// <param name="index_vyb_radku">Index vybraného řádku</param>
    /// <param name="okno">Index tabulky okýnek</param>
    private void Okno_Datagrid(int column, int index_vyb_radku, int okno)
    {
      // Applies period rules to one row. When the Perioda column was edited, it clears the values
      // the new period does not use. It then always sets read-only on the weekday, s1 and s2 grid
      // columns, using the table's column ordinals as grid column indexes.
      DataTable dtDataGridOkna = ((DataView)OknaTabulky[okno].ItemsSource).Table;
      DataRow dataRowVybranehoRadku = dtDataGridOkna.Rows[index_vyb_radku];

      Compass._Mapy.TemplateTarifni tempTarifni = new Compass._Mapy.TemplateTarifni(dataRowVybranehoRadku);
      

      // zruseni kliknuti na prazdnou tabulku -> tehdy je index menší jak 0
      if (dtDataGridOkna.Rows.Count == 0 || index_vyb_radku < 0 || dtDataGridOkna.Columns[CommonResources.sPerioda] == null
          || dtDataGridOkna.Columns[CommonResources.s1] == null)
      {
        return;
      }
      else
      {
        // Values are cleared only when the edit was in the Perioda column. The read-only flags
        // below are applied for any column.
        if (dtDataGridOkna.Columns[CommonResources.sPerioda] == dtDataGridOkna.Columns[column])
        {
          // zruší definované požadavky na maskování jednotlivých třídy RadkyOken
          if (tempTarifni.Period != OKNO_PERIOD.T_TYDENNI)
          {
            tempTarifni.Monday = false;
            tempTarifni.Tuesday = false;
            tempTarifni.Wednesday = false;
            tempTarifni.Thursday = false;
            tempTarifni.Friday = false;
            tempTarifni.Saturday = false;
            tempTarifni.Sunday = false;
          }


          // s1 keeps its value only for monthly and special-year periods.
          if (tempTarifni.Period != OKNO_PERIOD.T_MESICNI && tempTarifni.Period != OKNO_PERIOD.T_SPECIALROK)
            dataRowVybranehoRadku[CommonResources.s1] = DBNull.Value;

          if (tempTarifni.Period == OKNO_PERIOD.T_HODINOVA)
            dataRowVybranehoRadku[CommonResources.s2] = DBNull.Value;
        }

        for (int i = 0; i < 7; i++)
          OknaTabulky[okno].Columns[dtDataGridOkna.Columns[CommonResources.sPo].Ordinal + i].IsReadOnly = tempTarifni.Period != OKNO_PERIOD.T_TYDENNI;

        // Uses the enum's numeric order: every period valued below T_MESICNI makes s1 read-only.
        OknaTabulky[okno].Columns[dtDataGridOkna.Columns[CommonResources.s1].Ordinal].IsReadOnly = (int)tempTarifni.Period < (int)OKNO_PERIOD.T_MESICNI;
        OknaTabulky[okno].Columns[dtDataGridOkna.Columns[CommonResources.s2].Ordinal].IsReadOnly = tempTarifni.Period == OKNO_PERIOD.T_HODINOVA;
      }
    }

    private void Okno_Datagrid_SelectedCellsChanged(object sender, System.Windows.Controls.SelectedCellsChangedEventArgs e)
    {
      Okno_Datagrid_Selected();
    }

    /// <summary>
    /// Uses the current cell of the active grid. If that throws, for example with no current cell,
    /// it retries with column 0 and row 0. Any second exception is swallowed.
    /// </summary>
    private void Okno_Datagrid_Selected()
    {
      DataGridCellInfo q = new DataGridCellInfo();

      int selcted_rad = Okno_Zakladu();
      
      try
      {
        q = OknaTabulky[selcted_rad].CurrentCell;
        int column = q.Column.DisplayIndex;
        int index_vyb_radku = OknaTabulky[selcted_rad].SelectedIndex;
        int okno = selcted_rad;

        Okno_Datagrid(column, index_vyb_radku, okno);
      }
      catch
      {
          // standardni pridej
          try
          {
            Okno_Datagrid(0, 0, selcted_rad);
          }
          catch
          {
            if (((DataView)OknaTabulky[selcted_rad].ItemsSource).Table.Rows.Count == 0 || OknaTabulky[selcted_rad].SelectedItem == null)
            {
                return;
            }
          }
      }
    }
      
    /// <summary>
    /// Maps main tab and sub-tab to a table index. The first main tab gives sub-tab 0 or 1; the
    /// second gives sub-tab + 2, so its second sub-tab is 3.
    /// </summary>
    private int Okno_Zakladu()
    {
      if (MainTabs.SelectedIndex != -1)
      {
        if (MainTabs.SelectedIndex == 0)
          _Index_Aktivni_Zalozky_Tarifu = TariffOneSubTabs.SelectedIndex;

        else
          _Index_Aktivni_Zalozky_Tarifu = TariffTwoSubTabs.SelectedIndex + 2;
      }

      // A sub-tab with nothing selected falls back to table 0.
      if (_Index_Aktivni_Zalozky_Tarifu == -1)
        _Index_Aktivni_Zalozky_Tarifu = 0;

      return _Index_Aktivni_Zalozky_Tarifu;
    }

    /// <summary>
    /// Fills the controls of tariff i / 2 from the first row of each non-empty table i. When both
    /// tables of a tariff have rows, the odd table's values replace the even table's, except for
    /// the day and month combos, which are per table.
    /// </summary>
    private void Rozbal()
    {
      for (int i = 0; i < DT_OknaTarifu.Length; i++)
      {
        if (((DataView)OknaTabulky[i].ItemsSource).Table.Rows.Count > 0)
        {
          Compass._Mapy.TemplateTarifni tempTarTableTem = new Compass._Mapy.TemplateTarifni(((DataRowView)OknaTabulky[i].Items[0]).Row);

          if (cbxTarif_Aktivni[i / 2] != null)
            cbxTarif_Aktivni[i / 2].IsChecked = tempTarTableTem.Active;

          if (tbxTarif_Novy_Rok[i / 2] != null)
          
            tbxTarif_Novy_Rok[i / 2].Text = tempTarTableTem.TariffYear.ToString();
          
          else
            tbxTarif_Novy_Rok[i / 2].Text = "-";


          if (tbxTarif_Novy_ID[i / 2] != null)
          
            tbxTarif_Novy_ID[i / 2].Text = tempTarTableTem.TariffID.ToString();
      
          else
            tbxTarif_Novy_ID[i / 2].Text = "-";

          if (tbxTarif_Defautni[i / 2] != null)      
            tbxTarif_Defautni[i / 2].Text = tempTarTableTem.DefaultTarif.ToString();

          else
            tbxTarif_Defautni[i / 2].Text = "-";

          if (tbxTarif_Svatek[i / 2] != null)
          
            tbxTarif_Svatek[i / 2].Text = tempTarTableTem.PublicHoliday.ToString();
          
          else
            tbxTarif_Svatek[i / 2].Text = "-";

          // Keeps the array and the picker text in step for the same tariff.
          datum_aktivace_tarifu[i / 2] = tempTarTableTem.DateActivation;

          if (i / 2 == 0)
            TariffOneActivationPicker.DateTextBox.Text = Okno.FormatDateShort(datum_aktivace_tarifu[0]);
          else
            TariffTwoActivationPicker.DateTextBox.Text = Okno.FormatDateShort(datum_aktivace_tarifu[1]);

          // Combo SelectedIndex is the zero-based start day stored in the row.
          if (dnMenuComboboxy[i] != null)
            dnMenuComboboxy[i].SelectedIndex = tempTarTableTem.StartDay;
          
          else
            dnMenuComboboxy[i].SelectedIndex = 0;

          if (meMenuComboboxy[i] != null)
            meMenuComboboxy[i].SelectedIndex = tempTarTableTem.StartMonth;
         
          else
            meMenuComboboxy[i].SelectedIndex = 0;
        }
      }
    }

    #endregion
  }
}
