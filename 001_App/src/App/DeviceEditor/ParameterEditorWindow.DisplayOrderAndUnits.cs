/*
 * Keeps the parameter editor's display-order table and a few control-byte settings in step with
 * the device tree. LoadDisplayOrderGrid copies the tree's display-order array into DataGrid094 as
 * string rows, MoveSelectedRow reorders those rows, and BuildDisplayOrder parses the grid back
 * into a new order structure in the grid's current row order. ApplyControlMode and
 * ApplyUnitSelections write combo box selections into the SYSTEMDATA object held in the Tag of the
 * tree's first node. OnRadioChecked writes a two-bit choice into the edited object's BitControl.
 * The grid methods share DataGrid094 as their state, so the grid must be loaded before rows are
 * moved or read back.
 */
namespace App.DeviceEditor
{
    using System;
    using System.Data;
    using System.IO.Packaging;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Represents a window for editing device parameters.
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window
    {
        #region methods

        /// <summary>
        /// method for copy order from treeview to datagrid.
        /// </summary>
        internal void LoadDisplayOrderGrid()
        {
            // All three columns hold strings, and BuildDisplayOrder parses TYPE and ORDER back to
            // numbers, so the text in those cells must stay numeric.
            var dts = new DataTable();
            dts.Columns.Add("TYPE");
            dts.Columns.Add("ORDER");
            dts.Columns.Add("NAME");

            // One row is added per array entry, in array order, so an empty array yields an empty
            // grid.
            for (var i = 0; i < this.DeviceTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni.Length; i++)
            {
                var typeSer = this.DeviceTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni[i].TypCIslo;
                var poradiSer = this.DeviceTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni[i].Poradi;
                var nameSer = this.DeviceTree.StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni[i].Oznaceni;
                var dr = dts.NewRow();
                dr[0] = typeSer.ToString();
                dr[1] = poradiSer.ToString();
                dr[2] = nameSer.ToString();
                dts.Rows.Add(dr);
            }

            // Wrapping the table in a DataView makes each grid item a DataRowView, which
            // BuildDisplayOrder and MoveSelectedRow cast to when reading rows back.
            this.DataGrid094.ItemsSource = new DataView(dts);
            this.DataGrid094.SelectedIndex = 0;
            this.DataGrid094.Focus();
        }

        /// <summary>
        /// method for save order from datagrid in treeview.
        /// </summary>
        /// <returns>the order.</returns>
        internal Telves.Comms.Core.DataFabric.PARAM.PORADIZOBRAZENI BuildDisplayOrder()
        {
            // The result is a fresh structure sized to the grid's item count, filled in the grid's
            // displayed order. Moves made with MoveSelectedRow therefore decide each entry's array
            // position, while the ORDER value itself is copied unchanged.
            var saveData = new Telves.Comms.Core.DataFabric.PARAM.PORADIZOBRAZENI();
            saveData.PolePoradiZobrazeni = new Telves.Comms.Core.DataFabric.PARAM.PORADIZOBRAZENI.PORADIZOBRAZENINODE[this.DataGrid094.Items.Count];

            for (var i = 0; i < this.DataGrid094.Items.Count; i++)
            {
                // ushort.Parse and byte.Parse throw if a cell is not a number or is out of range;
                // for example, an ORDER of 300 does not fit a byte.
                saveData.PolePoradiZobrazeni[i].TypCIslo = ushort.Parse(((DataRowView)this.DataGrid094.Items[i]).Row.ItemArray[0].ToString());
                saveData.PolePoradiZobrazeni[i].Poradi = byte.Parse(((DataRowView)this.DataGrid094.Items[i]).Row.ItemArray[1].ToString());
                saveData.PolePoradiZobrazeni[i].Oznaceni = ((DataRowView)this.DataGrid094.Items[i]).Row.ItemArray[2].ToString();
            }

            return saveData;
        }

        /// <summary>
        /// method for Combobox system.
        /// </summary>
        internal void ApplyControlMode()
        {
            // With nothing selected, the method does nothing.
            if (this.ComboBox537.SelectedItem != null)
            {
                this.SystemCombobox();
                byte systemSet = 0;

                // The selected entry's value, 0 to 3, is shifted left one bit into bits 1 and 2,
                // so 3 becomes 0x06; any other value leaves systemSet at 0.
                switch (((ListEntry)((ComboBoxItem)this.ComboBox537.SelectedItem).Tag).ToInt())
                {
                    case 0: systemSet = 0x00; break;
                    case 1: systemSet = 0x02; break;
                    case 2: systemSet = 0x04; break;
                    case 3: systemSet = 0x06; break;
                }

                // The display cursor chooses which control byte receives the mode: 2 writes
                // BitControl_0, 3 writes BitControl_1 and 4 writes BitControl_2. Masking with 0xF9
                // clears bits 1 and 2 before the new value is ORed in, leaving the other bits as
                // they were; for example, 0xFF with selection 2 becomes 0xF9, then 0xFD.
                if (this.displayContext.one_cursor == 2)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).BitControl_0 &= 0xF9;
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).BitControl_0 |= systemSet;
                }
                      
