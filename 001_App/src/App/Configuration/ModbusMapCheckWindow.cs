/*
 * Lists every slot of a Modbus map as a coloured row: a slot with no element is a gap, a slot with
 * one element is OK, and a slot with two elements is a collision shown as two rows. The
 * constructor first copies the owner's grid rows when the map was imported, then fills the list
 * with no filtering. BuildMapRows adjusts each element's Bit_TypPrvku, stores a prototype MapRow
 * in each element's Tag, and clones those prototypes for each occupied slot. RefreshList rebuilds
 * the whole list whenever the user picks a filter radio button.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommonCore;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Configuration
{
    public sealed partial class ModbusMapCheckWindow : Window
    {
        private ModbusMapWindow mapWindow;
        private MODBUSMAPADATA mapData;
        /// <summary>
        /// Flat copy of the DataRows of all owner grids, in grid order and then row order; it stays
        /// null unless the map was imported, and BuildRowForValue indexes it by the element's
        /// position in MapaHodnot.
        /// </summary>
        private List<DataRow> importedRows;

        public ModbusMapCheckWindow(MODBUSMAPADATA data, ModbusMapWindow owner)
        {
            InitializeComponent();
            base.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            mapWindow = owner;
            mapData = data;
            LoadImportedRows();
            RefreshList(ViewModes.FilterKind.Vse);
        }

        private void LoadImportedRows()
        {
            bool imported = mapWindow.IsImported;
            if (imported)
            {
                importedRows = new List<DataRow>();
                for (int i = 0; i < mapWindow.Grids.Length; i++)
                {
                    for (int j = 0; j < mapWindow.Grids[i].Items.Count; j++)
                    {
                        DataRow row = ((DataRowView)mapWindow.Grids[i].Items[j]).Row;
                        importedRows.Add(row);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch through BuildMapRows, so each refresh also re-runs the
        /// element adjustments and Tag assignment on mapData.
        /// </summary>
        internal void RefreshList(ViewModes.FilterKind filter)
        {
            ViewModes.MapRow row = null;
            bool showCollision = false;
            mapListView.Items.Clear();
            foreach (ViewModes.MapRow item in BuildMapRows(mapData))
            {
                row = item;
                bool isCollision;
                // Collision rows carry a " I" or " II" suffix after the collision text, so this
                // test uses Contains, while gap and OK rows are matched by equality.
                if (row.Stav.Contains(CommonCore.Properties.Resources.sModbusKolize))
                {
                    // Collisions show under Vse and Duplicity, gaps under Vse and Chyby, and OK
                    // rows only under Vse; for example, Chyby on a map with one gap and one
                    // collision lists only the gap's row.
                    isCollision = (filter == ViewModes.FilterKind.Vse || filter == ViewModes.FilterKind.Duplicity);
                }
                else
                {
                    isCollision = false;
                }
                showCollision = isCollision;
                if (showCollision)
                {
                    AddItem(Brushes.IndianRed, row);
                }
                bool isGap = row.Stav == CommonCore.Properties.Resources.sModbusMezera && (filter == ViewModes.FilterKind.Vse || filter == ViewModes.FilterKind.Chyby);
                if (isGap)
                {
                    AddItem(Brushes.LightSkyBlue, row);
                }
                bool isOk = row.Stav == CommonCore.Properties.Resources.sOK && filter == ViewModes.FilterKind.Vse;
                if (isOk)
                {
                    AddItem(Brushes.LimeGreen, row);
                }
            }
            // The title shows the number of rows that passed the filter, followed by "/112", for
            // example "... - 5/112" when five rows are listed.
            Title = CommonCore.Properties.Resources.sKontrolaMapy + " - " + mapListView.Items.Count.ToString() + "/112";
        }

        internal void AddItem(System.Windows.Media.Brush background, ViewModes.MapRow row)
        {
            ListViewItem listItem = new ListViewItem();
            listItem.Background = background;
            listItem.Content = row;
            mapListView.Items.Add(listItem);
        }

        private void OnSaveCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnFilterChecked(object sender, RoutedEventArgs e)
        {
            // Only the focused radio button triggers a refresh, so check changes made while it
            // lacks focus leave the list unchanged.
            bool focused = ((RadioButton)sender).IsFocused;
            if (focused)
            {
                bool? isChecked = okFilter.IsChecked;
                bool expected = true;
                // True only when IsChecked is true, not when it is false or null.
                if ((isChecked.GetValueOrDefault() == expected) & isChecked.HasValue)
                {
                    RefreshList(ViewModes.FilterKind.Vse);
                }
                isChecked = emptyFilter.IsChecked;
                expected = true;
                bool emptyChecked = (isChecked.GetValueOrDefault() == expected) & isChecked.HasValue;
                if (emptyChecked)
                {
                    RefreshList(ViewModes.FilterKind.Chyby);
                }
                isChecked = collisionFilter.IsChecked;
                expected = true;
                bool collisionChecked = (isChecked.GetValueOrDefault() == expected) & isChecked.HasValue;
                if (collisionChecked)
                {
                    RefreshList(ViewModes.FilterKind.Duplicity);
                }
            }
        }

        internal List<ViewModes.MapRow> BuildMapRows(MODBUSMAPADATA data)
        {
            foreach (PRVEKMAPY element in data.MapaHodnot)
            {
                // An element with a bit order becomes type 4, and one with a nonzero constant
                // becomes type 5; when both hold, the second test wins and the type is 5.
                if (element.PoradiBitu > 0)
                {
                    element.Bit_TypPrvku = 4;
                }
                if (element.HodnotaKonstanty != 0U)
                {
                    element.Bit_TypPrvku = 5;
                }
            }
            // Runs after the type adjustment, so CreateRow in BuildRowForValue receives elements
            // with the updated Bit_TypPrvku.
            foreach (PRVEKMAPY element in data.MapaHodnot)
            {
                element.Tag = BuildRowForValue(element, data);
            }
            List<MapaInMemory> occupied = data.MapaOccupied();
            List<ViewModes.MapRow> rows = new List<ViewModes.MapRow>();
            foreach (MapaInMemory slot in occupied)
            {
                bool isGap = slot.Prvek == null && slot.Prvek2 == null;
                if (isGap)
                {
                    ViewModes.MapRow gapRow = new ViewModes.MapRow();
                    gapRow.Stav = CommonCore.Properties.Resources.sModbusMezera;
                    gapRow.Adresa = slot.Adresa.ToString();
                    gapRow.Delka = slot.Delka.ToString();
                    rows.Add(gapRow);
                }
                bool isSingle = slot.Prvek != null && slot.Prvek2 == null;
                if (isSingle)
                {
                    // Stav, Adresa and Delka are set on the row returned by Clone, while Typ,
                    // Oznaceni, Nazev and Sekce come from the element's Tag prototype.
                    ViewModes.MapRow okRow = (ViewModes.MapRow)((ViewModes.MapRow)slot.Prvek.Tag).Clone();
                    okRow.Stav = CommonCore.Properties.Resources.sOK;
                    okRow.Adresa = slot.Adresa.ToString();
                    okRow.Delka = slot.Delka.ToString();
                    rows.Add(okRow);
                }
                bool isCollision = slot.Prvek != null && slot.Prvek2 != null;
                if (isCollision)
                {
                    ViewModes.MapRow firstRow = (ViewModes.MapRow)((ViewModes.MapRow)slot.Prvek.Tag).Clone();
                    ViewModes.MapRow secondRow = (ViewModes.MapRow)((ViewModes.MapRow)slot.Prvek2.Tag).Clone();
                    firstRow.Stav = CommonCore.Properties.Resources.sModbusKolize + " I";
                    firstRow.Adresa = slot.Adresa.ToString();
                    firstRow.Delka = slot.Delka.ToString();
                    secondRow.Stav = CommonCore.Properties.Resources.sModbusKolize + " II";
                    secondRow.Adresa = slot.Adresa.ToString();
                    secondRow.Delka = slot.Delka.ToString();
                    rows.Add(firstRow);
                    rows.Add(secondRow);
                }
            }
            return rows;
        }

        internal ViewModes.MapRow BuildRowForValue(PRVEKMAPY element, MODBUSMAPADATA data)
        {
            ViewModes.MapRow row = new ViewModes.MapRow();
            // Typ, Oznaceni and Nazev come from columns 1 to 3 of the template row, and Sekce is
            // the header of the section tab at the template's Mod index.
            DataRow templateRow = mapWindow.CreateRow(element);
            Compass._Mapy.TemplateHlavniMapy template = new Compass._Mapy.TemplateHlavniMapy(templateRow);
            row.Typ = templateRow.ItemArray[1].ToString();
            row.Oznaceni = templateRow.ItemArray[2].ToString();
            row.Nazev = templateRow.ItemArray[3].ToString();
            row.Sekce = ((TabItem)mapWindow.SectionTabs.Items[template.Mod]).Header.ToString();
            bool imported = mapWindow.IsImported;
            if (imported)
            {
                // Finds the element's position in MapaHodnot by reference and keeps the last
                // match; if nothing matches, the index stays 0 and the first imported row is used,
                // so importedRows must line up one to one with MapaHodnot.
                int index = 0;
                for (int i = 0; i < data.MapaHodnot.Count; i++)
                {
                    bool same = data.MapaHodnot[i] == element;
                    if (same)
                    {
                        index = i;
                    }
                }
                DataRow importedRow = importedRows[index];
                row.Typ = importedRow.ItemArray[1].ToString();
                row.Oznaceni = importedRow.ItemArray[2].ToString();
                row.Nazev = importedRow.ItemArray[3].ToString();
            }
            return row;
        }
    }
}
