/*
 * Fills the dialog with the running build, the dongle fields read from HaspInfo and, for each OEM
 * name resolved from the parent's OemVersion, the minimum and maximum controller and software
 * versions from the shared version tables. The constructor reads configuration, logo, device code
 * and OEM from the parent MainWindow, so it needs a live parent. Clicks on the variant and option
 * radio buttons are caught in the preview phase and must be confirmed. On yes, the handler writes
 * either the dongle key or the option setting, then shows a LanguageWindow and closes
 * the parent.
 */
using System;
using CommonCore;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Diagnostics;
using static AHoHASP.HASP;
using System.Reflection;
using System.Data;
using System.Globalization;
using CoreConstants = Telves.Comms.Core.Constants;

namespace App
{
    /// <summary>
    /// Interaction logic for KeyVariantWindow.xaml
    /// </summary>
    public sealed partial class KeyVariantWindow : Window
    {

        /// <summary>
        /// Parent held for the dialog's life; every handler reads or changes its state, and both
        /// confirm handlers close it.
        /// </summary>
        private MainWindow AHoCoreWindow;

        public KeyVariantWindow(MainWindow parent)
        {
            InitializeComponent();

            this.AHoCoreWindow = parent;
            AHoCoreWindow.ConfigureWindow(this);
            keyBorder.Visibility = System.Windows.Visibility.Collapsed;

            buildLabel.Content = GetAssemblyFileVersion();

            if (Environment.Is64BitOperatingSystem)
                buildLabel.Content += " 64bit";
            else
                buildLabel.Content += " 32bit";

            logoImage.Source = AHoCoreWindow.SecondImage.Source;
            versionText.Text = AHoCoreWindow.DeviceCode;
            helpLink.NavigateUri = new Uri("https://www.telves.eu/web/aho_navigator/download?file=Symaps_AHo_v_" + AHoCoreWindow.DeviceCode);

            radioGroupPanel.Visibility = System.Windows.Visibility.Collapsed;
            // Setting IsChecked from code does not raise PreviewMouseLeftButtonDown, so
            // preselecting the stored variant here never triggers a confirmation prompt.
            RefreshLicenseInfo();

            string oem = string.Empty;
            // Each NameByOEM list is indexed by the integer value of OemVersion; an empty name
            // hides the matching group further down.
            string oemF = CoreConstants.NameByOEM["F"][(int)AHoCoreWindow.OemVersion];
            string oemR = CoreConstants.NameByOEM["R"][(int)AHoCoreWindow.OemVersion];
            string oemI = CoreConstants.NameByOEM["I"][(int)AHoCoreWindow.OemVersion];
            string oemA = CoreConstants.NameByOEM["A"][(int)AHoCoreWindow.OemVersion];
            string oemD = CoreConstants.NameByOEM["D"][(int)AHoCoreWindow.OemVersion];

            // With both names set, oem becomes "F / R"; with one set, it is that name; with
            // neither, it stays empty and the first group is collapsed below.
            if (oemF != string.Empty && oemR != string.Empty)
                oem = oemF + " / " + oemR;
            else
            {
                if (oemF != string.Empty)
                    oem = oemF;
                if (oemR != string.Empty)
                    oem = oemR;
            }


            // These fixed names run after the join, so they win, but they only change the text;
            // whether the first group shows still depends on oemF and oemR.
            if (AHoCoreWindow.OemVersion == Telves.Comms.Core.Enums.OEM_Version.AutopalEpsilon)
                oem = "Autopal Epsilon";

            if (AHoCoreWindow.OemVersion == Telves.Comms.Core.Enums.OEM_Version.TelvesFK ||
                AHoCoreWindow.OemVersion == Telves.Comms.Core.Enums.OEM_Version.TelvesFKR)
                oem = "Telves FK / FKR";

            // Setting oemI makes the second group show for this version even when its table entry
            // is empty.
            if (AHoCoreWindow.OemVersion == Telves.Comms.Core.Enums.OEM_Version.TelvesUC)
                oemI = "Telves UC";

            if (oemF != string.Empty || oemR != string.Empty)
            {
                // Each group shows a controller range and a software range, each built as minimum
                // + " - " + maximum, for example "1.00 - 2.35".
                firstGroupNameLabel.Content = oem + " - AHo v ";
                firstGroupDetailLabel.Content = GetMinVersion(Telves.Comms.Core.TYPSW.Ridici_FK) + " - " + GetMaxVersion(Telves.Comms.Core.TYPSW.Ridici_FK);
                firstGroupValueLabel.Content = oem + " - SW";
                firstGroupRangeLabel.Content = GetMinVersion(Telves.Comms.Core.TYPSW.Verze_FK_SW) + " - " + GetMaxVersion(Telves.Comms.Core.TYPSW.Verze_FK_SW);
            }
            else
                firstGroupPanel.Visibility = System.Windows.Visibility.Collapsed;
            if (oemI != string.Empty)
            {
                secondGroupNameLabel.Content = oemI + " - AHo v ";
                secondGroupDetailLabel.Content = GetMinVersion(Telves.Comms.Core.TYPSW.Menic_UC) + " - " + GetMaxVersion(Telves.Comms.Core.TYPSW.Menic_UC);
                secondGroupValueLabel.Content = oemI + " - SW";
                secondGroupRangeLabel.Content = GetMinVersion(Telves.Comms.Core.TYPSW.Verze_UC_SW) + " - " + GetMaxVersion(Telves.Comms.Core.TYPSW.Verze_UC_SW);
            }
            else
                secondGroupPanel.Visibility = System.Windows.Visibility.Collapsed;
            if (oemA != string.Empty)
            {
                thirdGroupNameLabel.Content = oemA + " - AHo v ";
                thirdGroupDetailLabel.Content = GetMinVersion(Telves.Comms.Core.TYPSW.Ridici_AMS_A) + " - " + GetMaxVersion(Telves.Comms.Core.TYPSW.Ridici_AMS_A);
                thirdGroupValueLabel.Content = oemA + " - SW";
                thirdGroupRangeLabel.Content = GetMinVersion(Telves.Comms.Core.TYPSW.Verze_AMS_A_SW) + " - " + GetMaxVersion(Telves.Comms.Core.TYPSW.Verze_AMS_A_SW);
            }
            else
                thirdGroupPanel.Visibility = System.Windows.Visibility.Collapsed;

        }

