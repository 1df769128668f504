using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace App.Configuration
{
    /// <summary>
    /// The row editor MainWindow.EditDataRow opens for a grid of codes (Code, Text, NumberOfControl and
    /// the Locked/Hidden/Text columns of the Basic, Servis and User levels). Its class exists nowhere in
    /// the tree, so this is its plainest form: one box per column, filled from the selected row, and
    /// Result set when OK is pressed.
    /// </summary>
    public sealed class LicenseDialog : Window
    {
        public sealed class RowValues
        {
            public string code;
            public string name;
            public string control;
            public bool basicLocked;
            public bool basicHidden;
            public string basicText;
            public bool servisLocked;
            public bool servisHidden;
            public string servisText;
            public bool userLocked;
            public bool userHidden;
            public string userText;
        }

        internal StackPanel TopPanel;
        internal RowValues Result = new RowValues();
        private readonly TextBox codeBox = new TextBox();
        private readonly TextBox nameBox = new TextBox();
        private readonly TextBox controlBox = new TextBox();
        private readonly CheckBox[] lockedBoxes = { new CheckBox(), new CheckBox(), new CheckBox() };
        private readonly CheckBox[] hiddenBoxes = { new CheckBox(), new CheckBox(), new CheckBox() };
        private readonly TextBox[] textBoxes = { new TextBox(), new TextBox(), new TextBox() };
        private static readonly string[] levels = { "Basic", "Servis", "User" };

        public LicenseDialog(MainWindow mainWindow, DataGrid grid)
        {
            mainWindow.ConfigureDialogWindow(this);
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            TopPanel = new StackPanel();
            TopPanel.Children.Add(new Label { Content = "Code" });
            TopPanel.Children.Add(codeBox);
            TopPanel.Children.Add(new Label { Content = "Text" });
            TopPanel.Children.Add(nameBox);
            TopPanel.Children.Add(new Label { Content = "NumberOfControl" });
            TopPanel.Children.Add(controlBox);
            panel.Children.Add(TopPanel);
            for (int i = 0; i < levels.Length; i++)
            {
                lockedBoxes[i].Content = levels[i] + "Locked";
                hiddenBoxes[i].Content = levels[i] + "Hidden";
                panel.Children.Add(lockedBoxes[i]);
                panel.Children.Add(hiddenBoxes[i]);
                panel.Children.Add(new Label { Content = levels[i] + "Text" });
                panel.Children.Add(textBoxes[i]);
            }
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            panel.Children.Add(okButton);
            Content = panel;

            // Editing an existing row starts from its values; a new row starts empty.
            if (grid.SelectedItem is DataRowView view)
            {
                DataRow row = view.Row;
                codeBox.Text = Convert.ToString(row["Code"]);
                nameBox.Text = Convert.ToString(row["Text"]);
                controlBox.Text = Convert.ToString(row["NumberOfControl"]);
                for (int i = 0; i < levels.Length; i++)
                {
                    lockedBoxes[i].IsChecked = row[levels[i] + "Locked"] is bool locked && locked;
                    hiddenBoxes[i].IsChecked = row[levels[i] + "Hidden"] is bool hidden && hidden;
                    textBoxes[i].Text = Convert.ToString(row[levels[i] + "Text"]);
                }
            }
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            Result.code = codeBox.Text;
            Result.name = nameBox.Text;
            Result.control = controlBox.Text;
            Result.basicLocked = lockedBoxes[0].IsChecked == true;
            Result.basicHidden = hiddenBoxes[0].IsChecked == true;
            Result.basicText = textBoxes[0].Text;
            Result.servisLocked = lockedBoxes[1].IsChecked == true;
            Result.servisHidden = hiddenBoxes[1].IsChecked == true;
            Result.servisText = textBoxes[1].Text;
            Result.userLocked = lockedBoxes[2].IsChecked == true;
            Result.userHidden = hiddenBoxes[2].IsChecked == true;
            Result.userText = textBoxes[2].Text;
            DialogResult = true;
        }
    }
}
