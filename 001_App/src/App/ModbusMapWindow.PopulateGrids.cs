/*
 * Prepares the per-mode tables and their grids before DistributeRowsByMode fills them.
 * PopulateGrids gives every DataTables entry the same eighteen columns as CreateColumnsTable,
 * binds the leading columns of the grid at the same index to those columns by name, and points
 * each of the seven tabs' type and access combo columns at shared item lists built from the Modbus
 * text arrays. It ends by appending the device variants to DeviceTypeBox, whose selected index
 * AddMapRow stores in each new row.
 */
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;


namespace App {
    /// <summary>
    /// ModbusMapWindow
    /// </summary>
    public sealed partial class ModbusMapWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// DataTables sets the loop bound and Grids is indexed by the same i, so Grids needs at
        /// least as many entries as DataTables.
        /// </summary>
        private void PopulateGrids() {
            for (int i = 0; i < DataTables.Length; i++) {
                // The second argument picks the column type. Names and types repeat
                // CreateColumnsTable in the same order, so ImportRow in DistributeRowsByMode finds
                // a matching column for every cell of a dataTable row, and AddMapRow's writes by
                // name find each column.
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434694066), StringTable.Get(-434694024));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434696266), StringTable.Get(-434694033));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434671539), StringTable.Get(-434694033));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434671522), StringTable.Get(-434694033));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434638740), StringTable.Get(-434694024));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434638762), StringTable.Get(-434694024));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434638726), StringTable.Get(-434694024));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434696286), StringTable.Get(-434694024));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434671404), StringTable.Get(-434694024));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434638063), StringTable.Get(-434694024));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434694992), StringTable.Get(-434694024));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434638066), StringTable.Get(-434694024));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434638018), StringTable.Get(-434694024));
                // Digit and offset share their own type key, and DigitDouble also lands in this
                // digit column for element type 3.
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434638027), StringTable.Get(-434638047));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434637867), StringTable.Get(-434638047));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434637882), StringTable.Get(-434694024));
                // The profile column alone uses this type key. AddMapRow stores IsChecked.Value
                // here and reads it back with a Boolean cast.
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434637846), StringTable.Get(-434694125));
                this.Controller.AddColumn(this.DataTables[i], StringTable.Get(-434637923), StringTable.Get(-434694024));
                // The constant cell holds the entry's unsigned constant (HodnotaKonstanty), so a negative entry is refused.
                this.DataTables[i].Columns[StringTable.Get(-434671404)].DataType = typeof(uint);
                // Each grid column shows the table column named by the key of its place: the table's
                // order, with the data type and access columns third and fourth, whose bindings the
                // combo columns below take (record count, profile and device type are shown above).
                int[] shownColumns = { -434694066, -434696266, -434638018, -434638063, -434671539, -434671522, -434696286, -434671404, -434638063, -434694992, -434638066, -434638018, -434638027, -434637867 };
                // Grids[i] needs at least 14 columns, or Columns[j] throws. A column at a given
                // place that is not a DataGridBoundColumn, such as a DataGridComboBoxColumn, fails
                // the pattern match and keeps its own setup.
                for (int j = 0; (j < shownColumns.Length); j = (j + 1)) {
                    if (this.Grids[i].Columns[j] is DataGridBoundColumn column) column.Binding = new Binding(StringTable.Get(shownColumns[j]));
                }
                // A new list is built on each pass and shared by all seven type combos. Each item
                // carries its position j in TxtPoleModbusTyp.
                System.Collections.Generic.List<Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem> typeItems = new System.Collections.Generic.List<Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem>();
                for (int j = 0; (j < Telves.Comms.Core.Constants.TxtPoleModbusTyp.Length); j = (j + 1)) {
                    typeItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(null, Telves.Comms.Core.Constants.TxtPoleModbusTyp[j], j));
                }
                // The combo reuses the Binding object already set on tab 1's third column, so
                // picking an item writes that same table cell. These assignments sit inside the i
                // loop and repeat on every pass. After the last pass, every grid's columns have
                // been bound, so each combo ends with its own tab's binding.
                this.Tab1ChoiceColumn12.SelectedValueBinding = this.Tab1Column3.Binding;
                this.Tab1ChoiceColumn12.DisplayMemberPath = StringTable.Get(-434638494);
                this.Tab1ChoiceColumn12.SelectedValuePath = StringTable.Get(-434638570);
                this.Tab1ChoiceColumn12.ItemsSource = typeItems;
                // Tabs 2 to 7 repeat the same setup against their own third column.
                this.Tab2ChoiceColumn12.SelectedValueBinding = this.Tab2Column3.Binding;
                this.Tab2ChoiceColumn12.DisplayMemberPath = StringTable.Get(-434638494);
                this.Tab2ChoiceColumn12.SelectedValuePath = StringTable.Get(-434638570);
                this.Tab2ChoiceColumn12.ItemsSource = typeItems;
                this.Tab3ChoiceColumn12.SelectedValueBinding = this.Tab3Column3.Binding;
                this.Tab3ChoiceColumn12.DisplayMemberPath = StringTable.Get(-434638494);
                this.Tab3ChoiceColumn12.SelectedValuePath = StringTable.Get(-434638570);
                this.Tab3ChoiceColumn12.ItemsSource = typeItems;
                this.Tab4ChoiceColumn12.SelectedValueBinding = this.Tab4Column3.Binding;
                this.Tab4ChoiceColumn12.DisplayMemberPath = StringTable.Get(-434638494);
                this.Tab4ChoiceColumn12.SelectedValuePath = StringTable.Get(-434638570);
                this.Tab4ChoiceColumn12.ItemsSource = typeItems;
                this.Tab5ChoiceColumn12.SelectedValueBinding = this.Tab5Column3.Binding;
                this.Tab5ChoiceColumn12.DisplayMemberPath = StringTable.Get(-434638494);
                this.Tab5ChoiceColumn12.SelectedValuePath = StringTable.Get(-434638570);
                this.Tab5ChoiceColumn12.ItemsSource = typeItems;
                this.Tab6ChoiceColumn12.SelectedValueBinding = this.Tab6Column3.Binding;
                this.Tab6ChoiceColumn12.DisplayMemberPath = StringTable.Get(-434638494);
                this.Tab6ChoiceColumn12.SelectedValuePath = StringTable.Get(-434638570);
                this.Tab6ChoiceColumn12.ItemsSource = typeItems;
                this.Tab7ChoiceColumn12.SelectedValueBinding = this.Tab7Column3.Binding;
                this.Tab7ChoiceColumn12.DisplayMemberPath = StringTable.Get(-434638494);
                this.Tab7ChoiceColumn12.SelectedValuePath = StringTable.Get(-434638570);
                this.Tab7ChoiceColumn12.ItemsSource = typeItems;
                // Access items take their text in the first constructor slot and null in the
                // second, the reverse of typeItems. Each item again carries its position j.
                System.Collections.Generic.List<Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem> accessItems = new System.Collections.Generic.List<Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem>();
                for (int j = 0; (j < Telves.Comms.Core.Constants.TxtPoleModbusRW.Length); j = (j + 1)) {
                    accessItems.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusRW[j], null, j));
                }
                // Each access combo takes the Binding of its paired RwValueColumn, so the combo
                // and that column read and write the same cell.
                this.RwComboColumn1.SelectedValueBinding = this.RwValueColumn1.Binding;
                this.RwComboColumn1.DisplayMemberPath = StringTable.Get(-434638494);
                this.RwComboColumn1.SelectedValuePath = StringTable.Get(-434638570);
                this.RwComboColumn1.ItemsSource = accessItems;
                this.RwComboColumn2.SelectedValueBinding = this.RwValueColumn2.Binding;
                this.RwComboColumn2.DisplayMemberPath = StringTable.Get(-434638494);
                this.RwComboColumn2.SelectedValuePath = StringTable.Get(-434638570);
                this.RwComboColumn2.ItemsSource = accessItems;
                this.RwComboColumn3.SelectedValueBinding = this.RwValueColumn3.Binding;
                this.RwComboColumn3.DisplayMemberPath = StringTable.Get(-434638494);
                this.RwComboColumn3.SelectedValuePath = StringTable.Get(-434638570);
                this.RwComboColumn3.ItemsSource = accessItems;
                this.RwComboColumn4.SelectedValueBinding = this.RwValueColumn4.Binding;
                this.RwComboColumn4.DisplayMemberPath = StringTable.Get(-434638494);
                this.RwComboColumn4.SelectedValuePath = StringTable.Get(-434638570);
                this.RwComboColumn4.ItemsSource = accessItems;
                this.RwComboColumn5.SelectedValueBinding = this.RwValueColumn5.Binding;
                this.RwComboColumn5.DisplayMemberPath = StringTable.Get(-434638494);
                this.RwComboColumn5.SelectedValuePath = StringTable.Get(-434638570);
                this.RwComboColumn5.ItemsSource = accessItems;
                this.RwComboColumn6.SelectedValueBinding = this.RwValueColumn6.Binding;
                this.RwComboColumn6.DisplayMemberPath = StringTable.Get(-434638494);
                this.RwComboColumn6.SelectedValuePath = StringTable.Get(-434638570);
                this.RwComboColumn6.ItemsSource = accessItems;
                this.RwComboColumn7.SelectedValueBinding = this.RwValueColumn7.Binding;
                this.RwComboColumn7.DisplayMemberPath = StringTable.Get(-434638494);
                this.RwComboColumn7.SelectedValuePath = StringTable.Get(-434638570);
                this.RwComboColumn7.ItemsSource = accessItems;
            }
            // This runs once, after the loop. Items.Add appends, so the order here fixes the index
            // that AddMapRow copies from DeviceTypeBox.SelectedIndex into the column where
            // CreateMapRow writes a market kind.
            for (int i = 0; (i < Telves.Comms.Core.Constants.TxtPoleModbusVarianta.Length); i = (i + 1)) {
                // Each TxtPoleModbusVarianta entry is looked up through ResourceString, and the
                // returned text is the item that is shown.
                this.DeviceTypeBox.Items.Add(Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleModbusVarianta[i]));
            }
        }
    }
}