        internal string GetMaxVersion(Telves.Comms.Core.TYPSW TypSW)
        {
            // F2 with the invariant culture always gives two decimals and a dot separator, so 2.3
            // shows as "2.30" whatever the user's locale; the table is indexed by the integer
            // value of TYPSW.
            string typSwMax = Telves.Comms.Core.Constants.MaxVerzeSW[(int)TypSW].ToString("F2", CultureInfo.InvariantCulture);
            return typSwMax;
        }
        internal string GetMinVersion(Telves.Comms.Core.TYPSW TypSW)
        {
            string typSwMin = Telves.Comms.Core.Constants.MinVerzeSW[(int)TypSW].ToString("F2", CultureInfo.InvariantCulture);
            return typSwMin;
        }

        public static string GetAssemblyFileVersion()
        {
            // Any failure while reading the file version of the executing assembly returns the
            // sNenalezeno resource text instead of throwing into the constructor.
            try
            {
                Assembly a = Assembly.GetExecutingAssembly();
                FileVersionInfo fv = FileVersionInfo.GetVersionInfo(a.Location);
                return fv.FileVersion;

            }
            catch (Exception)
            {
                return global::CommonCore.Properties.Resources.sNenalezeno;
            }
        }

        public void OnHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }
        /// <summary>
        /// A Hyperlink inside a Window does not navigate by itself, so the URI is opened through
        /// the shell, and Handled stops further routing of the event.
        /// </summary>
        private void HyperlinkRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            Hyperlink h = (Hyperlink)sender;
            string navigateUri = h.NavigateUri.ToString();
            Process.Start(new ProcessStartInfo(navigateUri) { UseShellExecute = true });
            e.Handled = true;
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The two CheckHardwareChange calls, true before and false after, bracket the key write.
        /// Only the sender that is now checked can match, so at most one SetLowerKey call runs.
        /// </summary>
        internal void ApplyVariantSelection(object sender)
        {
            AHoCoreWindow.HardwareChangeShown = true;

            AHoCoreWindow.CheckHardwareChange(true);

            if (sender == variantOneRadio && variantOneRadio.IsChecked == true)
                HaspInfo.SetLowerKey(HASP_Info.VARIANT_SW.FLM_SW_v1);
            if (sender == variantTwoRadio && variantTwoRadio.IsChecked == true)
                HaspInfo.SetLowerKey(HASP_Info.VARIANT_SW.FLM_SW_v2);
            if (sender == variantThreeRadio && variantThreeRadio.IsChecked == true)
                HaspInfo.SetLowerKey(HASP_Info.VARIANT_SW.FLM_SW_v3);
            if (sender == variantFourRadio && variantFourRadio.IsChecked == true)
                HaspInfo.SetLowerKey(HASP_Info.VARIANT_SW.FLM_SW_v4);

            // Re-read after the write so the label shows what HaspInfo now reports rather than the
            // button text.
            variantLabel.Content = HaspInfo.VariantaSW;

            AHoCoreWindow.CheckHardwareChange(false);
        }