                if (this.displayContext.one_cursor == 3)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).BitControl_1 &= 0xF9;
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).BitControl_1 |= systemSet;
                }

                if (this.displayContext.one_cursor == 4)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).BitControl_2 &= 0xF9;
                    ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).BitControl_2 |= systemSet;
                }

                // For cursor 3, the mode already stored in BitControl_0 limits the choices. Mode 0
                // enables items 1 and 2, mode 1 disables item 1, mode 2 disables item 2, and mode
                // 3 leaves both items as they are. The Count checks keep a short list from being
                // indexed past its end.
                if (this.displayContext.one_cursor == 3)
                {
                    if (((((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).BitControl_0 & 0x6) >> 1) == 0)
                    {
                        if (this.ComboBox537.Items.Count > 1)
                        {
                            ((ComboBoxItem)this.ComboBox537.Items[1]).IsEnabled = true;
                        }

                        if (this.ComboBox537.Items.Count > 2)
                        {
                            ((ComboBoxItem)this.ComboBox537.Items[2]).IsEnabled = true;
                        }
                    }

                    if (((((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).BitControl_0 & 0x6) >> 1) == 1)
                    {
                        if (this.ComboBox537.Items.Count > 1)
                        {
                            ((ComboBoxItem)this.ComboBox537.Items[1]).IsEnabled = false;
                        }

                        if (this.ComboBox537.Items.Count > 2)
                        {
                            ((ComboBoxItem)this.ComboBox537.Items[2]).IsEnabled = true;
                        }
                    }

                    if (((((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).BitControl_0 & 0x6) >> 1) == 2)
                    {
                        if (this.ComboBox537.Items.Count > 1)
                        {
                            ((ComboBoxItem)this.ComboBox537.Items[1]).IsEnabled = true;
                        }

                        if (this.ComboBox537.Items.Count > 2)
                        {
                            ((ComboBoxItem)this.ComboBox537.Items[2]).IsEnabled = false;
                        }
                    }
                }
                // Cursor 2 mirrors the block above but reads BitControl_1, so each of the two
                // bytes constrains the options offered while the other is edited; cursor 4 has no
                // such check.
                if (this.displayContext.one_cursor == 2)
                {
                     if (((((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).BitControl_1 & 0x6) >> 1) == 0)
                     {
                          if (this.ComboBox537.Items.Count > 1)
                          {
                              ((ComboBoxItem)this.ComboBox537.Items[1]).IsEnabled = true;
                          }

                          if (this.ComboBox537.Items.Count > 2)
                          {
                            ((ComboBoxItem)this.ComboBox537.Items[2]).IsEnabled = true;
                          }
                     }

                     if (((((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).BitControl_1 & 0x6) >> 1) == 1)
                     {
                         if (this.ComboBox537.Items.Count > 1)
                         {
                             ((ComboBoxItem)this.ComboBox537.Items[1]).IsEnabled = false;
                         }

                         if (this.ComboBox537.Items.Count > 2)
                         {
                             ((ComboBoxItem)this.ComboBox537.Items[2]).IsEnabled = true;
                         }
                     }

                     if (((((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).BitControl_1 & 0x6) >> 1) == 2)
                     {
                         if (this.ComboBox537.Items.Count > 1)
                         {
                             ((ComboBoxItem)this.ComboBox537.Items[1]).IsEnabled = true;
                         }

                         if (this.ComboBox537.Items.Count > 2)
                         {
                             ((ComboBoxItem)this.ComboBox537.Items[2]).IsEnabled = false;
                         }
                     }
                }
            }
        }

        /// <summary>
        /// method for Combobox systems.
        /// </summary>
        internal void ApplyUnitSelections()
        {
            // Each unit combo is applied on its own, so when both have a selection, SystemsCbWatt
            // runs twice.
            if (this.ComboBox471.SelectedItem != null)
            {
                ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).TypSpalneTeploDefaultJednotka = (Telves.Comms.Core.Enums.UNIT)Convert.ToByte(((ComboBoxItem)this.ComboBox471.SelectedItem).Tag);
                // The type field above is set from the item's Tag via Convert.ToByte, which throws
                // when the Tag is not a number from 0 to 255. The item's display text and the
                // presenter's param value are then passed to getArray together with the matching
                // unit field.
                Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getArray(((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).SpalneTeploDefaultJednotka, ((ComboBoxItem)this.ComboBox471.SelectedItem).Content.ToString(), (int)this.presenter.param);
                this.SystemsCbWatt();
            }

            // These are the same steps as above, applied to the second pair of unit fields.
            if (this.ComboBox473.SelectedItem != null)
            {
                ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).TypHutnotaDefaultJednotka = (Telves.Comms.Core.Enums.UNIT)Convert.ToByte(((ComboBoxItem)this.ComboBox473.SelectedItem).Tag);
                Telves.Comms.Core.DataFabric.PARAM.ArrayStringJazykFromTo.getArray(((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)this.DeviceTree.Nodes[0].Tag).HutnotaDefaultJednotka, ((ComboBoxItem)this.ComboBox473.SelectedItem).Content.ToString(), (int)this.presenter.param);
                this.SystemsCbWatt();
            }
        }

        /// <summary>
        /// method for Radiobutton den.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void OnRadioChecked(object sender, RoutedEventArgs e)
       {
            // Only a focused radio button changes the data, so IsChecked changes made while the
            // button is not focused are ignored.
            if (((RadioButton)sender).IsFocused)
            {
                ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(Telves.Comms.Core.DataFabric.PARAM.CITACROZDILDATA)this.EditedObject).BitControl &= 0x9F;
                
                // Masking with 0x9F has just cleared bits 5 and 6. Bit0Radio leaves both clear,
                // Bit64Radio sets bit 6 and Bit32Radio sets bit 5; for example, 0x7F becomes 0x1F,
                // then 0x5F for Bit64Radio.
                if (sender == this.Bit0Radio && this.Bit0Radio.IsChecked == true)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(Telves.Comms.Core.DataFabric.PARAM.CITACROZDILDATA)this.EditedObject).BitControl |= 0x00;
                }

                if (sender == this.Bit64Radio && this.Bit64Radio.IsChecked == true)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(Telves.Comms.Core.DataFabric.PARAM.CITACROZDILDATA)this.EditedObject).BitControl |= 0x40;
                }
                
                if (sender == this.Bit32Radio && this.Bit32Radio.IsChecked == true)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(Telves.Comms.Core.DataFabric.PARAM.CITACROZDILDATA)this.EditedObject).BitControl |= 0x20;
                }
            }
        }

        /// <summary>
        /// method for up or down.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void MoveSelectedRow(object sender, RoutedEventArgs e)
        {
            // With no row selected, the buttons do nothing.
            if (this.DataGrid094.SelectedItem != null)
            {
                var liData = (DataView)this.DataGrid094.ItemsSource;
                // ToTable copies the rows in the view's order, so the grid's SelectedIndex also
                // indexes this copy. The copy is changed and then rebound, rather than the bound
                // table being edited.
                var dt = liData.ToTable();
                // The selected values are copied into a new row before the removal, so that the
                // same data can be reinserted at the new position.
                var newRow = dt.NewRow();
                newRow[0] = ((DataRowView)this.DataGrid094.SelectedItem).Row.ItemArray[0];
                newRow[1] = ((DataRowView)this.DataGrid094.SelectedItem).Row.ItemArray[1];
                newRow[2] = ((DataRowView)this.DataGrid094.SelectedItem).Row.ItemArray[2];
                var selectedindex = this.DataGrid094.SelectedIndex;
                dt.Rows.RemoveAt(selectedindex);

                // Button095 moves the row up and Button096 moves it down; at the top or bottom the
                // index stays the same and the row goes back where it was. Items.Count still
                // counts the removed row because the grid is bound to the old view. With five
                // rows, index 3 moves to 4, while index 4 stays 4, which InsertAt appends at the
                // end.
                if (sender == this.Button095 && selectedindex > 0)
                {
                    selectedindex = selectedindex - 1;
                }

                if (sender == this.Button096 && selectedindex < this.DataGrid094.Items.Count - 1)
                {
                    selectedindex = selectedindex + 1;
                }

                dt.Rows.InsertAt(newRow, selectedindex);
                // Rebinding to a new view and reselecting the moved row keeps the selection on it,
                // so repeated clicks keep moving the same row.
                this.DataGrid094.ItemsSource = new DataView(dt);
                this.DataGrid094.SelectedIndex = selectedindex;
                this.DataGrid094.Focus();
            }
        }
        #endregion
    }
}
