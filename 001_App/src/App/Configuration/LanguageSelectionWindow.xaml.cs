/*
 * Builds a MainWindow and then either opens a file passed on the command line or shows this
 * window, where the user picks a language and one of three start options. The constructor creates
 * the MainWindow first because every later step sets or reads it: access level, application name,
 * settings table and title. With a file argument, the file extension picks which MainWindow page
 * opens. Without one, a preview window stays up for 1800 ms before this window loads. Changing the
 * language saves it to the settings XML and builds a new window with refresh set, which skips both
 * the file handling and the delay.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Threading;
using Telves.Comms.Core.DataFabric;
using System.IO;
using System.Linq.Expressions;
using System.Data;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    public sealed partial class LanguageSelectionWindow : Window
    {

        /// <summary>
        /// Created in the constructor and used by every handler; a language restart builds a new
        /// window, which creates its own MainWindow.
        /// </summary>
        internal MainWindow shell;
        internal bool hasFileArgument = false;

        public LanguageSelectionWindow(bool refresh)
        {
            shell = new MainWindow(refresh);
            // refresh is true only when a language change rebuilds this window, so the
            // command-line file is handled at most once per run.
            if (CalculatorApp.CommandLineArgs.Length > 0 && !refresh)
            {
                hasFileArgument = true;
                shell.hasStoredPassword = true;
                shell.HelpText = CalculatorApp.CommandLineArgs[0];
                // CpcSigner is chosen when this HaspInfo flag is set, Blackbox otherwise, and the
                // banner is updated to match before any page opens.
                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    shell.CurrentAccess = ViewModes.AccessLevel.CpcSigner;
                else
                    shell.CurrentAccess = ViewModes.AccessLevel.Blackbox;
                shell.UpdateProVersionBanner(shell.CurrentAccess, true);
                string ext = System.IO.Path.GetExtension(CalculatorApp.CommandLineArgs[0]).ToLowerInvariant();
                bool open = false;
                // The extension is compared in lower case, so ".PDF" counts as ".pdf".
                if (ext == ".xlsx" || ext == ".xlsm")
                {
                    // Each supported extension calls OnReconnectClick with a different MainWindow
                    // button as sender: BaudButton1 for spreadsheets, BaudButton2 for Word files,
                    // ModuleButton1 for PDF.
                    shell.OnReconnectClick(shell.BaudButton1, null);
                    shell.Show();
                    open = true;
                }
                if (ext == ".docx" || ext == ".doc")
                {
                    shell.OnReconnectClick(shell.BaudButton2, null);
                    shell.Show();
                    open = true;
                }
                if (ext == ".pdf")
                {
                    shell.OnReconnectClick(shell.ModuleButton1, null);
                    shell.Show();
                    open = true;
                }
                // No extension matched, so an error is shown and shutdown is requested; the
                // constructor still runs on past this block.
                if (!open)
                {
                    shell.ShowErrorMessage(CommonCore.Properties.Resources.sNepodporovanySoubor);
                    Application.Current.Shutdown();
                }
            }
            else
            {
                hasFileArgument = false;
                shell.hasStoredPassword = false;
            }

            shell.AppDomainName = AppDomain.CurrentDomain.FriendlyName;
            ExportProgressWindow splash = new ExportProgressWindow();
            // Names at indexes 1, 2 and 6 of ApplicationNames each get their own preview image;
            // any other name leaves the image as ExportProgressWindow sets it.
            if (shell.AppDomainName == ViewModes.ApplicationNames[1])
                splash.previewImage.Source = shell.LoadBitmap("pack://application:,,,/Resources/SplashGT.png");
            if (shell.AppDomainName == ViewModes.ApplicationNames[2])
                splash.previewImage.Source = shell.LoadBitmap("pack://application:,,,/Resources/SplashTt.png");
            if (shell.AppDomainName == ViewModes.ApplicationNames[6])
                splash.previewImage.Source = shell.LoadBitmap("pack://application:,,,/Resources/SplashPT.png");

            if (!hasFileArgument)
            {
                if (!refresh)
                {
                    splash.Show();
                    // Sleep blocks the UI thread, so the preview stays up for 1800 ms while
                    // nothing else runs; a file argument or a refresh skips both the display and
                    // the delay.
                    Thread.Sleep(1800);
                }
            }                            

            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            TitleLabel.Content = shell.BaseTitle;
            Title = shell.BaseTitle;
            Icon = shell.PreviewImage.Source;
            // LoadParamTable must run before ArchiveTable2 is read. Row 0 holds the stored
            // language index, and the handler is detached while it is applied so the restart
            // prompt does not fire.
            shell.LoadParamTable();
            LanguageCombo.SelectionChanged -= OnLanguageSelectionChanged;
            LanguageCombo.SelectedIndex = shell.ArchiveTable2.Rows[0].Field<int>(CalculatorApp.LanguageColumn);
            LanguageCombo.SelectionChanged += OnLanguageSelectionChanged;
            // Closed on every path, including when it was never shown.
            splash.Close();
            if (shell.OemVersion == OEM_Version.GorTechGA)
                FirstLanguageItem.Visibility = Visibility.Collapsed;
            if (shell.AppDomainName == ViewModes.ApplicationNames[2])
                FlagImage.Source = shell.LoadBitmap("pack://application:,,,/resources/gt-bar2.png");
        }

        public void OnEmptyCommandExecuted(Object sender, ExecutedRoutedEventArgs e)
        {

        }

        public void OnCloseCommandExecuted(Object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Whichever option is clicked, the banner is updated, MainWindow is shown and
        /// KeyChangePending is set before this window closes. The first option opens the setup
        /// wizard inside MainWindow's content host; the other two open the welcome page.
        /// </summary>
        internal void OnOptionBorderMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender == FirstOptionBorder)
            {
                shell.CurrentAccess = ViewModes.AccessLevel.Setup;
                shell.BackgroundImage.Visibility = Visibility.Collapsed;
                shell.TertiaryDetail = new WizardWindow(shell);
                shell.contentHost.Content = shell.TertiaryDetail.Content; 
            }
            if (sender == SecondOptionBorder)
            {
                shell.CurrentAccess = ViewModes.AccessLevel.Blackbox;
                shell.InitializeWelcomePage();
            }
            if (sender == ThirdOptionBorder)
            {
                shell.CurrentAccess = ViewModes.AccessLevel.CpcSigner;
                shell.InitializeWelcomePage();
            }
            shell.UpdateProVersionBanner(shell.CurrentAccess, true);
            shell.Show();
            shell.KeyChangePending = true;
            Close();
        }

        /// <summary>
        /// OK writes the new index into every row and saves the table with its schema. Cancel puts
        /// back row 0's stored index, with the handler detached so the prompt does not reopen.
        /// </summary>
        private void OnLanguageSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (shell.ShowConfirmDialog(CommonCore.Properties.Resources.sRestartJazyk) == PARAM.EventReturn.OK)
            {
                shell.KeyChangePending = true;
                foreach (DataRow row in shell.ArchiveTable2.Rows)
                    row.SetField<int?>(CalculatorApp.LanguageColumn, LanguageCombo.SelectedIndex);
                shell.ArchiveTable2.TableName = CalculatorApp.SettingsTableName;
                shell.ArchiveTable2.WriteXml(shell.ConfigFolder + CalculatorApp.SettingsFileName, XmlWriteMode.WriteSchema);
                var restartedWindow = new LanguageSelectionWindow(true);
                restartedWindow.Show();
                Close();

            }
            else
            {
                LanguageCombo.SelectionChanged -= OnLanguageSelectionChanged;
                LanguageCombo.SelectedIndex = shell.ArchiveTable2.Rows[0].Field<int>(CalculatorApp.LanguageColumn);
                LanguageCombo.SelectionChanged += OnLanguageSelectionChanged;
            }
        }

        /// <summary>
        /// Any key except Escape opens the dropdown, so the list appears as soon as the user types
        /// or navigates.
        /// </summary>
        private void OnLanguageComboPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
                ((ComboBox)sender).IsDropDownOpen = true;
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            // Runs on every close, including after an option is chosen or a language restart;
            // ExitIfAllowed on MainWindow handles what follows.
            shell.ExitIfAllowed();
        }
    }


}
