/*
 * Builds the check list for a Modbus map and shows it in colour-coded rows. The constructor
 * collects the editor's table rows, and then each refresh turns the map into address ranges.
 * BuildMapItems tags every map element with a display item, asks the map for its occupied ranges
 * and labels each range as gap, OK or collision. RefreshList filters those rows by the chosen
 * mode, colours them and puts the row count in the title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Compass._Mapy;
using System.Data;
using CommonCore;

namespace App
{
    /// <summary>
    /// Interaction logic for MapCheckWindow.xaml
    /// </summary>
    public sealed partial class MapCheckWindow : Window
    {



        ModbusMapWindow m_MapyType;

        MODBUSMAPADATA m_map;
        List<DataRow> lsrows;

        public MapCheckWindow(MODBUSMAPADATA map, ModbusMapWindow typ)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            m_MapyType = typ;
            m_map = map;
            // GetRows has to run before the first refresh, because CreateMapItem reads lsrows
            // whenever the editor's AutoSaveEnabled is set.
            GetRows();
            RefreshList(AccessKind.ModbusMode.All);
        }
        /// <summary>
        /// Flattens the rows of every editor map list, in list order, into lsrows. Nothing is built
        /// when AutoSaveEnabled is false, so lsrows then stays null.
        /// </summary>
        void GetRows()
        {
            if (m_MapyType.AutoSaveEnabled)
            {
                lsrows = new List<DataRow>();
                for (int s1 = 0; s1 < m_MapyType.Grids.Length; s1++)
                {
                    for (int s2 = 0; s2 < m_MapyType.Grids[s1].Items.Count; s2++)
                    {
                        DataRow r = ((DataRowView)m_MapyType.Grids[s1].Items[s2]).Row;
                        lsrows.Add(r);
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the whole list on every call, so switching modes never keeps rows from an
        /// earlier mode.
        /// </summary>
        internal void RefreshList(AccessKind.ModbusMode typ)
        {
            AccessKind.MapItem m = null;

            ResultList.Items.Clear();

            foreach (AccessKind.MapItem d in BuildMapItems(m_map))
            {
                m = d;

                // Collision statuses carry a suffix that BuildMapItems appends, so they are
                // matched with Contains. Gap and OK statuses are matched exactly.
                if (m.Status.Contains(CommonCore.Properties.Resources.sModbusKolize))
                {
                    bool kol = typ == AccessKind.ModbusMode.All || typ == AccessKind.ModbusMode.Collisions;
                    if (kol)
                        AddListItem(Brushes.IndianRed, m);
                }

                bool mez = m.Status == CommonCore.Properties.Resources.sModbusMezera && (typ == AccessKind.ModbusMode.All || typ == AccessKind.ModbusMode.Gaps);
                if (mez)
                    AddListItem(Brushes.LightSkyBlue, m);

                bool ok = m.Status == CommonCore.Properties.Resources.sOK && typ == AccessKind.ModbusMode.All;
                if (ok)
                    AddListItem(Brushes.LimeGreen, m);
            }
            // The count in the title covers only the rows shown in the current mode, not every
            // range in the map.
            Title = CommonCore.Properties.Resources.sKontrolaMapy + StringTable.Get(-434671589) + ResultList.Items.Count.ToString() + StringTable.Get(-434671600);

        }

        internal void AddListItem(System.Windows.Media.Brush color, AccessKind.MapItem m)
        {
            System.Windows.Controls.ListViewItem item = new System.Windows.Controls.ListViewItem();
            item.Background = color;
            item.Content = m;
            ResultList.Items.Add(item);
        }

        public void OnUnusedCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnModeChecked(object sender, RoutedEventArgs e)
        {
            // The refresh runs only when the sender has keyboard focus. Each mode's radio button
            // is then tested in turn, and the checked one picks the mode.
            if (((RadioButton)sender).IsFocused)
            {
                if (FirstModeRadio.IsChecked.GetValueOrDefault())
                    RefreshList(AccessKind.ModbusMode.All);
                if (SecondModeRadio.IsChecked.GetValueOrDefault())
                    RefreshList(AccessKind.ModbusMode.Gaps);
                if (ThirdModeRadio.IsChecked.GetValueOrDefault())
                    RefreshList(AccessKind.ModbusMode.Collisions);
            }
        }



        internal List<AccessKind.MapItem> BuildMapItems(MODBUSMAPADATA dMap)
        {

            // The first loop changes the map's own elements. An element with a bit order above
            // zero gets type 4, and a nonzero constant sets type 5, which wins when both apply.
            PRVEKMAPY s2 = null, s = null;

            bool b1 = false, b2 = false;
            foreach (PRVEKMAPY s3 in dMap.MapaHodnot)
            {
                s = s3;
                b1 = s.PoradiBitu > 0;
                if (b1)
                    s.Bit_TypPrvku = 4;

                b2 = s.HodnotaKonstanty != 0;
                if (b2)
                    s.Bit_TypPrvku = 5;
            }

            // Every element's Tag must hold its display item before the ranges are read, because
            // the range loop clones from Tag.
            foreach (PRVEKMAPY s3 in dMap.MapaHodnot)
            {
                s2 = s3;
                s2.Tag = CreateMapItem(s2, dMap);
            }

            List<MapaInMemory> ls = dMap.MapaOccupied();

            List<AccessKind.MapItem> lsout = new List<AccessKind.MapItem>();
            foreach (MapaInMemory m in ls)
            {
                // A range with no element is a gap, and a range with one element is OK. A range
                // with two elements is a collision and produces two rows, one for each element,
                // both with that range's address and length. A range where only Prvek2 is set
                // matches none of these cases and adds no row.
                if (m.Prvek == null && m.Prvek2 == null)
                {
                    AccessKind.MapItem map = new AccessKind.MapItem();
                    map.Status = CommonCore.Properties.Resources.sModbusMezera;
                    map.Adresa = m.Adresa.ToString();
                    map.Delka = m.Delka.ToString();
                    lsout.Add(map);
                }
                if (m.Prvek != null && m.Prvek2 == null)
                {
                    AccessKind.MapItem map = (m.Prvek.Tag as AccessKind.MapItem).Clone() as AccessKind.MapItem;
                    map.Status = CommonCore.Properties.Resources.sOK;
                    map.Adresa = m.Adresa.ToString();
                    map.Delka = m.Delka.ToString();
                    lsout.Add(map);

                }
                if (m.Prvek != null && m.Prvek2 != null)
                {
                    AccessKind.MapItem map = (m.Prvek.Tag as AccessKind.MapItem).Clone() as AccessKind.MapItem;
                    AccessKind.MapItem map2 = (m.Prvek2.Tag as AccessKind.MapItem).Clone() as AccessKind.MapItem;
                    map.Status = CommonCore.Properties.Resources.sModbusKolize + StringTable.Get(-434686910);
                    map.Adresa = m.Adresa.ToString();
                    map.Delka = m.Delka.ToString();
                    map2.Status = CommonCore.Properties.Resources.sModbusKolize + StringTable.Get(-434686869);
                    map2.Adresa = m.Adresa.ToString();
                    map2.Delka = m.Delka.ToString();
                    lsout.Add(map);
                    lsout.Add(map2);
                }

            }

            return lsout;

        }




        /// <summary>
        /// Takes type, mark and name from columns 1 to 3 of the row the editor builds for the
        /// element. The mode comes from the header of the editor tab whose index is the template's
        /// Mod.
        /// </summary>
        internal AccessKind.MapItem CreateMapItem(PRVEKMAPY s, MODBUSMAPADATA dMap)
        {
            AccessKind.MapItem map = new AccessKind.MapItem();

            DataRow r = m_MapyType.CreateMapRow(s);
            TemplateHlavniMapy tmpl = new TemplateHlavniMapy(r);
            map.Typ = r.ItemArray[1].ToString();
            map.Oznaceni = r.ItemArray[2].ToString();
            map.Nazev = r.ItemArray[3].ToString();
            map.Mode = ((TabItem)m_MapyType.MainTabControl.Items[(int)tmpl.Mod]).Header.ToString();

            if (m_MapyType.AutoSaveEnabled)
            {
                int ind = 0;
                // Finds the last position where the element equals s, or 0 if it is never found.
                // The names are then taken from lsrows at that position, which requires lsrows to
                // be in the same order as MapaHodnot.
                for (int i = 0; i < dMap.MapaHodnot.Count; i++)
                {
                    if (dMap.MapaHodnot[i] == s)
                        ind = i;
                }

                DataRow d = lsrows[ind];
                map.Typ = d.ItemArray[1].ToString();
                map.Oznaceni = d.ItemArray[2].ToString();
                map.Nazev = d.ItemArray[3].ToString();
            }
            return map;
        }
    }
}
