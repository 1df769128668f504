using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;
using CommonCore;
using System.Windows.Input;

namespace App.Resources
{
   /// <summary>
   /// The sensor kind, port and serial of a pressure or temperature sensor the parameter page
   /// adds (the Configuration program's dialog of the same name; this program holds none).
   /// </summary>
   public sealed partial class CommSetupWindow : Window
   {
      private MainWindow mainWindow;
      public CommSetupWindow.SetupOptions Options = new CommSetupWindow.SetupOptions();

      public CommSetupWindow(MainWindow owner, TYP? type)
      {
         InitializeComponent();
         mainWindow = owner;
         mainWindow.ConfigureWindow(this);
         // This is the default kind, so a null or other type still leaves one selected. Setting
         // IsChecked raises OnTypeChecked, which fills Options.ConnectionType.
         TypeRadioA.IsChecked = true;
         if (type == TYP.POCIT) { TypeRadioA.IsChecked = true; }
         if (type == TYP.TLAK) { TypeRadioB.IsChecked = true; }

         SubmitButton.IsEnabled = true;
         InputPanel.Visibility = Visibility.Collapsed;

         PortRadioOne.IsEnabled = true;
         PortRadioOne.ToolTip = mainWindow.CreateMessagePanel(String.Empty);
         Options.ManualEntryEnabled = false;
         Options.FirstOptionEnabled = false;

         // With PocetCidelIB0 at two or more, port one is unavailable, so port two is preselected
         // and the tooltip on port one shows why.
         if (mainWindow.DetailView.hcc.PocetCidelIB0 >= 2)
         {
            PortRadioTwo.IsChecked = true;
            PortRadioOne.IsEnabled = false;
            PortRadioOne.ToolTip = mainWindow.CreateMessagePanel(CommonCore.Properties.Resources.sNedostupne);
         }
         else
         {
            PortRadioOne.IsChecked = true;
         }

         if (ManualEntryCheckBox.IsChecked == true) { InputTextBox.Focus(); }
         else { SubmitButton.Focus(); }

         if (mainWindow.IsTypeC(mainWindow.CurrentTreeStructure)) { TypeRadioB.IsEnabled = false;}

         // Port two is offered only when the current structure is neither type C nor type B.
         if (mainWindow.IsTypeC(mainWindow.CurrentTreeStructure) || mainWindow.IsTypeB(mainWindow.CurrentTreeStructure)) { PortRadioTwo.IsEnabled = false; }
         else { PortRadioTwo.IsEnabled = true; }
      }

      public void OnCommandOneExecuted(object sender, ExecutedRoutedEventArgs e)
      {
      }

      public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
      {
         Close();
      }

      private void OnInputTextChanged(object sender, TextChangedEventArgs e)
      {
         // Submit is re-enabled only for exactly 10 characters whose check returns brt false.
         // Otherwise it is disabled in manual mode and left unchanged out of it.
         if (InputTextBox.Text != String.Empty && !mainWindow.ValidateInput(InputTextBox, ConfigTables.ColumnType.SerialNumber).isSuccess && InputTextBox.Text.Length == 10)
         {
            Options.ParsedNumber = (uint)mainWindow.ValidateInput(InputTextBox, ConfigTables.ColumnType.SerialNumber).payload;

            SubmitButton.IsEnabled = true;
         }
         else if (ManualEntryCheckBox.IsChecked == true)
         {
            SubmitButton.IsEnabled = false;
         }
      }

      private void OnSubmitKeyDown(object sender, KeyEventArgs e)
      {
         if (SubmitButton.IsEnabled && e.Key == Key.Return)
         {
            Submit();
         }
      }

      private void OnSubmitClick(object sender, RoutedEventArgs e)
      {
         Submit();
      }

      private void Submit()
      {
         if (ManualEntryCheckBox.IsChecked == true)
         {
            // Digits three to five of the serial form the type code, so "0184512345" gives 845. In
            // manual mode Submit becomes enabled only after a 10-character serial passes the
            // check.
            int typeCode = int.Parse(InputTextBox.Text.Substring(2, 3));
            bool isPressure = false;
            bool hasMismatch = false;

            // Codes 840 to 849 mean pressure; every other code counts as temperature.
            if (typeCode >= 840 && typeCode <= 849) { isPressure = true; }
            if (isPressure && TypeRadioA.IsChecked == true) { mainWindow.ShowStatusMessage(CommonCore.Properties.Resources.sMateTlakDavateTeplotu); hasMismatch = true; }
            if (!isPressure && TypeRadioB.IsChecked == true) { mainWindow.ShowStatusMessage(CommonCore.Properties.Resources.sMateTeplotuDavateTlak); hasMismatch = true; }

            // On a mismatch the dialog stays open after the log message, so the kind or the serial
            // can be changed.
            if (!hasMismatch) { DialogResult = true; Close(); }
         }
         else
         {
            DialogResult = true; Close();
         }
      }

      private void OnTypeChecked(object sender, RoutedEventArgs e)
      {
         if (TypeRadioA.IsChecked == true)
         {
            Options.ConnectionType = TYP.POCIT;
         }

         if (TypeRadioB.IsChecked == true)
         {
            Options.ConnectionType = TYP.TLAK;
         }
      }

      private void OnPortChecked(object sender, RoutedEventArgs e)
      {
         if (sender == PortRadioOne)
         {
            Options.PortType = ZARIZENIPORT.HLAS0;
         }

         if (sender == PortRadioTwo)
         {
            Options.PortType = ZARIZENIPORT.HLAS1;
         }
      }

      private void OnOptionChanged(object sender, RoutedEventArgs e)
      {
         if (sender == FirstOptionCheckBox)
         {
            if (FirstOptionCheckBox.IsChecked == true)
            {
               Options.FirstOptionEnabled = true;
            }
            else
            {
               Options.FirstOptionEnabled = false;
            }
         }

         if (sender == ManualEntryCheckBox)
         {
            if (ManualEntryCheckBox.IsChecked == true)
            {
               Options.ManualEntryEnabled = true;
               InputPanel.Visibility = Visibility.Visible;
               // Submit stays disabled until a valid serial is entered.
               SubmitButton.IsEnabled = false;
               InputTextBox.Focus();
            }
            else
            {
               Options.ManualEntryEnabled = false;
               InputPanel.Visibility = Visibility.Collapsed;
               SubmitButton.IsEnabled = true;
               SubmitButton.Focus();
            }
            // Re-runs the serial check, so turning manual entry on with a valid serial already
            // typed enables Submit at once.
            OnInputTextChanged(InputTextBox, null);
         }
      }

      /// <summary>
      /// The event handlers fill this in as the controls change. ParsedNumber is set only when the
      /// serial passes the check.
      /// </summary>
      public sealed class SetupOptions
      {
         public uint ParsedNumber;
         public TYP ConnectionType;
         public ZARIZENIPORT PortType;
         public bool FirstOptionEnabled;
         public bool ManualEntryEnabled;
      }
   }
}