        /// <summary>
        /// The labels are filled first, and all four are replaced by sNeni when the variant is
        /// Nezjisteno. Checking one button clears the others in its GroupName.
        /// </summary>
        internal void RefreshLicenseInfo()
        {
            ownerLabel.Content = HaspInfo.MajitelKlice;
            variantLabel.Content = HaspInfo.VariantaSW;
            serialLabel.Content = HaspInfo.PoradoveCisloKlice;
            idLabel.Content = string.Format(global::CommonCore.Properties.Resources.sIDKlice, HaspInfo.IDKlice);

            // Collapsed on every refresh so the variant chooser appears only when the key reports
            // EB.
            keyBorder.Visibility = System.Windows.Visibility.Collapsed;

            switch (HaspInfo.VariantaSW)
            {
                case HASP_Info.VARIANT_SW.Nezjisteno:
                    ownerLabel.Content = global::CommonCore.Properties.Resources.sNeni;
                    variantLabel.Content = global::CommonCore.Properties.Resources.sNeni;
                    serialLabel.Content = global::CommonCore.Properties.Resources.sNeni;
                    idLabel.Content = global::CommonCore.Properties.Resources.sNeni;
                    break;
                case HASP_Info.VARIANT_SW.FLM_SW_v1: variantOneRadio.IsChecked = true; break;
                case HASP_Info.VARIANT_SW.FLM_SW_v2: variantTwoRadio.IsChecked = true; break;
                case HASP_Info.VARIANT_SW.FLM_SW_v3: variantThreeRadio.IsChecked = true; break;
                case HASP_Info.VARIANT_SW.FLM_SW_v4: variantFourRadio.IsChecked = true; break;
                case HASP_Info.VARIANT_SW.EB:
                    keyBorder.Visibility = System.Windows.Visibility.Visible;
                    variantFiveRadio.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// Runs before the RadioButton toggles itself. On No, Handled cancels the click and the old
        /// selection stays. On Yes, IsChecked is set explicitly so ApplyVariantSelection already
        /// sees the new button as checked.
        /// </summary>
        private void RB_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The prompt is two resource strings around the button's Content; a null Content adds
            // nothing to the concatenation. Only EventReturn.Yes counts as consent.
            bool result = AHoCoreWindow.AskUser(CommonCore.Properties.Resources.sPripojResetZamekACTIV + ((RadioButton)sender).Content?.ToString() + CommonCore.Properties.Resources.sPokracovat) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes;
            if (result)
            {
                ((RadioButton)sender).IsChecked = true;
                this.ApplyVariantSelection(sender);
                AHoCoreWindow.HardwareChangeShown = true;

                // Opening the new LanguageWindow before closing the parent keeps a window open
                // throughout the switch.
                LanguageWindow ZamekSet = new LanguageWindow(true);
                ZamekSet.Show();
                AHoCoreWindow.Close();
            }
            else
                // Neprovést
                e.Handled = true;
        }

        /// <summary>
        /// Works like the variant handler, but it saves the chosen option into the settings file
        /// instead of the dongle.
        /// </summary>
        private void RB_PreviewMouseLeftButtonDownOptions(object sender, MouseButtonEventArgs e)
        {
            bool result = AHoCoreWindow.AskUser(CommonCore.Properties.Resources.sPripojResetZamekACTIV + ((RadioButton)sender).Content?.ToString() + CommonCore.Properties.Resources.sPokracovat) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes;
            if (result)
            {
                ((RadioButton)sender).IsChecked = true;
                AHoCoreWindow.HardwareChangeShown = true;

                // Every row gets the same value, set by the position of the checked option: option
                // one gives 0 and option seven gives 6, so optionFourRadio gives 3. If no option
                // is checked, the rows stay unchanged.
                foreach (DataRow Row in AHoCoreWindow.SettingsTable.Rows)
                {
                    if (optionOneRadio.IsChecked == true)
                        Row.SetField<int?>(StringTable.Get(-434680857), 0);
                    if (optionTwoRadio.IsChecked == true)
                        Row.SetField<int?>(StringTable.Get(-434680857), 1);
                    if (optionThreeRadio.IsChecked == true)
                        Row.SetField<int?>(StringTable.Get(-434680857), 2);
                    if (optionFourRadio.IsChecked == true)
                        Row.SetField<int?>(StringTable.Get(-434680857), 3);
                    if (optionFiveRadio.IsChecked == true)
                        Row.SetField<int?>(StringTable.Get(-434680857), 4);
                    if (optionSixRadio.IsChecked == true)
                        Row.SetField<int?>(StringTable.Get(-434680857), 5);
                    if (optionSevenRadio.IsChecked == true)
                        Row.SetField<int?>(StringTable.Get(-434680857), 6);
                }

                // DataTable.WriteXml needs a table name, and that name becomes the element for
                // each row. WriteSchema embeds the column types so a later ReadXml can rebuild
                // them. SettingsFolder is joined directly with the file name, so it must end with a
                // separator.
                AHoCoreWindow.SettingsTable.TableName = StringTable.Get(-434680944);
                AHoCoreWindow.SettingsTable.WriteXml(AHoCoreWindow.SettingsFolder + StringTable.Get(-434680955), XmlWriteMode.WriteSchema);

                // Only options four to six, values 3 to 5, also call ShowMessage with the
                // EBuild.xslt name before the restart.
                if (optionFourRadio.IsChecked == true || optionFiveRadio.IsChecked == true || optionSixRadio.IsChecked == true)
                    AHoCoreWindow.ShowMessage("EBuild.xslt");

                LanguageWindow ZamekSet = new LanguageWindow(true);
                ZamekSet.Show();
                AHoCoreWindow.Close();
            }
            else
                // Neprovést
                e.Handled = true;
        }
    }
}
