/*
 * Shows a device's status in two read-only grids and lets the user refresh or reset that status
 * through the owning main window. The constructor binds the grids from the content it is given.
 * The primary button requests LASTOK data and rebinds from the reply. The secondary button sends
 * RESET, rebinds, then requests LASTOK and rebinds again. All device traffic, logging and error
 * handling go through the stored parent window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Configuration
{
    public sealed partial class DeviceStatusWindow : Window
    {
        #region DataMember    
        System.Data.DataTable dt;
        System.Data.DataTable dtStatusByte;
        MainWindow parent;
        public ViewModes.ButtonAction displayMode;
        #endregion
        #region Constructors
        public DeviceStatusWindow(MainWindow setupS, Telves.Comms.Core.DataFabric.ContentDT ctD, bool boolenDisabled)
        {
            InitializeComponent();
            // Stored before anything else, because both button handlers depend on it for commands,
            // log messages and error reporting.
            parent = setupS;
            parent.ConfigureDialogWindow(this);

            this.displayMode = ViewModes.ButtonAction.Status;

            // With both command buttons disabled, the window can only show the status it was
            // opened with.
            if (boolenDisabled == true)
            {
                this.primaryButton.IsEnabled = false;
                this.secondaryButton.IsEnabled = false;
            }

            BindStatusGrids(ctD);
        }
        #endregion

        #region Methods
        /// <summary>
        /// The same status structure is converted twice: flag true feeds statusGrid and flag false
        /// feeds detailGrid. If the tree structure or its ConstParam is null, the grids keep
        /// whatever they showed before.
        /// </summary>
        public void BindStatusGrids(Telves.Comms.Core.DataFabric.ContentDT ctD)
        {
            TreeStructure treeStructure = ctD.treeStructure;

            if (treeStructure != null)
            {
                if (treeStructure.ConstParam != null)
                {
                    StatusStructure statussStructure = treeStructure.ConstParam.GetStatusStructure(treeStructure.JednoKanal());
                    this.statusGrid.ItemsSource = new System.Data.DataView(CommonCore.CommonParam.SetDataTableFromStatusStructure(statussStructure, true));
                    this.statusGrid.IsReadOnly = true;
                    this.detailGrid.ItemsSource = new System.Data.DataView(CommonCore.CommonParam.SetDataTableFromStatusStructure(statussStructure, false));
                    this.detailGrid.IsReadOnly = true;
                }

            }
        }

        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ExecuteButtonAction(sender);
        }

        /// <summary>
        /// This is async void with no caller to observe failures, so every exception has to be
        /// handled inside the try block.
        /// </summary>
        private async void ExecuteButtonAction(object sender)
        {
            try
            {
                if (sender == this.primaryButton)
                {
                    structReadData lastDataOK_BYTE = await parent.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.LASTOK, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NONE, null);
                    BindStatusGrids(lastDataOK_BYTE.souborDT);
                    parent.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
                else if (sender == this.secondaryButton)
                {
                    // The reset reply is bound first. The following LASTOK read then leaves the
                    // grids on the post-reset state, and each await finishes before the next
                    // command is sent.
                    structReadData resetCommandData;
                    resetCommandData = await parent.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.RESET, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NONE, null);
                    BindStatusGrids(resetCommandData.souborDT);
                    structReadData lastDataOK_BYTE = await parent.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.LASTOK, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NONE, null);
                    BindStatusGrids(lastDataOK_BYTE.souborDT);
                    parent.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
            }
            catch (Exception ex)
            {
                parent.HandleNackError(ex, true);
            }
        }
        #endregion
    }
}
