using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the content edit button opens it with the configuration read from the device, false; the file
    // window with a file's, true) and its twin at the same places, the calculator's DeviceStatusWindow:
    // the device status as two grids, its errors and its warnings, and two commands, a status read
    // and a device reset followed by a status read, which a file's status (true) does not offer.
    public sealed class ContentEditWindow : Window
    {
        private MainWindow mainWindow;

        private DataGrid errorGrid = new DataGrid { IsReadOnly = true };

        private DataGrid warningGrid = new DataGrid { IsReadOnly = true };

        private Button readButton = new Button { Content = CommonCore.Properties.Resources.sCti };

        private Button resetButton = new Button { Content = CommonCore.Properties.Resources.sResetPristroje };

        public ContentEditWindow(MainWindow owner, ContentDT content, bool fromFile)
        {
            mainWindow = owner;
            readButton.Click += OnButtonClick;
            resetButton.Click += OnButtonClick;
            readButton.IsEnabled = !fromFile;
            resetButton.IsEnabled = !fromFile;
            StackPanel panel = new StackPanel();
            panel.Children.Add(errorGrid);
            panel.Children.Add(warningGrid);
            panel.Children.Add(readButton);
            panel.Children.Add(resetButton);
            Content = panel;
            mainWindow.ConfigureWindow(this);
            ShowStatus(content);
        }

        /// <summary>
        /// Both grids come from the status of the content's constants; without a tree or its
        /// constants they keep what they showed.
        /// </summary>
        private void ShowStatus(ContentDT content)
        {
            TreeStructure tree = content.treeStructure;
            if (tree != null && tree.ConstParam != null)
            {
                StatusStructure status = tree.ConstParam.GetStatusStructure(tree.JednoKanal());
                errorGrid.ItemsSource = new System.Data.DataView(CommonCore.CommonParam.SetDataTableFromStatusStructure(status, true));
                warningGrid.ItemsSource = new System.Data.DataView(CommonCore.CommonParam.SetDataTableFromStatusStructure(status, false));
            }
        }

        /// <summary>
        /// Async void from a click, so every command failure ends in the catch.
        /// </summary>
        private async void OnButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender == resetButton)
                    ShowStatus((await mainWindow.ExecuteCommandAsync(ElgasII.COMMAND.RESET, ElgasII.SUB_COMMAND.NONE, null)).souborDT);
                ShowStatus((await mainWindow.ExecuteCommandAsync(ElgasII.COMMAND.LASTOK, ElgasII.SUB_COMMAND.NONE, null)).souborDT);
                mainWindow.ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
            }
            catch (Exception ex)
            {
                mainWindow.HandleCommError(ex, true);
            }
        }
    }
}
