/*
 * Lets the user pick a call type or a device mode from a combo box, and the callDispatcher flag
 * decides which list and prompt are shown. Confirming with the button or Enter sets DialogResult
 * to true, while the close command closes the window without setting it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonCore;

namespace App.Configuration
{
    public sealed partial class ModeSelectionWindow : Window
    {
        private MainWindow mainWindow;

        public ModeSelectionWindow(MainWindow owner, bool callDispatcher)
        {
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureDialogWindow(this);
            bool isCall = callDispatcher;
            if (isCall)
            {
                statusText.Text = CommonCore.Properties.Resources.sVolatDispecink;
                mainWindow.FillComboBox(modeSelector, CommonParam.Dict_TypVolani());
            }
            else
            {
                statusText.Text = CommonCore.Properties.Resources.sNastaveniRezimuPristroje;
                mainWindow.FillComboBox(modeSelector, CommonParam.Dict_TypRezim());
            }
            // Preselects the first entry, so a confirmed dialog has a selection whenever the list
            // is not empty.
            modeSelector.SelectedIndex = 0;
        }

        public void OnSaveCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnConfirmClick(object sender, RoutedEventArgs e)
        {
            DialogResult = new bool?(true);
            Close();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Checks the live keyboard state rather than the event's key, so any key event raised
            // while Enter is held down confirms.
            bool enterPressed = Keyboard.IsKeyDown(Key.Return);
            if (enterPressed)
            {
                OnConfirmClick(confirmButton, null);
            }
        }
    }
}
