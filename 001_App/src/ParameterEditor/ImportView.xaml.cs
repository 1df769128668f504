/*
 * Shows the key's license details and the program version in a window tied to a MainWindow, and
 * lets the user change the key variant or the slot number kept in the settings table. The
 * constructor fills the labels and calls RefreshLicenseInfo, which reads AHoHASP.HASP.HaspInfo and
 * checks the matching variant radio. Variant radio clicks go through RBButtons_Checked to
 * ApplyVariant, and slot radio clicks through RBusers_Checked to rbtnusers. Each change asks the
 * user first. On yes it opens a new MainWindow(true) and closes the old one; on no it sets the
 * radios back to the stored state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Diagnostics;
using System.Reflection;
using System.Data;
using ParameterEditor;

namespace App.ParamEditor
{
    /// <summary>
    /// Interaction logic for ImportView.xaml
    /// </summary>
    public sealed partial class ImportView : Window
    {
        /// <summary>
        /// Slot radios; the constructor replaces this array of five nulls with the real buttons.
        /// </summary>
        RadioButton[] rbutton = new RadioButton[5];

        /// <summary>
        /// The owning main window. It supplies layout, images, the settings table, the data folder
        /// and the confirmation dialog, and it is closed once a change is accepted.
        /// </summary>
        MainWindow licence;
        
        public ImportView(MainWindow p)
        {
            this.InitializeComponent();
            // This must come after InitializeComponent, because the named controls are only set
            // there.
            rbutton = new RadioButton[] { slotNoneRadio, slot1Radio, slot2Radio, slot3Radio, slot4Radio };
            licence = p;
            licence.ConfigureWindowLayout(this);
            trialBorder.Visibility = Visibility.Hidden;
            versionLabel.Content = GetFileVersion();
            // The suffix follows the bitness of the operating system, not of the running process.
            if (Environment.Is64BitOperatingSystem)
                versionLabel.Content += " (64Bit version)";
            else
                versionLabel.Content += " (32Bit version)";
            logoImage.Source = licence.PreviewImage.Source;
            siteText.Text = licence.ModelName;
            websiteLink.NavigateUri = new Uri("http://www." + licence.ModelName);
            assignmentPanel.Visibility = Visibility.Hidden;
            RefreshLicenseInfo();
        }

        /// <summary>
        /// get assembly version
        /// </summary>
        /// <returns>string</returns>
        public static string GetFileVersion()
        {
            try
            {
                // Any failure here, such as reading the file's version info, falls back to the
                // default text below.
                Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                return versionInfo.FileVersion;
            }
            catch (Exception)
            {
                return DeviceHelper.DefaultValueText();
            }
        }

        private void OnHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// command close
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">e</param>
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void Hyperlink_RequestNavigate(object sender, RoutedEventArgs e)
        {
            Hyperlink link = (Hyperlink)sender;
            string navigateUri = link.NavigateUri.ToString();
            // Hands the URI to the shell, which opens it with the default handler.
            Process.Start(new ProcessStartInfo(navigateUri));
            e.Handled = true;
        }

        private void RBButtons_Checked(object sender, RoutedEventArgs e)
        {
            // Only a focused button counts as the user's click. Checks set from code, as in
            // RefreshLicenseInfo, fire this handler too, but then the button is normally not
            // focused, so nothing happens.
            bool check = ((RadioButton)sender).IsFocused;
            if (check == true)
            {
                bool pomoc = licence.AskUserConfirmation(DeviceHelper.LanguageChangeQuestion()) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.true_;
                if (pomoc == true)
                {
                    ApplyVariant(sender);
                    licence.ExitPending = true;
                    // The new window is shown before the old one closes.
                    MainWindow mainWindow = new MainWindow(true);
                    mainWindow.Show();
                    licence.Close();
                }
                else
                {
                    // On refusal, the radios go back to the variant the key reports.
                    RefreshLicenseInfo();
                }
            }
        }

        internal void ApplyVariant(object sender)
        {
            licence.ExitPending = true;
            // The true and false calls bracket the key change; keep SetLowerKey between them.
            licence.CheckKeyVariant(true);
            // Each branch needs both the sender match and a checked state. variant4Radio has no
            // branch, so choosing it changes only the label.
            if (sender == variant0Radio && variant0Radio.IsChecked == true)
            {
                AHoHASP.HASP.HaspInfo.SetLowerKey(AHoHASP.HASP.HASP_Info.VARIANT_SW.VARIANT_ZAK);
            }
            if (sender == variant1Radio && variant1Radio.IsChecked == true)
            {
                AHoHASP.HASP.HaspInfo.SetLowerKey(AHoHASP.HASP.HASP_Info.VARIANT_SW.VARIANT_HYPER);
            }
            if (sender == variant2Radio && variant2Radio.IsChecked == true)
            {
                AHoHASP.HASP.HaspInfo.SetLowerKey(AHoHASP.HASP.HASP_Info.VARIANT_SW.VARIANT_USER);
            }
            if (sender == variant3Radio && variant3Radio.IsChecked == true)
            {
                AHoHASP.HASP.HaspInfo.SetLowerKey(AHoHASP.HASP.HASP_Info.VARIANT_SW.VARIANT_ADMIN);
            }
            variantLabel.Content = AHoHASP.HASP.HaspInfo.VariantaSW;
            licence.CheckKeyVariant(false);
        }

        private void RBusers_Checked(object sender, RoutedEventArgs e)
        {
            rbtnusers();
        }

        private void rbtnusers()
        {
            bool pomoc = false;
            // Confirmation comes first. Until the user says yes, neither the table nor the file is
            // touched.
            pomoc = licence.AskUserConfirmation(DeviceHelper.LanguageChangeQuestion()) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.true_;
            if (pomoc == true)
            {
                licence.ExitPending = true;
                // Every row gets the same key id. If no slot radio is checked, the rows keep
                // their values but are still saved.
                foreach (DataRow pomoca in licence.SettingsTable.Rows)
                {
                    if (slotNoneRadio.IsChecked == true)
                        pomoca.SetField<int?>(StringLookup.Get(-787216030), 0);
                    if (slot1Radio.IsChecked == true)
                        pomoca.SetField<int?>(StringLookup.Get(-787216030), 1);
                    if (slot2Radio.IsChecked == true)
                        pomoca.SetField<int?>(StringLookup.Get(-787216030), 2);
                    if (slot3Radio.IsChecked == true)
                        pomoca.SetField<int?>(StringLookup.Get(-787216030), 3);
                    if (slot4Radio.IsChecked == true)
                        pomoca.SetField<int?>(StringLookup.Get(-787216030), 4);
                }

                // The table name is set before WriteXml because it is written into the XML.
                licence.SettingsTable.TableName = StringLookup.Get(-787213854);
                // WriteSchema stores the column types with the data, so the key id reads back as
                // an int.
                licence.SettingsTable.WriteXml(licence.DataFolder + StringLookup.Get(-787213867), XmlWriteMode.WriteSchema);
                {
                    MainWindow form1 = new MainWindow(true);
                    form1.Show();
                    licence.Close();
                }
            }
            else
            {
                // Nothing changes if no Tag matches the stored id. The (int) cast needs every Tag
                // to hold a boxed int.
                for (int i = 0; i < rbutton.Length; i++)
                {
                    // The first row stands for all rows, because the loop above writes the same
                    // value to every row. This needs at least one row and a non-null key id
                    // there.
                    if ((int)rbutton[i].Tag == licence.SettingsTable.Rows[0].Field<int>(StringLookup.Get(-787216030)))
                    {
                        // The handler is detached while the old button is checked again. Otherwise
                        // that check would call rbtnusers again and ask the user a second time.
                        rbutton[i].Checked -= new RoutedEventHandler(RBusers_Checked);
                        rbutton[i].IsChecked = true;
                        rbutton[i].Checked += new RoutedEventHandler(RBusers_Checked);
                        break;
                    }
                }
            }
        }

        internal void RefreshLicenseInfo()
        {
            ownerLabel.Content = AHoHASP.HASP.HaspInfo.MajitelKlice;
            variantLabel.Content = AHoHASP.HASP.HaspInfo.VariantaSW;
            serialLabel.Content = AHoHASP.HASP.HaspInfo.PoradoveCisloKlice;
            // "{0:D}" writes the key id as plain decimal digits, with no group separators.
            keyIdLabel.Content = String.Format("{0:D}", AHoHASP.HASP.HaspInfo.IDKlice);
            // It is hidden first, so only the VARIANT_WSP case below can show it.
            trialBorder.Visibility = Visibility.Hidden;
            // Values with no case keep the labels set above and leave the radios as they are.
            switch (AHoHASP.HASP.HaspInfo.VariantaSW)
            {
                // For this variant the key details read from HaspInfo are replaced by the nothing
                // text, and no variant radio is checked.
                case AHoHASP.HASP.HASP_Info.VARIANT_SW.VARIANT_PROMO:
                    ownerLabel.Content = DeviceHelper.NothingText();
                    variantLabel.Content = DeviceHelper.NothingText();
                    serialLabel.Content = DeviceHelper.NothingText();
                    keyIdLabel.Content = DeviceHelper.NothingText();
                    break;
                case AHoHASP.HASP.HASP_Info.VARIANT_SW.VARIANT_ZAK:
                    variant0Radio.IsChecked = true;
                    break;
                case AHoHASP.HASP.HASP_Info.VARIANT_SW.VARIANT_HYPER:
                    variant1Radio.IsChecked = true;
                    break;
                case AHoHASP.HASP.HASP_Info.VARIANT_SW.VARIANT_USER:
                    variant2Radio.IsChecked = true;
                    break;
                case AHoHASP.HASP.HASP_Info.VARIANT_SW.VARIANT_ADMIN:
                    variant3Radio.IsChecked = true;
                    break;
                case AHoHASP.HASP.HASP_Info.VARIANT_SW.VARIANT_WSP:
                    // Only this variant shows the trial border, and it checks variant4Radio, for
                    // which ApplyVariant writes no key.
                    trialBorder.Visibility = Visibility.Visible;
                    variant4Radio.IsChecked = true;
                    break;
            }
        }
    }
}
