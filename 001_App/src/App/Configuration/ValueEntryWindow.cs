namespace App.Configuration {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;

    /// Zadani noveho S/N, adresy nebo koeficientu
    public sealed partial class ValueEntryWindow : Window {
        /// Odkaz na hlavni okno
        private MainWindow mainWindow;

        /// Datovy typ 0-obecny, 1-NovySN, 2-NovaAdr, 3-Kalibrace
        private ViewModes.WindowMode mode;

        /// Typ zadavane hodnoty 0-S/N, 1-koeficient
        private int valueKind;

        /// Vysledek dialogu
        public EntryResult result = new EntryResult();

        /// Konstruktor
        /// mainWindow: hlavni okno
        /// mode: datovy typ
        /// prompt: text vyzvy, pri null dle datoveho typu
        /// valueKind: typ zadavane hodnoty
        public ValueEntryWindow(MainWindow mainWindow, ViewModes.WindowMode mode, string prompt, int valueKind) {
            this.InitializeComponent();
            this.mainWindow = mainWindow;
            this.mainWindow.ConfigureDialogWindow(this);
            this.mode = mode;
            this.valueKind = valueKind;
            bool showCancel = (this.mode == ViewModes.WindowMode.Obecny);
            if (showCancel) {
                this.cancelButton.Visibility = System.Windows.Visibility.Visible;
            }

            else {
                this.cancelButton.Visibility = System.Windows.Visibility.Collapsed;
            }

            bool hasPrompt = (prompt != null);
            if (hasPrompt) {
                this.promptLabel.Text = prompt;
            }

            else {
                this.promptLabel.Text = this.GetPromptText(this.mode);
            }

            this.confirmButton.IsEnabled = false;
            this.valueBox.Focus();
        }

        /// Konverze textu dle typu
        /// mode: datovy typ
        private string GetPromptText(ViewModes.WindowMode mode) {
            string text = string.Empty;
            ViewModes.WindowMode current;
            ViewModes.WindowMode requested = mode;
            current = requested;
            switch (current) {
            case ViewModes.WindowMode.SN:
                text = CommonCore.Properties.Resources.sZadejteVyrobniCisloM;
                break;

            case ViewModes.WindowMode.Adres:
                text = CommonCore.Properties.Resources.sNovaAdresaM;
                break;

            case ViewModes.WindowMode.Kalibrace:
                text = ResourceStrings.jj(-103240750);
                break;
            }

            return text;
        }

        /// .
        /// sender: odesilatel
        /// e: argumenty udalosti
        private void OnValueTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            this.confirmButton.IsEnabled = false;

            int kind;
            int selectedKind = this.valueKind;
            kind = selectedKind;
            if (kind == 0) {
                bool isValidSerial = !this.mainWindow.ParseField(this.valueBox, ViewModes.FieldKind.SerialNumber).HasError;
                if (isValidSerial) {
                    this.result.serialNumber = ((uint)(this.mainWindow.ParseField(this.valueBox, ViewModes.FieldKind.SerialNumber).Value));
                    this.confirmButton.IsEnabled = true;
                }
            }

            else if ((kind == 1)) {
                bool isValidMultiplier = !this.mainWindow.ParseField(this.valueBox, ViewModes.FieldKind.Decimal).HasError;
                if (isValidMultiplier) {
                    this.result.multiplier = ((float)(this.mainWindow.ParseField(this.valueBox, ViewModes.FieldKind.Decimal).Value));
                    this.confirmButton.IsEnabled = true;
                }
            }
        }

        /// Potvrzeni zmeny
        private void Confirm() {
            this.DialogResult = new System.Nullable<bool>(true);
            this.Close();
        }

        /// Potvrzeni noveho SN pomoci ENTER
        /// sender: odesilatel
        /// e: argumenty klavesy
        private void OnValueKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            bool isEnter = (e.Key == System.Windows.Input.Key.Return) && this.confirmButton.IsEnabled;
            if (isEnter) {
                this.Confirm();
            }
        }

        /// Help: nic
        private void OnHelpExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
        }

        /// Zavreni oknem nebo tlacitkem Cancel
        private void OnCloseExecuted(object sender, System.Windows.RoutedEventArgs e) {
            this.Close();
        }

        /// OK
        private void OnConfirmClick(object sender, System.Windows.RoutedEventArgs e) {
            this.Confirm();
        }

        /// Vysledek dialogu
        public sealed class EntryResult {
            /// S/N
            public uint serialNumber;

            /// Koeficient
            public float multiplier;
        }
    }
}
