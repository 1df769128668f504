/*
 * Builds the start window where the user picks the interface language or how to begin, and creates
 * the MainWindow it hands off to. The constructor first routes a file passed at launch to one of
 * MainWindow's views by its extension. It then shows a splash, loads settings and selects the
 * saved language. Choosing an option border shows MainWindow and closes this window, while a
 * confirmed language change saves settings and replaces this window with one built with isRestart
 * true.
 */
using System;
using System.IO;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommonCore.Properties;
using static Telves.Comms.Core.Enums;

namespace App
{
    /// <summary>
    /// Interaction logic for LanguageWindow.xaml
    /// </summary>
    public sealed partial class LanguageWindow : Window
    {
        /// <summary>
        /// Created before anything else in the constructor; every handler here works through it,
        /// and it stays open after this window closes.
        /// </summary>
        internal MainWindow ViewModel;
        internal bool openedFromFile ;

        public LanguageWindow(bool isRestart)
        {
            ViewModel = new MainWindow(isRestart);

            // Only the first launch argument is used, and a restart ignores it, so switching
            // language does not reload the file.
            if (GridApplication.StartupArgs.Length > 0 && !isRestart)
            {
                openedFromFile = true;

                ViewModel.ExportPasswordSet = true;
                ViewModel.DroppedPath = GridApplication.StartupArgs[0];

                // The starting mode depends on the jeTovarniKlic flag: Open when it is set,
                // otherwise Existing.
                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                {
                    ViewModel.Device = DisplayMode.Cancel.Open ;
                }
                else
                {
                    ViewModel.Device = DisplayMode.Cancel.Existing;
                }

                ViewModel.ApplyState(ViewModel.Device, true);

                // GetExtension keeps the leading dot, and each test compares it with the string
                // returned by StringTable.Get ignoring case.
                var extension = Path.GetExtension(GridApplication.StartupArgs[0]);
                var handled = false;

                // Each matching branch presses a MainWindow button through OnResetClicked with
                // null event args, then shows MainWindow; handled records that some branch ran.
                if (string.Equals(extension, StringTable.Get(-434697077), StringComparison.OrdinalIgnoreCase) || string.Equals(extension, StringTable.Get(-434635085), StringComparison.OrdinalIgnoreCase))
                {
                    ViewModel.OnResetClicked(ViewModel.ArchiveButton, null);
                    ViewModel.Show();
                    handled = true;
                }
                if (string.Equals(extension, StringTable.Get(-434691984), StringComparison.OrdinalIgnoreCase) || string.Equals(extension, StringTable.Get(-434697087), StringComparison.OrdinalIgnoreCase))
                {
                    ViewModel.OnResetClicked(ViewModel.ReportButton, null);
                    ViewModel.Show();
                    handled = true;
                }
                if (string.Equals(extension, StringTable.Get(-434697060), StringComparison.OrdinalIgnoreCase))
                {
                    ViewModel.OnResetClicked(ViewModel.DataButton, null);
                    ViewModel.Show();
                    handled = true;
                }

                if (!handled)
                {
                    ViewModel.ShowMessage(CommonCore.Properties.Resources.sNepodporovanySoubor);
                    Application.Current.Shutdown();
                }
            }
            else
            {
                openedFromFile = false;
                ViewModel.ExportPasswordSet = false;
            }
            ViewModel.AppName = AppDomain.CurrentDomain.FriendlyName;

            #region splashscreen

            // The splash logo changes only when AppName equals entry 1, 2 or 6 of
            // DisplayMode.ProductNames; otherwise it keeps its default image.
            var splash = new SplashScreenModifierWindow();
    
            if (ViewModel.AppName == DisplayMode.ProductNames[1])
                splash.LogoImage.Source =(ImageSource) ViewModel.LoadIconImage(StringTable.Get(-434654390));

            if (ViewModel.AppName == DisplayMode.ProductNames[2])
                splash.LogoImage.Source = (ImageSource)ViewModel.LoadIconImage(StringTable.Get(-434691117));

            if (ViewModel.AppName == DisplayMode.ProductNames[6])
                splash.LogoImage.Source = (ImageSource)ViewModel.LoadIconImage(StringTable.Get(-434690980));

            if (!openedFromFile)
            {
                // The splash appears only on a normal start that has no launch file, and only when
                // the settings integer read here is 0; Sleep then holds the thread for 1800 ms
                // while it is visible.
                if ((!isRestart) && ViewModel.GetIntField(StringTable.Get(-434694089)) == 0)
                {
                    splash.Show();
                    System.Threading.Thread.Sleep(1800);
                }
            }

            #endregion
            

            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            TitleLabel.Content = ViewModel.ProductName;
            Title = ViewModel.ProductName;
            Icon = ViewModel.HeaderImage.Source;
            ViewModel.LoadRecordTable();
            // The handler is detached while the saved index is applied, so restoring the setting
            // does not prompt for a restart.
            LanguageComboBox.SelectionChanged -= new SelectionChangedEventHandler(OnLanguageSelectionChanged);
            // Reads the index from the first settings row, so LoadRecordTable must leave at least
            // one row; a stored 2 selects LanguageItem1, because index 0 is the flag item and 1
            // the OEM item.
            LanguageComboBox.SelectedIndex = ViewModel.SettingsTable.Rows[0].Field<int>(StringTable.Get(-434691486));
            LanguageComboBox.SelectionChanged += new SelectionChangedEventHandler(OnLanguageSelectionChanged);
            splash.Close();

            if (ViewModel.OemVersion == OEM_Version.Lanvovex)
            {
                OemLanguageItem.Visibility = Visibility.Collapsed;
            }

            if (ViewModel.AppName == DisplayMode.ProductNames[2])
                FlagImage.Source = (ImageSource)ViewModel.LoadIconImage(StringTable.Get(-434654351));
        }

