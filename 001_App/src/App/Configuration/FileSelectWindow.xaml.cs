/*
 * Lets the user pick an archive file, checks it, and opens its stored tables in other windows. A
 * path from the second constructor or from the file dialog goes through SetArchivePath. It adds
 * the Resources.timeStamp prefix, checks the file's leading bytes with IsValidArchiveFile, and
 * enables each button whose table Query.TableExists finds under SelectedPath. On failure,
 * ResetSelection clears the label and disables every button. The archive buttons share one handler
 * that shows an ArchiveWindow3 and fills its tabs from Query.ReadTable, while OpenButton and
 * ViewTreeButton decode Base64 tree and module data into the owning MainWindow. SelectedPath and
 * the decoded byte arrays are instance state shared by these handlers, and the buttons stay
 * disabled until a path has been accepted.
 */
using CommonCore;
using CommonCore.Properties;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Devices;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    public sealed partial class FileSelectWindow : Window
    {

        #region attributes
        /// <summary>
        /// Owning window; its ConnectionInfo, ParameterTreeSource, ParameterSet, MainDetail and
        /// tabs are written by this window, and its message and password helpers are called from
        /// it.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// Every table check and read in this window goes through this store, always with
        /// SelectedPath as the source.
        /// </summary>
        public DatabaseStore Query;
        /// <summary>
        /// Read only in OnOpenClick; when true, a successful Open also closes this window.
        /// </summary>
        internal Boolean CloseAfterOpen;
        /// <summary>
        /// Holds the path with the Resources.timeStamp prefix, in the form passed to Query.
        /// ResetSelection does not clear it.
        /// </summary>
        public String SelectedPath = string.Empty;
        /// <summary>
        /// Decoded Base64 payloads from the stored tables; LoadParameterTree and OnOpenClick
        /// overwrite structureBytes and valueBytes on each call, and OnOpenClick also overwrites
        /// moduleBytes.
        /// </summary>
        private Byte[] moduleBytes, structureBytes, valueBytes;
        #endregion

        #region constructor

        public FileSelectWindow(MainWindow mainWindow)
        {
            // Named elements from the XAML must exist before the button and panel helpers below
            // touch them.
            this.InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.mainWindow = mainWindow;
            // Buttons start disabled because no path has been accepted yet.
            this.DisableArchiveButtons();
            this.ApplyLicenseVisibility();
            this.mainWindow.ClearStoredPassword();
            Query = new DatabaseStore();

        }

        public FileSelectWindow(MainWindow mainWindow, String path)
        {
            this.InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.mainWindow = mainWindow;
            // Query is created before SetArchivePath because a successful path check immediately
            // calls EnableAvailableArchiveButtons, which queries it.
            this.Query = new DatabaseStore();
            DisableArchiveButtons();
            ApplyLicenseVisibility();
            // When jeTovarniKlic is true, a rejected path makes SetArchivePath throw, so this
            // constructor throws too; otherwise a bad path only resets the selection.
            SetArchivePath(path);
            // Runs after the path is set, so the stored password is cleared whether the path was
            // accepted or not.
            this.mainWindow.ClearStoredPassword();
        }

        
        #endregion

        #region private methods

        internal void ApplyLicenseVisibility()
        {
            // Hidden by default; the panel becomes visible only when jeTovarniKlic is exactly
            // true.
            LicensePanel.Visibility = Visibility.Collapsed;
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic == true)
            {
                LicensePanel.Visibility = Visibility.Visible;
            }
        }
        
        #endregion

        #region event handlers

        public void OnCloseExecuted(Object sender, System.Windows.Input.ExecutedRoutedEventArgs evt)
        {
            Close();
        }


        private void OnBrowseClick(Object sender, RoutedEventArgs evt)
        {

            // ShowDialog returns a nullable Boolean, so comparing with true treats both Cancel
            // (false) and null as not accepted.
            Boolean accepted = true;
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.InitialDirectory = mainWindow.DataFolder;
            dialog.Filter = CommonCore.Properties.Resources.AMsupport;
            if (dialog.ShowDialog() == accepted)
            {
                // A chosen name containing the Resources.sVzor text is refused: the selection is
                // reset, an error is shown, and the path is never stored.
                if (dialog.FileName.Contains(CommonCore.Properties.Resources.sVzor))
                {
                    this.ResetSelection();
                    return;
                }
                this.SetArchivePath(dialog.FileName);
            }
        }

        /// <summary>
        /// A file is accepted only if it exists, is at least as long as the ASCII bytes of
        /// Description.ArchiveFileHeader, and starts with exactly those bytes. Only IOException is turned into
        /// false; other exceptions reach the caller.
        /// </summary>
        public Boolean IsValidArchiveFile(String path)
        {
            // The expected signature is the ASCII encoding of the header text; its byte count sets
            // both the minimum file length and the size of the buffer compared below.
            Byte[] signature = Encoding.ASCII.GetBytes(CommonCore.Description.ArchiveFileHeader);
            // Missing or too-short files are rejected before any stream is opened; for example, a
            // 4-byte signature rejects a 3-byte file at once.
            if (!File.Exists(path) || new FileInfo(path).Length < signature.Length)
                return false;

            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    Byte[] header = new Byte[signature.Length];
                    stream.Read(header, 0, signature.Length);
                  Int32  index = 0;
                    // Compares byte by byte and stops at the first mismatch, so only the prefix
                    // matters and any bytes after it are ignored.
                    while (index < signature.Length)
                    {
                        if (header[index] != signature[index])
                            return false;
                        index++;
                    }
                }
            }
            catch (IOException)
            {
                return false;
            }

            return true;
        }

        internal void SetArchivePath(String path)
        {
            try
            {
                // A path that already contains the timeStamp text is taken as already prefixed and
                // is used as is, without the file check below.
                if (path.Contains(CommonCore.Properties.Resources.timeStamp) == false)
                {
                    // The full path is used both for the header check and for ConnectionInfo.kbw,
                    // while SelectedPath keeps the path as given. For example, a relative "a.db"
                    // with current directory D gives SelectedPath = prefix + "a.db" and kbw =
                    // prefix + D\a.db.
                    String _foGetPath = System.IO.Path.GetFullPath(path);
                    SelectedPath = CommonCore.Properties.Resources.timeStamp + path;
                    // kbw is assigned before the file is checked, so it keeps this value even when
                    // the check fails.
                    mainWindow.ConnectionInfo.kbw = CommonCore.Properties.Resources.timeStamp + _foGetPath;

                    // True means the header matched; the throw on false is caught by this method's
                    // own catch block.
                    Boolean _isNotAM = this.IsValidArchiveFile(_foGetPath);
                    if (_isNotAM == false)
                        throw new System.Exception(CommonCore.Properties.Resources.sNespravnySoubor);
                }
                else
                {
                    SelectedPath = path;
                }
                // The label and tooltip show the prefixed SelectedPath, not the full path.
                PathLabel.Content = SelectedPath;
                PathLabel.ToolTip = mainWindow.CreateErrorBanner(SelectedPath);
                // Button states are derived from the tables present in the file; see
                // EnableAvailableArchiveButtons.
                this.EnableAvailableArchiveButtons();

            }
            catch
            {

                // Any failure in the try block ends here, including a null path, since
                // path.Contains then throws. The selection is reset and an error message is shown.
                this.ResetSelection();
                // Only when jeTovarniKlic is true does the failure reach the caller, as a new
                // exception carrying a resource message instead of the original one.
                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                    throw new System.Exception(CommonCore.Properties.Resources.b发现Aun安全加密狗);
            }
        }

        internal void ResetSelection()
        {
            // Clears only the visible label and tooltip; SelectedPath and kbw keep their last
            // values.
            PathLabel.Content = String.Empty;
            PathLabel.ToolTip = null;
            this.DisableArchiveButtons();
            // Shows the wrong-file message on every reset, including a reset from the
            // Resources.sVzor check in OnBrowseClick.
            mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sNespravnySoubor);
            this.mainWindow.ClearStoredPassword();
        }

        private void DisableArchiveButtons()
        {
            // Turns off all sixteen buttons (thirteen archive buttons plus AllArchivesButton,
            // ViewTreeButton and OpenButton) so nothing can read from a rejected or unset path.
            this.Archive1Button.IsEnabled = this.Archive3Button.IsEnabled = this.Archive4Button.IsEnabled = false;
            this.Archive9Button.IsEnabled = this.Archive0Button.IsEnabled = this.Archive6Button.IsEnabled = false;
            this.Archive7Button.IsEnabled = this.Archive2Button.IsEnabled = this.Archive8Button.IsEnabled = false;
            this.Archive10Button.IsEnabled = this.Archive11Button.IsEnabled = this.Archive5Button.IsEnabled = false;
            this.Archive13Button.IsEnabled = this.AllArchivesButton.IsEnabled = this.ViewTreeButton.IsEnabled = false;
            this.OpenButton.IsEnabled = false;
        }

        private void EnableAvailableArchiveButtons()
        {
            // Each button is enabled only if its own table exists in the file; the same table
            // names are read in OnArchiveButtonClick, so a clickable button always has a table
            // behind it at the time of the check.
            this.Archive1Button.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103266523));
            this.Archive3Button.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103266505));
            this.Archive4Button.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103266536));
            this.Archive9Button.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103266449));
            this.Archive0Button.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103266446));
            this.Archive6Button.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103266471));
            this.Archive7Button.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103267158));
            this.Archive2Button.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103267137));
            this.Archive8Button.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103267197));
            this.Archive10Button.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103267177));
            this.Archive11Button.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103267085));
            this.Archive5Button.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103267109));
            this.Archive13Button.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103267284));
            // ViewTreeButton depends on the modules table, the same name OnOpenClick reads as
            // tabModules, not on ReportData.
            this.ViewTreeButton.IsEnabled = this.Query.TableExists(this.SelectedPath, ResourceStrings.jj(-103282510));
            // OpenButton depends on the ReportData table, which holds the tree data decoded by
            // LoadParameterTree and OnOpenClick.
            this.OpenButton.IsEnabled = this.Query.TableExists(this.SelectedPath, "ReportData");

            // AllArchivesButton is enabled if at least one of the thirteen archive buttons is;
            // ViewTreeButton and OpenButton are not counted.
            Boolean anyArchive = (this.Archive1Button.IsEnabled || this.Archive3Button.IsEnabled || this.Archive4Button.IsEnabled);
            anyArchive = anyArchive || (Archive9Button.IsEnabled || Archive0Button.IsEnabled || Archive6Button.IsEnabled);
            anyArchive = anyArchive || (this.Archive7Button.IsEnabled || Archive2Button.IsEnabled || Archive8Button.IsEnabled);
            anyArchive = anyArchive || (Archive10Button.IsEnabled || Archive11Button.IsEnabled || Archive5Button.IsEnabled);
            anyArchive = anyArchive || Archive13Button.IsEnabled;
            if (anyArchive == true)
            {
                this.AllArchivesButton.IsEnabled = true;
            }
            else
            {
                this.AllArchivesButton.IsEnabled = false;
            }
            

        }

        private void OnArchiveButtonClick(Object sender, RoutedEventArgs evt)
        {
            // A new archive window is created on every click, and it is shown before any table is
            // loaded into it.
            ArchiveWindow3 archiveWindow = new ArchiveWindow3(this.mainWindow, false);
            DataTable table = new DataTable();
            archiveWindow.Show();
            
            // Runs before the tables load so that mainWindow.ParameterTreeSource, used for the
            // title at the end of this handler, matches the selected file; it is set to null if
            // ReportData is missing.
            this.LoadParameterTree();
            

            // Each single-archive branch reads one table, stores it in a fixed Tables slot (0 to
            // 11), tags the matching grid and shows it in its tab. These branches do not check the
            // read result for null.
            if (sender == Archive1Button)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103266523));
                archiveWindow.Tables[0] = table;
                archiveWindow.DataGrid.Tag = table;
                archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Datovy, table);
            }

            if (sender == Archive3Button)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103266505));
                archiveWindow.Tables[1] = table;
                archiveWindow.DailyGrid.Tag = table;
                archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Denni, table);

            }

            if (sender == Archive4Button)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103266536));
                archiveWindow.Tables[2] = table;
                archiveWindow.MonthlyGrid.Tag = table;
                archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Mesicni, table);

            }

            if (sender == Archive9Button)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103266449));
                archiveWindow.Tables[3] = table;
                archiveWindow.BillingGrid.Tag = table;
                archiveWindow.ShowTableInTab(table, ARCHIVETYPE.FakturacniMesicni, table);
            }

            if (sender == Archive0Button)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103266446));
                archiveWindow.Tables[4] = table;
                archiveWindow.ExtremeGrid.Tag = table;
                archiveWindow.ShowTableInTab(table, ARCHIVETYPE.HodinoveExtrema, table);

            }

            if (sender == Archive6Button)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103266471));
                archiveWindow.Tables[5] = table;
                archiveWindow.FastGrid1.Tag = table;
                archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Rychly, table);

            }

            if (sender == Archive7Button)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103267158));
                archiveWindow.Tables[6] = table;
                archiveWindow.FastGrid2.Tag = table;
                archiveWindow.ShowTableInTab(table, ARCHIVETYPE.RychlyRaw, table);
            }

            if (sender == Archive2Button)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103267137));
                archiveWindow.Tables[7] = table;
                archiveWindow.BinaryGrid.Tag = table;
                archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Binarni, table);
            }

            if (sender == Archive8Button)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103267197));
                archiveWindow.Tables[8] = table;
                archiveWindow.StatusGrid.Tag = table;
                archiveWindow.ShowTableInTab(table, ARCHIVETYPE.ZmenyStavu, table);
            }

            if (sender == Archive10Button)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103267177));
                archiveWindow.Tables[9] = table;
                archiveWindow.GasCompositionGrid.Tag = table;
                archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Komunikace, table);

            }
            if (sender == Archive11Button)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103267085));
                archiveWindow.Tables[10] = table;
                archiveWindow.DiagnosticsGrid.Tag = table;
                archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Diagnostiky, table);

            }

            if (sender == Archive5Button)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103267109));
                archiveWindow.Tables[11] = table;
                archiveWindow.SettingsGrid.Tag = table;
                // Settings is the only tab shown with a second table, the settings detail
                // ArchiveWindow3 stores, as its third argument. The All archives branch below does
                // the same.
                archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Nastaveni, this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103266603)));
            }


            // This branch fills no Tables slot and tags no grid; it only shows the table in its
            // tab.
            if (sender == Archive13Button)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103267284));
                archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Udalosti, table);
            }

            // Reads, in order, the tables for Archive1, 3, 4, 9, 0, 2, 8, 10 and 5, using the same
            // slots, grids and tab types as the single branches, and skips any that comes back
            // null. The tables of Archive6, 7, 11 and 13 are not loaded here.
            if (sender == AllArchivesButton)
            {
                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103266523));
                if (table != null)
                {
                    archiveWindow.Tables[0] = table;
                    archiveWindow.DataGrid.Tag = table;
                    archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Datovy, table);
                }

                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103266505));
                if (table != null)
                {
                    archiveWindow.Tables[1] = table;
                    archiveWindow.DailyGrid.Tag = table;
                    archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Denni, table);

                }

                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103266536));
                if (table != null)
                {
                    archiveWindow.Tables[2] = table;
                    archiveWindow.MonthlyGrid.Tag = table;
                    archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Mesicni, table);

                }

                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103266449));
                if (table != null)
                {
                    archiveWindow.Tables[3] = table;
                    archiveWindow.BillingGrid.Tag = table;
                    archiveWindow.ShowTableInTab(table, ARCHIVETYPE.FakturacniMesicni, table);
                }

                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103266446));
                if (table != null)
                {
                    archiveWindow.Tables[4] = table;
                    archiveWindow.ExtremeGrid.Tag = table;
                    archiveWindow.ShowTableInTab(table, ARCHIVETYPE.HodinoveExtrema, table);

                }

                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103267137));
                if (table != null)
                {
                    archiveWindow.Tables[7] = table;
                    archiveWindow.BinaryGrid.Tag = table;
                    archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Binarni, table);
                }

                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103267197));
                if (table != null)
                {
                    archiveWindow.Tables[8] = table;
                    archiveWindow.StatusGrid.Tag = table;
                    archiveWindow.ShowTableInTab(table, ARCHIVETYPE.ZmenyStavu, table);
                }

                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103267177));
                if (table != null)
                {
                    archiveWindow.Tables[9] = table;
                    archiveWindow.GasCompositionGrid.Tag = table;
                    archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Komunikace, table);

                }

                table = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103267109));
                if (table != null)
                {
                    archiveWindow.Tables[11] = table;
                    archiveWindow.SettingsGrid.Tag = table;
                    archiveWindow.ShowTableInTab(table, ARCHIVETYPE.Nastaveni, this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103266603)));
                }

            }

            // Button states are updated only after all tabs are filled, so they reflect every
            // table loaded by this click.
            archiveWindow.UpdateButtonStates();
            // The title combines the archive caption, the separator and the station label built
            // from the parameter tree loaded above.
            archiveWindow.Title = CommonCore.Properties.Resources.sArchiv + CommonCore.Description.TitleSeparator +
                this.mainWindow.BuildStationLabel(this.mainWindow.ParameterTreeSource) + CommonCore.Properties.Resources.xiq;
            
        }
        private void LoadParameterTree()
        {
            // Reads the same header table that EnableAvailableArchiveButtons checks for
            // OpenButton.
            DataTable table = this.Query.ReadTable(this.SelectedPath, "ReportData");
            if (table != null)
            {
                // Assumes the stored tree table has at least one row and string columns ParamKonst
                // and TreeData in Base64, as SaveTreeStructure writes them. Only the first row is
                // read.
                this.structureBytes = System.Convert.FromBase64String((string)table.Rows[0].ItemArray[table.Columns.IndexOf("ParamKonst")]);
                this.valueBytes = System.Convert.FromBase64String((string)table.Rows[0].ItemArray[table.Columns.IndexOf("TreeData")]);
                // The tree is rebuilt from both decoded arrays, and the arrays are also kept in
                // the fields for later use.
                this.mainWindow.ParameterTreeSource = PARAM.CreateTreeStructureFromArray(this.structureBytes, this.valueBytes, false);
            }
            else
            {
                // Clears any tree from a previously opened file, so a file without ReportData does
                // not show an older station label.
                this.mainWindow.ParameterTreeSource = null;
            }
        }

        /// <summary>
        /// Both OpenButton and ViewTreeButton route here. Both read the header table, so without
        /// it neither button does anything.
        /// </summary>
        private void OnOpenClick(Object sender, RoutedEventArgs evt)
        {
            // Both tables are read before the null check, so the modules table is queried even
            // when the header is missing.
            DataTable tabHeader = this.Query.ReadTable(this.SelectedPath, "ReportData");
            DataTable tabModules = this.Query.ReadTable(this.SelectedPath, ResourceStrings.jj(-103282510));
            if (tabHeader == null)
                return;
            // Decoding takes place outside the try block below, so a malformed Base64 string or an
            // empty table is not caught by this handler.
            this.structureBytes = System.Convert.FromBase64String((string)tabHeader.Rows[0].ItemArray[tabHeader.Columns.IndexOf("ParamKonst")]);
            this.valueBytes = System.Convert.FromBase64String((string)tabHeader.Rows[0].ItemArray[tabHeader.Columns.IndexOf("TreeData")]);
            // The module list is decoded only when the modules table exists and column 3 of its
            // first row is not null. The bytes come from the column named as the table, as
            // LoadConfigurationBlob reads it.
            if (tabModules != null && tabModules.Rows[0].ItemArray[3] != null)
            {
                this.moduleBytes = System.Convert.FromBase64String((string)tabModules.Rows[0].ItemArray[tabModules.Columns.IndexOf(ResourceStrings.jj(-103282510))]);
                // ParameterSet is replaced for either sender whenever module data is present, and
                // not only for ViewTreeButton.
                this.mainWindow.ParameterSet = new ModuleList(this.moduleBytes);

                if (sender == ViewTreeButton)
                {
                    // The module window gets a freshly built tree from the just-decoded arrays and
                    // does not reuse mainWindow.ParameterTreeSource.
                    ModuleInfoWindow moduleWindow = new ModuleInfoWindow(this.mainWindow, PARAM.CreateTreeStructureFromArray(this.structureBytes, this.valueBytes, false));
                    moduleWindow.Show();
                }
            }

            // OpenButton does not depend on the module branch; it uses only the header bytes
            // decoded above.
            if (sender == OpenButton)
            {
                try
                {
                    // Removes any tab with the ImportModel or ConverterTool title before adding
                    // the new editor, so an editor from an earlier file is not left beside it.
                    this.mainWindow.RemoveTabByName(this.mainWindow.GetPageTitle(ViewModes.ButtonAction.ImportModel));
                    this.mainWindow.RemoveTabByName(this.mainWindow.GetPageTitle(ViewModes.ButtonAction.ConverterTool));

                    // The new editor becomes mainWindow.MainDetail and is added under the
                    // ConverterTool title that was removed just before.
                    this.mainWindow.MainDetail = new ParameterEditorWindow(mainWindow, this.structureBytes, this.valueBytes);
                    this.mainWindow.AddPageTab(ViewModes.ButtonAction.ConverterTool, this.mainWindow.MainDetail);
                    if (this.CloseAfterOpen == true)
                    {
                        // Closes this window before minimizing the license window, and only after
                        // the editor tab was added without an exception.
                        this.Close();
                        if (this.mainWindow.LicenseWindowInstance != null)
                            this.mainWindow.LicenseWindowInstance.WindowState = System.Windows.WindowState.Minimized;
                    }
                }
                catch (System.Exception ex)
                {
                    // Failures while removing tabs or building the editor are shown as the full
                    // exception text, and this window stays open.
                    this.mainWindow.ShowErrorMessage(ex.ToString());
                }

            }
        }

        #endregion
    }
}
