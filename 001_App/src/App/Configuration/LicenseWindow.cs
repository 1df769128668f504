/*
 * Shows the license and version dialog for the main window and lets the user switch the licensed
 * software variant or application option. The constructor fills its labels from the assembly file
 * version, the OEM-indexed product names and the per-type min/max version tables. It then calls
 * RefreshLicenseInfo, which copies the current HaspInfo state into the labels and radio buttons.
 * Both radio PreviewMouseDown handlers first ask for confirmation through the main window. On yes,
 * the variant handler calls ApplyVariant and the option handler rewrites and saves the licence
 * table; both then open a LanguageSelectionWindow and close the main window.
 */
namespace App.Configuration {
    using static AHoHASP.HASP;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Navigation;
    using Telves.Comms.Core;
    using Telves.Comms.Core.DataFabric;
    
    
    /// <summary>
    /// LicenseWindow
    /// </summary>
    public sealed partial class LicenseWindow : System.Windows.Window {
        
        /// <summary>
        /// Owning window. It supplies the OEM version, caption, logo, config folder and licence
        /// table, and it receives the KeyChangePending flag and the ApplyKeyChange calls.
        /// </summary>
        private MainWindow mainWindow;

        private System.Windows.Controls.RadioButton[] radioButtons;
        
        public LicenseWindow(MainWindow mainWindow) {
            radioButtons = new System.Windows.Controls.RadioButton[7];
            // InitializeComponent must run before anything below, because every named control is
            // null until the XAML has loaded.
            this.InitializeComponent();
            this.mainWindow = mainWindow;
            this.mainWindow.ConfigureDialogWindow(this);
            this.variantBorder.Visibility = System.Windows.Visibility.Collapsed;
            this.runtimeLabel.Content = (string)(GetFileVersion());
            // This tests the operating system, not the current process, so a 32-bit process on a
            // 64-bit OS still gets " (x64)" appended to the file version.
            if (System.Environment.Is64BitOperatingSystem) {
                System.Windows.Controls.Label label = this.runtimeLabel;
                label.Content = (string)(label.Content?.ToString() + " (x64)");
            }
            else {
                System.Windows.Controls.Label label = this.runtimeLabel;
                label.Content = (string)(label.Content?.ToString() + " (x32)");
            }
            this.logoImage.Source = this.mainWindow.SecondaryLogo.Source;
            this.pathText.Text = this.mainWindow.Caption;
            this.sourceLink.NavigateUri = new System.Uri(("https://www.vendor.example" + this.mainWindow.Caption));
            this.optionsPanel.Visibility = System.Windows.Visibility.Collapsed;
            // Runs before the product panels are filled, so the key owner, serial, ID and variant
            // labels and the checked variant radio show the current HaspInfo state.
            this.RefreshLicenseInfo();
            // Each NameByOEM row is indexed by the OEM value cast to int. An empty string in a row
            // means that product does not exist for this OEM, and that collapses the matching
            // panel further down.
            string slimName = Telves.Comms.Core.Constants.NameByOEM["Slim"][((int)(this.mainWindow.OemVersion))];
            string areaName = Telves.Comms.Core.Constants.NameByOEM["Area"][((int)(this.mainWindow.OemVersion))];
            string shortName = Telves.Comms.Core.Constants.NameByOEM["Short"][((int)(this.mainWindow.OemVersion))];
            string slimShortName = Telves.Comms.Core.Constants.NameByOEM["Slim_Short"][((int)(this.mainWindow.OemVersion))];
            string productName = string.Empty;
            // Composes the primary product name. For example, slim "A" and area "B" give "A-B".
            // With only one of them set, that one is used alone. With neither set, the name stays
            // empty, but the primary panel is then collapsed anyway.
            if ((slimName != string.Empty) 
                        && (areaName != string.Empty)) {
                productName = (slimName + ("-" + areaName));
            }
            else {
                if ((slimName != string.Empty)) {
                    productName = slimName;
                }
                if ((areaName != string.Empty)) {
                    productName = areaName;
                }
            }
            // These OEM-specific overrides run after the name is composed, so they replace
            // whatever the table lookup produced.
            if ((this.mainWindow.OemVersion == ((Telves.Comms.Core.Enums.OEM_Version)(4)))) {
                productName = "STBII-IP";
            }
            if (((this.mainWindow.OemVersion == ((Telves.Comms.Core.Enums.OEM_Version)(7)))
                        || (this.mainWindow.OemVersion == ((Telves.Comms.Core.Enums.OEM_Version)(6))))) {
                productName = "iCON";
            }
            // Forcing a non-empty shortName here means that, for this OEM, the secondary panel is
            // shown even when the table entry is empty.
            if ((this.mainWindow.OemVersion == ((Telves.Comms.Core.Enums.OEM_Version)(17)))) {
                shortName = "SW_500";
            }
            // Same test as the composition above: the primary panel is shown whenever either name
            // exists, even if an OEM override replaced productName.
            if (((slimName != string.Empty) 
                        || (areaName != string.Empty))) {
                this.primaryTitleLabel.Content = (string)((productName + " firmware"));
                // Each range label is built as min + " až " + max. The firmware label of a panel
                // uses one TYPSW entry and the key label uses another, so six TYPSW types in all
                // feed the three panels.
                this.primaryRangeLabel.Content = (string)((GetMinVersion(Telves.Comms.Core.TYPSW.F_HW) + " až " + GetMaxVersion(Telves.Comms.Core.TYPSW.F_HW) + "Varianta: " + GetMaxVersion(Telves.Comms.Core.TYPSW.F_HW)));
                this.primaryNameLabel.Content = (string)((productName + " softwarový klíč"));
                this.primaryVersionRangeLabel.Content = (string)((GetMinVersion(Telves.Comms.Core.TYPSW.SWK) + " až " + GetMaxVersion(Telves.Comms.Core.TYPSW.SWK) + "Varianta: " + GetMaxVersion(Telves.Comms.Core.TYPSW.SWK)));
            }
            else {
                this.primaryPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
            // The secondary panel shows the PH_ICP and LS ranges and depends only on shortName,
            // independently of the primary panel.
            if ((shortName != string.Empty)) {
                this.secondaryTitleLabel.Content = (string)((shortName + " firmware"));
                this.secondaryRangeLabel.Content = (string)((GetMinVersion(Telves.Comms.Core.TYPSW.PH_ICP) + " až " + GetMaxVersion(Telves.Comms.Core.TYPSW.PH_ICP) + "Varianta: " + GetMaxVersion(Telves.Comms.Core.TYPSW.PH_ICP)));
                this.secondaryNameLabel.Content = (string)((shortName + " softwarový klíč"));
                this.secondaryVersionRangeLabel.Content = (string)((GetMinVersion(Telves.Comms.Core.TYPSW.LS) + " až " + GetMaxVersion(Telves.Comms.Core.TYPSW.LS) + "Varianta: " + GetMaxVersion(Telves.Comms.Core.TYPSW.LS)));
            }
            else {
                this.secondaryPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
            // The tertiary panel shows the LS_NRT and SW500 ranges and depends only on
            // slimShortName.
            if ((slimShortName != string.Empty)) {
                this.tertiaryTitleLabel.Content = (string)((slimShortName + " firmware"));
                this.tertiaryRangeLabel.Content = (string)((GetMinVersion(Telves.Comms.Core.TYPSW.LS_NRT) + " až " + GetMaxVersion(Telves.Comms.Core.TYPSW.LS_NRT) + "Varianta: " + GetMaxVersion(Telves.Comms.Core.TYPSW.LS_NRT)));
                this.tertiaryNameLabel.Content = (string)((slimShortName + " softwarový klíč"));
                this.tertiaryVersionRangeLabel.Content = (string)((GetMinVersion(Telves.Comms.Core.TYPSW.SW500) + " až " + GetMaxVersion(Telves.Comms.Core.TYPSW.SW500) + "Varianta: " + GetMaxVersion(Telves.Comms.Core.TYPSW.SW500)));
            }
            else {
                this.tertiaryPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        
        /// <summary>
        /// Looks up the maximum version for a software type, using the enum value cast to int as
        /// the array index, and formats it with at least three digits. For example, a stored 7
        /// becomes "007", while 1234 stays "1234". The invariant culture keeps the digits
        /// independent of the UI culture.
        /// </summary>
        internal string GetMaxVersion(Telves.Comms.Core.TYPSW type) {
            string version = Telves.Comms.Core.Constants.MaxVerzeSW[((int)(type))].ToString("D3", System.Globalization.CultureInfo.InvariantCulture);
            return version;
        }
        
        /// <summary>
        /// Same lookup and format as GetMaxVersion, but it reads the MinVerzeSW table.
        /// </summary>
        internal string GetMinVersion(Telves.Comms.Core.TYPSW type) {
            string version = Telves.Comms.Core.Constants.MinVerzeSW[((int)(type))].ToString("D3", System.Globalization.CultureInfo.InvariantCulture);
            return version;
        }
        
        /// <summary>
        /// Returns the FileVersion of the assembly this code is compiled into. Any exception during
        /// the lookup is swallowed and replaced by the sNenalezeno resource text, so the
        /// constructor always gets a string back.
        /// </summary>
        public static string GetFileVersion() {
            System.Reflection.Assembly assembly;
            System.Diagnostics.FileVersionInfo versionInfo;
            string version;
            try {
                System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                assembly = executingAssembly;
                System.Diagnostics.FileVersionInfo fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
                versionInfo = fileVersionInfo;
                string fileVersion = versionInfo.FileVersion;
                version = fileVersion;
            }
            catch (System.Exception) {
                version = CommonCore.Properties.Resources.sNenalezeno;
            }
            return version;
        }
        
        public void OnCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
        }
        
        /// <summary>
        /// Writes the chosen variant to the key, bracketed between ApplyKeyChange(true) and
        /// ApplyKeyChange(false). The sender must already be checked when this runs; the preview
        /// handler sets IsChecked first for that reason.
        /// </summary>
        internal void ApplyVariant(object sender) {
            this.mainWindow.KeyChangePending = true;
            this.mainWindow.ApplyKeyChange(true);
            bool firstSelected;
            System.Nullable<bool> isChecked;
            bool expected;
            // Only the radio that raised the event is tested, so at most one SetLowerKey call
            // happens. The checks are true only when IsChecked is exactly true, so null counts as
            // unchecked.
            if ((sender == this.variantOneRadio)) {
                isChecked = this.variantOneRadio.IsChecked;
                expected = true;
                firstSelected = isChecked.GetValueOrDefault() == expected & isChecked.HasValue;
            }
            else {
                firstSelected = false;
            }
            if (firstSelected) {
                // Variant radios one to four map to VARIANT_SW values 0 to 3. Any other sender,
                // including the fifth variant radio, writes nothing, but the label below is still
                // refreshed and the key change is still closed.
                AHoHASP.HASP.HaspInfo.SetLowerKey(((AHoHASP.HASP.HASP_Info.VARIANT_SW)(0)));
            }
            bool secondSelected;
            if ((sender == this.variantTwoRadio)) {
                isChecked = this.variantTwoRadio.IsChecked;
                expected = true;
                secondSelected = isChecked.GetValueOrDefault() == expected & isChecked.HasValue;
            }
            else {
                secondSelected = false;
            }
            if (secondSelected) {
                AHoHASP.HASP.HaspInfo.SetLowerKey(((AHoHASP.HASP.HASP_Info.VARIANT_SW)(1)));
            }
            bool thirdSelected;
            if ((sender == this.variantThreeRadio)) {
                isChecked = this.variantThreeRadio.IsChecked;
                expected = true;
                thirdSelected = isChecked.GetValueOrDefault() == expected & isChecked.HasValue;
            }
            else {
                thirdSelected = false;
            }
            if (thirdSelected) {
                AHoHASP.HASP.HaspInfo.SetLowerKey(((AHoHASP.HASP.HASP_Info.VARIANT_SW)(2)));
            }
            bool fourthSelected;
            if ((sender == this.variantFourRadio)) {
                isChecked = this.variantFourRadio.IsChecked;
                expected = true;
                fourthSelected = isChecked.GetValueOrDefault() == expected & isChecked.HasValue;
            }
            else {
                fourthSelected = false;
            }
            if (fourthSelected) {
                AHoHASP.HASP.HaspInfo.SetLowerKey(((AHoHASP.HASP.HASP_Info.VARIANT_SW)(3)));
            }
            // Reads the variant back from HaspInfo instead of from the radio, so the label shows
            // what the key now reports.
            this.variantLabel.Content = AHoHASP.HASP.HaspInfo.VariantaSW;
            this.mainWindow.ApplyKeyChange(false);
        }
        
        /// <summary>
        /// Copies the key data into the labels, then selects UI state by the current variant.
        /// Setting IsChecked from code does not raise the PreviewMouseDown handlers, so this never
        /// triggers the confirmation dialog.
        /// </summary>
        internal void RefreshLicenseInfo() {
            this.keyOwnerLabel.Content = AHoHASP.HASP.HaspInfo.MajitelKlice;
            this.variantLabel.Content = AHoHASP.HASP.HaspInfo.VariantaSW;
            this.serialLabel.Content = AHoHASP.HASP.HaspInfo.PoradoveCisloKlice;
            this.keyIdLabel.Content = string.Format("ID klíče: {0}", AHoHASP.HASP.HaspInfo.IDKlice);
            // Collapsed first so that only variant 4 can reveal the fifth-variant border.
            this.variantBorder.Visibility = System.Windows.Visibility.Collapsed;
            AHoHASP.HASP.HASP_Info.VARIANT_SW variant;
            AHoHASP.HASP.HASP_Info.VARIANT_SW currentVariant = AHoHASP.HASP.HaspInfo.VariantaSW;
            variant = currentVariant;
            switch (((int)(variant))) {
                // Value -1 replaces all four labels, including the "ID klíče" text, with the sNeni
                // resource string.
                case -1:
                    this.keyOwnerLabel.Content = (string)(CommonCore.Properties.Resources.sNeni);
                    this.variantLabel.Content = (string)(CommonCore.Properties.Resources.sNeni);
                    this.serialLabel.Content = (string)(CommonCore.Properties.Resources.sNeni);
                    this.keyIdLabel.Content = (string)(CommonCore.Properties.Resources.sNeni);
                    break;
                case 0:
                    this.variantOneRadio.IsChecked = new System.Nullable<bool>(true);
                    break;
                case 1:
                    this.variantTwoRadio.IsChecked = new System.Nullable<bool>(true);
                    break;
                case 2:
                    this.variantThreeRadio.IsChecked = new System.Nullable<bool>(true);
                    break;
                case 3:
                    this.variantFourRadio.IsChecked = new System.Nullable<bool>(true);
                    break;
                // Only variant 4 shows the border holding the fifth radio and checks it. Variant 5
                // and any other value leave the radios as they are.
                case 4:
                    this.variantBorder.Visibility = System.Windows.Visibility.Visible;
                    this.variantFiveRadio.IsChecked = new System.Nullable<bool>(true);
                    break;
                case 5:
                    break;
            }
        }
        
        private void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            Close();
        }
        
        private void OnSourceLinkRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e) {
            // The sender is cast to Hyperlink, so this handler may only be attached to hyperlinks.
            // Setting Handled stops WPF's own navigation after the URI has been passed to
            // Process.Start.
            System.Windows.Documents.Hyperlink hyperlink = (System.Windows.Documents.Hyperlink)(sender);
            string uri = hyperlink.NavigateUri.ToString();
            Process.Start(new ProcessStartInfo(uri));
            e.Handled = true;
        }
        
        private void OnVariantRadioPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Only the ERR_OK1 result counts as confirmation. The radio's display text is inserted
            // into the question.
            bool confirmed = (this.mainWindow.ShowConfirmDialog(((((("Opravdu chcete změnit licenci vašeho " + ((System.Windows.Controls.RadioButton)(sender)).Content?.ToString()) + "?") + " ")
                            + "Aplikace se po provedení operace ukončí s tím, že je právě v tuto chvíli nutné přejít do příslušného programu, několikrát ho spustit a dále postupovat dle návodu (viz. odkaz pod textem).") + " ")
                            + "Aplikaci nyní lze ukončit stisknutím tlačítka N.") == Telves.Comms.Core.DataFabric.PARAM.EventReturn.ERR_OK1);
            if (confirmed) {
                ((System.Windows.Controls.RadioButton)(sender)).IsChecked = new System.Nullable<bool>(true);
                this.ApplyVariant(sender);
                this.mainWindow.KeyChangePending = true;
                // The new window is shown before the main window closes.
                LanguageSelectionWindow languageWindow = new LanguageSelectionWindow(true);
                languageWindow.Show();
                this.mainWindow.Close();
            }
            else {
                // Marking the tunnelling preview event handled stops the click from reaching the
                // radio, so a declined change leaves the previous selection checked.
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// On confirmation, this stores the index of the checked option radio (0 to 6) in the
        /// "Aplikace" column of every ArchiveTable2 row, writes the table to licence.xml and then
        /// restarts through the language window.
        /// </summary>
        private void OnOptionRadioPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            bool expected;
            System.Nullable<bool> isChecked;
            System.Data.DataRow row;
            bool selected;
            bool confirmed = (this.mainWindow.ShowConfirmDialog(((((("Opravdu chcete změnit licenci vašeho " + ((System.Windows.Controls.RadioButton)(sender)).Content?.ToString()) + "?") + " ")
                            + "Aplikace se po provedení operace ukončí s tím, že je právě v tuto chvíli nutné přejít do příslušného programu, několikrát ho spustit a dále postupovat dle návodu (viz. odkaz pod textem).") + " ")
                            + "Aplikaci nyní lze ukončit stisknutím tlačítka N.") == Telves.Comms.Core.DataFabric.PARAM.EventReturn.ERR_OK1);
            if (confirmed) {
                ((System.Windows.Controls.RadioButton)(sender)).IsChecked = new System.Nullable<bool>(true);
                this.mainWindow.KeyChangePending = true;
                // Every row receives the same value. If more than one option radio were checked,
                // the last matching check in this sequence would decide the value. If no option
                // radio is checked, rows keep their old values.
                foreach (System.Data.DataRow dataRow in this.mainWindow.ArchiveTable2.Rows) {
                    row = dataRow;
                    isChecked = this.optionOneRadio.IsChecked;
                    expected = true;
                    selected = (isChecked.GetValueOrDefault() == expected) 
                                && isChecked.HasValue;
                    if (selected) {
                        System.Data.DataRowExtensions.SetField<System.Nullable<int>>(row, "Aplikace", 0);
                    }
                    isChecked = this.optionTwoRadio.IsChecked;
                    expected = true;
                    if (((isChecked.GetValueOrDefault() == expected) && isChecked.HasValue)) {
                        System.Data.DataRowExtensions.SetField<System.Nullable<int>>(row, "Aplikace", 1);
                    }
                    isChecked = this.optionThreeRadio.IsChecked;
                    expected = true;
                    if (((isChecked.GetValueOrDefault() == expected) && isChecked.HasValue)) {
                        System.Data.DataRowExtensions.SetField<System.Nullable<int>>(row, "Aplikace", 2);
                    }
                    isChecked = this.optionFourRadio.IsChecked;
                    expected = true;
                    if (((isChecked.GetValueOrDefault() == expected) && isChecked.HasValue)) {
                        System.Data.DataRowExtensions.SetField<System.Nullable<int>>(row, "Aplikace", 3);
                    }
                    isChecked = this.optionFiveRadio.IsChecked;
                    expected = true;
                    if (((isChecked.GetValueOrDefault() == expected) && isChecked.HasValue)) {
                        System.Data.DataRowExtensions.SetField<System.Nullable<int>>(row, "Aplikace", 4);
                    }
                    isChecked = this.optionSixRadio.IsChecked;
                    expected = true;
                    if (((isChecked.GetValueOrDefault() == expected) && isChecked.HasValue)) {
                        System.Data.DataRowExtensions.SetField<System.Nullable<int>>(row, "Aplikace", 5);
                    }
                    isChecked = this.optionSevenRadio.IsChecked;
                    expected = true;
                    if (((isChecked.GetValueOrDefault() == expected) && isChecked.HasValue)) {
                        System.Data.DataRowExtensions.SetField<System.Nullable<int>>(row, "Aplikace", 6);
                    }
                }
                // DataTable.WriteXml needs a table name; it also becomes the element name in the
                // saved file.
                this.mainWindow.ArchiveTable2.TableName = ("licence");
                // The path is a plain concatenation, so ConfigFolder must already end with a
                // separator. WriteSchema stores the column types so the file can be read back with
                // the same schema.
                this.mainWindow.ArchiveTable2.WriteXml((this.mainWindow.ConfigFolder + "licence.xml"), System.Data.XmlWriteMode.WriteSchema);
                isChecked = this.optionFourRadio.IsChecked;
                expected = true;
                // Options four to six, which stored values 3 to 5, also log a request to change
                // TRM. A lifted comparison with a null IsChecked gives false.
                if ((((isChecked.GetValueOrDefault() == expected) && isChecked.HasValue) 
                            || (this.optionFiveRadio.IsChecked == expected)
                            || (this.optionSixRadio.IsChecked == expected))) {
                    this.mainWindow.ShowLogMessage("Provoďte prosím změnu TRM prostřdenictvím konfigurátoru!");
                }
                LanguageSelectionWindow languageWindow = new LanguageSelectionWindow(true);
                languageWindow.Show();
                this.mainWindow.Close();
            }
            else {
                // Cancels the click so the option radio keeps its previous state when the user
                // declines.
                e.Handled = true;
            }
        }
    }
}
