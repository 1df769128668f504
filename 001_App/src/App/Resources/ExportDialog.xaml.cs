using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;

namespace App.Resources
{
    public sealed partial class ExportDialog : Window
    {
        private MainWindow mainWindow;
        public ExportDialog(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
        }

        public void CloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.Return))
            {
                OkButtonClick(OkButton, null);
            }
        }

        internal void ResetHeaders()
        {
            FirstColumnText.Text += "\r\n";
            SecondColumnText.Text += "\r\n";
            ThirdColumnText.Text += "\r\n";
            FourthColumnText.Text += "\r\n";
        }

        private void ExportButtonClick(object sender, RoutedEventArgs e)
        {
            bool isFlagged = false;
            if (sender == PlainExportButton)
                isFlagged = false;
            if (sender == FlaggedExportButton)
                isFlagged = true;

            string suffix = @" - " + mainWindow.FormatTimestamp(DateTime.Now) + " - " + (isFlagged ? "LUX" : "BELSADEX");

            try
            {
                string path = mainWindow.ActiveVersion + suffix;
                WriteExport(path, isFlagged);
                mainWindow.NotifyFileSaved(path, AppResources.LocalizedString1752771303());
            }
            catch
            {
                mainWindow.ShowError("ERROR IN EXPORT");
            }
        }

        private void WriteExport(String path, bool quoted)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                string[] firstLines = FirstColumnText.Text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                string[] secondLines = SecondColumnText.Text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                string[] thirdLines = ThirdColumnText.Text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                string[] fourthLines = FourthColumnText.Text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                int rowCount = Math.Max(Math.Max(firstLines.Length, secondLines.Length), Math.Max(thirdLines.Length, fourthLines.Length));
                for (int row = 0; row < rowCount; row++)
                {
                    if (row < firstLines.Length)
                        WriteCell(writer, firstLines[row], quoted);
                    else
                        WriteEmptyCell(writer, quoted);
                    if (row < secondLines.Length)
                        WriteCell(writer, secondLines[row], quoted);
                    else
                        WriteEmptyCell(writer, quoted);
                    if (row < thirdLines.Length)
                        WriteCell(writer, thirdLines[row], quoted);
                    else
                        WriteEmptyCell(writer, quoted);
                    if (row < fourthLines.Length)
                        WriteCell(writer, fourthLines[row], quoted);
                    else
                        WriteEmptyCell(writer, quoted);
                    writer.WriteLine();
                }
            }
        }

        private void WriteCell(StreamWriter writer, string value, bool quoted)
        {
            if (quoted)
            {
                writer.Write("\"" + value.Replace("\"", "\"\"") + "\";");
            }
            else
            {
                writer.Write(value.PadRight(50));
            }
        }

        private void WriteEmptyCell(StreamWriter writer, bool quoted)
        {
            if (quoted)
            {
                writer.Write(";");
            }
            else
            {
                writer.Write(String.Empty.PadRight(50));
            }
        }

        // The first command of the view does nothing (its Connect bound it to an empty handler).
        private void OnNoCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
