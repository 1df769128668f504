/*
 * Members of the main window that its callers use and that no piece of the first commit holds,
 * written from those callers and from the same members of the other MainWindow versions
 * (Configuration, ParamEditor).
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace App
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Selects the open tab whose Name is tabName (the name AddTab gave it and CloseTab matches
        /// on); nothing changes when no tab has that name.
        /// </summary>
        internal void SelectTab(string tabName)
        {
            for (int i = 0; i < MainTabControl.Items.Count; i++)
            {
                if (tabName == ((TabItem)MainTabControl.Items[i]).Name)
                {
                    MainTabControl.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Drops the path that a file drop or a start argument left for the next open (DroppedPath
        /// with ExportPasswordSet), so the next open asks for a file again.
        /// </summary>
        internal void ClearExportPassword()
        {
            DroppedPath = string.Empty;
            ExportPasswordSet = false;
        }

        /// <summary>
        /// Hands the storage password to the key manager and keeps it in Footer for later requests.
        /// </summary>
        internal void SetPgpPassword(string password)
        {
            KeyManager.ClassKeyManager.PGPSetPassword(password);
            PgpPasswordSet = true;
            Footer = password;
        }

        /// <summary>
        /// Forgets the storage password and the key index, so the next request asks for both.
        /// </summary>
        internal void ClearPgpPassword()
        {
            KeyManager.ClassKeyManager.PGPSetPassword(string.Empty);
            PgpPasswordSet = false;
            Footer = string.Empty;
            PgpKeyIndex = null;
        }

        /// <summary>
        /// Saves one table to an XML file the user picks in the export folder; the table gets
        /// tableName, which OpenKeyFile checks when the file is read back.
        /// </summary>
        internal void ExportTable(string tableName, DataTable source, string fileName)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = fileName == string.Empty ? CommonCore.Properties.Resources.sExport : fileName;
            saveFileDialog.DefaultExt = "xml";
            saveFileDialog.ValidateNames = true;
            saveFileDialog.InitialDirectory = ExportFolder;
            if (saveFileDialog.ShowDialog() == true)
            {
                source.TableName = tableName;
                source.WriteXml(saveFileDialog.FileName, XmlWriteMode.WriteSchema);
                ShowFileMessage(saveFileDialog.FileName, CommonCore.Properties.Resources.sPrikazProveden);
            }
        }

        /// <summary>
        /// Reads a table that ExportTable saved; a file of another table (or one that does not load)
        /// is refused with a message, a cancelled dialog without one.
        /// </summary>
        internal DisplayMode.ImportResult OpenKeyFile(string tableName)
        {
            DataTable table = new DataTable();
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = ExportFolder;
            if (openFileDialog.ShowDialog() != true)
                return new DisplayMode.ImportResult { Success = false };
            try { table.ReadXml(openFileDialog.FileName); } catch { table.TableName = string.Empty; }
            if (table.TableName != tableName)
            {
                ShowMessage(CommonCore.Properties.Resources.sNespravnySoubor);
                return new DisplayMode.ImportResult { Success = false, FilePath = openFileDialog.FileName };
            }
            return new DisplayMode.ImportResult { Success = true, Table = table, Message = CommonCore.Properties.Resources.sPrikazProveden, FilePath = openFileDialog.FileName };
        }

        /// <summary>
        /// The shared fields that the CommunicationContext handlers (MainWindow.7.cs) work through:
        /// the window, the device, the event's arguments and sender, and the answer they give back.
        /// </summary>
        private sealed partial class CommunicationContext
        {
            public MainWindow Owner;
            public Telves.Comms.Core.Devices.ElgasIIDevice Device;
            public Telves.Comms.Core.DataFabric.PARAM.MyProgressChangedEventArgs Args;
            public Telves.Comms.Core.DataFabric.PARAM.EventReturn Result;
            public object Sender;
        }

        /// <summary>
        /// The product name for the executable name the program runs under (DisplayMode.ProductNames
        /// against ProductTitles); ProductName keeps its value when no name matches.
        /// </summary>
        internal string ResolveProductName()
        {
            AppName = System.AppDomain.CurrentDomain.FriendlyName;
            for (int i = 0; i < DisplayMode.ProductNames.Length; i++)
            {
                if (AppName == DisplayMode.ProductNames[i])
                    ProductName = DisplayMode.ProductTitles[i];
            }
            return ProductName;
        }

        /// <summary>Set when a ProcessAsync action failed; cleared at the start of each action.</summary>
        internal bool commandFailed;

        /// <summary>
        /// On the first start (start counter 1) greets the user and opens the settings tab, as the
        /// settings action (mode 16) of ProcessAsync opens it.
        /// </summary>
        internal void ShowWelcomeIfFirstRun()
        {
            if (StartupStage == 1)
            {
                ShowMessage(CommonCore.Properties.Resources.sVitejteText);
                CloseTab(GetTabTitle((DisplayMode.ConfigMode)16));
                eventLogPanel = new SettingsWindow3(this);
                OpenTab((DisplayMode.ConfigMode)16, eventLogPanel);
            }
        }

        /// <summary>
        /// The EEPROM user area of the first reading head (DeviceWindow.ReadUserArea), read once by
        /// LoadSerialFromDevice; null until then.
        /// </summary>
        internal byte[] headUserArea;

        /// <summary>
        /// The window title: the product name, with the key owner and variant when both are known
        /// (as the Configuration version's constructor sets its title).
        /// </summary>
        internal void UpdateTitle()
        {
            FocusTarget.Title = ProductName;
            if (KeyOwner != string.Empty && KeyVariant != string.Empty)
                FocusTarget.Title = FocusTarget.Title + " - " + KeyOwner + " (" + KeyVariant + ")";
        }

        /// <summary>The two logos show the product and the data folder (the Configuration version's UpdateToolTips).</summary>
        internal void UpdateToolTips()
        {
            SecondImage.ToolTip = CreateWarningPanel(ProductName + " - " + DataFolder);
            IconImage.ToolTip = CreateWarningPanel(ProductName + " - " + DataFolder);
        }

        /// <summary>
        /// How many reading heads DeviceWindow found on its last scan (also when the scan failed
        /// part way); the Configuration MainWindow keeps the same count under this name.
        /// </summary>
        internal int DeviceCount;
    }
}
