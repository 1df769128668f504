/*
 * Handles the editor's toolbar and list controls, dispatching each click by comparing the sender
 * with specific buttons. Bit check boxes write into the data source held by editState and then
 * redraw the view. Export buttons write a PDF report or SCADA/OPC text files from Tree. The
 * read/write buttons forward to the host window, while the edit button opens the equation dialog
 * and rebuilds Tree's equations.
 */
using CommonCore;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    /// <summary>
    /// ParameterEditorWindow.xaml interakční logika
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window
    {
        private void OnBitCheckChanged(object k, RoutedEventArgs q)
        {
            // A change raised while the box lacks focus, such as one set by data binding, is
            // ignored, so only a change made on the focused box is written.
            if (k is CheckBox checkBox && checkBox.IsFocused)
            {
                // A recycled or removed item container carries the disconnected-source placeholder
                // as its DataContext, and the ListItemModel cast below would fail on it.
                if (checkBox.DataContext != BindingOperations.DisconnectedSource)
                {
                    IsEditing = true;
                    // The list item's Tag holds the OBJEKTDATA whose bit is set in
                    // editState.DataSource, and RefreshView then redraws from the changed data.
                    CommonParam.nastavBit((OBJEKTDATA)((ListItemModel)checkBox.DataContext).Tag, editState.DataSource, checkBox.IsChecked.Value);
                    RefreshView();
                }
            }
        }

        /// <summary>
        /// Redraws everything, then reruns data source selection for editState.Object4 with a null
        /// event, then recomputes the archive length label.
        /// </summary>
        internal void RefreshView()
        {
            RefreshAll();
            OnDataSourceSelected(editState.Object4, null);
            FieldLabel126.Content = BuildArchiveLengthText();
        }

        /// <summary>
        /// Searches depth first, descending into each child before its next sibling, and returns
        /// the first match. The parent itself is never tested, and null is returned for a null
        /// parent or when nothing matches.
        /// </summary>
        private T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }

            for (int x = 0; x < VisualTreeHelper.GetChildrenCount(parent); x++)
            {
                var child = VisualTreeHelper.GetChild(parent, x);

                if (child is T)
                {
                    return (T)child;
                }

                var found = FindVisualChild<T>(child);

                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        private void OnExportClick(object k, RoutedEventArgs q)
        {
            if (k == ActionButton973)
            {
                hostWindow.ExportPdfReport(null, new ViewModes.PdfReportRequest
                {
                    Kind = ViewModes.ReadDialogKind.MERIDLA
                }, string.Empty, Tree);
            }
            if (k == ActionButton974)
            {
                // The path is plain concatenation, so DataFolder must already end with a
                // separator. WriteAllLines replaces any existing file.
                var path = hostWindow.DataFolder + hostWindow.BuildFileName(TYPE_NAME_DT.SCADA, Tree) + ".txt";
                File.WriteAllLines(path, Tree.ToSCADA());

                hostWindow.NotifyExportResult(path, CommonCore.Properties.Resources.sPrikazProveden);
            }
            if (k == ActionButton975)
            {
                // Uses the same SCADA file name as the text export; only the extension differs.
                var path = hostWindow.DataFolder + hostWindow.BuildFileName(TYPE_NAME_DT.SCADA, Tree) + ".opc";
                File.WriteAllLines(path, Tree.ToOPC());

                hostWindow.NotifyExportResult(path, CommonCore.Properties.Resources.sPrikazProveden);
            }
        }

        private void OnLoadClick(object k, RoutedEventArgs q)
        {
            // The task is not awaited, so the handler returns before the read finishes.
            var readTask = ReadDataAsync(k);
        }

        private void OnReadWriteClick(object k, RoutedEventArgs q)
        {
            if (k == ActionButton968)
            {
                // Passes the host's own buttons as sender, so the host handlers can tell the
                // request apart as if those buttons were clicked.
                hostWindow.OnConnectClick(hostWindow.F5Button, null);
            }
            if (k == ActionButton970)
            {
                hostWindow.OnReconnectClick(hostWindow.ModuleButton1, null);
            }
        }

        private void OnEditClick(object k, RoutedEventArgs q)
        {
            var dialog = new EquationDialog(hostWindow, Tree, (OBJEKTCISLODATA)SelectedObject);

            // The dialog is shown only when its construction found no error and an equation
            // exists.
            if (!dialog.HasError && dialog.HasEquation)
            {
                if (dialog.ShowDialog() == true && dialog.CreatedEquation != null)
                {
                    RefreshForObject(dialog.CreatedEquation);
                }
            }

            // Equations are rebuilt and the button updated even when the dialog was not shown or
            // was cancelled.
            Tree.RebuildRovnice();
            UpdateEquationButton();
            if (SelectedObject.Typ == TYP.IMPULSNI_VYSTUP)
            {
                LoadImpulseParameter((IMPVYSTUPDATA)SelectedObject);
            }
        }

        private void OnModeClick(object k, RoutedEventArgs q)
        {
            if (k == ActionButton642)
            {
                SelectWindowByType(TYPOKNA.SDATAZAPIS);
            }
            if (k == ActionButton644)
            {
                SelectWindowByType(TYPOKNA.SDATAZISK);
            }
        }
    }
}
