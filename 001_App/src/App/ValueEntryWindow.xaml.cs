/*
 * Asks for one value in a text box and returns it through Output when confirmed. The block type
 * passed in picks how the text is validated and which Output field receives it. The entry type
 * picks the default prompt and whether Cancel is shown. OK starts disabled; each text change
 * validates through MainWindow.ValidateTextBox, stores a valid value and enables OK. OK or the
 * Return key then closes the dialog with DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Telves.Comms.Core;

using CommonCore.Properties;

namespace App {
    /// <summary>
    /// Interakční logika pro ValueEntryWindow.xaml
    /// </summary>
    public sealed partial class ValueEntryWindow : Window {
   
        public sealed class EntryResult {
            public UInt32 SerialNumber;
            public Single Ratio;
        }
        /// <summary>
        /// Holds the last value that passed validation; both fields stay zero if none did.
        /// </summary>
        public  EntryResult Output = new EntryResult();

        private MainWindow mainWindow;
        private DisplayMode.Create2 entryType;
        /// <summary>
        /// A value of 0 parses the text as UInt32 into SerialNumber and 1 parses it as Float into
        /// Ratio. Any other value never enables OK.
        /// </summary>
        private Int32 m_TypBlok;

        public ValueEntryWindow(MainWindow main, DisplayMode.Create2 type, String prompt, Int32 blockType) {
            InitializeComponent();

            mainWindow = main;
            mainWindow.ConfigureWindow(this);
            entryType = type;

            m_TypBlok = blockType;

            // Only the Wobbe number entry gets a visible Cancel button.
            if(entryType == DisplayMode.Create2.D4_Zadat_Hodnotu_WobbeCislo) cancelButton.Visibility = Visibility.Visible;
            else cancelButton.Visibility = Visibility.Hidden;

            // A caller-supplied prompt wins; null falls back to the text chosen by entry type.
            if(prompt != null) {
                promptTextBlock.Text = prompt;
            }else {
                promptTextBlock.Text = GetPromptText(entryType);
            }

            // odpojit tlacitko
            okButton.IsEnabled = false;

            valueTextBox.Focus();

        }

        public void OnBlankExecuted(object sender, ExecutedRoutedEventArgs e) {

        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e) {
            Close();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e) {            
            Confirm();
        }

        /// <summary>
        /// Returns empty text for the Wobbe number type and for any type not listed.
        /// </summary>
        private String GetPromptText(DisplayMode.Create2 type) {
            String m_Text = String.Empty;
            switch(type) {
                case DisplayMode.Create2.D4_Zadat_Hodnotu_WobbeCislo:                    
                    break;
                case DisplayMode.Create2.D1_Zadat_VyrobniCislo:
                     m_Text = CommonCore.Properties.Resources.sZadejteVyrobniCisloM;
                    break;
                case DisplayMode.Create2.D2_Zadat_Adresu:
                    m_Text = CommonCore.Properties.Resources.sNovaAdresaM;
                    break;
                case DisplayMode.Create2.D3_Zadat_WobbeKonstantu:
                     m_Text = StringTable.Get(-434665172);
                    break;
            }
            return m_Text;
        }

        private void ValueTextBox_TextChanged(object sender, TextChangedEventArgs e) {
            // OK is disabled before validation runs, so empty or invalid text leaves Output as it
            // was and keeps OK disabled until the text validates again.
            okButton.IsEnabled = false;
            switch(m_TypBlok) {
                case 0:
                    if (!mainWindow.ValidateTextBox(valueTextBox, DisplayMode.FieldIndex.T_UInt32).HasError) {
                        Output.SerialNumber = (UInt32)mainWindow.ValidateTextBox(valueTextBox, DisplayMode.FieldIndex.T_UInt32).Value;
                        okButton.IsEnabled = true;
                    }
                    break;
                case 1:
                    if (!mainWindow.ValidateTextBox(valueTextBox, DisplayMode.FieldIndex.T_Float).HasError) {
                        Output.Ratio = (Single)mainWindow.ValidateTextBox(valueTextBox, DisplayMode.FieldIndex.T_Float).Value;
                        okButton.IsEnabled = true;
                    }
                    break;

            }
        }

        private void Confirm () {
            DialogResult = true;
            Close();
        }

         private void ValueTextBox_KeyDown(object sender, KeyEventArgs e) {
            // Return confirms only while OK is enabled, and Output then holds the last
            // validated value.
            if (e.Key == Key.Return && okButton.IsEnabled) {
                Confirm();
            }
         }

        private void CancelButton_Click(object sender, RoutedEventArgs e) {
            // Closing without setting DialogResult makes ShowDialog return false.
            Close();
        }
    }
}
