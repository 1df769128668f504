/*
 * Shows a modal password dialog for a MainWindow owner, with an access-level combo box and a
 * password that can be shown as plain text. Both constructors run InitializeComponent, store the
 * owner and then call Loaded2. Loaded2 lets the owner configure the window, fills the combo box
 * and enables OK. The renaming constructor then overrides OK's state and decides which of the
 * level, password and show-password controls stay visible. A button click, the OK command and
 * Enter in the combo box end the dialog with DialogResult true, but the command and Enter do so
 * only while OK is enabled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


using CommonCore;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for LoginDialog.xaml
    /// </summary>
    public sealed partial class LoginDialog : Window
    {
        MainWindow oDialogOwner;
        /// <summary>
        /// When true, OK starts enabled only if the owner's isPgpPasswordSet is true, and it later
        /// follows whether the password box is non-empty.
        /// </summary>
        internal bool renaming;

        public LoginDialog(MainWindow oDialogOwner)
        {
            InitializeComponent();
            this.oDialogOwner = oDialogOwner;
            Loaded2();
        }

        public LoginDialog(MainWindow oDialogOwner, bool bRenaming, string strOkButtonContent, bool bShowAccessLevels, bool bShowPassword)
        {
            InitializeComponent();
            this.oDialogOwner = oDialogOwner;
            this.renaming = bRenaming;
            // Loaded2 must run first, because it enables OK unconditionally and would otherwise
            // overwrite the state set just below.
            Loaded2();
            if (renaming)
            {
                if (oDialogOwner.isPgpPasswordSet)
                    btOk.IsEnabled = true;
                else
                    btOk.IsEnabled = false;
                lbHesloTitle.Content = strOkButtonContent;
                this.txPassword.MaxLength = 12;
                // All five controls are collapsed first, and then each flag re-shows its own
                // group, so either group, both or neither can end up visible.
                lbHeslypTitle.Visibility = System.Windows.Visibility.Collapsed;
                cbHeslyp.Visibility = System.Windows.Visibility.Collapsed;
                lbHesloTitle.Visibility = System.Windows.Visibility.Collapsed;
                txPassword.Visibility = System.Windows.Visibility.Collapsed;
                ckShowPassword.Visibility = System.Windows.Visibility.Collapsed;
                if (bShowAccessLevels)
                {
                    lbHeslypTitle.Visibility = System.Windows.Visibility.Visible;
                    cbHeslyp.Visibility = System.Windows.Visibility.Visible;
                }
                if (bShowPassword)
                {
                    lbHesloTitle.Visibility = System.Windows.Visibility.Visible;
                    txPassword.Visibility = System.Windows.Visibility.Visible;
                    ckShowPassword.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        internal void Loaded2()
        {
            this.oDialogOwner.ConfigureDialogWindow(this);
            this.txPasswordPlain.Visibility = System.Windows.Visibility.Hidden;
            // The handler is attached here in code, so each constructor attaches it exactly once
            // through Loaded2.
            this.txPasswordPlain.TextChanged += txPasswordPlain_TextChanged;
            heslypInit();
            btOk.IsEnabled = true;
            this.txPassword.Focus();
        }


        public void Executed_OkButton(object sender, ExecutedRoutedEventArgs e)
        {
            OkButton();
        }


        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false to the caller.
        /// </summary>
        public void Executed_CancelButton(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }


        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // In WPF, setting DialogResult is valid only on a window opened with ShowDialog.
            this.DialogResult = true;
            this.Close();
        }


        private void heslypInit()
        {
            // Items are appended in this order, after the five FillComboItems groups, and the two
            // fixed entries below carry their numbers in Tag.
            this.oDialogOwner.FillComboItems(this.cbHeslyp, 801, CommonCore.Properties.Resources.sHeslaAdmin);
            this.oDialogOwner.FillComboItems(this.cbHeslyp, 811, CommonCore.Properties.Resources.sHeslaServis);
            this.oDialogOwner.FillComboItems(this.cbHeslyp, 821, CommonCore.Properties.Resources.sHeslaUziv1);
            this.oDialogOwner.FillComboItems(this.cbHeslyp, 831, CommonCore.Properties.Resources.sHeslaUziv2);
            this.oDialogOwner.FillComboItems(this.cbHeslyp, 841, CommonCore.Properties.Resources.sHeslaUziv3);
            System.Windows.Controls.ComboBoxItem cbItem = new System.Windows.Controls.ComboBoxItem();
            cbItem.Content = "999 " + CommonCore.Properties.Resources.sHesloProCteni;
            cbItem.Tag = 999;
            this.cbHeslyp.Items.Add(cbItem);
            System.Windows.Controls.ComboBoxItem cbItem1 = new System.Windows.Controls.ComboBoxItem();
            cbItem1.Content = "1000 " + CommonCore.Properties.Resources.sHesloUplnyPristup;
            cbItem1.Tag = 1000;
            this.cbHeslyp.Items.Add(cbItem1);
            // Index 10 counts every item added above, so the item it selects depends on how many
            // items each FillComboItems call adds.
            this.cbHeslyp.SelectedIndex = 0;
            if (CultureHelper.JeDanstina)
                this.cbHeslyp.SelectedIndex = 10;
        }

        /// <summary> Handles the KeyDown event of the window. </summary>
        /// <param name="sender"> The source of the event. </param>
        /// <param name="e"> The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data. </param>
        private void ComboBox_KeyDown_1(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // This tests the live keyboard state rather than e.Key, so any KeyDown that arrives
            // while Return is held triggers OK.
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Return))
                OkButton();
        }

        /// <summary> ComboBox Preview KeyDown </summary>
        /// <param name="sender"> The source of the event. </param>
        /// <param name="e"> The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data. </param>
        private void PasswordLevel_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Every key except Escape opens the drop-down, so Escape is left free to close it.
            if (e.Key != Key.Escape)
                ((System.Windows.Controls.ComboBox)sender).IsDropDownOpen = true;
        }

        private void txPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (renaming)
            {
                // For example, deleting the last character leaves Length 0, which disables OK, and
                // then Enter and the OK command do nothing.
                if (((System.Windows.Controls.PasswordBox)sender).Password.Length > 0)
                    btOk.IsEnabled = true;
                else
                    btOk.IsEnabled = false;
            }
        }

        private void ckShowPassword_Checked(object sender, RoutedEventArgs e)
        {
            this.txPassword.Visibility = System.Windows.Visibility.Hidden;
            this.txPasswordPlain.Visibility = System.Windows.Visibility.Visible;
            // The plain box gets a copy only when the checkbox is ticked. Edits made there reach
            // txPassword as they are typed.
            this.txPasswordPlain.Text = txPassword.Password;
        }

        private void txPasswordPlain_TextChanged(object sender, TextChangedEventArgs e)
        {
            // When the checkbox is ticked, the copy made in ckShowPassword_Checked also passes
            // through here and writes the same value back.
            if (this.ckShowPassword.IsChecked == true)
                this.txPassword.Password = txPasswordPlain.Text;
        }

        private void ckShowPassword_Unchecked(object sender, RoutedEventArgs e)
        {
            this.txPassword.Visibility = System.Windows.Visibility.Visible;
            this.txPasswordPlain.Visibility = System.Windows.Visibility.Hidden;
            // Copying back on untick makes the password box hold the final plain text even if it
            // was edited while hidden.
            this.txPassword.Password = txPasswordPlain.Text;
        }

        /// <summary> Ok Button
        /// </summary>
        internal void OkButton()
        {
            // Disabled OK blocks the command and Enter paths here, just as a disabled button
            // ignores clicks.
            if (btOk.IsEnabled)
            {
                this.DialogResult = true;
                this.Close();
            }
        }
    }
}
