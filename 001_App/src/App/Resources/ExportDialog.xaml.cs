using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;

namespace App.Resources
{
    public sealed partial class ExportDialog : Window, System.Windows.Markup.IComponentConnector
    {
        private MainWindow mainWindow;
        internal System.Windows.Controls.Label HeaderLabel;
        internal System.Windows.Controls.Border HeaderBorder;
        internal System.Windows.Controls.TextBlock FirstColumnText;
        internal System.Windows.Controls.TextBlock SecondColumnText;
        internal System.Windows.Controls.TextBlock ThirdColumnText;
        internal System.Windows.Controls.TextBlock FourthColumnText;
        internal System.Windows.Controls.StackPanel ButtonPanel;
        internal System.Windows.Controls.Button PlainExportButton;
        internal System.Windows.Controls.Button FlaggedExportButton;
        internal System.Windows.Controls.Border FooterBorder;
        internal System.Windows.Controls.TextBox OutputPathTextBox;
        internal System.Windows.Controls.Button OkButton;
        private bool contentLoaded;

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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (contentLoaded)
                return;
            contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/SetupSoftware;component/kxf_rhe5fqwj3p35npgxj98vtcjq123mj8.uri", System.UriKind.Relative);
            global::System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((global::App.Resources.ExportDialog)(target)).KeyDown += new System.Windows.Input.KeyEventHandler(this.WindowKeyDown);
                    break;
                case 2:
                    ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler((object sender, ExecutedRoutedEventArgs e) => { });
                    break;
                case 3:
                    ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.CloseCommandExecuted);
                    break;
                case 4:
                    this.HeaderLabel = ((System.Windows.Controls.Label)(target));
                    break;
                case 5:
                    this.HeaderBorder = ((System.Windows.Controls.Border)(target));
                    break;
                case 6:
                    this.FirstColumnText = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 7:
                    this.SecondColumnText = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 8:
                    this.ThirdColumnText = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 9:
                    this.FourthColumnText = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 10:
                    this.ButtonPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 11:
                    this.PlainExportButton = ((System.Windows.Controls.Button)(target));
                    this.PlainExportButton.Click += new System.Windows.RoutedEventHandler(ExportButtonClick);
                    break;
                case 12:
                    this.FlaggedExportButton = ((System.Windows.Controls.Button)(target));
                    this.FlaggedExportButton.Click += new System.Windows.RoutedEventHandler(ExportButtonClick);
                    break;
                case 13:
                    this.FooterBorder = ((System.Windows.Controls.Border)(target));
                    break;
                case 14:
                    this.OutputPathTextBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 15:
                    this.OkButton = ((System.Windows.Controls.Button)(target));
                    this.OkButton.Click += new System.Windows.RoutedEventHandler(this.OkButtonClick);
                    break;
                default:
                    this.contentLoaded = true;
                    break;
            }
        }
    }
}
