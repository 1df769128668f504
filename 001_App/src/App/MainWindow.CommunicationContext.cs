/*
 * Nested helpers of the main window that answer device-communication requests and small UI
 * actions. CommunicationContext works through the shared fields Owner, Device, Args and Sender.
 * Each of its handlers writes its answer into Args.DataObject, which may be a password/ID pair, a
 * time or an edited value. Most handlers also set Result to ParamChanged once the user confirms.
 * Each relay class holds a few public fields and one method that acts on them, so those fields
 * must be assigned before the method runs.
 */
namespace App
{
    public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        private sealed partial class CommunicationContext
        {
            /// <summary>
            /// Written to Result only when a handler supplied new data; on a cancelled dialog
            /// Result is left as it was.
            /// </summary>
            private const Telves.Comms.Core.DataFabric.PARAM.EventReturn ParamChanged = (Telves.Comms.Core.DataFabric.PARAM.EventReturn)1;
            private const Telves.Comms.Core.Enums.UROVEN_BEZPECNOSTI SecurityLevelZero = (Telves.Comms.Core.Enums.UROVEN_BEZPECNOSTI)0;
            private const Telves.Comms.Core.Enums.UROVEN_BEZPECNOSTI SecurityLevelOne = (Telves.Comms.Core.Enums.UROVEN_BEZPECNOSTI)1;

            /// <summary>
            /// Images are only ever switched to Visible here, never hidden, and a security level
            /// other than zero or one makes neither the center nor the right image visible.
            /// </summary>
            internal void UpdateVisibility()
            {
                if (Device.Kryptuj)
                    Owner.EncryptionImage.Visibility = System.Windows.Visibility.Visible;
                if (Device.InformaceZabezpeceniPristroj.UrovenBezpecosti == SecurityLevelOne)
                    Owner.CenterImage.Visibility = System.Windows.Visibility.Visible;
                if (Device.InformaceZabezpeceniPristroj.UrovenBezpecosti == SecurityLevelZero)
                    Owner.RightImage.Visibility = System.Windows.Visibility.Visible;
            }
            /// <summary>
            /// Args.DataObject is cast straight to string, so it must hold a string or null when
            /// this runs.
            /// </summary>
            internal void ShowChangeDataDialog()
            {
                ValueEntryWindow dialog = new ValueEntryWindow(Owner, default(global::App.DisplayMode.Create2), (string)Args.DataObject, 1);
                if (dialog.ShowDialog().GetValueOrDefault())
                {
                    Args.DataObject = dialog.Output.Ratio;
                    Result = ParamChanged;
                }
            }
            internal void ResolvePassword()
            {
                // The dialog is reached only in read-only mode with no stored password; otherwise
                // the stored Config pair is reused, so a non-empty password typed once is sent on
                // every later call without asking.
                if (Owner.Config.Password == string.Empty && Owner.isReadOnly)
                {
                    // The empty password with ID 801 is saved to Config, but since Config.Password
                    // stays empty this branch is taken again on the next call.
                    if (Owner.CheckTimeValidity())
                    {
                        Args.DataObject = new Telves.Comms.Core.DataFabric.Password_ID(string.Empty, (ushort)801);
                        Owner.Config.Password = string.Empty;
                        Owner.Config.Id = 801;
                        Result = ParamChanged;
                    }
                    else
                    {
                        StoragePasswordWindow dialog = new StoragePasswordWindow(Owner);
                        if (dialog.ShowDialog().GetValueOrDefault())
                        {
                            // The ID comes from the Tag of the chosen level item through
                            // Convert.ToUInt16, so the Tag must convert to a number from 0 to
                            // 65535 or the conversion throws.
                            Args.DataObject = new Telves.Comms.Core.DataFabric.Password_ID(dialog.PasswordBox.Password, System.Convert.ToUInt16(((System.Windows.Controls.ComboBoxItem)dialog.LevelComboBox.SelectedValue).Tag));
                            Owner.Config.Password = dialog.PasswordBox.Password;
                            Owner.Config.Id = System.Convert.ToUInt16(((System.Windows.Controls.ComboBoxItem)dialog.LevelComboBox.SelectedItem).Tag);
                            Result = ParamChanged;
                        }
                    }
                }
                else
                {
                    Args.DataObject = new Telves.Comms.Core.DataFabric.Password_ID(Owner.Config.Password, Owner.Config.Id);
                    Result = ParamChanged;
                }
            }
            /// <summary>
            /// Unlike ResolvePassword, this never sets Result; a cancelled dialog leaves
            /// Args.DataObject null.
            /// </summary>
            internal void RequestPassword()
            {
                bool needsKeyIndex = false;
                bool needsPassword = false;
                // A factory key forces key index 0, so in that case only the password can still be
                // missing.
                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    Owner.PgpKeyIndex = (ushort)0;

                // Each missing piece sets its own flag, and the flags tell the dialog which inputs
                // to ask for.
                if ((!Owner.PgpKeyIndex.HasValue || !Owner.PgpPasswordSet) && Owner.isReadOnly)
                {
                    if (!Owner.PgpKeyIndex.HasValue)
                        needsKeyIndex = true;
                    if (!Owner.PgpPasswordSet)
                        needsPassword = true;

                    if (Owner.CheckTimeValidity())
                    {
                        // Nothing is stored on Owner here, so the next call goes through the same
                        // check again.
                        Args.DataObject = new Telves.Comms.Core.DataFabric.Password_ID(string.Empty, (ushort)801);
                        Result = ParamChanged;
                    }
                    else
                    {
                        StoragePasswordWindow dialog = new StoragePasswordWindow(Owner, true, string.Concat(CommonCore.Properties.Resources.sZadejteHeslo, StringTable.Get(-434671531), CommonCore.Properties.Resources.sStorage), needsKeyIndex, needsPassword);
                        if (dialog.ShowDialog().GetValueOrDefault())
                        {
                            string password;
                            if (needsKeyIndex)
                                Owner.PgpKeyIndex = System.Convert.ToUInt16(((System.Windows.Controls.ComboBoxItem)dialog.LevelComboBox.SelectedValue).Tag);
                            if (needsPassword)
                            {
                                Owner.SetPgpPassword(dialog.PasswordBox.Password);
                                password = dialog.PasswordBox.Password;
                            }
                            else
                            {
                                // If a password was already set, Footer is sent instead of the
                                // dialog's password text.
                                password = Owner.Footer;
                            }
                            Args.DataObject = new Telves.Comms.Core.DataFabric.Password_ID(password, Owner.PgpKeyIndex.Value);
                        }
                        else
                        {
                            Args.DataObject = null;
                        }
                    }
                }
                else
                {
                    // This branch is also taken when isReadOnly is false, so PgpKeyIndex must
                    // already have a value there or .Value throws InvalidOperationException.
                    Args.DataObject = new Telves.Comms.Core.DataFabric.Password_ID(Owner.Footer, Owner.PgpKeyIndex.Value);
                }
            }
            internal void ShowDeviceTimeDialog()
            {
                string timeText = string.Empty;
                // Only an ElgasII driver supplies the device's current time; for any other sender
                // the dialog opens with empty text.
                if (Sender is Telves.Comms.Core.Drivers.ElgasII.ElgasIIDriver)
                    timeText = Owner.FormatTime(((Telves.Comms.Core.Drivers.ElgasII.ElgasIIDriver)Sender).requestFactory.elgasIIDevice.TimeDevice.GetDateTime());

                DateTimeDialog dialog = new DateTimeDialog(Owner, true, timeText);
                if (dialog.ShowDialog().GetValueOrDefault())
                {
                    Args.DataObject = dialog.Output.Time;
                    Result = ParamChanged;
                }
            }
            internal void ShowStatus()
            {
                Owner.StatusLabel.Content = Args.DataObject;
            }
        }
        private sealed class MessageRelay
        {
            public MainWindow owner;
            public string message;
            public int kind;
            public string path;
            internal void OpenDialog()
            {
                global::App.MessageDialog dialog = path == null ? new global::App.MessageDialog(owner, message, kind) : new global::App.MessageDialog(owner, message, kind, path);
                owner.ConfigureWindow(dialog);
                dialog.ShowDialog();
            }
        }
        private sealed class DetailedMessageRelay
        {
            public MainWindow Owner;
            public string Title;
            public string Message;
            /// <summary>
            /// ConfigureWindow runs before ShowDialog so its settings apply before the modal window
            /// appears.
            /// </summary>
            internal void ShowResult()
            {
                global::App.MessageDialog dialog = new global::App.MessageDialog(Owner, Title, 0, Message);
                Owner.ConfigureWindow(dialog);
                dialog.ShowDialog();
            }
        }
        private sealed class WindowCenterer
        {
            public System.Windows.Window Window;
            internal void CenterWindow()
            {
                // Only the primary screen is used. For example, a 1920×1080 screen and an 800×600
                // window give Left = 960 − 400 = 560 and Top = 540 − 300 = 240.
                double screenWidth = System.Windows.SystemParameters.PrimaryScreenWidth;
                double screenHeight = System.Windows.SystemParameters.PrimaryScreenHeight;
                double windowWidth = Window.Width;
                double windowHeight = Window.Height;
                Window.Left = screenWidth / 2d - windowWidth / 2d;
                Window.Top = screenHeight / 2d - windowHeight / 2d;
            }
        }
        private sealed class GridClickBinder
        {
            public System.Windows.FrameworkElementFactory ButtonFactory;
            public System.Windows.Controls.DataGrid DataGrid;
            internal void AttachClickHandler()
            {
                // The handler is registered on the factory, so every button created from this
                // template raises OnGridButtonClick.
                ButtonFactory.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(OnGridButtonClick));
            }
            internal void OnGridButtonClick(object sender, System.Windows.RoutedEventArgs e)
            {
                // Clearing the template removes row details for every row of the grid, not just
                // the clicked one.
                DataGrid.RowDetailsTemplate = null;
            }
        }
        private sealed class FileNameFilter
        {
            public string Filter;
            internal bool Matches(System.IO.FileInfo file)
            {
                string sName = file.Name;
                // Contains is ordinal and case-sensitive, so the filter "log" matches
                // "catalog.txt" but not "Log.txt". An empty filter matches every file, and a null
                // filter throws ArgumentNullException.
                return sName.Contains(Filter);
            }
        }
        private sealed class ListSelectionHighlighter
        {
            public MainWindow Owner;
            public int Index;
            internal void HighlightItems()
            {
                // All entries are reset to black first, so only the selected one ends up green.
                // Each item is cast to ListViewItem, so the list must hold ListViewItem objects
                // directly.
                for (int i = 0; i < Owner.Controller.logList.Items.Count; i++)
                    ((System.Windows.Controls.ListViewItem)Owner.Controller.logList.Items[i]).Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
                Owner.Controller.logList.SelectedIndex = Index;
                // The label shows a table string followed by the same index that was used for
                // selection.
                Owner.Controller.indexLabel.Content = StringTable.Get(-434687087) + Index.ToString();
                System.Windows.Controls.ListViewItem item = (System.Windows.Controls.ListViewItem)Owner.Controller.logList.SelectedItem;
                // BringIntoView runs after the selection so the highlighted entry is scrolled into
                // sight.
                item.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Green);
                item.BringIntoView();
            }
        }
        public struct PasswordId { public string Password; public ushort Id; }
        public struct ParseResult { public bool HasError; public object Value; }
        public delegate void ProgressUpdater();
        /// <summary>
        /// LayoutKind.Auto lets the runtime arrange the fields freely, so this struct cannot be
        /// passed to unmanaged code.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        private struct ReportFormat { public System.Text.StringBuilder Builder; public int Start; public int Length; }
        public struct FileSettings { public string Name; public int Index; }
    }
}