        public void OnNoOpCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shared by the three option borders: sender picks the Device mode, and only New builds a
        /// ContentView and puts its content into tabContent.
        /// </summary>
        internal void OnOptionBorderMouseDown(object sender, MouseButtonEventArgs e)
        {

            if (sender == NewFileBorder)
            {
                ViewModel.Device = DisplayMode.Cancel.New;
                ViewModel.EmptyStateImage.Visibility = Visibility.Collapsed;

                ViewModel.SecondarySlot = new ContentView(ViewModel);
                ViewModel.tabContent.Content = ViewModel.SecondarySlot.Content;
            }
            if (sender == ExistingFileBorder)
            {
                ViewModel.Device = DisplayMode.Cancel.Existing;
                ViewModel.ShowWelcomeIfFirstRun();
            }
            if (sender == OpenFileBorder)
            {
                ViewModel.Device = DisplayMode.Cancel.Open;
                ViewModel.ShowWelcomeIfFirstRun();
            }

            ViewModel.ApplyState(ViewModel.Device, true);

            ViewModel.Show();
            // Set before Close, so it is already true when OnWindowClosed calls
            // OnStartWindowClosed.
            ViewModel.HardwareChangeShown = true;
            this.Close();
        }

        private void OnLanguageSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Accepting writes the new index to every settings row and saves the table; declining
            // keeps the stored language.
            if(ViewModel.AskUser(CommonCore.Properties.Resources.sRestartJazyk)== Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes)
            {
                            
                ViewModel.HardwareChangeShown = true;
                foreach (DataRow dataRow in ViewModel.SettingsTable.Rows)
                {
                    dataRow.SetField<int?>(StringTable.Get(-434691486), LanguageComboBox.SelectedIndex);
                }
                // DataTable.WriteXml needs a non-empty TableName, so it is set just before the
                // table is saved together with its schema.
                ViewModel.SettingsTable.TableName = StringTable.Get(-434680944);
                ViewModel.SettingsTable.WriteXml(ViewModel.SettingsFolder + StringTable.Get(-434680955), XmlWriteMode.WriteSchema);

                // Built with isRestart true, the new window skips launch arguments and the splash
                // and loads the language just saved.
                var reopened = new LanguageWindow(true);
                reopened.Show();
                this.Close();
            }
            else
            {
                // Puts the combo back on the stored index with the handler detached, so the revert
                // does not ask again.
                LanguageComboBox.SelectionChanged -= new SelectionChangedEventHandler(OnLanguageSelectionChanged);
                LanguageComboBox.SelectedIndex = ViewModel.SettingsTable.Rows[0].Field<int>(StringTable.Get(-434691486));
                LanguageComboBox.SelectionChanged += new SelectionChangedEventHandler(OnLanguageSelectionChanged);
            }
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            ViewModel.ExitApplication();
        }

        private void OnComboPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key except Escape opens the drop-down, so typing on the closed combo shows the
            // list.
            if (e.Key != Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
            }
        }
    }
}
