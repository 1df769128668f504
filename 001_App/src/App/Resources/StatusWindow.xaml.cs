/*
 * Shows a device's status as two read-only grids, one for errors and one for warnings, and lets
 * the user read or reset that status again. The constructor builds two string tables with three
 * columns each. ShowContent then takes a status structure from the content's tree structure, and
 * FillTables copies each entry into a row. ReadAll sends commands through the owning MainWindow
 * held in DBH and shows each reply through ShowContent. Any exception from those calls goes to the
 * owner's communication error handler.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;

namespace App.Resources
{
    public sealed partial class StatusWindow : Window
    {
        private DataTable ErrorDataTable;
        private DataTable WarningDataTable;
        private MainWindow DBH;

        public ConfigTables.ButtonId Mode;

        public StatusWindow(MainWindow owner, ContentDT content, bool readOnly)
        {
            InitializeComponent();

            DBH = owner;
            DBH.ConfigureWindow(this);

            // The tables must exist before ShowContent runs below, because FillTables skips null
            // tables and the grids would then wrap a null table in a DataView.
            CreateTables();

            this.Mode = ConfigTables.ButtonId.be;

            // In read-only mode both the read and reset buttons are disabled, so ReadAll can never
            // start from this window, while closing still works.
            bool disableButtons = readOnly;
            if (disableButtons)
            {
                ReadButton.IsEnabled = false;
                ResetButton.IsEnabled = false;
            }

            ShowContent(content);
        }

        public void CreateTables()
        {
            ErrorDataTable = new DataTable();

            ErrorDataTable.Columns.Add(new DataColumn("chyby", typeof(string)));
            ErrorDataTable.Columns.Add(new DataColumn("cislo_chyby", typeof(string)));
            ErrorDataTable.Columns.Add(new DataColumn("pocet_vyskytu_chyby", typeof(string)));

            WarningDataTable = new DataTable();

            WarningDataTable.Columns.Add(new DataColumn("chyby", typeof(string)));
            WarningDataTable.Columns.Add(new DataColumn("cislo_chyby", typeof(string)));
            WarningDataTable.Columns.Add(new DataColumn("pocet_vyskytu_chyby", typeof(string)));
        }

        //Вывод таблицы статуса
        public void ShowContent(ContentDT content)
        {
            PARAM.TreeStructure treeStructure = content.treeStructure;
            // If the tree structure or its ConstParam is null, nothing changes and the grids keep
            // whatever they showed before.
            bool flag = treeStructure?.ConstParam != null;
            if (flag)
            {
                PARAM.StatusStructure statusStructure = treeStructure.ConstParam.GetStatusStructure(treeStructure.JednoKanal());
                FillTables(ErrorDataTable, WarningDataTable, statusStructure);
                // Each call wraps the same table, whose rows FillTables has just cleared and
                // refilled, in a new DataView.
                ErrorsGrid.ItemsSource = new DataView(ErrorDataTable);
                ErrorsGrid.IsReadOnly = true;
                WarningsGrid.ItemsSource = new DataView(WarningDataTable);
                WarningsGrid.IsReadOnly = true;
            }
        }

        /// <summary>
        /// Each non-null table is cleared first, so a repeated call replaces rows instead of
        /// appending them, and a null table is skipped. For example, three errors and no warnings
        /// give three error rows and an empty warning table.
        /// </summary>
        public static void FillTables(DataTable dtErrors, DataTable dtWarnings, PARAM.StatusStructure structStatus)
        {
            bool flag = dtErrors != null;
            if (flag)
            {
                dtErrors.Rows.Clear();
                for (int i = 0; i < structStatus.Errors.Count; i++)
                {
                    dtErrors.Rows.Add(dtErrors.NewRow());
                    // The row added just above is the last one, so index Count - 1 addresses it.
                    dtErrors.Rows[dtErrors.Rows.Count - 1]["chyby"] = structStatus.Errors[i].Name;
                    dtErrors.Rows[dtErrors.Rows.Count - 1]["cislo_chyby"] = structStatus.Errors[i].ValueString;
                    dtErrors.Rows[dtErrors.Rows.Count - 1]["pocet_vyskytu_chyby"] = structStatus.Errors[i].ValueStringSUM;
                }
            }
            bool flag2 = dtWarnings != null;
            if (flag2)
            {
                dtWarnings.Rows.Clear();
                for (int i = 0; i < structStatus.Warnings.Count; i++)
                {
                    dtWarnings.Rows.Add(dtWarnings.NewRow());
                    dtWarnings.Rows[dtWarnings.Rows.Count - 1]["chyby"] = structStatus.Warnings[i].Name;
                    dtWarnings.Rows[dtWarnings.Rows.Count - 1]["cislo_chyby"] = structStatus.Warnings[i].ValueString;
                    dtWarnings.Rows[dtWarnings.Rows.Count - 1]["pocet_vyskytu_chyby"] = structStatus.Warnings[i].ValueStringSUM;
                }
            }
        }

        #region EventHandlers

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void MenuCButtonClick_button_readStatus(object sender, RoutedEventArgs e)
        {
            ReadAll(sender);
        }

        private async void ReadAll(object sender)
        {
            try
            {
                // The sender is compared with each button by reference, and any other sender sends
                // nothing.
                bool isProcessed = sender == ReadButton;
                if (isProcessed)
                {
                    structReadData rx = await DBH.ExecuteOperationAsync(ElgasII.COMMAND.READ_STATUS, default(ElgasII.SUB_COMMAND), null);
                    ShowContent(rx.souborDT);
                    DBH.ShowStatusMessage(AppResources.LocalizedString1752771303());
                }

                isProcessed = sender == ResetButton;
                if (isProcessed)
                {
                    // The reply to the clear is shown first. A fresh READ_STATUS then follows so
                    // that the grids end on the status as read after the reset.
                    structReadData cleared = await DBH.ExecuteOperationAsync(ElgasII.COMMAND.CLEAR_STATUS, default(ElgasII.SUB_COMMAND), null);
                    ShowContent(cleared.souborDT);
                    structReadData rx = await DBH.ExecuteOperationAsync(ElgasII.COMMAND.READ_STATUS, default(ElgasII.SUB_COMMAND), null);
                    ShowContent(rx.souborDT);
                    DBH.ShowStatusMessage(AppResources.LocalizedString1752771303());
                }
            }
            catch (Exception ex)
            {
                // Every failure from either awaited command ends up here, because ReadAll is async
                // void and its caller cannot observe the exception.
                DBH.HandleCommunicationError(ex, true);
            }
        }

        #endregion EventHandlers
    }
}
