/*
 * Shows a message window whose title, icon and buttons come from a kind code: 0 is an information
 * box with OK, 1 an error box with OK and sometimes a key-copy button, and 2 a Yes/No question.
 * Both constructors call InitializeDialog first, and the four-argument one then adds a file path
 * panel that can copy the file to the clipboard or open it through an external process. Button
 * clicks, the Return key and the confirm command store the answer in the public Outcome object.
 */
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using AHoHASP;

namespace App.ParamEditor {
    /// <summary>
    ///     Interaction logic for MessageDialog.xaml
    /// </summary>
    public sealed partial class MessageDialog {
        /// <summary>
        /// Owner window that supplies the bitmaps, the title suffix, LastError and error display;
        /// it is set in InitializeDialog.
        /// </summary>
        private MainWindow _root;
        /// <summary>
        /// Set only by the four-argument constructor, so it stays null with the three-argument one.
        /// </summary>
        private string _pathFile;
        /// <summary>
        /// Result starts as MessageBoxResult.None and keeps that value when OK or the key-copy
        /// button closes the dialog.
        /// </summary>
        public ResultHolder Outcome = new ResultHolder();
        public MessageDialog(MainWindow k, string q, int @as) {
            InitializeDialog(k, q, @as);
        }
        internal MessageDialog(MainWindow k, string q, int @as, string by) {
            InitializeDialog(k, q, @as);
            _pathFile = by;
            // An empty path keeps the header hidden, but the detail panel below is still shown.
            bool @do = _pathFile != string.Empty;
            if (@do) {
                DetailHeader.Visibility = Visibility.Visible;
                DetailText.Text = _pathFile;
            }

            // This has to run after InitializeDialog, because that method collapses DetailPanel as
            // its last step.
            DetailPanel.Visibility = Visibility.Visible;
            ClipboardIcon.Visibility = Visibility.Collapsed;
        }

        internal void InitializeDialog(MainWindow k, string q, int @as) {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            _root = k;
            AlwaysContinueCheckBox.Visibility = Visibility.Collapsed;
            NoButton.Visibility = Visibility.Collapsed;
            YesButton.Visibility = Visibility.Collapsed;
            OkButton.Visibility = Visibility.Collapsed;
            CopyKeyButton.Visibility = Visibility.Collapsed;
            MessageText.Text = q;
            HeaderIcon.Source = (ImageSource)_root.LoadBitmap(StringLookup.ws(-787185797));
            // Any other kind value leaves every button collapsed and the Title unset.
            switch (@as) {
                case 0:
                    Title = CommonCore.Properties.Resources.sInfo + _root.GetNameSuffix(false);
                    IconImage.Source = (ImageSource)_root.LoadBitmap(StringLookup.ws(-787196547));
                    OkButton.Visibility = Visibility.Visible;
                    break;
                case 1:
                    Title = CommonCore.Properties.Resources.sChyba + _root.GetNameSuffix(false);
                    IconImage.Source = (ImageSource)_root.LoadBitmap(StringLookup.ws(-787196563));
                    OkButton.Visibility = Visibility.Visible;
                    // The key-copy button appears only when an error text is stored and
                    // jeTovarniKlic is true.
                    bool @if = _root.LastError != string.Empty && HASP.HaspInfo.jeTovarniKlic;
                    if (@if) {
                        CopyKeyButton.Visibility = Visibility.Visible;
                    }

                    break;
                case 2:
                    Title = CommonCore.Properties.Resources.sInfo + _root.GetNameSuffix(false);
                    IconImage.Source = (ImageSource)_root.LoadBitmap(StringLookup.ws(-787196579));
                    YesButton.Visibility = Visibility.Visible;
                    NoButton.Visibility = Visibility.Visible;
                    bool @is = HASP.HaspInfo.jeTovarniKlic;
                    if (@is) {
                        AlwaysContinueCheckBox.Visibility = Visibility.Visible;
                        AlwaysContinueCheckBox.ToolTip = _root.BuildErrorPanel(CommonCore.Properties.Resources.sCheckPokracujVzdy);
                    }

                    break;
            }

            // These collapses run for every kind; the four-argument constructor shows the panels
            // again afterwards.
            DetailHeader.Visibility = Visibility.Collapsed;
            HeaderPanel.Visibility = Visibility.Collapsed;
            DetailPanel.Visibility = Visibility.Collapsed;
        }

