/*
 * Handles the parameter window's buttons, check boxes and mouse events, and passes most of the
 * work to the host window and to ParamTree. Clicking a bit check box writes the bit into the
 * tagged object and then redraws the view. Saving and exporting both go through ValidateTree. For
 * saving, that check must pass before the file dialog appears and the chosen filter decides how
 * the file is written. Object editing, navigation and view switching open dialogs or forward to
 * host handlers, and then rebuild whatever depends on the tree.
 */
using CommonCore;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Telves.Comms.Core.Logs;
using static Telves.Comms.Core.Drivers.ElgasII;
using System.IO;
using Microsoft.Win32;
using System.IO.Ports;
using System.Windows.Threading;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Drivers;
using System.Security.Cryptography;
using static Telves.Comms.Core.DataFabric.PARAM;
using SetupSoftware.Properties;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        private void OnBitToggled(object sender, RoutedEventArgs e)
        {
            // Only a focused check box counts, so Checked/Unchecked events raised while bindings
            // refresh, and not by a click, change nothing.
            if (sender is CheckBox && ((CheckBox)sender).IsFocused)
            {
                // WPF gives a detached item container the DisconnectedSource sentinel as its
                // DataContext, and casting that to DisplayItem would fail.
                if (((CheckBox)sender).DataContext != BindingOperations.DisconnectedSource)
                {
                    isDirty = true;
                    // The bit is set or cleared under the current selection.DataSetType on the object
                    // carried in the DisplayItem.
                    CommonParam.nastavBit((OBJEKTDATA)((DisplayItem)((CheckBox)sender).DataContext).Tag, selection.DataSetType, ((CheckBox)sender).IsChecked.Value);
                    RefreshView();
                }
            }
        }

        internal void RefreshView()
        {
            // The model has to be refreshed first, because re-running OnTypeChecked with the
            // active check box re-applies the type filter to the fresh data.
            RefreshModel();
            OnTypeChecked(selection.SelectedGroup, null);
            DsTitleLabel.Content = GetArchiveLengthText();
        }


        /// <summary>
        /// Searches depth-first and returns the first match in child order, checking each child
        /// before its descendants; returns null for a null parent or when nothing matches.
        /// </summary>
        private T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null) return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var match = child as T;
                if (match != null) return match;
                var nested = FindVisualChild<T>(child);
                if (nested != null) return nested;
            }
            return null;
        }




        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            string scadaFile;

            // One handler serves three buttons, and sender picks the branch.
            if (sender == SaveParamButton)
            {
                AccessKind.ReportRequest settings = default(AccessKind.ReportRequest);
                settings.Mode = AccessKind.ReportMode.Configuration;

                host.ExportReport(null, settings, string.Empty, ParamTree);
            }

            if (sender == ExportScadaButton)
            {
                // The folder and the file name are joined by plain concatenation, so ArchiveFolder
                // needs its own trailing separator; WriteAllLines replaces any existing file, and
                // errors are not caught here.
                scadaFile = host.ArchiveFolder + host.GetExportName(TYPE_NAME_DT.PAR, ParamTree) + ".scadacmd";
                File.WriteAllLines(scadaFile, ParamTree.ToSCADA());
                host.ShowFileMessage(scadaFile, CommonCore.Properties.Resources.sPrikazProveden);

            }
            if (sender == ExportOpcButton)
            {
                string opcFile = host.ArchiveFolder + host.GetExportName(TYPE_NAME_DT.PAR, ParamTree) + ".opccmd";
                File.WriteAllLines(opcFile, ParamTree.ToOPC());
                host.ShowFileMessage(opcFile, CommonCore.Properties.Resources.sPrikazProveden);
            }
        }


        private void OnLoadDataClick(object sender, RoutedEventArgs e)
        {
            // The clicked button is passed on so the reader can tell which load was asked for; the
            // handler does not wait for the read.
            ReadDataAsync(sender);
        }

        private void OnSaveParamsClick(object sender, RoutedEventArgs e)
        {
            if (ParamTree != null)
            {
                if (ValidateTree(ParamTree))
                {
                    SaveFileDialog dialog = new SaveFileDialog();
                    dialog.FileName = host.GetExportName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.PAR, host.ParamTree);
                    // The name of the last file used overrides the generated export name.
                    if (lastFilePath != null)
                    {
                        dialog.FileName = Path.GetFileName(lastFilePath);
                    }

                    dialog.ValidateNames = true;
                    dialog.DefaultExt = SetupSoftware.Properties.Resources.ek;
                    dialog.Filter = Meridian590.GET_FilterParam_fil(bod_fil.Yes);
                    DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.Parameters, dialog, host.GetUnitLabel(DialogDirectoryCache.DialogKind.Parameters));
                    if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    {
                        dialog.Filter = SetupSoftware.Properties.Resources.op;
                    }

                    if (dialog.ShowDialog().GetValueOrDefault())
                    {
                        DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.Parameters, dialog);
                        try
                        {
                            // FilterIndex starts at 1: entry 1 writes through FilePar, and entry 2
                            // writes XML only when HaspInfo.jeTovarniKlic holds.
                            if (dialog.FilterIndex == 1)
                            {
                                FilePar.WriteParamToFilePar(ParamTree, dialog.FileName);
                                host.ShowFileMessage(dialog.FileName, CommonCore.Properties.Resources.sPrikazProveden);
                            }
                            if (dialog.FilterIndex == 2)
                            {
                                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                                {
                                    File.WriteAllText(dialog.FileName, new TreeStructureXML().ParamAsXML(ParamTree));
                                    host.ShowFileMessage(dialog.FileName, CommonCore.Properties.Resources.sPrikazProveden);
                                }
                            }
                            // Runs after either branch but is skipped if a write throws; any
                            // exception from writing or applying becomes a message instead of
                            // propagating.
                            ApplyParametersIfChecked();
                        }
                        catch (Exception ex)
                        {
                            host.ShowMessage(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
                        }
                    }
                }
            }
            else
            {
                host.ShowMessage(CommonCore.Properties.Resources.sParametryPrazdne);
            }
        }

        //--------------------------------------------------------------------
        // Testuji na chyby
        //--------------------------------------------------------------------
        internal bool ValidateTree(TreeStructure tree)
        {
            // The tree is prepared before Zkontroluj so the check sees the state that will be
            // saved.
            CreateParamTrees(tree);

            tree.Zkontroluj(null);
            if (tree.ListChyb.Count > 0)
            {
                // Errors block only when the user answers No; any other answer, like an empty
                // ListChyb, returns true.
                if (host.AskUser(CommonCore.Properties.Resources.sParChyby + Meridian590.Version + CommonCore.Properties.Resources.sPokracovat) == EventReturn.No)
                {
                    return false;
                }
            }
            return true;
        }

        private void OnNavigateClick(object sender, RoutedEventArgs e)
        {
            if (sender == OpenButton)
            {
                // Passes the host's own buttons as sender so the host handlers branch as if those
                // buttons had been clicked.
                host.OnStartClicked(host.readParametersButton, null);
            }

            if (sender == ReportButton)
            {
                host.OnResetClicked(host.DataButton, null);
            }
        }

        private void OnEditObjectClick(object sender, RoutedEventArgs e)
        {
            ObjectEditorWindow editor = new ObjectEditorWindow(host, ParamTree, (OBJEKTCISLODATA)currentObject);
            // The dialog is shown only if the editor set itself up and allows editing; a null
            // Result or a cancel leaves the mode unchanged.
            if (!editor.InitFailed && editor.CanEdit)
            {
                if (editor.ShowDialog().GetValueOrDefault())
                {
                    if (editor.Result != null)
                    {
                        OnModeChanged(editor.Result);
                    }
                }
            }
            // Equations are rebuilt and the list refilled on every path, even when the dialog was
            // never shown.
            ParamTree.RebuildRovnice();
            FillEquationList();

            // For a DVKE object the same field is cast to IMPVYSTUPDATA so its outputs are
            // reloaded.
            if (currentObject.Typ == TYP.DVKE)
            {
                LoadOutputData((IMPVYSTUPDATA)currentObject);

            }

        }

        private void OnMiddleButtonDown2(object sender, MouseButtonEventArgs e)
        {
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                // Reads the live middle-button state rather than the event's button, so any
                // mouse-down while the middle button is held qualifies.
                if (Mouse.MiddleButton == MouseButtonState.Pressed)
                {
                    if (dje_z7PHPADL6LYDK5LJZXNETTEYGSUNQ_ejd != null)
                    {
                        SelectNodeByTag(dje_z7PHPADL6LYDK5LJZXNETTEYGSUNQ_ejd);
                    }
                }
            }
        }

        private void OnViewButtonClick(object sender, RoutedEventArgs e)
        {
            // Each view button maps to one TYPOKNA value; any other sender does nothing.
            if (sender == ViewTreeButton)
            {
                EnsureWindowEntry(TYPOKNA.Obycejny);
            }
            if (sender == ViewListButton)
            {
                EnsureWindowEntry(TYPOKNA.IdZarizeni);
            }
        }
    }
}
