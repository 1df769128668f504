/*
 * Edits an SMS CTR map in a dialog with six tabbed data grids: tabs 0–4 each hold one profile of
 * up to six SMS entries, and tab 5 holds the object list. The constructor flattens the map into
 * one source table, splits its rows by their Profile value into six tables, and binds each table
 * to its grid through a DataView. The combo columns are then filled with item lists, and the add
 * and remove buttons edit the selected tab's table. Confirm writes every grid back into the map,
 * while Export and Reload move all rows through an XML file. The parallel arrays of grids, tables
 * and buttons are all indexed by the selected tab, which also serves as the Profile value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Compass._Mapy;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Configuration
{
    public sealed partial class SmsCtrProfilesWindow : Window
    {
        /// <summary>
        /// Steps must run in this order. Named controls exist only after InitializeComponent. The
        /// four arrays must be filled before LoadFromMap and FillProfileTables index into them.
        /// smsCtrMap must be set before LoadFromMap, because that method reads the field and not
        /// its argument.
        /// </summary>
        public SmsCtrProfilesWindow(MainWindow owner, ref SMSCTRMAPADATA map)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureDialogWindow(this);
            grids[0] = Grid1;
            grids[1] = Grid2;
            grids[2] = Grid3;
            grids[3] = Grid4;
            grids[4] = Grid5;
            grids[5] = Grid6;
            tables[0] = new DataTable();
            tables[1] = new DataTable();
            tables[2] = new DataTable();
            tables[3] = new DataTable();
            tables[4] = new DataTable();
            tables[5] = new DataTable();
            addButtons[0] = Grid1AddButton;
            addButtons[1] = Grid2AddButton;
            addButtons[2] = Grid3AddButton;
            addButtons[3] = Grid4AddButton;
            addButtons[4] = Grid5AddButton;
            addButtons[5] = Grid6AddButton;
            removeButtons[0] = Grid1RemoveButton;
            removeButtons[1] = Grid2RemoveButton;
            removeButtons[2] = Grid3RemoveButton;
            removeButtons[3] = Grid4RemoveButton;
            removeButtons[4] = Grid5RemoveButton;
            removeButtons[5] = Grid6RemoveButton;
            smsCtrMap = map;
            LoadFromMap(smsCtrMap);
            FillProfileTables();
            FillComboBoxes();
            mainWindow.UpdateGridButtons(grids, SelectedProfileIndex(), addButtons, removeButtons);
        }

        /// <summary>
        /// Rebuilds the map from every row of all six grids in three passes: the counters, then the
        /// per-profile SMS slots, then the object table. It then closes with DialogResult true so
        /// the caller knows the map was changed.
        /// </summary>
        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            smsCtrMap.PocetProfilu = 0;
            smsCtrMap.PocetObjektu = 0;
            for (int i = 0; i < grids.Length; i++)
            {
                foreach (DataRow dataRow in ((DataView)grids[i].ItemsSource).Table.Rows)
                {
                    TemplateSMS_CTR templateSMS_CTR = new TemplateSMS_CTR(dataRow);
                    // PocetProfilu becomes the highest profile number below 5 plus one. For
                    // example, rows with profiles 0 and 2 give 3, even though profile 1 has no
                    // rows.
                    if (templateSMS_CTR.Profile < 5 && this.smsCtrMap.PocetProfilu < templateSMS_CTR.Profile + 1)
                    {
                        this.smsCtrMap.PocetProfilu = (byte)(templateSMS_CTR.Profile + 1);
                    }
                    // Only object rows with a type from 1 to 79 are counted, which matches the
                    // 1–79 range used for the object table below.
                    if (templateSMS_CTR.Profile == 5 && templateSMS_CTR.Type_SMS_CTR >= 1 && templateSMS_CTR.Type_SMS_CTR <= 79)
                    {
                        SMSCTRMAPADATA smsctrmapadata = this.smsCtrMap;
                        byte pocetObjektu = smsctrmapadata.PocetObjektu;
                        smsctrmapadata.PocetObjektu = (byte)(pocetObjektu + 1);
                    }
                }
            }
            // Each profile's slots are replaced with six fresh entries. Unused slots keep
            // Frekvence 255, and the frequency combo lists 255 as its last value.
            for (int j = 0; j < smsCtrMap.Profil.Count; j++)
            {
                smsCtrMap.Profil[j].Sms = new SMSCTRMAPADATA.SMSCTR[6];
                for (int k = 0; k < smsCtrMap.Profil[j].Sms.Length; k++)
                {
                    smsCtrMap.Profil[j].Sms[k].Frekvence = 255;
                }
                int pocet = 0;
                // A row is matched by its Profile value, not by the grid it sits in, and at most
                // six rows are taken per profile. Any further matching rows are dropped.
                for (int l = 0; l < grids.Length; l++)
                {
                    foreach (DataRow dataRow2 in ((DataView)grids[l].ItemsSource).Table.Rows)
                    {
                        TemplateSMS_CTR templateSMS_CTR2 = new TemplateSMS_CTR(dataRow2);
                        if (templateSMS_CTR2.Profile == j && pocet < 6)
                        {
                            smsCtrMap.Profil[j].Sms[pocet].TypSMS = templateSMS_CTR2.Type_SMS_CTR;
                            smsCtrMap.Profil[j].Sms[pocet].ObjektID = (ushort)templateSMS_CTR2.Object;
                            smsCtrMap.Profil[j].Sms[pocet].Frekvence = (byte)templateSMS_CTR2.Frequency;
                            pocet++;
                        }
                    }
                }
            }
            // Object rows are written in ascending type order from 1 to 79, and rows with the same
            // type keep their grid and row order. TableFrameObject must have at least as many
            // entries as there are matching rows, since pocetO is not limited here.
            int pocetO = 0;
            for (int q2 = 1; q2 <= 79; q2++)
            {
                for (int cnt = 0; cnt < grids.Length; cnt++)
                {
                    foreach (DataRow dataRow3 in ((DataView)grids[cnt].ItemsSource).Table.Rows)
                    {
                        TemplateSMS_CTR templateSMS_CTR3 = new TemplateSMS_CTR(dataRow3);
                        if (templateSMS_CTR3.Profile == 5 && q2 == templateSMS_CTR3.Type_SMS_CTR)
                        {
                            smsCtrMap.TableFrameObject[pocetO].struct_code = templateSMS_CTR3.Type_SMS_CTR;
                            smsCtrMap.TableFrameObject[pocetO]._id = (ushort)templateSMS_CTR3.Object;
                            smsCtrMap.TableFrameObject[pocetO]._qlf = (byte)templateSMS_CTR3.Attribute;
                            pocetO++;
                        }
                    }
                }
            }
            DialogResult = new bool?(true);
            base.Close();
        }

        /// <summary>
        /// Merges all six tables into one. This works because AddTableColumns gave every table the
        /// same five columns. The merged table is written as smsctr.xml, the same name that
        /// ReloadButton_Click imports.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            DataTable dataTable = new DataTable();
            for (int i = 0; i < tables.Length; i++)
            {
                dataTable.Merge(tables[i]);
            }
            mainWindow.ExportTable("smsctr.xml", dataTable, "TemplateSMSCTR " + mainWindow.FormatDateLong(DateTime.Now));
        }

        /// <summary>
        /// Gives each of the six tables the same five columns as the source table, so that
        /// ImportRow and Merge can match them by name.
        /// </summary>
        private void AddTableColumns()
        {
            for (int i = 0; i < tables.Length; i++)
            {
                mainWindow.AddTypedColumn(tables[i], "Profile", "-3");
                mainWindow.AddTypedColumn(tables[i], "Type_SMS_CTR", "-3");
                mainWindow.AddTypedColumn(tables[i], "Object", "-3");
                mainWindow.AddTypedColumn(tables[i], "Frequency", "-3");
                mainWindow.AddTypedColumn(tables[i], "Attribute", "-3");
            }
        }

        /// <summary>
        /// Adds the columns to the sourceTable field itself and returns that same instance rather
        /// than a new table.
        /// </summary>
        private DataTable CreateSourceTable()
        {
            mainWindow.AddTypedColumn(sourceTable, "Profile", "-3");
            mainWindow.AddTypedColumn(sourceTable, "Type_SMS_CTR", "-3");
            mainWindow.AddTypedColumn(sourceTable, "Object", "-3");
            mainWindow.AddTypedColumn(sourceTable, "Frequency", "-3");
            mainWindow.AddTypedColumn(sourceTable, "Attribute", "-3");
            return sourceTable;
        }

        /// <summary>
        /// Reads the smsCtrMap field; the map argument is not used. Each counted profile yields
        /// exactly six rows, one per slot, and these rows get no Attribute value. Each object entry
        /// yields a row with Profile 5 and no Frequency value.
        /// </summary>
        private void LoadFromMap(object map)
        {
            sourceTable = CreateSourceTable();
            // Only the first PocetProfilu profiles are loaded, so a map with PocetProfilu 2 shows
            // rows in tabs 0 and 1 only.
            for (int q = 0; q < smsCtrMap.PocetProfilu; q++)
            {
                for (int i = 0; i < 6; i++)
                {
                    DataRow dataRow = sourceTable.NewRow();
                    dataRow["Profile"] = q;
                    dataRow["Type_SMS_CTR"] = smsCtrMap.Profil[q].Sms[i].TypSMS;
                    dataRow["Object"] = smsCtrMap.Profil[q].Sms[i].ObjektID;
                    dataRow["Frequency"] = smsCtrMap.Profil[q].Sms[i].Frekvence;
                    sourceTable.Rows.Add(dataRow);
                }
            }
            for (int j = 0; j < smsCtrMap.PocetObjektu; j++)
            {
                DataRow dataRow2 = sourceTable.NewRow();
                dataRow2["Profile"] = 5;
                dataRow2["Type_SMS_CTR"] = smsCtrMap.TableFrameObject[j].struct_code;
                dataRow2["Object"] = smsCtrMap.TableFrameObject[j]._id;
                dataRow2["Attribute"] = smsCtrMap.TableFrameObject[j]._qlf;
                sourceTable.Rows.Add(dataRow2);
            }
        }

        /// <summary>
        /// Must run after LoadFromMap has filled sourceTable. Rows are copied, not moved, into the
        /// table whose index equals their Profile value. Rows with any other Profile value go to no
        /// tab.
        /// </summary>
        private void FillProfileTables()
        {
            AddTableColumns();
            DataRow[] array = sourceTable.Select("Profile = 0");
            for (int i = 0; i < array.Length; i++)
            {
                tables[0].ImportRow(array[i]);
            }
            DataRow[] array2 = sourceTable.Select("Profile = 1");
            for (int j = 0; j < array2.Length; j++)
            {
                tables[1].ImportRow(array2[j]);
            }
            DataRow[] array3 = sourceTable.Select("Profile = 2");
            for (int k = 0; k < array3.Length; k++)
            {
                tables[2].ImportRow(array3[k]);
            }
            DataRow[] array4 = sourceTable.Select("Profile = 3");
            for (int l = 0; l < array4.Length; l++)
            {
                tables[3].ImportRow(array4[l]);
            }
            DataRow[] array5 = sourceTable.Select("Profile = 4");
            for (int m = 0; m < array5.Length; m++)
            {
                tables[4].ImportRow(array5[m]);
            }
            DataRow[] array6 = sourceTable.Select("Profile = 5");
            for (int n = 0; n < array6.Length; n++)
            {
                tables[5].ImportRow(array6[n]);
            }
            // Binding through a new DataView is what lets the other handlers cast ItemsSource back
            // to DataView to reach the table.
            for (int num = 0; num < grids.Length; num++)
            {
                grids[num].ItemsSource = new DataView(tables[num]);
            }
        }

        /// <summary>
        /// Builds a row for the selected tab's table with Profile set to the tab index and every
        /// other field set to 0. The row is only created, not added; GridButton_Click adds it.
        /// </summary>
        private DataRow CreateNewRow()
        {
            DataRow dataRow = tables[SelectedProfileIndex()].NewRow();
            dataRow["Profile"] = SelectedProfileIndex();
            dataRow["Type_SMS_CTR"] = 0;
            dataRow["Object"] = 0;
            dataRow["Attribute"] = 0;
            dataRow["Frequency"] = 0;
            return dataRow;
        }

        /// <summary>
        /// The tab index serves as the index into grids, tables and both button arrays, and also as
        /// the Profile value. The tab order must therefore match those arrays.
        /// </summary>
        private int SelectedProfileIndex()
        {
            return mainWindow.GetSelectedTabIndex(ProfileTabs);
        }

        /// <summary>
        /// Fills the item lists for the frequency, type, number and object combo columns. Items
        /// show TxtFrekvence and store IntFrekvence in the bound value column. The loop runs once
        /// per grid, but each pass assigns the same named columns again with newly built lists.
        /// </summary>
        private void FillComboBoxes()
        {
            for (int item = 0; item < grids.Length; item++)
            {
                List<MyClassComboItem> list = new List<MyClassComboItem>();
                List<MyClassComboItem> list2 = new List<MyClassComboItem>();
                List<MyClassComboItem> list3 = new List<MyClassComboItem>();
                // The frequency values run as 0, 1–31, 40, 41–55, 81, 82–88, 90, 91–105, then 255.
                // Each group starts with a heading item taken from an even index of
                // TxtPoleFrekvence. Its numbered items use the format string at the next odd
                // index, so for example the third group's item for 3 has the value 84.
                list.Add(new MyClassComboItem(Constants.TxtPoleFrekvence[0], null, 0));
                for (int item2 = 1; item2 <= 31; item2++)
                {
                    list.Add(new MyClassComboItem(null, string.Format(ResourceString.GetString(Constants.TxtPoleFrekvence[1]), item2), item2));
                }
                list.Add(new MyClassComboItem(Constants.TxtPoleFrekvence[2], null, 40));
                for (int i2 = 1; i2 <= 15; i2++)
                {
                    list.Add(new MyClassComboItem(null, string.Format(ResourceString.GetString(Constants.TxtPoleFrekvence[3]), i2), 40 + i2));
                }
                list.Add(new MyClassComboItem(Constants.TxtPoleFrekvence[4], null, 81));
                for (int i3 = 1; i3 <= 7; i3++)
                {
                    list.Add(new MyClassComboItem(null, string.Format(ResourceString.GetString(Constants.TxtPoleFrekvence[5]), i3), 81 + i3));
                }
                list.Add(new MyClassComboItem(Constants.TxtPoleFrekvence[6], null, 90));
                for (int i4 = 1; i4 <= 15; i4++)
                {
                    list.Add(new MyClassComboItem(null, string.Format(ResourceString.GetString(Constants.TxtPoleFrekvence[7]), i4), 90 + i4));
                }
                list.Add(new MyClassComboItem("SMS NENÍ VYPNUTÁ", null, 255));
                // Only grids 1–5 get the frequency list here, because object rows in grid 6 carry
                // an Attribute instead of a Frequency.
                Grid1FrequencyColumn.SelectedValueBinding = Grid1FrequencyValueColumn.Binding;
                Grid1FrequencyColumn.DisplayMemberPath = "TxtFrekvence";
                Grid1FrequencyColumn.SelectedValuePath = "IntFrekvence";
                Grid1FrequencyColumn.ItemsSource = list;
                Grid2FrequencyColumn.SelectedValueBinding = Grid2FrequencyValueColumn.Binding;
                Grid2FrequencyColumn.DisplayMemberPath = "TxtFrekvence";
                Grid2FrequencyColumn.SelectedValuePath = "IntFrekvence";
                Grid2FrequencyColumn.ItemsSource = list;
                Grid3FrequencyColumn.SelectedValueBinding = Grid3FrequencyValueColumn.Binding;
                Grid3FrequencyColumn.DisplayMemberPath = "TxtFrekvence";
                Grid3FrequencyColumn.SelectedValuePath = "IntFrekvence";
                Grid3FrequencyColumn.ItemsSource = list;
                Grid4FrequencyColumn.SelectedValueBinding = Grid4FrequencyValueColumn.Binding;
                Grid4FrequencyColumn.DisplayMemberPath = "TxtFrekvence";
                Grid4FrequencyColumn.SelectedValuePath = "IntFrekvence";
                Grid4FrequencyColumn.ItemsSource = list;
                Grid5FrequencyColumn.SelectedValueBinding = Grid5FrequencyValueColumn.Binding;
                Grid5FrequencyColumn.DisplayMemberPath = "TxtFrekvence";
                Grid5FrequencyColumn.SelectedValuePath = "IntFrekvence";
                Grid5FrequencyColumn.ItemsSource = list;
                // The type list comes straight from KONST.TXTPoleCTRTyp and is bound to grids 1–5
                // only.
                if (item != 5)
                {
                    for (int item3 = 0; item3 < KONST.TXTPoleCTRTyp.Length; item3++)
                    {
                        list2.Add(KONST.TXTPoleCTRTyp[item3]);
                    }
                    Grid1TypeColumn.SelectedValueBinding = Grid1TypeValueColumn.Binding;
                    Grid1TypeColumn.DisplayMemberPath = "TxtFrekvence";
                    Grid1TypeColumn.SelectedValuePath = "IntFrekvence";
                    Grid1TypeColumn.ItemsSource = list2;
                    Grid2TypeColumn.SelectedValueBinding = Grid2TypeValueColumn.Binding;
                    Grid2TypeColumn.DisplayMemberPath = "TxtFrekvence";
                    Grid2TypeColumn.SelectedValuePath = "IntFrekvence";
                    Grid2TypeColumn.ItemsSource = list2;
                    Grid3TypeColumn.SelectedValueBinding = Grid3TypeValueColumn.Binding;
                    Grid3TypeColumn.DisplayMemberPath = "TxtFrekvence";
                    Grid3TypeColumn.SelectedValuePath = "IntFrekvence";
                    Grid3TypeColumn.ItemsSource = list2;
                    Grid4TypeColumn.SelectedValueBinding = Grid4TypeValueColumn.Binding;
                    Grid4TypeColumn.DisplayMemberPath = "TxtFrekvence";
                    Grid4TypeColumn.SelectedValuePath = "IntFrekvence";
                    Grid4TypeColumn.ItemsSource = list2;
                    Grid5TypeColumn.SelectedValueBinding = Grid5TypeValueColumn.Binding;
                    Grid5TypeColumn.DisplayMemberPath = "TxtFrekvence";
                    Grid5TypeColumn.SelectedValuePath = "IntFrekvence";
                    Grid5TypeColumn.ItemsSource = list2;
                }
                // Object numbers are offered as 1 to 79, which matches the type range that
                // ConfirmButton_Click counts and writes for profile 5.
                List<MyClassComboItem> list4 = new List<MyClassComboItem>();
                for (int item4 = 0; item4 < 79; item4++)
                {
                    list4.Add(new MyClassComboItem(null, string.Format("{0}{1}", "Objekt ", item4 + 1), item4 + 1));
                }
                Grid6NumberColumn.SelectedValueBinding = Grid6NumberValueColumn.Binding;
                Grid6NumberColumn.DisplayMemberPath = "TxtFrekvence";
                Grid6NumberColumn.SelectedValuePath = "IntFrekvence";
                Grid6NumberColumn.ItemsSource = list4;
                // Value 0 comes first, so rows created with Object 0 show this entry.
                list3.Add(new MyClassComboItem("SMS NENÍ VYPNUTÁ", null, 0));
                for (int item5 = 1; item5 < CTR_List.Length; item5++)
                {
                    // An entry is skipped when bits 4–7 of its _id are all set or bit 2 of
                    // TypHodnot is set, unless its _id is one of the seven values listed. Index 0
                    // of CTR_List is never offered.
                    if (!(((CTR_List[item5]._id & 240) == 240 || (CTR_List[item5].TypHodnot & 4u) > 0u) && CTR_List[item5]._id != 41969 && CTR_List[item5]._id != 28926 && CTR_List[item5]._id != 510 && CTR_List[item5]._id != 511 && CTR_List[item5]._id != 51962 && CTR_List[item5]._id != 1271 && CTR_List[item5]._id != 767))
                    {
                        // The label splits _id into its low byte, its bits 12 and up, and its bits
                        // 8–11. For example, _id 4660 (0x1234) shows A:52 C:1 E:2.
                        list3.Add(new MyClassComboItem(null, string.Format("A:{0} C:{1} E:{2} {3}", new object[]
                        {
                            CTR_List[item5]._id & 255,
                            CTR_List[item5]._id >> 12,
                            (CTR_List[item5]._id >> 8) & 15,
                            CTR_List[item5]._Label
                        }), (int)CTR_List[item5]._id));
                    }
                }
                Grid1ObjectColumn.SelectedValueBinding = Grid1ObjectValueColumn.Binding;
                Grid1ObjectColumn.DisplayMemberPath = "TxtFrekvence";
                Grid1ObjectColumn.SelectedValuePath = "IntFrekvence";
                Grid1ObjectColumn.ItemsSource = list3;
                Grid2ObjectColumn.SelectedValueBinding = Grid2ObjectValueColumn.Binding;
                Grid2ObjectColumn.DisplayMemberPath = "TxtFrekvence";
                Grid2ObjectColumn.SelectedValuePath = "IntFrekvence";
                Grid2ObjectColumn.ItemsSource = list3;
                Grid3ObjectColumn.SelectedValueBinding = Grid3ObjectValueColumn.Binding;
                Grid3ObjectColumn.DisplayMemberPath = "TxtFrekvence";
                Grid3ObjectColumn.SelectedValuePath = "IntFrekvence";
                Grid3ObjectColumn.ItemsSource = list3;
                Grid4ObjectColumn.SelectedValueBinding = Grid4ObjectValueColumn.Binding;
                Grid4ObjectColumn.DisplayMemberPath = "TxtFrekvence";
                Grid4ObjectColumn.SelectedValuePath = "IntFrekvence";
                Grid4ObjectColumn.ItemsSource = list3;
                Grid5ObjectColumn.SelectedValueBinding = Grid5ObjectValueColumn.Binding;
                Grid5ObjectColumn.DisplayMemberPath = "TxtFrekvence";
                Grid5ObjectColumn.SelectedValuePath = "IntFrekvence";
                Grid5ObjectColumn.ItemsSource = list3;
                Grid6ObjectColumn.SelectedValueBinding = Grid6ObjectValueColumn.Binding;
                Grid6ObjectColumn.DisplayMemberPath = "TxtFrekvence";
                Grid6ObjectColumn.SelectedValuePath = "IntFrekvence";
                Grid6ObjectColumn.ItemsSource = list3;
            }
        }

        /// <summary>
        /// Add and remove always act on the selected tab, whichever grid's button raised the event.
        /// The button states are refreshed afterwards through the main window.
        /// </summary>
        private void GridButton_Click(object sender, RoutedEventArgs e)
        {
            int num = SelectedProfileIndex();
            if (sender == Grid1AddButton || sender == Grid2AddButton || sender == Grid3AddButton || sender == Grid4AddButton || sender == Grid5AddButton || sender == Grid6AddButton)
            {
                // Profiles 0–4 are capped at six rows to match the six SMS slots that
                // ConfirmButton_Click fills. The object tab has no cap.
                if (num < 5)
                {
                    if (((DataView)grids[num].ItemsSource).Table.Rows.Count < 6)
                    {
                        DataRow dataRow = CreateNewRow();
                        ((DataView)grids[num].ItemsSource).Table.Rows.Add(dataRow);
                    }
                    else
                    {
                        mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sMax6Zaznamu);
                    }
                }
                else
                {
                    DataRow dataRow2 = CreateNewRow();
                    ((DataView)grids[num].ItemsSource).Table.Rows.Add(dataRow2);
                }
                mainWindow.ScrollGridToEnd(grids[num], 1);
            }
            // Removes the row behind the selected item and then selects the last remaining row.
            if (sender == Grid1RemoveButton || sender == Grid2RemoveButton || sender == Grid3RemoveButton || sender == Grid4RemoveButton || sender == Grid5RemoveButton || sender == Grid6RemoveButton)
            {
                if (((DataView)grids[num].ItemsSource).Table.Rows.Count > 0)
                {
                    ((DataView)grids[num].ItemsSource).Table.Rows.Remove(((DataRowView)grids[num].SelectedItem).Row);
                    grids[num].SelectedIndex = grids[num].Items.Count - 1;
                }
            }
            mainWindow.UpdateGridButtons(grids, num, addButtons, removeButtons);
        }

        /// <summary>
        /// Resetting the click counter makes the next press on an object combo rebuild its list for
        /// the newly selected row.
        /// </summary>
        private void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mainWindow.UpdateGridButtons(grids, SelectedProfileIndex(), addButtons, removeButtons);
            objectComboClickCount = 0;
        }

        /// <summary>
        /// Finds the edited DataRow by the selected item's position in the grid. This assumes the
        /// view shows rows in table order. The handler is detached before being attached again, so
        /// the combo holds only one DropDownClosed subscription no matter how often the selection
        /// changes.
        /// </summary>
        private void TypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataRow dataRow = tables[SelectedProfileIndex()].Rows[grids[SelectedProfileIndex()].Items.IndexOf(grids[SelectedProfileIndex()].SelectedItem)];
            TemplateSMS_CTR templateSMS_CTR = new TemplateSMS_CTR(dataRow);
            // Object is kept only when the type combo's index is 2, 3 or 4. Any other choice sets
            // Object to 0.
            if (((ComboBox)sender).SelectedIndex != 2 && ((ComboBox)sender).SelectedIndex != 3 && ((ComboBox)sender).SelectedIndex != 4)
            {
                templateSMS_CTR.Object = 0;
            }
            objectComboClickCount = 0;
            ((ComboBox)sender).DropDownClosed -= TypeComboBox_DropDownClosed;
            ((ComboBox)sender).DropDownClosed += TypeComboBox_DropDownClosed;
        }

        /// <summary>
        /// Commits the pending cell edit as soon as the type drop-down closes, so the new type is
        /// in the row before another control reads it.
        /// </summary>
        private void TypeComboBox_DropDownClosed(object s, EventArgs args)
        {
            this.grids[this.SelectedProfileIndex()].CommitEdit();
        }

        /// <summary>
        /// Rebuilds the object list once per row selection, on the first click after
        /// objectComboClickCount is reset. Later clicks reuse that list.
        /// </summary>
        private void ObjectComboBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (objectComboClickCount == 0)
            {
                ((ComboBox)sender).PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(ObjectComboBox_PreviewMouseLeftButtonDown);
                List<MyClassComboItem> list = new List<MyClassComboItem>();
                list.Add(new MyClassComboItem("SMS NENÍ VYPNUTÁ", null, 0));
                DataRow dataRow = tables[SelectedProfileIndex()].Rows[grids[SelectedProfileIndex()].Items.IndexOf(grids[SelectedProfileIndex()].SelectedItem)];
                TemplateSMS_CTR templateSMS_CTR = new TemplateSMS_CTR(dataRow);
                for (int i = 1; i < CTR_List.Length; i++)
                {
                    // Applies the same base filter as FillComboBoxes and then narrows it by the
                    // row's type. Type 83 needs a TypHodnot bit within mask 3584, and types 81 and
                    // 82 need one within the wider mask 7936. The object tab (index 5) lists every
                    // entry that passes the base filter, and any other type lists none besides the
                    // first entry.
                    if (!(((CTR_List[i]._id & 240) == 240 || (CTR_List[i].TypHodnot & 4u) > 0u) && CTR_List[i]._id != 41969 && CTR_List[i]._id != 28926 && CTR_List[i]._id != 510 && CTR_List[i]._id != 511 && CTR_List[i]._id != 51962 && CTR_List[i]._id != 1271 && CTR_List[i]._id != 767) && ((templateSMS_CTR.Type_SMS_CTR == 83 && (CTR_List[i].TypHodnot & 3584u) > 0u) || ((templateSMS_CTR.Type_SMS_CTR == 82 || templateSMS_CTR.Type_SMS_CTR == 81) && (CTR_List[i].TypHodnot & 7936u) > 0u) || SelectedProfileIndex() == 5))
                    {
                        list.Add(new MyClassComboItem(null, string.Format("A:{0} C:{1} E:{2} {3}", new object[]
                        {
                            CTR_List[i]._id & 255,
                            CTR_List[i]._id >> 12,
                            (CTR_List[i]._id >> 8) & 15,
                            CTR_List[i]._Label
                        }), (int)CTR_List[i]._id));
                    }
                }
                ((ComboBox)sender).ItemsSource = list;
                ((ComboBox)sender).PreviewMouseLeftButtonDown += new MouseButtonEventHandler(ObjectComboBox_PreviewMouseLeftButtonDown);
            }
            // An empty selection is set to the first entry, whose value is 0.
            if (((ComboBox)sender).SelectedIndex == -1)
            {
                ((ComboBox)sender).SelectedIndex = 0;
            }
            objectComboClickCount++;
        }

        private void HelpCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Closes without setting DialogResult, so the map is left unchanged.
        /// </summary>
        private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Refreshes the add and remove buttons for the newly shown tab.
        /// </summary>
        private void ProfileTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.mainWindow.UpdateGridButtons(this.grids, this.SelectedProfileIndex(), this.addButtons, this.removeButtons);
        }

        /// <summary>
        /// Replaces all six tables with the rows from smsctr.xml, split by Profile in the same way
        /// as FillProfileTables. If the import fails, the tables are left untouched and no message
        /// is shown.
        /// </summary>
        private void ReloadButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModes.LookupResult result = this.mainWindow.ImportDataFile("smsctr.xml");
            if (result.Success)
            {
                for (int num7 = 0; num7 < this.tables.Length; num7++)
                {
                    this.tables[num7].Rows.Clear();
                }
                foreach (DataRow dataRow2 in result.Table.Select("Profile = 0"))
                {
                    this.tables[0].ImportRow(dataRow2);
                }
                foreach (DataRow dataRow3 in result.Table.Select("Profile = 1"))
                {
                    this.tables[1].ImportRow(dataRow3);
                }
                foreach (DataRow dataRow4 in result.Table.Select("Profile = 2"))
                {
                    this.tables[2].ImportRow(dataRow4);
                }
                foreach (DataRow dataRow5 in result.Table.Select("Profile = 3"))
                {
                    this.tables[3].ImportRow(dataRow5);
                }
                foreach (DataRow dataRow6 in result.Table.Select("Profile = 4"))
                {
                    this.tables[4].ImportRow(dataRow6);
                }
                foreach (DataRow dataRow7 in result.Table.Select("Profile = 5"))
                {
                    this.tables[5].ImportRow(dataRow7);
                }
                // Each grid is rebound to a new view of its refilled table.
                for (int num8 = 0; num8 < this.grids.Length; num8++)
                {
                    this.grids[num8].ItemsSource = new DataView(this.tables[num8]);
                }
                this.mainWindow.ShowLogMessage(result.Message);
            }
        }

        /// <summary>
        /// Supplies the shared helpers for dialog setup, columns, button states, export and import,
        /// and log messages.
        /// </summary>
        private MainWindow mainWindow;

        /// <summary>
        /// Holds the map that is loaded at construction and written back on confirm.
        /// </summary>
        private SMSCTRMAPADATA smsCtrMap;

        /// <summary>
        /// Counts object-combo clicks since the last grid or type selection change. A value of 0
        /// means the next click rebuilds the list.
        /// </summary>
        private int objectComboClickCount;

        /// <summary>
        /// Holds all rows flattened from the map before they are split into the six tables.
        /// </summary>
        private DataTable sourceTable = new DataTable();

        /// <summary>
        /// Holds one grid per tab. Its index equals the tab index and the Profile value, as in the
        /// three arrays below.
        /// </summary>
        private DataGrid[] grids = new DataGrid[6];

        private DataTable[] tables = new DataTable[6];

        private Button[] addButtons = new Button[6];

        private Button[] removeButtons = new Button[6];
    }
}