        public void OnCommandExecuted(object k, ExecutedRoutedEventArgs q) { }

        void OnButtonClick(object k, RoutedEventArgs q) {
            // This is read before any branch, so the checkbox state is recorded for every button,
            // even when the checkbox is hidden.
            Outcome.RememberChoice = AlwaysContinueCheckBox.IsChecked.Value;
            bool by = k == OkButton;
            if (by) {
                // Close does not leave the handler, so the later checks still run and LastError is
                // cleared at the end for every button.
                Close();
            }

            bool @for = k == CopyKeyButton;
            if (@for) {
                // The stored error is shown before the line at the end of this method clears
                // LastError.
                _root.ShowError(_root.LastError);
                Close();
            }

            bool @if = k == YesButton;
            if (@if) {
                Outcome.Result = MessageBoxResult.Yes;
                Close();
            }

            bool @or = k == NoButton;
            if (@or) {
                Outcome.Result = MessageBoxResult.No;
                Close();
            }

            _root.LastError = string.Empty;
        }

        /// <summary>
        /// Always records Yes, whatever the kind, so pressing Return in an information box also
        /// gives Yes.
        /// </summary>
        internal void ConfirmAndClose() {
            Outcome.Result = MessageBoxResult.Yes;
            Close();
        }

        internal void CopyFileToClipboard(string k) {
            ClipboardIcon.Visibility = Visibility.Visible;
            try {
                // A missing file or any exception shows the same bitmap key as the error dialog
                // icon; on success the clipboard gets a one-entry file drop list.
                bool by = File.Exists(k);
                if (by) {
                    StringCollection @as = new StringCollection();
                    @as.Add(k);
                    Clipboard.SetFileDropList(@as);
                    ClipboardIcon.Source = (ImageSource)_root.LoadBitmap(StringLookup.ws(-787196612));
                } else {
                    ClipboardIcon.Source = (ImageSource)_root.LoadBitmap(StringLookup.ws(-787196563));
                }
            } catch {
                ClipboardIcon.Source = (ImageSource)_root.LoadBitmap(StringLookup.ws(-787196563));
            }
        }

        void OnCopyPathClick(object k, RoutedEventArgs q) {
            CopyFileToClipboard(_pathFile);
        }

        void OnWindowKeyDown(object k, KeyEventArgs q) {
            // This tests the live keyboard state, not the event's key, so any key pressed while
            // Return is held down confirms the dialog.
            bool @in = Keyboard.IsKeyDown(Key.Return);
            if (@in) {
                ConfirmAndClose();
            }
        }

        void OnConfirmCommandExecuted(object k, ExecutedRoutedEventArgs q) {
            ConfirmAndClose();
        }

        void OnPathLinkClick(object k, RoutedEventArgs q) {
            // DetailText holds _pathFile only when the four-argument constructor received a
            // non-empty path.
            string path = DetailText.Text;
            bool exists = File.Exists(path);
            if (exists) {
                // The path sits between two looked-up strings and is passed as arguments to a
                // process whose name is also looked up; nothing starts if the file is missing.
                string arguments = StringLookup.ws(-787196595) + path + StringLookup.ws(-787205620);
                Process.Start(StringLookup.ws(-787191465), arguments);
            }
        }

        /// <summary>
        /// Answer and remember-choice flag filled in by OnButtonClick and ConfirmAndClose.
        /// </summary>
        public sealed class ResultHolder {
            public MessageBoxResult Result;

            public bool RememberChoice;
        }
    }
}
