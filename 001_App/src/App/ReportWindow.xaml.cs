/*
 * Shows unit inputs as seven side-by-side text columns that callers fill line by line, and exports
 * the first four columns to a file in the archive folder. AppendLabelTexts ends the current row in
 * every column, and WriteColumns later splits the columns on that same newline to rebuild the
 * rows. The export writes either fixed 50-character cells or quoted cells that each end in a
 * semicolon, then reports the outcome through the owner window. ShowMessage replaces the column
 * view with a read-only message panel.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace App
{
    public sealed partial class ReportWindow : Window
    {
        MainWindow mainWindow = null;

        public ReportWindow(MainWindow owner)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            mainWindow = owner;
        }

        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }


        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }


        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            Close();
        }
        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            bool enterPressed = Keyboard.IsKeyDown(Key.Enter);
            if (enterPressed)
            {
                // OnOkClick never reads its arguments, so the null event args are not used.
                OnOkClick(this.okButton, null);
            }
        }
        internal void AppendLabelTexts()
        {
            // All columns get a newline together, so line n of each column stays on the same row.
            // A trailing newline makes Split return one last empty element, which is exported as a
            // row of empty cells.
            this.firstLineText.Text += "\n";
            this.secondLineText.Text += "\n";
            this.thirdLineText.Text += "\n";
            this.fourthLineText.Text += "\n";
            this.fifthLineText.Text += "\n";
            this.sixthLineText.Text += "\n";
            this.seventhLineText.Text += "\n";
        }
        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            bool delimited = false;
            if (sender == this.exportFixedWidthButton)
            {
                delimited = false;
            }
            if (sender == this.exportDelimitedButton)
            {
                delimited = true;
            }
            // The delimited button names the file with BatteryTester and the padded one with ALL.
            // Both get a .csv extension.
            string fileName = "Contoso_" + mainWindow.FormatFileTime(DateTime.Now) + "_" + (delimited == true ? "BatteryTester" : "ALL") + ".csv";
            try
            {
                // Folder and name are joined by plain concatenation, so no separator is added
                // between them.
                string path = mainWindow.ArchiveFolder + fileName;
                WriteColumns(path, delimited);
                mainWindow.ShowFileMessage(path, CommonCore.Properties.Resources.sPrikazProveden);
            }
            catch
            {
                // Any exception, whether from writing the file or from showing the success
                // message, ends up in this one error message.
                mainWindow.ShowError("Soubor se nepodařilo uložit!");
            }
        }
        private void WriteColumns(string path, bool delimited)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                string[] names = this.firstLineText.Text.Split(new string[] { "\n" }, StringSplitOptions.None);
                string[] sources = this.secondLineText.Text.Split(new string[] { "\n" }, StringSplitOptions.None);
                string[] states = this.thirdLineText.Text.Split(new string[] { "\n" }, StringSplitOptions.None);
                string[] details = this.fourthLineText.Text.Split(new string[] { "\n" }, StringSplitOptions.None);
                // There are as many rows as the longest column has lines. For example, 3 names and
                // 5 details give 5 rows, and rows 3 and 4 write empty name cells so the later
                // columns stay aligned.
                int rowCount = Math.Max(Math.Max(names.Length, sources.Length), Math.Max(states.Length, details.Length));

                for (int row = 0; row < rowCount; row++)
                {
                    if (row < names.Length)
                        WriteCell(writer, names[row], delimited);
                    else
                        WriteEmptyCell(writer, delimited);
                    if (row < sources.Length)
                        WriteCell(writer, sources[row], delimited);
                    else
                        WriteEmptyCell(writer, delimited);
                    if (row < states.Length)
                        WriteCell(writer, states[row], delimited);
                    else
                        WriteEmptyCell(writer, delimited);
                    if (row < details.Length)
                        WriteCell(writer, details[row], delimited);
                    else
                        WriteEmptyCell(writer, delimited);
                    writer.WriteLine();
                }
            }
        }
        private void WriteCell(StreamWriter writer, string text, bool delimited)
        {
            if (delimited)
                writer.Write("\"" + text.Replace("\"", "\"\"") + "\";");
            else
                writer.Write(text.PadRight(50));
        }
        private void WriteEmptyCell(StreamWriter writer, bool delimited)
        {
            if (delimited)
                writer.Write(";");
            else
                writer.Write(String.Empty.PadRight(50));
        }
        internal void ShowMessage(string message)
        {
            this.messageTextBox.Text = message;
            this.resultBorder.Visibility = Visibility.Visible;
            this.exportPanel.Visibility = Visibility.Collapsed;
            this.loadingBorder.Visibility = Visibility.Collapsed;
            // Fills 95% of the primary screen, for example 1026 of 1080 pixels high, and blocks
            // maximizing. The startup location only takes effect if it is set before the window is
            // shown.
            this.MaxHeight = SystemParameters.PrimaryScreenHeight * 0.95;
            this.MaxWidth = SystemParameters.PrimaryScreenWidth * 0.95;
            this.Height = SystemParameters.PrimaryScreenHeight * 0.95;
            this.Width = SystemParameters.PrimaryScreenWidth * 0.95;
            this.ResizeMode = ResizeMode.CanMinimize;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }
}
