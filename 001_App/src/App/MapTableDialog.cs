using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;

namespace App
{
    // The four map editors the parameter window's LoadObject2 opens for a call map, a quick-button
    // map, an SMS control map and a Modbus device exist nowhere in this program under any name (the
    // calculator's and Resources' twins at that switch are their own map windows): their plainest
    // working form, read off that caller and the calculator's editors of the same objects
    // (Configuration/ParameterEditorWindow.ObjectEditors.cs:59-107). Each lists copies of the map's elements in a grid
    // whose cells edit them; Add adds an element (each editor's NewElement) and Delete removes the
    // selected one, on that copy; OK writes the list back into the map (each editor's Store), as the
    // caller counts a true result as a change, and a window closed without OK leaves the map as it was.
    public class MapTableDialog : Window
    {
        protected IList rows;

        private DataGrid grid;

        public MapTableDialog(MainWindow owner, IList rows)
        {
            this.rows = rows;
            grid = new DataGrid { ItemsSource = rows, AutoGenerateColumns = true, CanUserAddRows = false, CanUserDeleteRows = false };
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            Button addButton = new Button { Content = CommonCore.Properties.Resources.sPridat };
            addButton.Click += OnAddClick;
            Button deleteButton = new Button { Content = CommonCore.Properties.Resources.sSmazat };
            deleteButton.Click += OnDeleteClick;
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(addButton);
            buttons.Children.Add(deleteButton);
            buttons.Children.Add(okButton);
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(grid);
            Content = panel;
            owner.ConfigureWindow(this);
        }

        /// <summary>
        /// The element Add puts in the list, or null when none is to be added.
        /// </summary>
        protected virtual object NewElement()
        {
            return null;
        }

        /// <summary>
        /// Writes the list into the map.
        /// </summary>
        protected virtual void Store()
        {
        }

        private void OnAddClick(object sender, RoutedEventArgs e)
        {
            // A cell still being edited is committed first (each button): the grid's Refresh throws
            // while an edit is open, and OK would miss the value.
            if (!grid.CommitEdit(DataGridEditingUnit.Row, true))
                return;
            object element = NewElement();
            if (element != null)
            {
                rows.Add(element);
                grid.Items.Refresh();
            }
        }

