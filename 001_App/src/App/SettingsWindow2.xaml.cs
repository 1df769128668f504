/*
 * Collects device type, port and two options into a SettingsData result, and can check a typed
 * serial number against the chosen type before closing with DialogResult true. The constructor
 * presets the radio buttons from the passed type and the main window's state, and disables choices
 * the current parameter tree does not allow. The Checked handlers keep Result in step with the
 * controls as they change. When serial input is on, the text handler enables the confirm button
 * only for a valid ten-character entry and stores its value in Result.Code. Confirm then compares
 * the entry's type code with the selected type radio.
 */
using Path = System.IO.Path;
using File = System.IO.File;
using System.Windows;
using CommonCore;
using KeyManager;
using static Telves.Comms.Core.Enums;
using CommonCore.Properties;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.Security.Cryptography;

namespace App
{
    /// <summary>
    /// Interaction logic for SettingsWindow2.xaml
    /// </summary>
    public sealed partial class SettingsWindow2 : Window
    {
        private MainWindow mainWindow;
        /// <summary>
        /// Filled piece by piece by the Checked and text handlers as the controls change, not
        /// gathered in Confirm.
        /// </summary>
        public SettingsData Result = new SettingsData();

        public sealed class SettingsData
        {
            /// <summary>
            /// Set only from an entry that passed validation and has exactly ten characters;
            /// otherwise it keeps its earlier value.
            /// </summary>
            public uint Code;
            public TYP DeviceType;
            public ZARIZENIPORT Port;

            public bool OptionEnabled;
            public bool InputEnabled;
        }

