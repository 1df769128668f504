/*
 * Collects connection settings in a modal window and returns them through the public Options
 * object. The constructor fills the combo boxes through the MainWindow passed in. When the given
 * grid has a selected row, it also copies that row's values into every control. Mode selection
 * switches which panels are shown, the server box is tinted by an address-and-port check, and the
 * database list is refilled each time it is about to open. Confirming with the button or Enter
 * runs SaveSettings, which copies the controls into Options and closes with DialogResult true only
 * when all five numeric boxes pass validation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using System.Data.SqlClient;
using CommonCore;
using System.Data;
using System.Net;
using System.Text.RegularExpressions;


namespace App.ParamEditor
{
    /// <summary>
    /// Interaction logic for ConnectionSettingsDialog.xaml
    /// </summary>
    public sealed partial class ConnectionSettingsDialog : Window
    {
        /// <summary>
        /// Held for the dialog's lifetime. Every list fill, row selection, tooltip and numeric
        /// validation goes through it, so it must be set before any handler runs.
        /// </summary>
        private MainWindow ref_ser { get; set; }

        // Interface fields
        public ConnectionOptions Options = new ConnectionOptions();

        /// <summary>
        /// With no grid or no selected row, only the first database is preselected; with a
        /// selected row, that row prefills every field.
        /// </summary>
        public ConnectionSettingsDialog
            (
                MainWindow qs1, 
                DataGrid dg1
            )
        {
            // Must run first, because the combo boxes and text boxes used below are created by it.
            InitializeComponent();
            ref_ser = qs1;
            ref_ser.ConfigureWindowLayout(this);

            ref_ser.FillProtocolList(ProviderCombo);
            ref_ser.FillSerialNumberList(ModeCombo);
            ref_ser.FillStopBitsList(SchemaCombo);
            ref_ser.FillSerialPortList(DatabaseCombo);
            // Starts on the first database; the selected-row branch below may move it.
            DatabaseCombo.SelectedIndex = 0;

            // A SelectedIndex of -1 means no row is chosen, so the defaults set above stand.
            if (dg1 != null && dg1.SelectedIndex != -1)
            {
                DataTable dt1 = null;
                // The row is read from the view's underlying table, using the grid's selected
                // index as the row number.
                DataView dv1 = dg1.ItemsSource as DataView;
                if (dv1 != null)
                { dt1 = dv1.Table; }
                ref_ser.SelectComboItemByRowCode(ModeCombo, dt1, dg1.SelectedIndex);
                ref_ser.SelectComboItemByRowValue(DatabaseCombo, dt1, dg1.SelectedIndex);
                ref_ser.SelectComboItemByRowLabel(SchemaCombo, dt1, dg1.SelectedIndex);
                ref_ser.SelectComboItemByRowTextIgnoreCase(ProviderCombo, dt1, dg1.SelectedIndex);
                // Column names come from StringLookup.ws. The stored integer becomes the checkbox
                // state, and any non-zero value gives checked. Each Field<int> read needs the cell
                // to hold a value, since a null cell cannot be read as int.
                EncryptCheck.IsChecked = Convert.ToBoolean(dt1.Rows[dg1.SelectedIndex].Field<int>(StringLookup.ws(-787191002)));
                UserNameBox.Text = dt1.Rows[dg1.SelectedIndex].Field<string>(StringLookup.ws(-787214741));
                // Integer columns are shown as decimal text so SaveSettings can validate and parse
                // them back.
                ConnectTimeoutBox.Text = dt1.Rows[dg1.SelectedIndex].Field<int>(StringLookup.ws(-787214759)).ToString();
                CommandTimeoutBox.Text = dt1.Rows[dg1.SelectedIndex].Field<int>(StringLookup.ws(-787214427)).ToString();
                RetryCountBox.Text = dt1.Rows[dg1.SelectedIndex].Field<int>(StringLookup.ws(-787214441)).ToString();
                ServerBox.Text = dt1.Rows[dg1.SelectedIndex].Field<string>(StringLookup.ws(-787214462));
                MinPoolBox.Text = dt1.Rows[dg1.SelectedIndex].Field<int>(StringLookup.ws(-787214455)).ToString();
                MaxPoolBox.Text = dt1.Rows[dg1.SelectedIndex].Field<int>(StringLookup.ws(-787214726)).ToString();
            }
        }

        #region Exit and Paste override
        public void OnCommandExecuted(Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
             
        }

        private void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Comms Conn string generation
        // ComboBox sets which fields are active and visible
        private void UpdateFieldVisibility()
        {
            // Index 0 shows the database and schema choices and hides the server box, and index 1
            // does the opposite. Any other index, including -1, leaves the panels as they were.
            if (ModeCombo.SelectedIndex == 0)
            {                
                ServerPanel.Visibility = Visibility.Collapsed;
                DatabasePanel.Visibility = Visibility.Visible;
                SchemaPanel.Visibility = Visibility.Visible;
            }
            if (ModeCombo.SelectedIndex == 1)
            {
                DatabasePanel.Visibility = Visibility.Collapsed;
                ServerPanel.Visibility = Visibility.Visible;
                SchemaPanel.Visibility = Visibility.Collapsed;
                // The tooltip is rebuilt on each switch to index 1 and describes the expected
                // address-and-port text.
                ServerBox.ToolTip = ref_ser.BuildErrorPanel("Door or Refrigerator IP " + CommonCore.Properties.Resources.sPort);
            }
            this.Focus();
        }

        // Handles changes in comms type combo box
        private void OnModeSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            UpdateFieldVisibility();
        }

        // Handles changes in provider combo box
        private void OnProviderSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A provider change also re-runs the visibility update and then lets MainWindow adjust
            // the two pool boxes for the provider's index.
            UpdateFieldVisibility();
            ref_ser.SetTextBoxesForMode(ProviderCombo.SelectedIndex, MinPoolBox, MaxPoolBox);
        }


        private void OnComboPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Any key except Escape opens the drop-down, so typing into a closed combo box shows
            // its list, while Escape leaves it closed.
            if ((e.Key != Key.Escape))
                ((ComboBox)sender).IsDropDownOpen = true;                 
        }

        #region Event Handling
        private void OnNumberTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                TextBox tbox = (TextBox)sender;
                bool isFocused = tbox.IsFocused;
            }
            catch (Exception ex)
            { ref_ser.ShowError(ex.ToString()); return; }
        }

        // Test for valid IP
        private void OnServerTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // This only colours the box; SaveSettings stores ServerBox.Text whether or not it
            // passed this check.
            if (IsValidAddress(ServerBox.Text))
            {
                ServerBox.Background = Brushes.White;
            }
            else
            {
                ServerBox.Background = Brushes.IndianRed;
            }
        }
                        
        // Refill database list on click            
        private void OnDatabaseComboPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Runs only while the list is closed, so the refill happens before it opens and not on
            // clicks inside an open list.
            if (sender == DatabaseCombo && !DatabaseCombo.IsDropDownOpen)
            {
                // Refilling keeps the current choice when it is still listed, else selects the first entry.
                object selected = DatabaseCombo.SelectedValue;
                ref_ser.FillSerialPortList(DatabaseCombo);
                DatabaseCombo.SelectedValue = selected;
                if (DatabaseCombo.SelectedIndex < 0)
                    DatabaseCombo.SelectedIndex = 0;
            }

        }
        // IP address checker
        private static Boolean IsValidAddress(String text)
        {
            Boolean result;

            // Pattern matching for valid address and port
            Match match = Regex.Match(text, @"^([0-9]{1,3}(.[0-9]{1,3}){3}):([0-9]{1,5})$");
            if (match.Success)
            {
                String address = match.Groups[1].Value;
                String port = match.Groups[3].Value;

                // IP address verification
                if (IPAddress.TryParse(address, out System.Net.IPAddress ipout))
                {
                    // Port number verification
                    if ((Int32.TryParse(port, out int porta)) && ((porta >= 0) && (porta <= 65535)))
                    {
                        result = true;
                    }
                    else
                    { result = false; }
                }
                else
                { result = false; }
            }
            else
            { result = false; }

            return result;
        }
        #endregion


        // On ENTER check for valid entries and OK
        private void OnWindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // close if Enter key pressed in GUI
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Return))
            {

                // Keyboard.IsKeyDown reads the live key state rather than e.Key, so this fires for
                // any key press made while Return is held.
                SaveSettings();
            }
        }

        private void OnConfirmClick(object sender, RoutedEventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// Checkbox, text and combo values are copied into Options before the numeric checks, so
        /// they keep their new values even when a failing box returns early and the dialog stays
        /// open. Server is set only in mode 1 and Schema only in mode 0; otherwise each keeps its
        /// earlier value.
        /// </summary>
        internal void SaveSettings()
        {
            // Convert.ToInt32 on the boxed IsChecked gives 1 when checked and 0 when unchecked or
            // indeterminate.
            Options.Encrypt = Convert.ToInt32(EncryptCheck.IsChecked);
            Options.UserName = UserNameBox.Text;
            // Comms type
            Options.Mode = (string)ModeCombo.SelectedValue;
            if (ModeCombo.SelectedIndex == 0)
            {
                Options.Database = (string)DatabaseCombo.SelectedValue;
                Options.Schema = (string)SchemaCombo.SelectedValue;
            }
            if (ModeCombo.SelectedIndex == 1)
            {
                // Mode 1 sets Database to an empty string, so no database name from an earlier
                // save remains.
                Options.Database = "";
                Options.Server = ServerBox.Text;
            }
            Options.Provider = (string)ProviderCombo.SelectedValue;

            // If correct value entered store as results
            if (!ref_ser.ValidateTextBox(ConnectTimeoutBox, AppConstants.FieldRole.Integer).IsInvalid)
            { Options.ConnectTimeout = (int)ref_ser.ValidateTextBox(ConnectTimeoutBox, AppConstants.FieldRole.Integer).Value; }
            else
            { return; }
            // Like ConnectTimeout above, a box that fails integer validation is left marked and
            // the dialog stays open.
            if (!ref_ser.ValidateTextBox(CommandTimeoutBox, AppConstants.FieldRole.Integer).IsInvalid)
            { Options.CommandTimeout = (int)ref_ser.ValidateTextBox(CommandTimeoutBox, AppConstants.FieldRole.Integer).Value; }
            else
            { return; }
            if (!ref_ser.ValidateTextBox(RetryCountBox, AppConstants.FieldRole.Integer).IsInvalid)
            { Options.RetryCount = (int)ref_ser.ValidateTextBox(RetryCountBox, AppConstants.FieldRole.Integer).Value; }
            else
            { return; }
            // The pool boxes are checked last and separately. Nothing here compares MinPool with
            // MaxPool, so any two valid integers are accepted.
            if (!ref_ser.ValidateTextBox(MinPoolBox, AppConstants.FieldRole.Integer).IsInvalid)
            { Options.MinPool = (int)ref_ser.ValidateTextBox(MinPoolBox, AppConstants.FieldRole.Integer).Value; }
            else
            { return; }
            if (!ref_ser.ValidateTextBox(MaxPoolBox, AppConstants.FieldRole.Integer).IsInvalid)
            { Options.MaxPool = (int)ref_ser.ValidateTextBox(MaxPoolBox, AppConstants.FieldRole.Integer).Value; }
            else
            { return; }
            // Close
            this.DialogResult = true;
            // Reached only when all five boxes validated; DialogResult true is the caller's signal
            // that Options is complete.
            this.Close();
        }
        #endregion

        // Values entered in the dialog
        public sealed class ConnectionOptions
        {
            /// <summary>
            /// Holds 1 or 0 from the encrypt checkbox.
            /// </summary>
            public int Encrypt;
            public string UserName;
            public int ConnectTimeout;
            public int CommandTimeout;
            public int RetryCount;


            /// <summary>
            /// Holds the selected value of ModeCombo, not its index.
            /// </summary>
            public string Mode;
            public string Server;
            
            public string Database;
            public string Schema;

            public int MinPool;
            public int MaxPool;

            public string Provider;
        }
    }
}
