using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace App.Configuration
{
    /// <summary>
    /// The row editor MainWindow.EditDataRow opens for the connection lists (the settings window's
    /// saved connections, the AMR station grid), whose rows hold the twelve columns of the port
    /// table (CreatePortTable). Its class exists nowhere in the tree, so this is its plainest form:
    /// one box a column, filled from the grid's selected row, and Result set when OK is pressed,
    /// the whole numbers as int as the table's creator stores them. TopPanel holds the first
    /// three, which the caller shows or hides.
    /// </summary>
    public sealed class LicenseDialog : Window
    {
        public sealed class RowValues
        {
            public int code;
            public string name;
            public int control;
            public int basicLocked;
            public int basicHidden;
            public string basicText;
            public string servisLocked;
            public string servisHidden;
            public string servisText;
            public int userLocked;
            public int userHidden;
            public string userText;
        }

        internal StackPanel TopPanel = new StackPanel();
        internal RowValues Result = new RowValues();
        private readonly MainWindow mainWindow;
        private readonly TextBox[] boxes = new TextBox[12];
        private static readonly int[] columns = { -103275940, -103253190, -103253236, -103253000, -103253002, -103253220, -103253051, -103253014, -103253138, -103253028, -103253203, -103253126 };

        public LicenseDialog(MainWindow mainWindow, DataGrid grid)
        {
            this.mainWindow = mainWindow;
            mainWindow.ConfigureDialogWindow(this);
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(TopPanel);
            DataRowView view = grid.SelectedItem as DataRowView;
            for (int i = 0; i < boxes.Length; i++)
            {
                string column = ResourceStrings.jj(columns[i]);
                // Editing an existing row starts from its values; a new row starts empty.
                boxes[i] = new TextBox { Text = view == null ? string.Empty : System.Convert.ToString(view.Row[column]) };
                StackPanel target = i < 3 ? TopPanel : panel;
                target.Children.Add(new Label { Content = column });
                target.Children.Add(boxes[i]);
            }
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            panel.Children.Add(okButton);
            Content = panel;
        }

        private int ReadNumber(int index, ref bool hasError)
        {
            MainWindow.FieldValue value = mainWindow.ParseField(boxes[index], ViewModes.FieldKind.Integer);
            hasError |= value.HasError;
            return value.HasError ? 0 : (int)value.Value;
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // A whole-number box that does not parse turns red (ParseField) and keeps the dialog open.
            bool hasError = false;
            Result.code = ReadNumber(0, ref hasError);
            Result.name = boxes[1].Text;
            Result.control = ReadNumber(2, ref hasError);
            Result.basicLocked = ReadNumber(3, ref hasError);
            Result.basicHidden = ReadNumber(4, ref hasError);
            Result.basicText = boxes[5].Text;
            Result.servisLocked = boxes[6].Text;
            Result.servisHidden = boxes[7].Text;
            Result.servisText = boxes[8].Text;
            Result.userLocked = ReadNumber(9, ref hasError);
            Result.userHidden = ReadNumber(10, ref hasError);
            Result.userText = boxes[11].Text;
            if (!hasError)
                DialogResult = true;
        }
    }
}