        public SettingsWindow2(MainWindow owner, TYP? deviceType)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureWindow(this);
            // radioTypeA is checked first as the default; this raises OnTypeChecked, so
            // Result.DeviceType is set before the dialog shows.
            radioTypeA.IsChecked = true;
            if (deviceType == TYP.CHYBA_PS_DATAV_OK)
                radioTypeA.IsChecked = true;
            if (deviceType == TYP.CHYBA_PS_DATAV_CHYBA)
                radioTypeB.IsChecked = true;
            confirmButton.IsEnabled = true;
            // Serial input starts hidden and off, matching the unchecked checkBoxEnableInput.
            inputPanel.Visibility = Visibility.Collapsed;
            radioPortPrimary.IsEnabled = true;
            radioPortPrimary.ToolTip = mainWindow.CreateWarningPanel(string.Empty);
            Result.InputEnabled = false;
            Result.OptionEnabled = false;
            // With PocetCidelIB0 at two or more, the secondary port is selected and the primary is
            // disabled, with a warning tooltip from a resource string. Otherwise the primary is
            // selected. Either way OnPortChecked sets Result.Port.
            if (mainWindow.DetailView.ParamTree.PocetCidelIB0 >= 2)
            {
                radioPortSecondary.IsChecked = true;
                radioPortPrimary.IsEnabled = false;
                radioPortPrimary.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.sNedostupne);
            }
            else
                radioPortPrimary.IsChecked = true;
            // checkBoxEnableInput is still unchecked at this point, so the confirm button gets
            // focus.
            if (checkBoxEnableInput.IsChecked == true)
                inputTextBox.Focus();
            else
                confirmButton.Focus();
            {
                // These lines change only IsEnabled, not IsChecked, so the selections and Result
                // values set above stay as they are.
                if (mainWindow.IsTypeCode131(mainWindow.ParamTree))
                    radioTypeB.IsEnabled = false;
                if (mainWindow.IsTypeCode131(mainWindow.ParamTree) || mainWindow.IsTypeCode128(mainWindow.ParamTree))
                    radioPortSecondary.IsEnabled = false; //tady se ukaze 'USB port for external module'
                else
                    radioPortSecondary.IsEnabled = true; //tady uz neni nic videt
            }
        }

        public void OnEmptyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnConfirmClick(object sender, RoutedEventArgs e)
        {
            Confirm();
        }

        private void OnInputTextChanged(object sender, TextChangedEventArgs e)
        {
            // Example: a ten-character entry that validates enables confirm and stores its value.
            // A nine-character entry disables confirm while input is on. When input is off, a bad
            // entry leaves the button as it was.
            if (inputTextBox.Text != string.Empty && !mainWindow.ValidateTextBox(inputTextBox, DisplayMode.FieldIndex.SerialNumber).HasError
                && inputTextBox.Text.Length == 10)
            {
                Result.Code = (uint)mainWindow.ValidateTextBox(inputTextBox, DisplayMode.FieldIndex.SerialNumber).Value;
                confirmButton.IsEnabled = true;
            }
            else if (checkBoxEnableInput.IsChecked == true)
                confirmButton.IsEnabled = false;
        }

        private void OnConfirmKeyDown(object sender, KeyEventArgs e)
        {
            // Enter on the focused button confirms only while the button is enabled, following the
            // same rule as Click.
            if (confirmButton.IsEnabled && e.Key == Key.Return)
                Confirm();
        }

        private void Confirm()
        {
            if (checkBoxEnableInput.IsChecked == true)     // pokud je checkinuto zadani serioveho cisla
            {
                // Substring(2, 3) takes the third to fifth characters as the type code. For
                // example, if those characters are 842, typeCode is 842, which lies in 840–849 and
                // sets isPressureDevice.
                var typeCode = int.Parse(inputTextBox.Text.Substring(2, 3));
                var isPressureDevice = false;
                var mismatch = false;
                if (typeCode >= 840 && typeCode <= 849)
                    isPressureDevice = true;
                // A mismatch in either direction shows a message and leaves the dialog open, so
                // the type radio or the serial can be corrected.
                if (isPressureDevice && radioTypeA.IsChecked == true)
                {
                    mainWindow.ShowMessage(CommonCore.Properties.Resources.sMateTlakDavateTeplotu);
                    mismatch = true;
                }
                if (!isPressureDevice && radioTypeB.IsChecked == true)
                {
                    mainWindow.ShowMessage(CommonCore.Properties.Resources.sMateTeplotuDavateTlak);
                    mismatch = true;
                }
                if (!mismatch)
                {
                    DialogResult = true;
                    Close();
                }
            }
            else
            {
                // Without serial input no check is made, and the dialog closes with the current
                // Result.
                DialogResult = true;
                Close();
            }
        }

        private void OnTypeChecked(object sender, RoutedEventArgs e)
        {
            // Both type radios share this handler; they share one GroupName, so only the newly
            // checked one reads true.
            if (radioTypeA.IsChecked == true)
                Result.DeviceType = TYP.CHYBA_PS_DATAV_OK;
            if (radioTypeB.IsChecked == true)
                Result.DeviceType = TYP.CHYBA_PS_DATAV_CHYBA;
        }

        private void OnPortChecked(object sender, RoutedEventArgs e)
        {
            // The port follows whichever radio raised Checked; checking one clears the other
            // through the group.
            if (sender == radioPortPrimary)
                Result.Port = ZARIZENIPORT.DeviceDefailt;
            if (sender == radioPortSecondary)
                Result.Port = ZARIZENIPORT.DeviceModem;
        }

        private void OnCheckBoxChanged(object sender, RoutedEventArgs e)
        {
            if (sender == checkBoxOptionOne)
            {
                if (checkBoxOptionOne.IsChecked == true)
                    Result.OptionEnabled = true;
                else
                    Result.OptionEnabled = false;
            }
            if (sender == checkBoxEnableInput)
            {
                // Turning input on disables confirm until a valid serial is entered; turning it
                // off enables confirm again.
                if (checkBoxEnableInput.IsChecked == true)
                {
                    Result.InputEnabled = true;
                    inputPanel.Visibility = Visibility.Visible;
                    confirmButton.IsEnabled = false;
                    inputTextBox.Focus();
                }
                else
                {
                    Result.InputEnabled = false;
                    inputPanel.Visibility = Visibility.Collapsed;
                    confirmButton.IsEnabled = true;
                    confirmButton.Focus();
                }
                // Re-runs the text check on any text already typed, so an existing valid entry
                // enables confirm at once. The null event argument is never read by
                // OnInputTextChanged.
                OnInputTextChanged(inputTextBox, null);
            }
        }
    }

}
