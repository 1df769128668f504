/*
 * Builds a row-editing dialog entirely in code: one labelled text box per name in the columns
 * array, pre-filled from the grid's selected row where the table has that column. The first nine
 * lines go into the main panel and the last three into OptionalPanel, which is appended below them
 * and above OK. Pressing OK copies every box into Entry by index and closes the dialog with a true
 * result.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace App.Resources
{
    /// <summary>
    /// Edits one row of a parameter-list grid (written from its caller, MainWindow.EditRow, which
    /// exists nowhere else): a text box for each of the twelve values of Entry, filled from the
    /// grid's selected row when there is one; OK writes the boxes into Entry. The three ids are in
    /// OptionalPanel, which the caller shows or hides.
    /// </summary>
    public sealed class EditDialog : Window
    {
        /// <summary>
        /// Each field stays null until OK is pressed, so a dialog closed any other way leaves Entry
        /// empty.
        /// </summary>
        internal sealed class RowEntry
        {
            internal string Order;
            internal string NodeId;
            internal string IdOrder;
            internal string DeviceType;
            internal string Special;
            internal string InstallCode;
            internal string MinValue;
            internal string ValueDisplay;
            internal string Value;
            internal string DefaultValue;
            internal string Text;
            internal string ControllerId;
        }

        internal RowEntry Entry = new RowEntry();

        internal StackPanel OptionalPanel = new StackPanel();

        /// <summary>
        /// The array order fixes the box index, the label and the panel. OnOkClick reads the boxes
        /// by the same indexes, so reordering this array changes which field each box fills.
        /// </summary>
        private readonly string[] columns = { "kp_poradi", "kp_typ_přístroje", "kp_speciální", "kp_instalační_kód", "kp_min_hodnota", "kp_zobrazení_hodnoty", "hodnota", "kp_default_hodnota", "kp_text", "n_id", "kp_id_poradi", "ovl_id" };

        private readonly TextBox[] boxes = new TextBox[12];

        public EditDialog(MainWindow owner, DataGrid grid)
        {
            Owner = owner;
            Title = owner.Title;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Any selection that is not a DataRowView, including none, gives a null row and
            // all-empty boxes.
            DataRow row = grid.SelectedItem is DataRowView ? ((DataRowView)grid.SelectedItem).Row : null;
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            for (int i = 0; i < columns.Length; i++)
            {
                boxes[i] = new TextBox { Width = 250 };
                // The Contains check skips names the table lacks instead of throwing. A DBNull
                // value turns into an empty string.
                if (row != null && row.Table.Columns.Contains(columns[i]))
                {
                    boxes[i].Text = row[columns[i]].ToString();
                }
                StackPanel line = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 2, 0, 2) };
                line.Children.Add(new Label { Content = columns[i], Width = 160 });
                line.Children.Add(boxes[i]);
                (i < 9 ? panel : OptionalPanel).Children.Add(line);
            }
            panel.Children.Add(OptionalPanel);
            Button ok = new Button { Content = CommonCore.Properties.Resources.sOK, IsDefault = true, Width = 80, Margin = new Thickness(0, 8, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += OnOkClick;
            panel.Children.Add(ok);
            Content = panel;
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // Indexes follow the columns array, not the field order; for example, boxes[9] holds
            // n_id and goes to NodeId.
            Entry.Order = boxes[0].Text;
            Entry.DeviceType = boxes[1].Text;
            Entry.Special = boxes[2].Text;
            Entry.InstallCode = boxes[3].Text;
            Entry.MinValue = boxes[4].Text;
            Entry.ValueDisplay = boxes[5].Text;
            Entry.Value = boxes[6].Text;
            Entry.DefaultValue = boxes[7].Text;
            Entry.Text = boxes[8].Text;
            Entry.NodeId = boxes[9].Text;
            Entry.IdOrder = boxes[10].Text;
            Entry.ControllerId = boxes[11].Text;
            // Setting DialogResult closes a dialog shown with ShowDialog and makes that call
            // return true.
            DialogResult = true;
        }
    }
}
