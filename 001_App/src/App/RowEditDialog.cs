using System.Windows;
using System.Windows.Controls;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the grid row editor shows or hides OptionalPanel and, on OK, copies Record.Field1 to Field12 into the row).
    // The boxes start with the grid's selected row: its twelve columns, in the order Field1 to Field12 go back.
    public sealed class RowEditDialog : Window
    {
        private MainWindow mainWindow;

        public sealed class RowRecord
        {
            public string Field1, Field2, Field3, Field4, Field5, Field6, Field7, Field8, Field9, Field10, Field11, Field12;
        }

        public RowRecord Record = new RowRecord();

        internal StackPanel OptionalPanel = new StackPanel();

        private readonly TextBox[] boxes = new TextBox[12];

        public RowEditDialog(MainWindow owner, DataGrid grid)
        {
            mainWindow = owner;
            StackPanel panel = new StackPanel();
            System.Data.DataRowView selected = grid.SelectedItem as System.Data.DataRowView;
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i] = new TextBox();
                if (selected != null)
                    boxes[i].Text = System.Convert.ToString(selected.Row[i]);
                panel.Children.Add(boxes[i]);
            }
            panel.Children.Add(OptionalPanel);
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            panel.Children.Add(okButton);
            Content = panel;
            mainWindow.ConfigureWindow(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            Record.Field1 = boxes[0].Text; Record.Field2 = boxes[1].Text; Record.Field3 = boxes[2].Text; Record.Field4 = boxes[3].Text;
            Record.Field5 = boxes[4].Text; Record.Field6 = boxes[5].Text; Record.Field7 = boxes[6].Text; Record.Field8 = boxes[7].Text;
            Record.Field9 = boxes[8].Text; Record.Field10 = boxes[9].Text; Record.Field11 = boxes[10].Text; Record.Field12 = boxes[11].Text;
            DialogResult = true;
        }
    }
}