        private void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            if (!grid.CommitEdit(DataGridEditingUnit.Row, true))
                return;
            if (grid.SelectedItem != null)
            {
                rows.Remove(grid.SelectedItem);
                grid.Items.Refresh();
            }
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            if (!grid.CommitEdit(DataGridEditingUnit.Row, true))
                return;
            Store();
            DialogResult = true;
        }
    }

    public sealed class CallMapDialog : MapTableDialog
    {
        private PARAM.VOLANIMAPADATA map;

        public CallMapDialog(MainWindow owner, ref PARAM.VOLANIMAPADATA map) : base(owner, map.MapaHodnot.ConvertAll(prvek => (PARAM.VOLANIPRVEKMAPY)prvek.Clone()))
        {
            this.map = map;
        }

        // A contact as the twin's editor adds it: group, channel and modem 0, to be filled in the grid.
        protected override object NewElement()
        {
            return new PARAM.VOLANIPRVEKMAPY();
        }

        protected override void Store()
        {
            map.MapaHodnot = (List<PARAM.VOLANIPRVEKMAPY>)rows;
        }
    }

    public sealed class QuickButtonDialog : MapTableDialog
    {
        private MainWindow owner;

        private PARAM.QUICKBUTTONMAPADATA map;

        private TextBox[] pageNames = new TextBox[4];

        // Above the rows, a box for each page's name filled from the map, as the twins' name boxes
        // (the calculator's Profile1NameBox-Profile4NameBox); Store writes them.
        public QuickButtonDialog(MainWindow owner, ref PARAM.QUICKBUTTONMAPADATA map) : base(owner, map.MapaHodnot.ConvertAll(prvek => (PARAM.QUICKBUTTONPRVEKMAPY)prvek.Clone()))
        {
            this.owner = owner;
            this.map = map;
            StackPanel pages = new StackPanel { Orientation = Orientation.Horizontal };
            pages.Children.Add(new Label { Content = CommonCore.Properties.Resources.sNazev });
            for (int i = 0; i < pageNames.Length; i++)
            {
                pageNames[i] = new TextBox { Text = map.NazevStranky[i], MinWidth = 80 };
                pages.Children.Add(pageNames[i]);
            }
            DockPanel.SetDock(pages, Dock.Top);
            ((DockPanel)Content).Children.Insert(0, pages);
        }

        // The value chosen in this program's value editor, as the map windows add theirs
        // (ModbusMapWindow.RowEditing.cs:63, MapEditorWindow.xaml.cs:472; the twin's PageMapWindow.Register),
        // made the map's item as the twin's save makes it from that row: its kind and page, parameter
        // and name, and for the kinds whose row names an object by type and number (ModbusRowMapper.
        // BuildFromBf) that tree object, for a constant its value as the address (BuildFromParam).
        protected override object NewElement()
        {
            ValueEditorWindow editor = new ValueEditorWindow(owner, 0, map);
            if (editor.ShowDialog() != true)
                return null;
            PARAM.QUICKBUTTONPRVEKMAPY item = new PARAM.QUICKBUTTONPRVEKMAPY(map);
            item.Bit_Velicina = editor.ViewModel.GetModbusType();
            item.Bit_Stranka = (byte)(editor.ViewModel.Length >> 5);
            item.IdParametruVeliciny = editor.ViewModel.ParamIndex;
            item.Nazev = editor.ViewModel.Name;
            switch (item.Bit_Velicina)
            {
                case TypDat.Konfigurovatelny:
                case TypDat.VelicinaKodu:
                case TypDat.VelicinaZGroupNet:
                    PARAM.OBJEKTCISLODATA source = map.OwnerTreeStructure.FindObjectTypCislo((TYP)editor.ViewModel.SliderChanNum, editor.ViewModel.ObjectNumber);
                    if (source != null)
                    {
                        item.AdresaDat.Update(source);
                        item.SetTypZdroje(source.Typ);
                    }
                    break;
                case TypDat.Konstanta:
                    item.AdresaDat.Adresa = (uint)editor.ViewModel.ObjectNumber;
                    break;
            }
            return item;
        }

        // The items, the page names and the pages they use, as the twins' save raises the page count
        // to the highest page plus one and names each page in use with its name or, without one, its
        // number (the calculator's PageMapWindow.Save_QbmdData, ParamEditor's PageMappingWindow.OnEditClick).
        protected override void Store()
        {
            map.MapaHodnot = (List<PARAM.QUICKBUTTONPRVEKMAPY>)rows;
            for (int i = 0; i < pageNames.Length; i++)
                map.NazevStranky[i] = pageNames[i].Text;
            foreach (PARAM.QUICKBUTTONPRVEKMAPY item in map.MapaHodnot)
            {
                if (map.PocetStranek < item.Bit_Stranka + 1)
                    map.PocetStranek = (byte)(item.Bit_Stranka + 1);
                if (item.Bit_Stranka < 4 && string.IsNullOrEmpty(map.NazevStranky[item.Bit_Stranka]))
                    map.NazevStranky[item.Bit_Stranka] = item.Bit_Stranka.ToString();
            }
        }
    }

    public sealed class SmsControlDialog : MapTableDialog
    {
        private PARAM.SMSCTRMAPADATA map;

        private DataTable table;

        // The twin's rows (SmsCtrProfilesWindow.LoadFromMap): the six SMS slots of each profile in
        // use, then the frame objects as profile 5.
        public SmsControlDialog(MainWindow owner, ref PARAM.SMSCTRMAPADATA map) : base(owner, SlotRows(map))
        {
            this.map = map;
            table = ((DataView)rows).Table;
        }

        private static DataView SlotRows(PARAM.SMSCTRMAPADATA map)
        {
            DataTable table = new DataTable();
            foreach (string name in new[] { "Profile", "Type", "Object", "Frequency", "Attribute" })
                table.Columns.Add(name, typeof(int));
            for (int q = 0; q < map.PocetProfilu; q++)
                foreach (PARAM.SMSCTRMAPADATA.SMSCTR sms in map.Profil[q].Sms)
                    table.Rows.Add(q, sms.TypSMS, sms.ObjektID, sms.Frekvence, 0);
            for (int j = 0; j < map.PocetObjektu; j++)
                table.Rows.Add(5, map.TableFrameObject[j].struct_code, map.TableFrameObject[j]._id, 0, map.TableFrameObject[j]._qlf);
            return new DataView(table);
        }

        // A row as the twin adds it (CreateNewRow): profile 0, all zero; the view shows it.
        protected override object NewElement()
        {
            table.Rows.Add(0, 0, 0, 0, 0);
            return null;
        }

        // The twin's confirm (SmsCtrProfilesWindow.ConfirmButton_Click): the profiles in use, each
        // profile's first six rows in its slots (the others 255), the frame objects by their code.
        protected override void Store()
        {
            map.PocetProfilu = 0;
            map.PocetObjektu = 0;
            foreach (DataRow row in table.Rows)
            {
                Compass._Mapy.TemplateSMS_CTR sms = new Compass._Mapy.TemplateSMS_CTR(row);
                if (sms.Profile < 5 && map.PocetProfilu < sms.Profile + 1)
                    map.PocetProfilu = sms.Profile + 1;
                if (sms.Profile == 5 && sms.Type_SMS_CTR >= 1 && sms.Type_SMS_CTR <= 79)
                    map.PocetObjektu++;
            }
            for (int j = 0; j < map.Profil.Count; j++)
            {
                map.Profil[j].Sms = new PARAM.SMSCTRMAPADATA.SMSCTR[6];
                for (int k = 0; k < map.Profil[j].Sms.Length; k++)
                    map.Profil[j].Sms[k].Frekvence = 255;
                int pocet = 0;
                foreach (DataRow row in table.Rows)
                {
                    Compass._Mapy.TemplateSMS_CTR sms = new Compass._Mapy.TemplateSMS_CTR(row);
                    if (sms.Profile == j && pocet < 6)
                    {
                        map.Profil[j].Sms[pocet].TypSMS = sms.Type_SMS_CTR;
                        map.Profil[j].Sms[pocet].ObjektID = (ushort)sms.Object;
                        map.Profil[j].Sms[pocet].Frekvence = (byte)sms.Frequency;
                        pocet++;
                    }
                }
            }
            int pocetO = 0;
            for (int q2 = 1; q2 <= 79; q2++)
            {
                foreach (DataRow row in table.Rows)
                {
                    Compass._Mapy.TemplateSMS_CTR sms = new Compass._Mapy.TemplateSMS_CTR(row);
                    if (sms.Profile == 5 && q2 == sms.Type_SMS_CTR)
                    {
                        map.TableFrameObject[pocetO].struct_code = sms.Type_SMS_CTR;
                        map.TableFrameObject[pocetO]._id = (ushort)sms.Object;
                        map.TableFrameObject[pocetO]._qlf = (byte)sms.Attribute;
                        pocetO++;
                    }
                }
            }
        }
    }

    public sealed class ModbusDeviceDialog : MapTableDialog
    {
        private PARAM.PRISTROJMODBUSDATA device;

        public ModbusDeviceDialog(MainWindow owner, ref PARAM.PRISTROJMODBUSDATA device) : base(owner, new List<PARAM.MAPADOTAZU>(System.Array.ConvertAll(device.MapaDotazu ?? new PARAM.MAPADOTAZU[0], d => new PARAM.MAPADOTAZU { KodFunkce = d.KodFunkce, Pocet = d.Pocet, Adresa = d.Adresa })))
        {
            this.device = device;
        }

        protected override object NewElement()
        {
            return new PARAM.MAPADOTAZU();
        }

        // The queries and their count, as the twin's save writes them (ModbusMappingEditor.xaml.cs:128-222).
        protected override void Store()
        {
            device.MapaDotazu = ((List<PARAM.MAPADOTAZU>)rows).ToArray();
            device.PocetDotazu = rows.Count;
        }
    }
}
