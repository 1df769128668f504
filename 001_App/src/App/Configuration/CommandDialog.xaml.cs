/*
 * Builds a dialog that sends device commands through the owning MainWindow. The constructor fills
 * the command list from every value of the ElgasII COMMAND enum and the parameter list from
 * ViewModes, then shows the option panel for the checked connection mode. Every action button goes
 * through OnActionButtonClick to ExecuteAction, which compares the sender against each button and
 * hands the work to MainWindow. Results and errors are appended to LogBox by AppendLog, and
 * switching the connection mode clears that log.
 */
namespace App.Configuration
{
   /// <summary>
   /// Interakční logika pro CommandDialog.xaml
   /// </summary>
   public sealed partial class CommandDialog : System.Windows.Window
   {
      /// <summary>
      /// Owner passed to the constructor. Device calls, the driver and the dialog styling all go
      /// through it, so a null owner fails at ConfigureDialogWindow.
      /// </summary>
      private MainWindow mainWindow;
      public CommandDialog(MainWindow owner)
      {
         InitializeComponent();
         mainWindow = owner;
         mainWindow.ConfigureDialogWindow(this);
         // Manual sizing must be set for the explicit Height and Width below to hold; otherwise
         // the window would fit its content.
         SizeToContent = System.Windows.SizeToContent.Manual;
         Height = 800;
         Width = 1200;
         // Each item shows the enum name and keeps the enum value in Tag. ExecuteAction casts that
         // Tag back to COMMAND when sending.
         foreach (Telves.Comms.Core.Drivers.ElgasII.COMMAND command in System.Enum.GetValues(typeof(Telves.Comms.Core.Drivers.ElgasII.COMMAND)))
         {
            System.Windows.Controls.ComboBoxItem commandItem = new System.Windows.Controls.ComboBoxItem();
            commandItem.Content = command.ToString();
            commandItem.Tag = command;
            CommandBox.Items.Add(commandItem);
         }
         foreach (System.Windows.Controls.ComboBoxItem item in CommandBox.Items)
         {
            Telves.Comms.Core.Drivers.ElgasII.COMMAND itemCommand = (Telves.Comms.Core.Drivers.ElgasII.COMMAND)item.Tag;
            // CMD_GET_PHONE_NUMBERS_STD_234 is preselected. The loop stops at the first match, and
            // because the list was built from the same enum, the match is always found.
            bool isDefault = itemCommand == Telves.Comms.Core.Drivers.ElgasII.COMMAND.CMD_GET_PHONE_NUMBERS_STD_234;
            if (isDefault)
            {
               CommandBox.SelectedItem = item;
               break;
            }
         }
         // Each entry pairs ViewModes.kbe[i] with ViewModes.kbf[i] in its text, so kbf needs at
         // least as many entries as kbe. Only the kbe text goes into Tag, which
         // OnParameterSelectionChanged copies into PhoneNumberBox.
         for (int i = 0; i < ViewModes.kbe.Length; i++)
         {
            System.Windows.Controls.ComboBoxItem modeItem = new System.Windows.Controls.ComboBoxItem();
            modeItem.Content = ViewModes.kbe[i].ToString() + " (" + ViewModes.kbf[i].ToString() + ")";
            modeItem.Tag = ViewModes.kbe[i].ToString();
            ParameterBox.Items.Add(modeItem);
         }
         ParameterBox.SelectedIndex = 0;
         // UpdateModeVisibility is called directly because OnModeChecked acts only for a focused
         // radio button, and a button checked from code may not have focus.
         SerialModeRadio.IsChecked = true;
         UpdateModeVisibility();
      }
      public void OnHelpExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
      {
      }
      public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
      {
         Close();
      }
      /// <summary>
      /// As an async void method, it relies on the outer catch to log any exception as the full
      /// ex.ToString() text. That includes exceptions from awaited calls and the one rethrown by
      /// the modem test. Each sender test is independent, so only the branch for the clicked button
      /// runs.
      /// </summary>
      async private void ExecuteAction(object sender)
      {
         try
         {
            bool isReadStatus = sender == ReadStatusButton;
            if (isReadStatus)
            {
               await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.CMD_CLOSE_DOOR, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NORMAL, null);
               AppendLog("[CMD_CLOSE_DOOR] - Uzavření dveří.");
            }
            bool isResetCounters = sender == ResetCountersButton;
            if (isResetCounters)
            {
               await mainWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.CMD_EXSYNC, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NORMAL, null);
               AppendLog("[CMD_EXSYNC] - Synchronizace s konektorem.");
            }
            bool isSendCommand = sender == SendCommandButton;
            if (isSendCommand)
            {
               // The inner catch turns any failure of the synchronous ReadDeviceData call into a
               // short log line, so no exception details are logged for this button.
               try
               {
                  Telves.Comms.Core.Drivers.structReadData result = mainWindow.ReadDeviceData(default(Telves.Comms.Core.Drivers.structReadData), (Telves.Comms.Core.Drivers.ElgasII.COMMAND)((System.Windows.Controls.ComboBoxItem)CommandBox.SelectedItem).Tag, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NORMAL, null);
                  AppendLog("Příkaz úspěšně proveden.");
               }
               catch
               {
                  AppendLog("Příkaz selhal.");
               }
            }
            bool isModemTest = sender == ModemTestButton;
            if (isModemTest)
            {
               Telves.Comms.Core.Communication.ICommunicationChannel channel = null;
               string answer = string.Empty;
               // A new driver replaces mainWindow.DeviceDriver. The channel it opens comes back
               // through the out parameter and is disconnected after the test, also when the
               // answer call throws.
               mainWindow.DeviceDriver = mainWindow.CreateDeviceDriver(out channel, null);
               bool answered;
               try
               {
                  answered = mainWindow.DeviceDriver.ModemAnswer(PhoneNumberBox.Text, string.Empty, ref answer, 3, 10000);
               }
               catch
               {
                  channel.Disconnect();
                  // Rethrowing passes the original exception on to the outer catch, which logs it.
                  throw;
               }
               // ModemAnswer fills answer through ref. Its bool result decides whether that text
               // or the failure line is logged.
               bool success = answered;
               if (success)
               {
                  AppendLog(answer);
               }
               else
               {
                  AppendLog("Příkaz selhal. Chyba");
               }
               channel.Disconnect();
               channel = null;
               answer = null;
            }
         }
         catch (System.Exception ex)
         {
            AppendLog(ex.ToString());
         }
      }
      private void OnActionButtonClick(object sender, System.Windows.RoutedEventArgs e)
      {
         ExecuteAction(sender);
      }
      private void OnModeChecked(object sender, System.Windows.RoutedEventArgs e)
      {
         // Reacts only when the sender has keyboard focus, so a check made from code on an
         // unfocused button neither switches panels nor clears the log.
         bool isFocused = ((System.Windows.Controls.RadioButton)sender).IsFocused;
         if (isFocused)
         {
            UpdateModeVisibility();
         }
      }
      internal void UpdateModeVisibility()
      {
         // All three panels are collapsed first, and each checked radio button then shows its own,
         // so a panel stays visible only while its button is checked. Every call also clears the
         // log.
         NetworkOptionsPanel.Visibility = System.Windows.Visibility.Collapsed;
         SerialOptionsPanel.Visibility = System.Windows.Visibility.Collapsed;
         ModemOptionsPanel.Visibility = System.Windows.Visibility.Collapsed;
         LogBox.Clear();
         bool serialMode;
         System.Nullable<bool> isChecked = SerialModeRadio.IsChecked;
         bool expected = true;
         // IsChecked is nullable: the value must be present and true, so null (the indeterminate
         // state) counts as unchecked.
         serialMode = isChecked.GetValueOrDefault() == expected & isChecked.HasValue;
         if (serialMode)
         {
            SerialOptionsPanel.Visibility = System.Windows.Visibility.Visible;
         }
         isChecked = NetworkModeRadio.IsChecked;
         expected = true;
         bool networkMode = isChecked.GetValueOrDefault() == expected & isChecked.HasValue;
         if (networkMode)
         {
            NetworkOptionsPanel.Visibility = System.Windows.Visibility.Visible;
         }
         isChecked = ModemModeRadio.IsChecked;
         expected = true;
         bool modemMode = isChecked.GetValueOrDefault() == expected & isChecked.HasValue;
         if (modemMode)
         {
            ModemOptionsPanel.Visibility = System.Windows.Visibility.Visible;
         }
      }
      private void OnParameterSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
      {
         bool isParameterBox = sender == ParameterBox;
         if (isParameterBox)
         {
            // Copies the selected item's Tag, the ViewModes.kbe text, into PhoneNumberBox, which
            // the modem test passes to ModemAnswer.
            PhoneNumberBox.Text = ((System.Windows.Controls.ComboBoxItem)ParameterBox.SelectedItem).Tag.ToString();
         }
      }
      internal void AppendLog(string message)
      {
         System.Windows.Controls.TextBox log = LogBox;
         // The log text is rebuilt as old text, timestamp, ":", message and "<br>". The timestamp
         // is formatted with the string from CalculatorApp.GetSettingTwo(), and entries are
         // separated by the literal text "<br>", not a line break.
         string[] parts = new string[5];
         parts[0] = log.Text;
         System.DateTime now = System.DateTime.Now;
         parts[1] = now.ToString(CalculatorApp.GetSettingTwo());
         parts[2] = ":";
         parts[3] = message;
         parts[4] = "<br>";
         log.Text = string.Concat(parts);
      }
   }
}
