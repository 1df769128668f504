/*
 * Edits the two tariffs held in an OKNOTARIFNOVYDATA parameter set through four DataTables: tables
 * 0 and 1 belong to the standby tariff (Tarif[0]) and tables 2 and 3 to the working tariff
 * (Tarif[1]). On opening, naplnDatTab splits the flat RadkyOkenTarif array into the four tables,
 * using the per-table row counts, and copies each tariff's header values (activity, ID, year,
 * default, holiday, switch date) into every row. The header controls and the combo boxes write
 * their changes back into all rows of the matching tables, so each row carries its tariff's shared
 * settings. Saving reverses the mapping: it writes the counts, rebuilds the flat array in table
 * order and closes the dialog with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Compass._Mapy;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    /// <summary>
    /// Okno pro zadani parametru tarifu
    /// </summary>
    public sealed partial class TariffWindow : Window
    {
        /// <summary>
        /// Owner window that supplies formatting, messages, file import and export, grid button
        /// handling and number parsing.
        /// </summary>
        private MainWindow objZamek;
        /// <summary>
        /// The parameter set being edited; naplnDatTab reads from it and B_tarif_uloz_click writes
        /// into it.
        /// </summary>
        private OKNOTARIFNOVYDATA vParam;
        /// <summary>
        /// The four-element arrays are indexed by table: 0 and 1 are the standby tariff's first and
        /// second tables, 2 and 3 the working tariff's. A table index divided by 2 gives the
        /// tariff.
        /// </summary>
        private DataGrid[] gGrid = new DataGrid[4];
        private DataTable[] tDataTable = new DataTable[4];
        /// <summary>
        /// Switch-day combos, one per table. Each stores its 0-based SelectedIndex as StartDay in
        /// every row of that table.
        /// </summary>
        private ComboBox[] cDatumPrepnuti = new ComboBox[4];
        /// <summary>
        /// Switch-month combos, one per table, kept in step with the tables in the same way as the
        /// day combos.
        /// </summary>
        private ComboBox[] cDatumPrepnuti1 = new ComboBox[4];
        /// <summary>
        /// The two-element arrays are indexed by tariff: 0 is standby, 1 is working.
        /// </summary>
        private CheckBox[] ckAktivace = new CheckBox[2];
        private TextBox[] tdID = new TextBox[2];
        private TextBox[] tdRok = new TextBox[2];
        private TextBox[] tdDefault = new TextBox[2];
        private TextBox[] tdPrazdniny = new TextBox[2];
        /// <summary>
        /// Activation dates per tariff. On save the values are read from the date pickers instead,
        /// through ulozDatTab.
        /// </summary>
        private DateTime[] dtDatumAktivace = new DateTime[2];
        private Button[] bOdeberZaznam = new Button[4];
        private Button[] bPridejZaznam = new Button[4];
        /// <summary>
        /// Last table index computed by MejTable. It keeps the previous value while mainTabs has no
        /// selection.
        /// </summary>
        private int iVybranaTabulka;
        /// <summary>
        /// Period display names. Only the first Length - 2 entries go into the period combo, and a
        /// name's position in this array becomes its OKNO_PERIOD value, so the order must follow
        /// the enum.
        /// </summary>
        public string[] menaProPeriodu = { CommonCore.Properties.Resources.sHodinova, CommonCore.Properties.Resources.sDenni, CommonCore.Properties.Resources.sTydenni, CommonCore.Properties.Resources.sMesicne, CommonCore.Properties.Resources.sUzivDefDen, CommonCore.Properties.Resources.sUzivDefMesic };

        //===========================================================================
        /// <summary>
        /// Konstruktor formu
        /// </summary>
        //===========================================================================
        public TariffWindow(MainWindow zamek, ref OKNOTARIFNOVYDATA oa)
        {
            // The owner is configured before any controls are filled. The control arrays below let
            // later code pick a grid, table, combo or text box by table or tariff index instead of
            // by name.
            InitializeComponent();
            objZamek = zamek;
            objZamek.ConfigureWindow(this);

            // inicializace datagrid a jejich dat
            gGrid[0] = gridFirstDays;
            gGrid[1] = gridSecondDays;
            gGrid[2] = gridThirdDays;
            gGrid[3] = gridFourthDays;
            tDataTable[0] = new DataTable();
            tDataTable[1] = new DataTable();
            tDataTable[2] = new DataTable();
            tDataTable[3] = new DataTable();
            cDatumPrepnuti[0] = cmbFirstStartDay;
            cDatumPrepnuti[1] = cmbSecondStartDay;
            cDatumPrepnuti[2] = cmbThirdStartDay;
            cDatumPrepnuti[3] = cmbFourthStartDay;
            cDatumPrepnuti1[0] = cmbFirstStartMonth;
            cDatumPrepnuti1[1] = cmbSecondStartMonth;
            cDatumPrepnuti1[2] = cmbThirdStartMonth;
            cDatumPrepnuti1[3] = cmbFourthStartMonth;
            ckAktivace[0] = chkFirstActive;
            ckAktivace[1] = chkSecondActive;
            tdID[0] = txtFirstId;
            tdID[1] = txtSecondId;
            tdRok[0] = txtFirstYear;
            tdRok[1] = txtSecondYear;
            tdDefault[0] = txtFirstDefault;
            tdDefault[1] = txtSecondDefault;
            tdPrazdniny[0] = txtFirstHoliday;
            tdPrazdniny[1] = txtSecondHoliday;
            // Date pickers show the stored activation dates. naplnPoleProAktivitu changes only the
            // array, not the picker text.
            dtDatumAktivace[0] = oa.Tarif[0].DatumAktivace;
            dtDatumAktivace[1] = oa.Tarif[1].DatumAktivace;
            dpFirstStartDate.DateBox.Text = objZamek.FormatTime(dtDatumAktivace[0]);
            dpSecondStartDate.DateBox.Text = objZamek.FormatTime(dtDatumAktivace[1]);
            bPridejZaznam[0] = btnFirstAdd;
            bPridejZaznam[1] = btnSecondAdd;
            bPridejZaznam[2] = btnThirdAdd;
            bPridejZaznam[3] = btnFourthAdd;
            bOdeberZaznam[0] = btnFirstRemove;
            bOdeberZaznam[1] = btnSecondRemove;
            bOdeberZaznam[2] = btnThirdRemove;
            bOdeberZaznam[3] = btnFourthRemove;
            // The reference is kept so that saving writes into the same object the caller passed
            // in.
            vParam = oa;
            // naplnDatTab must run before the grid columns are removed. It calls
            // uprav_datagrid_pode_vybrane_periody, which copies the Period, hodnota and field
            // bindings from the first three XAML text columns into the combo columns. After those
            // three helper columns are removed, grid column k lines up with DataTable column k
            // (datovyTyp 0, Enable 1, Period 2, Monday to Sunday 3 to 9, field 10, Hour 11, Minute
            // 12, Second 13, hodnota 14), and VytvorPodleZmeny relies on that alignment.
            naplnDatTab(vParam);
            // odstrani prvni tri pomocne sloupce
            for (int i = 0; i < gGrid.Length; i++)
                for (int j = 0; j < 3; j++)
                    gGrid[i].Columns.RemoveAt(0);

            // Header fields are filled only after the tables hold rows, because the values come
            // from each table's first row.
            naplnPoleProAktivitu();
            // Sets the add and remove buttons for the table selected by the current tabs.
            objZamek.UpdateGridButtons(gGrid, MejTable(), bPridejZaznam, bOdeberZaznam);
        }

        //===========================================================================
        /// <summary>
        /// Ulozi tarif do parametru a zavre okno
        /// </summary>
        /// <param name="objekt">Objekt, udalost prijde pouze od tlacitka</param>
        /// <param name="udalost"/>
        //===========================================================================
        private void B_tarif_uloz_click(object objekt, RoutedEventArgs udalost)
        {
            // The activation date is copied from the pickers into every row first, because the
            // tariff header values below are read back from the rows.
            ulozDatTab();
            // Collects the device records in table order 0, 1, 2, 3. This must match the counts
            // written next, since naplnDatTab splits the flat array by those same running totals.
            List<RADKYOKENTARIF> radky = new List<RADKYOKENTARIF>();

            // Row counts are cast to byte. The add button caps each table at 15 rows, but an
            // imported file is not capped here.
            vParam.Tarif[0].PocetRadkuOken = (byte)tDataTable[0].Rows.Count;
            vParam.Tarif[0].PocetRadkuOken1 = (byte)tDataTable[1].Rows.Count;
            vParam.Tarif[1].PocetRadkuOken = (byte)tDataTable[2].Rows.Count;
            vParam.Tarif[1].PocetRadkuOken1 = (byte)tDataTable[3].Rows.Count;

            // Each row rewrites its tariff's header fields, so the last row of a tariff decides
            // the stored values. If both tables of a tariff are empty, that tariff's header fields
            // keep the values they were loaded with.
            for (int i = 0; i < 4; i++)
            {
                foreach (DataRow radek in tDataTable[i].Rows)
                {
                    // TemplateTarifni wraps the DataRow. The property reads below take their
                    // values from the row's columns.
                    TemplateTarifni okenko = new TemplateTarifni(radek);

                    RADKYOKENTARIF zaznam = new RADKYOKENTARIF();
                    int tady = 0;
                    // Tables 0 and 1 feed Tarif[0] and tables 2 and 3 feed Tarif[1].
                    if (i == 0 || i == 1) tady = 0; else tady = 1;
                    if (tady == 0)
                    { // pohotovostni tarif
                        vParam.Tarif[0].Aktivni = Convert.ToByte(okenko.Active);
                        vParam.Tarif[0].DatumAktivace = okenko.DateActivation;
                        // Packs the year into the high byte and the ID into the low byte. For
                        // example, ID 5 and year 20 give 5 + 256 * 20 = 5125, and naplnDatTab
                        // splits that back with & 255 and >> 8.
                        vParam.Tarif[0].ID = (UInt16)(okenko.TariffID + 256 * okenko.TariffYear);
                        // The UI shows tariffs starting at 1 while the parameter stores them
                        // starting at 0, so a default of 1 is saved as 0.
                        vParam.Tarif[0].DefaultTarif = (byte)(okenko.DefaultTarif - 1);
                        vParam.Tarif[0].PublicHoliday = (UInt16)okenko.PublicHoliday;
                        // Even tables (0, 2) hold the first switch date and odd tables (1, 3) the
                        // second. The combo indexes are 0-based and the device values are 1-based,
                        // so index 0 is saved as day 1 or month 1.
                        if ((i & 1) == 0)
                        {
                            vParam.Tarif[0].DatumPrepnutiDen = (byte)(okenko.StartDay + 1);
                            vParam.Tarif[0].DatumPrepnutiMesic = (byte)(okenko.StartMonth + 1);
                        }
                        else
                        {
                            vParam.Tarif[0].DatumPrepnuti1Den = (byte)(okenko.StartDay + 1);
                            vParam.Tarif[0].DatumPrepnuti1Mesic = (byte)(okenko.StartMonth + 1);
                        }
                    }
                    else
                    { // pracovni tarif
                        vParam.Tarif[1].Aktivni = Convert.ToByte(okenko.Active);
                        vParam.Tarif[1].DatumAktivace = okenko.DateActivation;
                        vParam.Tarif[1].ID = (UInt16)(okenko.TariffID + 256 * okenko.TariffYear);
                        vParam.Tarif[1].DefaultTarif = (byte)(okenko.DefaultTarif - 1);
                        vParam.Tarif[1].PublicHoliday = (UInt16)okenko.PublicHoliday;
                        if ((i & 1) == 0)
                        {
                            // Same even/odd split as for the standby tariff, here applied to
                            // Tarif[1].
                            vParam.Tarif[1].DatumPrepnutiDen = (byte)(okenko.StartDay + 1);
                            vParam.Tarif[1].DatumPrepnutiMesic = (byte)(okenko.StartMonth + 1);
                        }
                        else
                        {
                            vParam.Tarif[1].DatumPrepnuti1Den = (byte)(okenko.StartDay + 1);
                            vParam.Tarif[1].DatumPrepnuti1Mesic = (byte)(okenko.StartMonth + 1);
                        }
                    }
                    zaznam.Enable = okenko.Enable;
                    zaznam.Period = okenko.Period;
                    // Tariff numbers 1 to 4 are stored as 0 to 3. Anything outside that range,
                    // including 0 or a negative value, is stored as 0, the same as tariff 1.
                    if (okenko.Tariff > 4 || okenko.Tariff <= 0)
                    {
                        zaznam.hodnota = 0;
                    }
                    else
                    {
                        zaznam.hodnota = (byte)(okenko.Tariff - 1);
                    }
                    // Which time fields are written depends on the period. A period not listed
                    // here leaves Hour, Minute, Second and field as they are on a newly
                    // constructed RADKYOKENTARIF.
                    switch (zaznam.Period)
                    {
                        case OKNO_PERIOD.mesicni:
                            zaznam.Hour = (byte)okenko.Hour;
                            zaznam.Minute = (byte)okenko.Minute;
                            zaznam.Second = (byte)okenko.Second;
                            // Days 0 to 30 are stored as they are. The three "last" entries (keys
                            // 31, 32 and 33 in the field combo) are stored counting down from 255:
                            // 286 - 31 = 255, 286 - 32 = 254, 286 - 33 = 253. naplnDatTab reverses
                            // this with 286 - field for any stored value of 31 or more.
                            if (okenko.Day < 31)
                            {
                                zaznam.field = (byte)(okenko.Day % 31);
                            }
                            else
                            {
                                zaznam.field = (byte)((286 - (okenko.Day)) % 256);
                            }
                            break;
                        case OKNO_PERIOD.tyden:
                            {
                                zaznam.Hour = (byte)okenko.Hour;
                                zaznam.Minute = (byte)okenko.Minute;
                                zaznam.Second = (byte)okenko.Second;
                                // c shifts the weekday bits by whole days of the hour value. For
                                // hours 0 to 23, c is 0, so Monday sets bit 0 and Sunday bit 6.
                                // For an hour of 25, c is 1, so Monday sets bit 1 and Sunday wraps
                                // to bit 0.
                                UInt32 c = (UInt32)(okenko.Hour / 24);
                                if (okenko.Monday) zaznam.field |= (byte)(1 << (int)(c % 7));
                                if (okenko.Tuesday) zaznam.field |= (byte)(1 << (int)((1 + c) % 7));
                                if (okenko.Wednesday) zaznam.field |= (byte)(1 << (int)((2 + c) % 7));
                                if (okenko.Thursday) zaznam.field |= (byte)(1 << (int)((3 + c) % 7));
                                if (okenko.Friday) zaznam.field |= (byte)(1 << (int)((4 + c) % 7));
                                if (okenko.Saturday) zaznam.field |= (byte)(1 << (int)((5 + c) % 7));
                                if (okenko.Sunday) zaznam.field |= (byte)(1 << (int)((6 + c) % 7));
                            }
                            break;
                        case OKNO_PERIOD.den:
                        case OKNO_PERIOD.uzivatelsky_den:
                            zaznam.Hour = (byte)okenko.Hour;
                            zaznam.Minute = (byte)okenko.Minute;
                            zaznam.Second = (byte)okenko.Second;
                            break;
                        // Hourly windows repeat every hour, so the hour is always written as 0 and
                        // only minute and second are kept.
                        case OKNO_PERIOD.hodina:
                            zaznam.Hour = (byte)0;
                            zaznam.Minute = (byte)okenko.Minute;
                            zaznam.Second = (byte)okenko.Second;
                            break;
                    }
                    radky.Add(zaznam);
                }
            }
            // The collected records replace the whole array, so rows deleted in the grids do not
            // survive.
            vParam.RadkyOkenTarif = radky.ToArray();
            vParam.Align();
            // Setting DialogResult tells the caller that vParam was updated. Closing without this
            // button leaves DialogResult unset.
            DialogResult = true;
            Close();
        }

        //===========================================================================
        /// <summary>
        /// Vyexportuje vsechny tarifni tabulky do souboru
        /// </summary>
        /// <param name="objekt">Objekt, udalost prijde pouze od tlacitka</param>
        /// <param name="udalost"/>
        //===========================================================================
        private void B_tarif_export_click(object objekt, RoutedEventArgs udalost)
        {
            // Merges the four tables into one so that all rows go into a single export file. Each
            // row keeps its own header columns, so the file holds the full state.
            var vse = new DataTable();
            foreach (var dt in tDataTable)
                vse.Merge(dt);
            objZamek.ExportTable("tarif", vse, "tarif_" + objZamek.FormatFileTime(DateTime.Now));
        }

        //===========================================================================
        /// <summary>
        /// Nacte tarifni tabulky ze souboru
        /// </summary>
        /// <param name="objekt">Objekt, udalost prijde pouze od tlacitka</param>
        /// <param name="udalost"/>
        //===========================================================================
        private void B_tarif_nacti_click(object objekt, RoutedEventArgs udalost)
        {
            // The imported table must contain a datovyTyp column. Its value 0 to 3 picks the
            // target table, and rows with any other value are dropped.
            DisplayMode.ImportResult vysledek = objZamek.OpenKeyFile("tarif");
            if (vysledek.Success)
            {
                // All tables are emptied before the import, so any edits not yet saved are lost.
                // Nothing is cleared when the import fails.
                for (int k = 0; k < tDataTable.Length; k++) tDataTable[k].Rows.Clear();

                DataRow[] dra;
                dra = vysledek.Table.Select("datovyTyp=0");
                for (int i = 0; i < dra.Length; i++)
                    tDataTable[0].ImportRow(dra[i]);
                dra = vysledek.Table.Select("datovyTyp=1");
                for (int i = 0; i < dra.Length; i++)
                    tDataTable[1].ImportRow(dra[i]);
                dra = vysledek.Table.Select("datovyTyp=2");
                for (int i = 0; i < dra.Length; i++)
                    tDataTable[2].ImportRow(dra[i]);
                dra = vysledek.Table.Select("datovyTyp=3");
                for (int i = 0; i < dra.Length; i++)
                    tDataTable[3].ImportRow(dra[i]);
                // Fresh views are bound so that the grids show the reloaded tables.
                for (int i = 0; i < gGrid.Length; i++)
                {
                    gGrid[i].ItemsSource = new DataView(tDataTable[i]);
                }
                // Reloads the header fields and combos from the first row of each reloaded table.
                naplnPoleProAktivitu();
                objZamek.ShowMessage(vysledek.Message);
            }
        }

        //===========================================================================
        /// <summary>
        /// Naplni datove tabulky radky okennich period z parametru
        /// </summary>
        /// <param name="oa">Nepouziva se, data se berou z ulozenych parametru</param>
        //===========================================================================
        private void naplnDatTab(object oa)
        {
            // Builds the column schema and the combo lists for all four tables before any row is
            // added.
            for (int h = 0; h < 4; h++)
                uprav_datagrid_pode_vybrane_periody(h);

            // Running totals mark where each table's rows end in the flat array.
            int pocet0 = vParam.Tarif[0].PocetRadkuOken;
            int pocet1 = pocet0 + vParam.Tarif[0].PocetRadkuOken1;
            int pocet2 = pocet1 + vParam.Tarif[1].PocetRadkuOken;
            int celkem = pocet2 + vParam.Tarif[1].PocetRadkuOken1;

            for (int f = 0; f < celkem; f++)
            {
                // The table index is the number of boundaries already passed. For counts 3, 2, 4,
                // 1 the totals are 3, 5, 9, 10, so record 4 goes to table 1 and record 9 to table
                // 3.
                int typ = (f < pocet0 ? 0 : 1) + (f < pocet1 ? 0 : 1) + (f < pocet2 ? 0 : 1);
                // Assumes RadkyOkenTarif holds at least celkem records.
                RADKYOKENTARIF zaznam = vParam.RadkyOkenTarif[f];
                DataRow radek = tDataTable[typ].NewRow();
                radek["datovyTyp"] = typ;
                radek["Enable"] = zaznam.Enable;
                radek["Period"] = zaznam.Period;
                // Stored tariffs start at 0 and are shown starting at 1, which reverses the -1
                // applied on save.
                radek["hodnota"] = zaznam.hodnota + 1;
                // The seven weekday columns are consecutive, starting at Monday, so Monday + i
                // addresses each day. They are all set to false first so that non-weekly rows have
                // no days set.
                int pondeli = radek.Table.Columns["Monday"].Ordinal;
                for (int i = 0; i < 7; i++)
                    radek[pondeli + i] = false;

                // User-defined periods are not listed here, so their field, Hour, Minute and
                // Second stay empty in the new row.
                switch ((OKNO_PERIOD)radek["Period"])
                {
                    case OKNO_PERIOD.mesicni:
                        // Reverses the month-day encoding. A stored 255 gives 286 - 255 = 31, the
                        // first "last" entry of the field combo.
                        if (zaznam.field < 31)
                            radek["field"] = zaznam.field;
                        else
                            radek["field"] = 286 - zaznam.field;
                        radek["Hour"] = zaznam.Hour;
                        radek["Minute"] = zaznam.Minute;
                        radek["Second"] = zaznam.Second;
                        break;
                    case OKNO_PERIOD.tyden:
                        // Weekday column Monday + g reads bit (g + Hour / 24) % 7, the bit the save
                        // side set for it with its hour rotation c.
                        for (int g = 0; g < 7; g++)
                            radek[pondeli + g] = zaznam.field & 1 << (g + zaznam.Hour / 24) % 7;
                        radek["field"] = DBNull.Value;
                        radek["Hour"] = zaznam.Hour;
                        radek["Minute"] = zaznam.Minute;
                        radek["Second"] = zaznam.Second;
                        break;
                    case OKNO_PERIOD.den:
                        radek["field"] = DBNull.Value;
                        radek["Hour"] = zaznam.Hour;
                        radek["Minute"] = zaznam.Minute;
                        radek["Second"] = zaznam.Second;
                        break;
                    case OKNO_PERIOD.hodina:
                        radek["field"] = DBNull.Value;
                        radek["Hour"] = DBNull.Value;
                        radek["Minute"] = zaznam.Minute;
                        radek["Second"] = zaznam.Second;
                        break;
                }

                // Tables 0 and 1 take their header values from Tarif[0], and tables 2 and 3 from
                // Tarif[1].
                int tarif = typ / 2;
                radek["Aktivni"] = vParam.Tarif[tarif].Aktivni;
                // Splits the packed ID: the low byte is the ID and the high byte the year. For
                // example, 5125 gives ID 5 and year 20.
                radek["ID"] = vParam.Tarif[tarif].ID & 255;
                radek["Rok"] = vParam.Tarif[tarif].ID >> 8;
                // The default tariff is shown starting at 1, reversing the -1 applied on save.
                radek["Default"] = vParam.Tarif[tarif].DefaultTarif + 1;
                radek["Prazdniny"] = vParam.Tarif[tarif].PublicHoliday;
                radek["dtDatum"] = vParam.Tarif[tarif].DatumAktivace;
                // Even tables take the first switch date and odd tables the second. The 1-based
                // device day and month become 0-based combo indexes.
                if ((typ & 1) == 0)
                {
                    radek["denPrepnuti"] = vParam.Tarif[tarif].DatumPrepnutiDen - 1;
                    radek["mesicPrepnuti"] = vParam.Tarif[tarif].DatumPrepnutiMesic - 1;
                }
                else
                {
                    radek["denPrepnuti"] = vParam.Tarif[tarif].DatumPrepnuti1Den - 1;
                    radek["mesicPrepnuti"] = vParam.Tarif[tarif].DatumPrepnuti1Mesic - 1;
                }
                tDataTable[typ].Rows.Add(radek);
            }
        }

        //===========================================================================
        /// <summary>
        /// Vyplni pole zalozek pohotovostniho a pracovniho tarifu podle prvniho
        /// radku kazde datove tabulky
        /// </summary>
        //===========================================================================
        private void naplnPoleProAktivitu()
        {
            // Fills the header controls from the first row of each non-empty table. Tables 1 and 3
            // are visited after 0 and 2, so a non-empty second table overwrites its tariff's
            // fields. The switch-date combos are per table, so each table sets its own pair.
            for (int i = 0; i < tDataTable.Length; i++)
            {
                // Empty tables are skipped, and their tariff's controls keep what they showed
                // before.
                if (((DataView)gGrid[i].ItemsSource).Table.Rows.Count > 0)
                {
                    TemplateTarifni ttarif = new TemplateTarifni(((DataRowView)gGrid[i].Items[0]).Row);
                    // Tariff index shared by tables 2j and 2j + 1.
                    int j = i / 2;
                    // === Aktivita
                    if (ckAktivace[j] != null)
                    {
                        // Setting IsChecked raises the Checked or Unchecked event, so
                        // CH_tarif_aktivni then writes this value into all rows of the tariff.
                        ckAktivace[j].IsChecked = ttarif.Active;
                    }
                    // === Rok tarifu
                    if (tdRok[j] != null)
                    {
                        // Changing a header text raises TextChanged, so TB_zmenaPouziti pushes the
                        // same value back into the tariff's rows.
                        tdRok[j].Text = ttarif.TariffYear.ToString();
                    }
                    else
                    {
                        tdRok[j].Text = CommonCore.Properties.Resources.sNeplatnyUdaj;
                    }
                    // === Identifikator tarifu
                    if (tdID[j] != null)
                    {
                        tdID[j].Text = ttarif.TariffID.ToString();
                    }
                    else
                    {
                        tdID[j].Text = CommonCore.Properties.Resources.sNeplatnyUdaj;
                    }
                    // === Defaultni tarif
                    if (tdDefault[j] != null)
                    {
                        tdDefault[j].Text = ttarif.DefaultTarif.ToString();
                    }
                    else
                    {
                        tdDefault[j].Text = CommonCore.Properties.Resources.sNeplatnyUdaj;
                    }
                    // === Tarif pro prazdniny
                    if (tdPrazdniny[j] != null)
                    {
                        tdPrazdniny[j].Text = ttarif.PublicHoliday.ToString();
                    }
                    else
                    {
                        tdPrazdniny[j].Text = CommonCore.Properties.Resources.sNeplatnyUdaj;
                    }
                    // === datum aktivace tarifu
                    dtDatumAktivace[j] = ttarif.DateActivation;
                    // === den zmeny tarifu
                    if (cDatumPrepnuti[i] != null)
                    {
                        // Changing SelectedIndex raises menZmenu, which writes the index back into
                        // every row of this table.
                        cDatumPrepnuti[i].SelectedIndex = ttarif.StartDay;
                    }
                    else
                    {
                        cDatumPrepnuti[i].SelectedIndex = 0;
                    }
                    // === mesic zmeny tarifu
                    if (cDatumPrepnuti1[i] != null)
                    {
                        cDatumPrepnuti1[i].SelectedIndex = ttarif.StartMonth;
                    }
                    else
                    {
                        cDatumPrepnuti1[i].SelectedIndex = 0;
                    }
                }
            }
        }

        //
        // ===========================================================================
        /// <summary>
        /// udalost aktivace/deaktivace pohotovostniho nebo pracovniho tarifu
        /// </summary>
        /// <param name="objekt">Objekt, od ktereho udalost prisla</param>
        /// <param name="udalost">Argumenty</param>
        //===========================================================================
        private void CH_tarif_aktivni(object objekt, RoutedEventArgs udalost)
        {
            // Finds which tariff's checkbox raised the event, then writes its state as Active into
            // every row of both of that tariff's tables. An indeterminate state counts as false.
            int somewhere = -1;
            for (int i = 0; i < ckAktivace.Length; i++)
            {
                if (objekt == ckAktivace[i])
                {
                    somewhere = i;
                    break;
                }
            }
            if (somewhere != -1)
            {
                bool tadyjej = ckAktivace[somewhere].IsChecked ?? false;
                foreach (DataRow row in tDataTable[somewhere * 2].Rows)
                {
                    TemplateTarifni t = new TemplateTarifni(row);
                    t.Active = tadyjej;
                }
                foreach (DataRow row in tDataTable[somewhere * 2 + 1].Rows)
                {
                    TemplateTarifni t = new TemplateTarifni(row);
                    t.Active = tadyjej;
                }
            }
        }

        //===========================================================================
        /// <summary>
        /// Propusti do textoveho pole pouze cislice, jinak upozorni uzivatele
        /// </summary>
        /// <param name="objekt">Objekt, od ktereho udalost prisla</param>
        /// <param name="udalost">Argumenty</param>
        //===========================================================================
        private void TB_tarifniDataZadany(object objekt, TextCompositionEventArgs udalost)
        {
            // Setting Handled to true stops non-digit input from reaching the text box, so only
            // digits can be typed. The same assignment decides whether the warning is shown.
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            if (udalost.Handled = regex.IsMatch(udalost.Text))
                objZamek.ShowMessage(CommonCore.Properties.Resources.sZadejteCislo);
        }

        //===========================================================================
        /// <summary>
        /// Prenese zmenene cislo do radku prislusnych datovych tabulek
        /// </summary>
        /// <param name="objekt">Objekt, od ktereho udalost prisla</param>
        /// <param name="udalost">Argumenty</param>
        //===========================================================================
        private void TB_zmenaPouziti(object objekt, TextChangedEventArgs udalost)
        {
            // Works out which header field the text box edits, finds whether it belongs to tariff
            // 0 or 1, and applies the number to both tables of that tariff. A parsing failure in
            // the rows is reported as the "enter a number" message instead of being thrown.
            TextBox[] src = null;
            if (objekt == txtFirstYear || objekt == txtSecondYear) src = tdRok;
            if (objekt == txtFirstId || objekt == txtSecondId) src = tdID;
            if (objekt == txtFirstDefault || objekt == txtSecondDefault) src = tdDefault;
            if (objekt == txtFirstHoliday || objekt == txtSecondHoliday) src = tdPrazdniny;
            // hit is the tariff index, so tables hit * 2 and hit * 2 + 1 are the ones updated.
            int hit = -1;
            for (int i = 0; i < src.Length; i++)
            {
                if (objekt == src[i])
                    hit = i;
            }
            if(hit!=-1)
            try
            {
                ApplyTextToRows(hit * 2, objekt);
                ApplyTextToRows(hit * 2 + 1, objekt);
            }
            catch (Exception)
            {
                objZamek.ShowMessage(CommonCore.Properties.Resources.sZadejteCislo);
            }

        }

        // zmeni atributy podle zadanych textboxu
        //
        internal void ApplyTextToRows(int i, object objekt)
        {
            // Writes the parsed text box value into the matching property of every row in table i.
            // The text is checked for each row, and when OverCifru does not report it as valid the
            // row is left unchanged, so emptying a text box keeps the previous values.
            TemplateTarifni tarif;
            foreach (DataRow row in tDataTable[i].Rows)
            {
                tarif = new TemplateTarifni(row);

                if (objZamek.ValidateTextBox((TextBox)objekt, (DisplayMode.FieldIndex)0).HasError) continue;

                int number = Convert.ToInt32(objZamek.ValidateTextBox((TextBox)objekt, (DisplayMode.FieldIndex)0).Value);
                if (objekt == txtFirstYear || objekt == txtSecondYear)
                {
                    tarif.TariffYear = number;
                    continue;
                }
                if (objekt == txtFirstId || objekt == txtSecondId)
                {
                    tarif.TariffID = number;
                    continue;
                }
                if (objekt == txtFirstDefault || objekt == txtSecondDefault)
                {
                    tarif.DefaultTarif = number;
                    continue;
                }
                if (objekt == txtFirstHoliday || objekt == txtSecondHoliday)
                {
                    tarif.PublicHoliday = number;
                    continue;
                }
            }
        }

        //===========================================================================
        /// <summary>
        /// Uloží datum aktivace do datových tabulek
        /// </summary>
        //===========================================================================
        private void ulozDatTab()
        {
            // Copies the picker dates into every row: the first picker into tables 0 and 1, the
            // second into tables 2 and 3. The loop runs once per tariff index, and i and i + 2
            // together cover all four tables.
            for (int i = 0; i < dtDatumAktivace.Length; i++)
            {
                foreach (DataRow row in tDataTable[i].Rows)
                {
                    TemplateTarifni tarif = new TemplateTarifni(row);
                    tarif.DateActivation = dpFirstStartDate.ReadDate();
                }
                foreach (DataRow row in tDataTable[i + 2].Rows)
                {
                    TemplateTarifni tarif = new TemplateTarifni(row);
                    tarif.DateActivation = dpSecondStartDate.ReadDate();
                }
            }
        }

        //===========================================================================
        /// <summary>
        /// Provede zmenu dne prepnuti ve vsech radcich prislusne tabulky
        /// </summary>
        /// <param name="objekt">Objekt, od ktereho udalost prisla</param>
        /// <param name="udalost">Argumenty</param>
        //===========================================================================
        private void menZmenu(object objekt, SelectionChangedEventArgs udalost)
        {
            // Writes the 0-based day index into every row of the table that owns this combo. The
            // save step adds 1 before storing it in the device parameter.
            for (int i = 0; i < cDatumPrepnuti.Length; i++)
            if(objekt==cDatumPrepnuti[i])
            foreach (DataRow row in tDataTable[i].Rows)
            {
                TemplateTarifni tarif = new TemplateTarifni(row);
                tarif.StartDay=((ComboBox)objekt).SelectedIndex;
            }
        }

        //===========================================================================
        /// <summary>
        /// Provede zmenu mesice prepnuti ve vsech radcich prislusne tabulky
        /// </summary>
        /// <param name="objekt">Objekt, od ktereho udalost prisla</param>
        /// <param name="udalost">Argumenty</param>
        //===========================================================================
        private void menZmenu2(object objekt, SelectionChangedEventArgs udalost)
        {
            // Same as menZmenu, but for the switch month.
            for (int i = 0; i < cDatumPrepnuti1.Length; i++)
                if (objekt == cDatumPrepnuti1[i])
                    foreach (DataRow row in tDataTable[i].Rows)
                    {
                        TemplateTarifni tarif = new TemplateTarifni(row);
                        tarif.StartMonth = ((ComboBox)objekt).SelectedIndex;
                    }
        }

        //===========================================================================
        /// <summary>
        /// Otevre rozbalovaci seznam pri stisku jine klavesy nez Escape
        /// </summary>
        /// <param name="objekt">Objekt, od ktereho udalost prisla</param>
        /// <param name="udalost">Argumenty</param>
        //===========================================================================
        private void CMB_klavesa(object objekt, KeyEventArgs udalost)
        {
            // Any key other than Escape opens the drop-down, so a closed list can still be
            // navigated from the keyboard. Escape leaves the drop-down state unchanged.
            if (udalost.Key != Key.Escape)
                ((ComboBox)objekt).IsDropDownOpen = true;
        }

        //
        // ===========================================================================
        /// <summary>
        /// Obsluha prikazu okna
        /// </summary>
        /// <param name="sender">Objekt, od ktereho udalost prisla</param>
        /// <param name="e">Argumenty</param>
        // ===========================================================================
        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }

        //
        // ===========================================================================
        /// <summary>
        /// Udalost na zavreni okna
        /// </summary>
        /// <param name="sender">Objekt, od ktereho udalost prisla</param>
        /// <param name="e">Argumenty</param>
        // ===========================================================================
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

		// ========================================================================
		/// <summary>
		/// Pripravi sloupce datove tabulky, nabidky comboboxu a napoji tabulku na datagrid
		/// </summary>
		/// <param name="index">index datove tabulky</param>
		// ========================================================================
        private void uprav_datagrid_pode_vybrane_periody(int index)
        {
            // The columns are added in a fixed order. Weekday code uses Monday + offset and
            // VytvorPodleZmeny maps table ordinals to grid columns, so the order must not change.
            // Every call also rebuilds the combo lists for all four grids, so the lists from the
            // last call remain bound.
            string typCislo = typeof(int).FullName;
            string typBool = typeof(bool).FullName;
            string typDatum = typeof(DateTime).FullName;
            DataTable tabulka = tDataTable[index];
            objZamek.AddColumn(tabulka, "datovyTyp", typCislo);
            objZamek.AddColumn(tabulka, "Enable", typBool);
            objZamek.AddColumn(tabulka, "Period", typCislo);
            objZamek.AddColumn(tabulka, "Monday", typBool);
            objZamek.AddColumn(tabulka, "Tuesday", typBool);
            objZamek.AddColumn(tabulka, "Wednesday", typBool);
            objZamek.AddColumn(tabulka, "Thursday", typBool);
            objZamek.AddColumn(tabulka, "Friday", typBool);
            objZamek.AddColumn(tabulka, "Saturday", typBool);
            objZamek.AddColumn(tabulka, "Sunday", typBool);
            objZamek.AddColumn(tabulka, "field", typCislo);
            objZamek.AddColumn(tabulka, "Hour", typCislo);
            objZamek.AddColumn(tabulka, "Minute", typCislo);
            objZamek.AddColumn(tabulka, "Second", typCislo);
            objZamek.AddColumn(tabulka, "hodnota", typCislo);
            objZamek.AddColumn(tabulka, "Aktivni", typBool);
            objZamek.AddColumn(tabulka, "ID", typCislo);
            objZamek.AddColumn(tabulka, "Rok", typCislo);
            objZamek.AddColumn(tabulka, "Default", typCislo);
            objZamek.AddColumn(tabulka, "Prazdniny", typCislo);
            objZamek.AddColumn(tabulka, "dtDatum", typDatum);
            objZamek.AddColumn(tabulka, "denPrepnuti", typCislo);
            objZamek.AddColumn(tabulka, "mesicPrepnuti", typCislo);

            // dny zmeny tarifu
            List<MyClassComboItem> result = new List<MyClassComboItem>();
            // Switch-day combos list days 1 to 31. The code uses SelectedIndex (0 to 30) rather
            // than these keys.
            for (int j = 0; j < 31; j++)
            {
                result.Add(new MyClassComboItem(null, (j + 1).ToString(), j + 1));
            }
            cmbFirstStartDay.DisplayMemberPath = "display";
            cmbFirstStartDay.SelectedValuePath = "key";
            cmbFirstStartDay.ItemsSource = result;
            cmbSecondStartDay.DisplayMemberPath = "display";
            cmbSecondStartDay.SelectedValuePath = "key";
            cmbSecondStartDay.ItemsSource = result;
            cmbThirdStartDay.DisplayMemberPath = "display";
            cmbThirdStartDay.SelectedValuePath = "key";
            cmbThirdStartDay.ItemsSource = result;
            cmbFourthStartDay.DisplayMemberPath = "display";
            cmbFourthStartDay.SelectedValuePath = "key";
            cmbFourthStartDay.ItemsSource = result;

            // mesice zmeny tarifu
            List<MyClassComboItem> lst = new List<MyClassComboItem>();
            for (int i = 0; i < 12; i++)
            {
                lst.Add(new MyClassComboItem(null, (i + 1).ToString(), i + 1));
            }
            cmbFirstStartMonth.DisplayMemberPath = "display";
            cmbFirstStartMonth.SelectedValuePath = "key";
            cmbFirstStartMonth.ItemsSource = lst;
            cmbSecondStartMonth.DisplayMemberPath = "display";
            cmbSecondStartMonth.SelectedValuePath = "key";
            cmbSecondStartMonth.ItemsSource = lst;
            cmbThirdStartMonth.DisplayMemberPath = "display";
            cmbThirdStartMonth.SelectedValuePath = "key";
            cmbThirdStartMonth.ItemsSource = lst;
            cmbFourthStartMonth.DisplayMemberPath = "display";
            cmbFourthStartMonth.SelectedValuePath = "key";
            cmbFourthStartMonth.ItemsSource = lst;

            // cislo tarifu
            List<MyClassComboItem> list = new List<MyClassComboItem>();
            // Tariff choices have keys 1 to 4, matching the 1-based hodnota column.
            for (int j = 0; j < 4; j++)
            {
                list.Add(new MyClassComboItem(null, (j + 1).ToString(), j + 1));
            }
            // The combo column takes over the hodnota binding from the helper text column, which
            // the constructor removes later.
            colFirstCombo3.SelectedValueBinding = colFirstText2.Binding;
            colFirstCombo3.DisplayMemberPath = "display";
            colFirstCombo3.SelectedValuePath = "key";
            colFirstCombo3.ItemsSource = list;
            colSecondCombo3.SelectedValueBinding = colSecondText2.Binding;
            colSecondCombo3.DisplayMemberPath = "display";
            colSecondCombo3.SelectedValuePath = "key";
            colSecondCombo3.ItemsSource = list;
            colThirdCombo3.SelectedValueBinding = colThirdText2.Binding;
            colThirdCombo3.DisplayMemberPath = "display";
            colThirdCombo3.SelectedValuePath = "key";
            colThirdCombo3.ItemsSource = list;
            colFourthCombo3.SelectedValueBinding = colFourthText2.Binding;
            colFourthCombo3.DisplayMemberPath = "display";
            colFourthCombo3.SelectedValuePath = "key";
            colFourthCombo3.ItemsSource = list;

            // periody
            List<MyClassComboItem> result1 = new List<MyClassComboItem>();
            // Only the first four period names are offered, with keys 0 to 3.
            // combobox_SelectionChanged recognises this combo by its count of 4 items and casts
            // the key straight to OKNO_PERIOD.
            for (int i = 0; i < menaProPeriodu.Length - 2; i++)
            {
                result1.Add(new MyClassComboItem(null, menaProPeriodu[i], i));
            }
            colFirstCombo1.SelectedValueBinding = colFirstText1.Binding;
            colFirstCombo1.DisplayMemberPath = "display";
            colFirstCombo1.SelectedValuePath = "key";
            colFirstCombo1.ItemsSource = result1;
            colSecondCombo1.SelectedValueBinding = colSecondText1.Binding;
            colSecondCombo1.DisplayMemberPath = "display";
            colSecondCombo1.SelectedValuePath = "key";
            colSecondCombo1.ItemsSource = result1;
            colThirdCombo1.SelectedValueBinding = colThirdText1.Binding;
            colThirdCombo1.DisplayMemberPath = "display";
            colThirdCombo1.SelectedValuePath = "key";
            colThirdCombo1.ItemsSource = result1;
            colFourthCombo1.SelectedValueBinding = colFourthText1.Binding;
            colFourthCombo1.DisplayMemberPath = "display";
            colFourthCombo1.SelectedValuePath = "key";
            colFourthCombo1.ItemsSource = result1;

            // dny v mesici
            List<MyClassComboItem> vysledek = new List<MyClassComboItem>();
            // Month-day choices: keys 0 to 30 show days 1 to 31, and keys 31 to 33 are the three
            // "last" entries that the save step encodes as 255, 254 and 253.
            for (int i = 0; i < 31; i++)
            {
                vysledek.Add(new MyClassComboItem(null, (i + 1).ToString(), i));
            }
            vysledek.Add(new MyClassComboItem(null, CommonCore.Properties.Resources.sPosledni, 31));
            vysledek.Add(new MyClassComboItem(null, CommonCore.Properties.Resources.sPosledni + "+1", 32));
            vysledek.Add(new MyClassComboItem(null, CommonCore.Properties.Resources.sPosledni + "+2", 33));
            colFirstCombo2.SelectedValueBinding = colFirstText3.Binding;
            colFirstCombo2.DisplayMemberPath = "display";
            colFirstCombo2.SelectedValuePath = "key";
            colFirstCombo2.ItemsSource = vysledek;
            colSecondCombo2.SelectedValueBinding = colSecondText3.Binding;
            colSecondCombo2.DisplayMemberPath = "display";
            colSecondCombo2.SelectedValuePath = "key";
            colSecondCombo2.ItemsSource = vysledek;
            colThirdCombo2.SelectedValueBinding = colThirdText3.Binding;
            colThirdCombo2.DisplayMemberPath = "display";
            colThirdCombo2.SelectedValuePath = "key";
            colThirdCombo2.ItemsSource = vysledek;
            colFourthCombo2.SelectedValueBinding = colFourthText3.Binding;
            colFourthCombo2.DisplayMemberPath = "display";
            colFourthCombo2.SelectedValuePath = "key";
            colFourthCombo2.ItemsSource = vysledek;

            // Each table is shown through its own DataView. Code elsewhere reaches the table
            // through ItemsSource.
            gGrid[index].ItemsSource = new DataView(tDataTable[index]);
        }

        //
        // ===========================================================================
        /// <summary>
        /// Po zmene vyberu v datagridu aktualizuje tlacitka pro pridani a odebrani
        /// </summary>
        /// <param name="sender">Objekt, od ktereho udalost prisla</param>
        /// <param name="e">Argumenty</param>
        // ===========================================================================
        private void oknoSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Refreshes the add and remove buttons whenever the selected row changes.
            objZamek.UpdateGridButtons(gGrid, MejTable(), bPridejZaznam, bOdeberZaznam);
        }

        //
        // ===========================================================================
        /// <summary>
        /// Po zmene zalozky aktualizuje tlacitka pro pridani a odebrani
        /// </summary>
        /// <param name="sender">Objekt, od ktereho udalost prisla</param>
        /// <param name="e">Argumenty</param>
        // ===========================================================================
        private void zalozkaSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Runs for the outer and both inner tab controls, so switching tariff or table updates
            // the buttons for the newly active table.
            objZamek.UpdateGridButtons(gGrid, MejTable(), bPridejZaznam, bOdeberZaznam);
        }

        //
        // ===========================================================================
        /// <summary>
        /// Tlacitka pro pridavani a odebirani okenek
        /// </summary>
        /// <param name="sender">Objekt, od ktereho udalost prisla</param>
        /// <param name="e">Argumenty</param>
        // ===========================================================================
        private void tBtnShowPanel_Click(object sender, RoutedEventArgs e)
        {
            // Add and remove act on the table of the visible tab, not on the grid that owns the
            // button. Adding stops at 15 rows and shows a message instead.
            int index = MejTable();
            if (sender == btnFirstAdd || sender == btnSecondAdd || sender == btnThirdAdd || sender == btnFourthAdd)
            {
                if (tDataTable[index].Rows.Count < 15)
                {
                    // The new row gets default values and is then appended, and the grid is asked
                    // to move to a row.
                    DataRow dr = DataRadek(index);
                    tDataTable[index].Rows.Add(dr);
                    objZamek.scrol_to(gGrid[index], 1);
                }
                else
                {
                    objZamek.ShowMessage(CommonCore.Properties.Resources.sMax15Zaznamu);
                }
            }
            if (sender == btnFirstRemove || sender == btnSecondRemove || sender == btnThirdRemove || sender == btnFourthRemove)
            {
                if (tDataTable[index].Rows.Count > 0)
                {
                    // The selection handlers are detached while the row is removed and the
                    // selection reset, so they do not run against a half-updated grid. They are
                    // attached again afterwards.
                    gGrid[index].SelectionChanged -= new SelectionChangedEventHandler(oknoSelectionChanged);
                    gGrid[index].SelectedCellsChanged -= new SelectedCellsChangedEventHandler(oknoSelectedCellsChanged);

                    // Removes the selected row. The selection then moves to the last remaining
                    // row, or to -1 when the table becomes empty.
                    tDataTable[index].Rows.Remove(((DataRowView)gGrid[index].SelectedItem).Row);
                    gGrid[index].SelectedIndex = gGrid[index].Items.Count - 1;
                    if (gGrid[index].SelectedIndex != -1)
                    {
                        // Column 0 is not the Period column, so this only refreshes which columns
                        // are read-only for the newly selected row and clears no values.
                        VytvorPodleZmeny(0, gGrid[index].SelectedIndex, index);
                    }
                    gGrid[index].SelectionChanged += new SelectionChangedEventHandler(oknoSelectionChanged);
                    gGrid[index].SelectedCellsChanged += new SelectedCellsChangedEventHandler(oknoSelectedCellsChanged);
                }
            }
            // The buttons are refreshed for the table that was just changed.
            objZamek.UpdateGridButtons(gGrid, index, bPridejZaznam, bOdeberZaznam);
        }

        //
        // ===========================================================================
        /// <summary>
        /// Po zmene vybranych bunek upravi editovatelnost sloupcu aktualniho radku
        /// </summary>
        /// <param name="sender">Objekt, od ktereho udalost prisla</param>
        /// <param name="e">Argumenty</param>
        // ===========================================================================
        private void oknoSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // Any cell move refreshes the read-only flags, and changes to the Period cell are
            // handled as well.
            VytvorPodleZmeny();
        }

        //
        // ===========================================================================
        /// <summary>
        /// Upravi aktualni radek aktualne vybrane tabulky
        /// </summary>
        // ===========================================================================
        private void VytvorPodleZmeny()
        {
            // Uses the current cell's column and the selected row of the active table. If that
            // fails, for example with no current cell or no selection, it retries with row 0 and
            // column 0. A second failure, such as an empty table, is ignored.
            int iTable = MejTable();
            try
            {
                DataGridCellInfo bunka = gGrid[iTable].CurrentCell;
                VytvorPodleZmeny(bunka.Column.DisplayIndex, gGrid[iTable].SelectedIndex, iTable);
            }
            catch
            {
                try
                {
                    VytvorPodleZmeny(0, 0, iTable);
                }
                catch
                {
                }
            }
        }

        //
        // ===========================================================================
        /// <summary>
        /// Upravi radek tabulky podle zvolene periody a nastavi editovatelnost sloupcu
        /// </summary>
        /// <param name="sloupec">Index zmeneneho sloupce</param>
        /// <param name="zaznam">Index radku</param>
        /// <param name="iTable">Index tabulky</param>
        // ===========================================================================
        private void VytvorPodleZmeny(int sloupec, int zaznam, int iTable)
        {
            // The row is fetched from the table behind the grid by position, so it relies on the
            // view's order matching the table's order.
            TemplateTarifni t;
            DataTable tD = ((DataView)gGrid[iTable].ItemsSource).Table;
            DataRow radek = tD.Rows[zaznam];
            t = new TemplateTarifni(radek);

            if (tD.Rows.Count == 0 || zaznam < 0 || tD.Columns["Period"] == null || tD.Columns["field"] == null)
                return;

            // Runs only when the changed column is Period: weekday flags are cleared unless the
            // period is weekly, field is cleared unless the period is monthly or user month, and
            // Hour is cleared for hourly periods. This keeps values that do not apply to the new
            // period out of the saved row.
            if (tD.Columns["Period"] == tD.Columns[sloupec])
            {
                if (t.Period != OKNO_PERIOD.tyden)
                {
                    t.Monday = false;
                    t.Tuesday = false;
                    t.Wednesday = false;
                    t.Thursday = false;
                    t.Friday = false;
                    t.Saturday = false;
                    t.Sunday = false;
                }
                if ((t.Period != OKNO_PERIOD.mesicni) && (t.Period != OKNO_PERIOD.uzivatelsky_mesic)) radek["field"] = DBNull.Value;
                if (t.Period == OKNO_PERIOD.hodina) radek["Hour"] = DBNull.Value;
            }
            // Grid columns are addressed by table ordinal, which works because the constructor
            // removed the three helper columns. Weekdays are editable only for weekly rows, field
            // only for periods at or above mesicni in enum order, and Hour for every period except
            // hourly.
            for (int i = 0; i < 7; i++)
                gGrid[iTable].Columns[tD.Columns["Monday"].Ordinal + i].IsReadOnly = (t.Period != OKNO_PERIOD.tyden);
            gGrid[iTable].Columns[tD.Columns["field"].Ordinal].IsReadOnly = (int)t.Period < (int)OKNO_PERIOD.mesicni;
            gGrid[iTable].Columns[tD.Columns["Hour"].Ordinal].IsReadOnly = (t.Period == OKNO_PERIOD.hodina);
        }

        //
        // ===========================================================================
        /// <summary>
        /// Udalost po vybrani periody v comboboxu bunky datove tabulky
        /// </summary>
        /// <param name="objekt">Objekt, od ktereho udalost prisla</param>
        /// <param name="dowCombo">Argumenty</param>
        // ===========================================================================
        private void combobox_SelectionChanged(object objekt, SelectionChangedEventArgs dowCombo)
        {
            (objekt as ComboBox).DropDownClosed -= cells_combobox_DropDownClosed;
            (objekt as ComboBox).DropDownClosed += cells_combobox_DropDownClosed;
            // Only the period combo has exactly 4 items, and this handler is attached only to
            // period columns. The chosen period is written straight into the selected row, so
            // VytvorPodleZmeny sees it when the drop-down closes. Removing DropDownClosed before
            // adding it keeps a single subscription however often the selection changes.
            if ((objekt as ComboBox).Items.Count == 4 && dowCombo.AddedItems != null && dowCombo.AddedItems.Count > 0)
            {
                int index = MejTable();
                if (gGrid[index].SelectedIndex != -1 && dowCombo.AddedItems[0] is MyClassComboItem)
                {
                    DataRow myRowView = ((DataRowView)gGrid[index].SelectedItem).Row;
                    TemplateTarifni t = new TemplateTarifni(myRowView);
                    int vInt = (dowCombo.AddedItems[0] as MyClassComboItem).ValueMember;
                    t.Period = (OKNO_PERIOD)vInt;
                }
            }
        }

        //
        // ===========================================================================
        /// <summary>
        /// Event pri ukonceni vybirani v comboboxech datove tabulky
        /// </summary>
        /// <param name="objekt">Objekt, od ktereho udalost prisla</param>
        /// <param name="udalost">Argumenty</param>
        // ===========================================================================
        private void cells_combobox_DropDownClosed(object objekt, EventArgs udalost)
        {
            // Applies the clearing and read-only rules once the user closes a cell's drop-down.
            VytvorPodleZmeny();
        }

        //
        // ===========================================================================
        /// <summary>
        /// Podle vybranych zalozek vrati index aktivni tabulky.
        /// </summary>
        /// <returns>Cislo tabulky datagridu pro aktualne zpracovavany tarif</returns>
        // ===========================================================================
        private int MejTable()
        {
            // Outer tab 0 (standby) maps its inner tabs to tables 0 and 1, and any other outer tab
            // (working) maps them to 2 and 3. An inner tab index of -1 falls back to table 0, and
            // with no outer selection the last result is returned.
            if (mainTabs.SelectedIndex != -1)
            {
                if (mainTabs.SelectedIndex == 0)
                {
                    iVybranaTabulka = tabFirstPeriods.SelectedIndex;
                }
                else
                {
                    iVybranaTabulka = tabSecondPeriods.SelectedIndex + 2;
                }
            }
            if (iVybranaTabulka == -1) iVybranaTabulka = 0;
            return iVybranaTabulka;
        }

		// ===========================================================================
		/// <summary>
		/// Vrati novy DataRow s vychozimi hodnotami pro zadanou tabulku
		/// </summary>
		/// <param name="tabulkaPodleTarifu">index tabulky, pro kterou se radek vytvori</param>
		/// <returns>Novy datovy radek</returns>
		// ===========================================================================
		private DataRow DataRadek(int tabulkaPodleTarifu)
        {
            // The row is created from the given table's schema but is not added, so the caller
            // decides where it goes. datovyTyp records the currently visible table rather than the
            // parameter.
            DataRow nr;
            nr = tDataTable[tabulkaPodleTarifu].NewRow();
            nr["datovyTyp"] = MejTable();
            nr["Enable"] = false;
            // New windows start as monthly, day index 0, tariff 1 and disabled. The header columns
            // take the tariff's values: from a row already in this table or its sibling, else as
            // loaded; the activation date is set from the pickers on save.
            nr["Period"] = (int)OKNO_PERIOD.mesicni;
            nr["Monday"] = false;
            nr["Tuesday"] = false;
            nr["Wednesday"] = false;
            nr["Thursday"] = false;
            nr["Friday"] = false;
            nr["Saturday"] = false;
            nr["Sunday"] = false;
            nr["field"] = 0;
            nr["Hour"] = 0;
            nr["Minute"] = 0;
            nr["Second"] = 0;
            nr["hodnota"] = 1;
            int tarif = tabulkaPodleTarifu / 2;
            nr["Aktivni"] = vParam.Tarif[tarif].Aktivni;
            nr["ID"] = vParam.Tarif[tarif].ID & 255;
            nr["Rok"] = vParam.Tarif[tarif].ID >> 8;
            nr["Default"] = vParam.Tarif[tarif].DefaultTarif + 1;
            nr["Prazdniny"] = vParam.Tarif[tarif].PublicHoliday;
            nr["dtDatum"] = new DateTime(2000, 1, 1);
            nr["denPrepnuti"] = ((tabulkaPodleTarifu & 1) == 0 ? vParam.Tarif[tarif].DatumPrepnutiDen : vParam.Tarif[tarif].DatumPrepnuti1Den) - 1;
            nr["mesicPrepnuti"] = ((tabulkaPodleTarifu & 1) == 0 ? vParam.Tarif[tarif].DatumPrepnutiMesic : vParam.Tarif[tarif].DatumPrepnuti1Mesic) - 1;
            DataTable vzor = tDataTable[tabulkaPodleTarifu].Rows.Count > 0 ? tDataTable[tabulkaPodleTarifu] : tDataTable[tabulkaPodleTarifu ^ 1];
            if (vzor.Rows.Count > 0)
                foreach (string sloupec in new string[] { "Aktivni", "ID", "Rok", "Default", "Prazdniny" })
                    nr[sloupec] = vzor.Rows[0][sloupec];
            if (tDataTable[tabulkaPodleTarifu].Rows.Count > 0)
            {
                nr["denPrepnuti"] = tDataTable[tabulkaPodleTarifu].Rows[0]["denPrepnuti"];
                nr["mesicPrepnuti"] = tDataTable[tabulkaPodleTarifu].Rows[0]["mesicPrepnuti"];
            }
            return nr;
        }

    }
}
