/*
 * Picks the argument of a device mode command: the dispatcher's call-type command (true) or its
 * device-mode command (false). Written from its callers in ProcessAsync, which send the Tag of the
 * chosen item; the Configuration version opens its own ModeSelectionWindow at the same places.
 */
using System.Windows;
using CommonCore;

namespace App
{
    public sealed partial class CommandSelectWindow : Window
    {
        public CommandSelectWindow(MainWindow owner, bool callType)
        {
            InitializeComponent();
            owner.ConfigureWindow(this);
            if (callType)
            {
                HeadingText.Text = CommonCore.Properties.Resources.sVolatDispecink;
                owner.FillComboBox(CommandSelector, CommonParam.Dict_TypVolani());
            }
            else
            {
                HeadingText.Text = CommonCore.Properties.Resources.sNastaveniRezimuPristroje;
                owner.FillComboBox(CommandSelector, CommonParam.Dict_TypRezim());
            }
            CommandSelector.SelectedIndex = 0;
        }

        private void OnConfirmClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
