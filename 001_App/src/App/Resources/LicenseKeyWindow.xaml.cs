/*
 * Shows the license key details and lets the user switch the software variant or the OEM
 * selection. The constructor takes the device image, device id and device version from the owning
 * MainWindow. It uses the version to look up names in Constants.NameByOEM, then fills each name
 * panel with a min–max version range or collapses that panel. RefreshLicenseInfo copies
 * AHoHASP.HASP.HaspInfo into the labels and radio buttons. The two preview mouse handlers first
 * ask the user through mainWindow.PromptUser. On Yes they apply the change, open a new
 * StartupWindow and close the main window; on No they swallow the click.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using static AHoHASP.HASP;
using Telves.Comms.Core;

namespace App.Resources
{
    /// <summary>
    /// Interakční logika třídy LicenseKeyWindow.xaml
    /// </summary>
    public sealed partial class LicenseKeyWindow : Window
    {
        /// <summary>
        /// Owner window, set once in the constructor; every device value shown here comes from it,
        /// and the restart paths close it.
        /// </summary>
        private MainWindow mainWindow;

        public LicenseKeyWindow(MainWindow owner)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            // Hidden by default; RefreshLicenseInfo makes it visible only for the UNLIMITED
            // variant.
            variantBorder.Visibility = Visibility.Collapsed;
            // The file version comes first, and one of two suffixes is appended depending on
            // whether the operating system is 64-bit.
            platformLabel.Content = GetAppVersion();
            if (Environment.Is64BitOperatingSystem)
            {
                platformLabel.Content += ResourceLookup.jl(1752820802);
            }
            else
            {
                platformLabel.Content += ResourceLookup.jl(1752820818);
            }

            productImage.Source = mainWindow.LeftImage.Source;
            serialText.Text = mainWindow.DeviceId;
            // The device id is appended to a fixed prefix; RelativeOrAbsolute lets the constructor
            // accept the result whether or not it forms an absolute address.
            websiteLink.NavigateUri = new System.Uri(ResourceLookup.jl(1752820834) + mainWindow.DeviceId, System.UriKind.RelativeOrAbsolute);
            radioPanel.Visibility = Visibility.Collapsed;
            RefreshLicenseInfo();
            // Each name is looked up by a key and then by the device version cast to int, so every
            // table must have an entry for every version value.
            string sProgramName = Telves.Comms.Core.Constants.NameByOEM[ResourceLookup.jl(1752820849)][(int)mainWindow.DeviceVersion];
            string sKeyName = Telves.Comms.Core.Constants.NameByOEM[ResourceLookup.jl(1752820766)][(int)mainWindow.DeviceVersion];
            string sBaseName = Telves.Comms.Core.Constants.NameByOEM[ResourceLookup.jl(1752820789)][(int)mainWindow.DeviceVersion];
            string sMSName = Telves.Comms.Core.Constants.NameByOEM[ResourceLookup.jl(1752820776)][(int)mainWindow.DeviceVersion];

            // With both program and key names, they are joined with a separator; with only one,
            // that one is used; with neither, the combined name stays empty.
            string sCelkovyNazevKey = string.Empty;
            if ((sProgramName != string.Empty) && (sKeyName != string.Empty))
            {
                sCelkovyNazevKey = sProgramName + ResourceLookup.jl(1752816639) + sKeyName;
            }
            else
            {
                if (sProgramName != string.Empty)
                {
                    sCelkovyNazevKey = sProgramName;
                }

                if (sKeyName != string.Empty)
                {
                    sCelkovyNazevKey = sKeyName;
                }
            }
            // These version checks run after the combination above, so they replace whatever name
            // was built for SHARE, NORM and HUXLEY_NORM.
            if (mainWindow.DeviceVersion == Enums.OEM_Version.SHARE)
            {
                sCelkovyNazevKey = ResourceLookup.jl(1752820930);
            }

            if ((mainWindow.DeviceVersion == Enums.OEM_Version.NORM) || (mainWindow.DeviceVersion == Enums.OEM_Version.HUXLEY_NORM))
            {
                sCelkovyNazevKey = ResourceLookup.jl(1752820965);
            }

            if (mainWindow.DeviceVersion == Enums.OEM_Version.CLALUX)
            {
                sMSName = ResourceLookup.jl(1752820876);
            }

            // Panel visibility depends only on the looked-up program and key names, not on the
            // overrides above. A version with both names empty still hides the panel.
            if ((sProgramName != string.Empty) || (sKeyName != string.Empty))
            {
                oemNameLabel.Content = sCelkovyNazevKey + ResourceLookup.jl(1752820909);
                oemVersionRangeLabel.Content = GetMinVersionText(TYPSW.SW756MASTER) + ResourceLookup.jl(1752816851) + GetMaxVersionText(TYPSW.SW756MASTER) + ResourceLookup.jl(1752820924) + GetMaxVersionText(TYPSW.SW756CODE);
                oemNameDetailLabel.Content = sCelkovyNazevKey + ResourceLookup.jl(1752820918);
                oemVersionDetailLabel.Content = GetMinVersionText(TYPSW.SW756ENGINE) + ResourceLookup.jl(1752816851) + GetMaxVersionText(TYPSW.SW756ENGINE) + ResourceLookup.jl(1752820924) + GetMaxVersionText(TYPSW.SW756SCANNER);
            }
            else
            {
                oemPanel.Visibility = Visibility.Collapsed;
            }

            // This check sees sMSName after the CLALUX override, so CLALUX shows this panel even
            // if its table entry is empty.
            if (sMSName != string.Empty)
            {
                secondaryNameLabel.Content = sMSName + ResourceLookup.jl(1752820909);
                secondaryRangeLabel.Content = GetMinVersionText(TYPSW.SW756PARAM) + ResourceLookup.jl(1752816851) + GetMaxVersionText(TYPSW.SW756PARAM) + ResourceLookup.jl(1752820924) + GetMaxVersionText(TYPSW.SW756PARAM);
                secondaryNameDetailLabel.Content = sMSName + ResourceLookup.jl(1752820918);
                secondaryVersionDetailLabel.Content = GetMinVersionText(TYPSW.SW756DATAFABRIC) + ResourceLookup.jl(1752816851) + GetMaxVersionText(TYPSW.SW756DATAFABRIC) + ResourceLookup.jl(1752820924) + GetMaxVersionText(TYPSW.SW756DATAFABRIC);
            }
            else
            {
                secondaryPanel.Visibility = Visibility.Collapsed;
            }

            if (sBaseName != string.Empty)
            {
                thirdNameLabel.Content = sBaseName + ResourceLookup.jl(1752820909);
                thirdRangeLabel.Content = GetMinVersionText(TYPSW.SW756MYIO) + ResourceLookup.jl(1752816851) + GetMaxVersionText(TYPSW.SW756MYIO) + ResourceLookup.jl(1752820924) + GetMaxVersionText(TYPSW.SW756MYIO);
                thirdNameDetailLabel.Content = sBaseName + ResourceLookup.jl(1752820918);
                thirdVersionDetailLabel.Content = GetMinVersionText(TYPSW.SW756DATABASE) + ResourceLookup.jl(1752816851) + GetMaxVersionText(TYPSW.SW756DATABASE) + ResourceLookup.jl(1752820924) + GetMaxVersionText(TYPSW.SW756DATABASE);
            }
            else
            {
                thirdPanel.Visibility = Visibility.Collapsed;
            }
        }

        private RadioButton[] oemRadioButtons = new RadioButton[7];

        /// <summary>
        /// Indexes Constants.MaxVerzeSW by the enum's integer value and formats it with the
        /// invariant culture, so the text does not change with the user's regional settings.
        /// </summary>
        internal string GetMaxVersionText(TYPSW type)
        {
            var text = Constants.MaxVerzeSW[(int)type]
                    .ToString(ResourceLookup.jl(1752821059), System.Globalization.CultureInfo.InvariantCulture);
            return text;
        }

        /// <summary>
        /// Same as GetMaxVersionText but reads Constants.MinVerzeSW.
        /// </summary>
        internal string GetMinVersionText(TYPSW type)
        {
            var text = Constants.MinVerzeSW[(int)type]
                    .ToString(ResourceLookup.jl(1752821059), System.Globalization.CultureInfo.InvariantCulture);
            return text;
        }

        /// <summary>
        /// Reads the file version of the running assembly's file. Any exception during the lookup
        /// falls back to Strings.Label107, so the caller always gets a value to display.
        /// </summary>
        public static string GetAppVersion()
        {
            string version;
            try
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                System.Diagnostics.FileVersionInfo versionInfo =
                    System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
                version = versionInfo.FileVersion;
            }
            catch (Exception)
            {
                version = Strings.Label107;
            }

            return version;
        }

        private void IgnoredCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void CloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Sets ActivationPending, then calls CheckLicense(true), writes the variant, and calls
        /// CheckLicense(false). Only a branch whose radio is both the sender and checked writes a
        /// lower-key variant. A sender outside these four, such as trialRadio, leaves the key
        /// unchanged but still runs both CheckLicense calls.
        /// </summary>
        internal void ApplyVariantSelection(object sender)
        {
            mainWindow.ActivationPending = true;
            mainWindow.CheckLicense(true);
            if (sender == basicRadio && basicRadio.IsChecked == true)
            {
                AHoHASP.HASP.HaspInfo.SetLowerKey(HASP_Info.VARIANT_SW.NONE);
            }

            if (sender == standardRadio && standardRadio.IsChecked == true)
            {
                AHoHASP.HASP.HaspInfo.SetLowerKey(HASP_Info.VARIANT_SW.LOW);
            }

            if (sender == professionalRadio && professionalRadio.IsChecked == true)
            {
                AHoHASP.HASP.HaspInfo.SetLowerKey(HASP_Info.VARIANT_SW.MEDIUM);
            }

            if (sender == enterpriseRadio && enterpriseRadio.IsChecked == true)
            {
                AHoHASP.HASP.HaspInfo.SetLowerKey(HASP_Info.VARIANT_SW.HIGH);
            }

            // Read back from HaspInfo rather than from the radio, so the label shows whatever the
            // key now reports.
            variantLabel.Content = AHoHASP.HASP.HaspInfo.VariantaSW;
            mainWindow.CheckLicense(false);
        }

        /// <summary>
        /// Setting IsChecked from code does not go through the preview mouse handlers, so
        /// refreshing never triggers the confirmation prompt.
        /// </summary>
        internal void RefreshLicenseInfo()
        {
            ownerLabel.Content = AHoHASP.HASP.HaspInfo.MajitelKlice;
            variantLabel.Content = AHoHASP.HASP.HaspInfo.VariantaSW;
            serialNumberLabel.Content = AHoHASP.HASP.HaspInfo.PoradoveCisloKlice;
            keyIdLabel.Content = string.Format(ResourceLookup.jl(1752821078), AHoHASP.HASP.HaspInfo.IDKlice);
            // Collapsed again on every refresh, so it stays hidden unless the current variant is
            // UNLIMITED.
            variantBorder.Visibility = Visibility.Collapsed;
            switch (AHoHASP.HASP.HaspInfo.VariantaSW)
            {
                case HASP_Info.VARIANT_SW.UNKNOWN:
                {
                    // An UNKNOWN variant replaces all four values read above with
                    // Strings.FetchLabel109().
                    ownerLabel.Content = Strings.FetchLabel109();
                    variantLabel.Content = Strings.FetchLabel109();
                    serialNumberLabel.Content = Strings.FetchLabel109();
                    keyIdLabel.Content = Strings.FetchLabel109();
                    break;
                }
                case HASP_Info.VARIANT_SW.NONE:
                {
                    basicRadio.IsChecked = true;
                    break;
                }
                case HASP_Info.VARIANT_SW.LOW:
                {
                    standardRadio.IsChecked = true;
                    break;
                }
                case HASP_Info.VARIANT_SW.MEDIUM:
                {
                    professionalRadio.IsChecked = true;
                    break;
                }
                case HASP_Info.VARIANT_SW.HIGH:
                {
                    enterpriseRadio.IsChecked = true;
                    break;
                }
                case HASP_Info.VARIANT_SW.UNLIMITED:
                {
                    variantBorder.Visibility = Visibility.Visible;
                    trialRadio.IsChecked = true;
                    break;
                }
                case HASP_Info.VARIANT_SW.CONN_NOTE:
                break;
            }
        }

        void WebsiteLink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var link = (Hyperlink)sender;
            var address = link.NavigateUri.ToString();
            // UseShellExecute makes the shell open the address with its default handler instead of
            // treating it as an executable path.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(address) { UseShellExecute = true });
            // Marks the navigation as handled so the window does not also try to navigate itself.
            e.Handled = true;
        }

        void VariantRadio_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The prompt text wraps the clicked radio's caption between two fixed pieces.
            if (mainWindow.PromptUser(ResourceLookup.jl(1752821099) + ((RadioButton) sender).Content + ResourceLookup.jl(1752822322)) ==
                Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes)
            {
                ((RadioButton) sender).IsChecked = true;
                // The radio is checked before the call because ApplyVariantSelection acts only on
                // a checked sender.
                ApplyVariantSelection(sender);
                mainWindow.ActivationPending = true;
                // After the change, a new StartupWindow is opened before the main window closes,
                // so the application restarts through its startup path.
                StartupWindow startupWindow =
                    new StartupWindow(true);
                startupWindow.Show();
                mainWindow.Close();
            }
            else
            {
                // Handling the preview event stops the radio from processing the press, so the
                // selection stays as it was.
                e.Handled = true;
            }
        }

        void OemRadio_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (mainWindow.PromptUser(ResourceLookup.jl(1752821099) + ((RadioButton) sender).Content + ResourceLookup.jl(1752822322)) ==
                Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes)
            {
                ((RadioButton) sender).IsChecked = true;
                mainWindow.ActivationPending = true;
                // Every row of ConfigTable gets the same field value: 0 for oemOneRadio through 6
                // for oemSevenRadio. If none of the seven is checked, the rows are left unchanged.
                foreach (DataRow row in mainWindow.ConfigTable.Rows)
                {
                    if (oemOneRadio.IsChecked == true)
                    {
                        row.SetField(ResourceLookup.jl(1752821002), (int?) 0);
                    }

                    if (oemTwoRadio.IsChecked == true)
                    {
                        row.SetField(ResourceLookup.jl(1752821002), (int?) 1);
                    }

                    if (oemThreeRadio.IsChecked == true)
                    {
                        row.SetField(ResourceLookup.jl(1752821002), (int?) 2);
                    }

                    if (oemFourRadio.IsChecked == true)
                    {
                        row.SetField(ResourceLookup.jl(1752821002), (int?) 3);
                    }

                    if (oemFiveRadio.IsChecked == true)
                    {
                        row.SetField(ResourceLookup.jl(1752821002), (int?) 4);
                    }

                    if (oemSixRadio.IsChecked == true)
                    {
                        row.SetField(ResourceLookup.jl(1752821002), (int?) 5);
                    }

                    if (oemSevenRadio.IsChecked == true)
                    {
                        row.SetField(ResourceLookup.jl(1752821002), (int?) 6);
                    }
                }

                // DataTable.WriteXml needs a table name, so the name is set right before writing.
                // WriteSchema stores the column definitions alongside the data.
                mainWindow.ConfigTable.TableName = ResourceLookup.jl(1752821023);
                mainWindow.ConfigTable.WriteXml(mainWindow.DataFolder2 + ResourceLookup.jl(1752821028), XmlWriteMode.WriteSchema);
                // An extra status message is shown only for the fourth, fifth and sixth OEM
                // choices, before the restart.
                if (oemFourRadio.IsChecked == true || oemFiveRadio.IsChecked == true ||
                    oemSixRadio.IsChecked == true)
                {
                    mainWindow.ShowStatusMessage(ResourceLookup.jl(1752821196));
                }

                // Same restart sequence as the variant handler: open a new StartupWindow, then
                // close the main window.
                StartupWindow startupWindow =
                    new StartupWindow(true);
                startupWindow.Show();
                mainWindow.Close();
            }
            else
            {
                e.Handled = true;
            }
        }
    }
}
