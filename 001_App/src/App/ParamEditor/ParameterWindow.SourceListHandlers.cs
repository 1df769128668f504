/*
 * Event handlers and helpers for the parameter window. Checkbox edits write a bit into the item's
 * tagged object, then refresh the view. The export buttons write a PDF report, SCADA text or OPC
 * text through the host window. The equation editor's result is applied and the tree's equations
 * rebuilt. Several handlers share one method and branch by comparing the sender with specific
 * buttons.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using CommonCore;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor {
    public sealed partial class ParameterWindow : Window {
        #region Event Handlers
        private void OnCheckBoxChanged(object k, RoutedEventArgs q) {
            // Changes raised while the box lacks focus are ignored, so only the focused box marks
            // the window dirty and writes data.
            if (k is CheckBox && ((CheckBox)k).IsFocused) {
                // A detached container gets WPF's DisconnectedSource sentinel as its DataContext,
                // and the DisplayItem cast below would throw on it.
                if (((CheckBox)k).DataContext != BindingOperations.DisconnectedSource) {
                    IsDirty = true;

                    // The bit for the current data source type is set to the box's state;
                    // IsChecked.Value requires a two-state box, since a null state would throw.
                    CommonParam.nastavBit((OBJEKTDATA)((DisplayItem)((CheckBox)k).DataContext).Tag,
                        State.DataSourceType, ((CheckBox)k).IsChecked.Value);

                    RefreshView();
                }
            }
        }

        private void OnExportClick(object k, RoutedEventArgs q) {
            if (k == CopyButton) {
                hostWindow.ExportReportToPdf(null, new AppConstants.ExportSettings { Kind = AppConstants.ExportKind.NI }, string.Empty, ParamTree);
            }
            if (k == ExportScadaButton) {
                // ExportFolder is joined by plain concatenation, so it must already end with a
                // path separator.
                var torpedo = hostWindow.ExportFolder + hostWindow.BuildExportName(TYPE_NAME_DT.STSCADA, ParamTree) + ".sts";
                File.WriteAllLines(torpedo, ParamTree.ToSCADA());
                hostWindow.ShowExportedMessage(torpedo, CommonCore.Properties.Resources.sPrikazProveden);
            }
            if (k == ExportOpcButton) {
                // The OPC file uses the same STSCADA name as the SCADA export and differs only by
                // its extension.
                var torpedo = hostWindow.ExportFolder + hostWindow.BuildExportName(TYPE_NAME_DT.STSCADA, ParamTree) + ".opc";
                File.WriteAllLines(torpedo, ParamTree.ToOPC());
                hostWindow.ShowExportedMessage(torpedo, CommonCore.Properties.Resources.sPrikazProveden);
            }
        }
        #endregion

        #region Event Function
        private void OnImportExportClick(object k, RoutedEventArgs q) {
            if (k == ImportButton) hostWindow.OnRunClicked(hostWindow.AddButton, null);
            if (k == ExportButton2) hostWindow.OnStopClicked(hostWindow.EditButton, null);
        }
        #endregion

        private void OnEditClick(object k, RoutedEventArgs q) {
            if (SelectedObject == null) return;
            var window = new EquationEditDialog(hostWindow, ParamTree!, (OBJEKTCISLODATA)SelectedObject);

            // The dialog is shown only if it found an equation and showed no message while it was
            // being constructed.
            if (!window.messageShown && window.equationFound) {
                var dialogResult = window.ShowDialog();

                if(dialogResult == true && window.createdEquation != null) {
                    RefreshForObject(window.createdEquation);
                }
            }

            // The rebuild and label update run whether or not the dialog was shown or accepted.
            ParamTree.RebuildRovnice();
            UpdateEquationLabel();

            if(SelectedObject.Typ == TYP.TS) {
                // Objects of type TS are cast to impulse output data, so that type is required for
                // them.
                LoadImpulseOutputData((IMPVYSTUPDATA)SelectedObject);
            }
            
        }
        private void OnAddDeleteClick(object k, RoutedEventArgs q) {
            if (k == AddItemButton) SelectWindowOutput(TYPOKNA.SERVIS);
            if (k == DeleteItemButton) SelectWindowOutput(TYPOKNA.RIDICI);
        }
        private void OnReadDataClick(object k, RoutedEventArgs q) {
            ReadDataAsync(k);
        }
        #region Private Function
        internal void RefreshView() {
            RefreshValidation();
            OnDataSourceSelected(State.FourthRef, null);
            StatusLabel.Content = BuildArchiveLengthText();
        }

        /// <summary>
        /// Depth-first pre-order search: each child is tested before its own subtree, and the first
        /// match is returned.
        /// </summary>
        private T? FindVisualChild<T>(DependencyObject k) where T : DependencyObject {
            if (k == null)
                return null;

            for (Int32 l = 0; l < VisualTreeHelper.GetChildrenCount(k); ++l) {
                DependencyObject c = VisualTreeHelper.GetChild(k, l);

                if (c is T e)
                    return e;

                var f = FindVisualChild<T>(c);

                if (f != null)
                    return f;
            }

            return default;
        }
        #endregion
    }
}
