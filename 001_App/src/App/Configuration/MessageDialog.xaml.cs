/*
 * Two WPF windows that rely on MainWindow for images, titles, tooltips, error display and device
 * access. MessageDialog picks its icon, title and visible buttons from a numeric type. It stores
 * the user's choice in its public Result object, which a caller can read once the dialog closes.
 * It can also show a file path that the user can open in Explorer or copy to the clipboard.
 * DeviceCommandWindow sends command 38 when it opens and command 39 or 40 on button clicks through
 * MainWindow.ExecuteCommandAsync, then writes the first two reply strings into two read-only
 * boxes; failures go to MainWindow.HandleNackError.
 */
using static AHoHASP.HASP;
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Configuration
{
    /// <summary>
    /// Interakční logika pro MessageDialog.xaml
    /// </summary>
    public sealed partial class MessageDialog : Window
    {
        /// <summary>
        /// Holds the dialog outcome; Answer keeps the enum default, MessageBoxResult.None, until
        /// Yes, No or Enter sets it.
        /// </summary>
        public sealed class DialogState
        {
            public MessageBoxResult Answer;
            /// <summary>
            /// Copied from the checkbox on every button click, including when the checkbox is
            /// collapsed.
            /// </summary>
            public bool AlwaysContinue;
        }

        #region PROMENNE

        private MainWindow _main;
        private string _path;

        /// <summary>
        /// Created with the dialog, so a caller reading Result after closing never gets null.
        /// </summary>
        public DialogState Result = new DialogState();

        #endregion PROMENNE

        #region PUBLIC FUNKCE

        /// <summary>
        /// init okna
        /// </summary>
        /// <param name="msg">text zpravy</param>
        /// <param name="type">typ 0-info, 1-error, 2-warning</param>
        public MessageDialog(MainWindow main, string msg, int type)
        {
            SetupDialog(main, msg, type);
        }

        /// <summary>
        /// init okna
        /// </summary>
        /// <param name="msg">text zpravy</param>
        /// <param name="type">typ 0-info, 1-error, 2-warning</param>
        internal MessageDialog(MainWindow main, string msg, int type, string pathFile)
        {
            // SetupDialog runs first because it calls InitializeComponent and collapses FileLabel
            // and FileDropPanel; the lines below re-show them, so running them first would leave
            // both hidden.
            SetupDialog(main, msg, type);
            _path = pathFile;
            // An empty path keeps the label hidden, but the drop panel below is shown either way.
            if (_path != string.Empty)
            {
                FileLabel.Visibility = Visibility.Visible;
                FilePathText.Text = _path;
            }

            FileDropPanel.Visibility = Visibility.Visible;
            // The status image stays hidden until CopyFileToClipboard runs and shows a success or
            // error icon.
            DropStatusImage.Visibility = Visibility.Collapsed;
        }

        #endregion PUBLIC FUNKCE

        #region PRIVATE FUNKCE

        internal void SetupDialog(MainWindow mW, string msg, int type)
        {
            // Must run before any named element such as OkButton is touched.
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            _main = mW;

            // Every button starts collapsed and the switch shows only those the type needs; a type
            // other than 0, 1 or 2 leaves all buttons hidden and no icon set.
            AlwaysContinueCheckBox.Visibility = Visibility.Collapsed;
            YesButton.Visibility = Visibility.Collapsed;
            NoButton.Visibility = Visibility.Collapsed;
            OkButton.Visibility = Visibility.Collapsed;
            ProceedButton.Visibility = Visibility.Collapsed;

            MessageText.Text = msg;
            HeaderImage.Source = (ImageSource)_main.LoadBitmap("header");
            switch (type)
            {
                case 0:
                    Title = CommonCore.Properties.Resources.sInfo + _main.GetDisplayFileName(false);
                    IconImage.Source = (ImageSource)_main.LoadBitmap("info");
                    OkButton.Visibility = Visibility.Visible;
                    break;

                case 1:
                    Title = CommonCore.Properties.Resources.sChyba + _main.GetDisplayFileName(false);
                    IconImage.Source = (ImageSource)_main.LoadBitmap("error");
                    OkButton.Visibility = Visibility.Visible;
                    // Proceed appears only when MainWindow holds a stored error stack and
                    // HaspInfo.jeTovarniKlic is true.
                    if (_main.LastErrorStack != string.Empty && HaspInfo.jeTovarniKlic)
                    {
                        ProceedButton.Visibility = Visibility.Visible;
                    }
                    break;

                case 2:
                    // The warning type reuses the sInfo title prefix but asks Yes or No instead of
                    // showing OK.
                    Title = CommonCore.Properties.Resources.sInfo + _main.GetDisplayFileName(false);
                    IconImage.Source = (ImageSource)_main.LoadBitmap("warning");
                    YesButton.Visibility = Visibility.Visible;
                    NoButton.Visibility = Visibility.Visible;
                    if (HaspInfo.jeTovarniKlic)
                    {
                        AlwaysContinueCheckBox.Visibility = Visibility.Visible;
                        AlwaysContinueCheckBox.ToolTip = _main.CreateErrorBanner(CommonCore.Properties.Resources.sCheckPokracujVzdy);
                    }
                    break;
            }
            FileLabel.Visibility = Visibility.Collapsed;
            DetailsPanel.Visibility = Visibility.Collapsed;
            FileDropPanel.Visibility = Visibility.Collapsed;
        }

        public void OnYesCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            SetYesAndClose();
        }

        public void OnCloseCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Result.AlwaysContinue = (bool)AlwaysContinueCheckBox.IsChecked;

            if (sender == OkButton)
            {
                Close();
            }
            // Proceed hands the stored stack to ShowErrorMessage before the dialog closes.
            if (sender == ProceedButton)
            {
                _main.ShowErrorMessage(_main.LastErrorStack);
                Close();
            }

            if (sender == YesButton)
            {
                Result.Answer = MessageBoxResult.Yes;
                Close();
            }

            if (sender == NoButton)
            {
                Result.Answer = MessageBoxResult.No;
                Close();
            }

            // Runs after any button, so a later error dialog shows Proceed only if a new stack has
            // been stored.
            _main.LastErrorStack = string.Empty;
        }

        private void frameMsg_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Checks the live keyboard state rather than e.Key. Enter answers Yes whatever the
            // dialog type, so even an info dialog returns Answer Yes.
            if (Keyboard.IsKeyDown(Key.Enter))
            {
                SetYesAndClose();
            }
        }

        /// <summary>
        /// Shared by the Yes command and the Enter key so both record the same answer.
        /// </summary>
        internal void SetYesAndClose()
        {
            Result.Answer = MessageBoxResult.Yes;

            Close();
        }

        private void OpenFolder(object sender, RoutedEventArgs e)
        {
            string path = FilePathText.Text;
            // A missing file does nothing, so Explorer is never asked to select a path that isn't
            // there.
            if (!File.Exists(path))
            {
                return;
            }
            // The quotes keep a path with spaces whole. For example, C:\logs\a b.txt becomes
            // /select, "C:\logs\a b.txt", which opens the folder with that file highlighted.
            string args = $@"/select, ""{path}""";
            Process.Start("explorer.exe", args);
        }

        private void CopyFileButton_Click(object sender, RoutedEventArgs e)
        {
            CopyFileToClipboard(_path);
        }

        internal void CopyFileToClipboard(string path)
        {
            bool file_exists;
            // Shown before the attempt so every outcome ends with an icon; exceptions from
            // File.Exists or the clipboard land in the catch and show the error image.
            DropStatusImage.Visibility = Visibility.Visible;
            try
            {
                file_exists = File.Exists(path);
                if (file_exists)
                {
                    StringCollection arr = new StringCollection();
                    arr.Add(path);
                    // Puts the file itself on the clipboard as a drop list, so pasting in Explorer
                    // copies the file rather than its path text.
                    Clipboard.SetFileDropList(arr);
                    DropStatusImage.Source = (ImageSource)_main.LoadBitmap("success");
                }
                else
                {
                    DropStatusImage.Source = (ImageSource)_main.LoadBitmap("error");
                }
            }
            catch
            {
                DropStatusImage.Source = (ImageSource)_main.LoadBitmap("error");
            }
        }

        #endregion PRIVATE FUNKCE
    }

    /// <summary>
    /// Interaction logic for DeviceCommandWindow.xaml
    /// </summary>
    public sealed partial class DeviceCommandWindow : Window
    {
        #region PROMENNE

        private MainWindow _main;

        #endregion PROMENNE

        #region PUBLIC FUNKCE

        public DeviceCommandWindow(MainWindow main)
        {
            InitializeComponent();
            _main = main;
            // Called after InitializeComponent so MainWindow can adjust a fully built window.
            _main.ConfigureDialogWindow(this);

            // LoadInitialData is async void, so the constructor continues without waiting. The
            // boxes are made read-only and limited before the device reply arrives.
            LoadInitialData();
            FirstValueBox.IsReadOnly = true;
            SecondValueBox.IsReadOnly = true;

            FirstValueBox.ToolTip = _main.CreateErrorBanner(CommonCore.Properties.Resources.sRezimZobrazeniMereni);
            SecondValueBox.ToolTip = _main.CreateErrorBanner(CommonCore.Properties.Resources.sRezimZaznamu);

            // MaxLength limits only typed input; text set by ShowReadData is not cut to 12
            // characters.
            FirstValueBox.MaxLength = 12;
            SecondValueBox.MaxLength = 12;
        }

        #endregion PUBLIC FUNKCE

        #region PRIVATE FUNKCE

        public void OnCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }

        private void OnCloseCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Async void lets CommandButton_Click return at once, so every exception must be caught
        /// here and passed to HandleNackError.
        /// </summary>
        private async void RunButtonCommand(object sender)
        {
            try
            {
                // Each branch logs sPrikazProveden only after the reply has been shown; a failure
                // in either step skips the log.
                if (sender == ReadButton)
                {
                    structReadData dataRX = await _main.ExecuteCommandAsync((COMMAND)39, default(SUB_COMMAND), null);
                    ShowReadData(dataRX);

                    _main.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }

                if (sender == ClearButton)
                {
                    structReadData dataRX = await _main.ExecuteCommandAsync((COMMAND)40, default(SUB_COMMAND), null);
                    ShowReadData(dataRX);

                    _main.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
            }
            catch (Exception ex)
            {
                _main.HandleNackError(ex, true);
            }
        }

        private async void LoadInitialData()
        {
            try
            {
                // Initial read when the window opens, sent with the default subcommand and no
                // extra data.
                structReadData dataRX = await _main.ExecuteCommandAsync((COMMAND)38, default(SUB_COMMAND), null);
                ShowReadData(dataRX);
            }
            catch (Exception ex)
            {
                _main.HandleNackError(ex, true);
            }
        }

        private void CommandButton_Click(object sender, RoutedEventArgs e)
        {
            RunButtonCommand(sender);
        }

        internal void ShowReadData(structReadData data)
        {
            // Expects dataObject to be a string array with at least two items; any other shape
            // throws into the caller's catch and HandleNackError.
            FirstValueBox.Text = ((string[])data.dataObject)[0];
            SecondValueBox.Text = ((string[])data.dataObject)[1];
        }

        #endregion PRIVATE FUNKCE
    }
}
