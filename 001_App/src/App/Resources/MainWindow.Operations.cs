/*
 * Runs device operations and builds configuration reports for the main window. ExecuteOperation
 * picks or reuses a device driver based on the connection mode in the first ConfigTable row, runs
 * the command and attaches the device to the result. It then disconnects the channel whether the
 * command succeeds or fails, and RunOperationAsync runs it on a pool thread. LoadEncryptedConfig
 * decrypts a config file and splits it between ConfigStream and ConfigText. BuildTreeReport uses
 * the kind arrays below to compare Layout.Entries with the first-level nodes of a TreeStructure
 * and lists what matches on neither side. The rest handles menu panel hovering, rewriting rows of
 * a translation table and common setup for dialog windows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telves.Comms.Core;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Resources
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Entry code that BuildTreeReport handles separately: the entry is listed as unmatched
        /// when the tree has no barometric pressure, and its presence decides whether the pressure
        /// input node is reported.
        /// </summary>
        private const int BarometricKind = 37888;

        /// <summary>
        /// Entry codes that match a tree node only when Typ, Adresa and Bit_PORT all agree; used in
        /// the entry pass of BuildTreeReport, while TypedKinds entries need only an equal Typ.
        /// </summary>
        private static readonly int[] AddressedKinds = { 61442, 61445, 61440, 61441, 61446, 61443 };

        private static readonly int[] TypedKinds = { 35840, 35841, 35842, 35843, 61444, 34819, 34818, 34821, 35844, 61450, 35845, 61449, 61447, 61448 };

        /// <summary>
        /// Node-pass counterparts of the two arrays above: 61446 moves to type-only matching, and
        /// 61443 is in both, so it matches on full address or, failing that, on Typ alone.
        /// </summary>
        private static readonly int[] NodeAddressedKinds = { 61442, 61445, 61440, 61441, 61443 };

        private static readonly int[] NodeTypedKinds = { 35840, 35841, 35842, 35843, 61444, 34819, 34818, 34821, 35844, 61450, 61446, 61443, 35845, 61449, 61447, 61448 };

        /// <summary>
        /// Codes of named pressure entries, checked against the type-141 pressure object and
        /// against children of type-29 nodes.
        /// </summary>
        private static readonly int[] PressureKinds = { 36864, 36865, 36866, 36867, 36869, 36870, 36871, 36872, 36868 };

        /// <summary>
        /// Reads the file version of the executing assembly's file; any exception while doing so
        /// returns Strings.Label107 instead.
        /// </summary>
        public static string GetVersion()
        {
            try
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(executingAssembly.Location);

                return versionInfo.FileVersion;
            }
            catch (Exception)
            {
                return Strings.Label107;
            }
        }

        /// <summary>
        /// The exit command shuts the application down only when jeJochecKlic is set; otherwise it
        /// does nothing.
        /// </summary>
        private void OnExitExecuted(object p, ExecutedRoutedEventArgs args)
        {
            if (AHoHASP.HASP.HaspInfo.jeJochecKlic)
                Application.Current.Shutdown();
        }

        internal void OpenDashboard()
        {
            // ActivationPending is set before Close, so it is already true while this window
            // closes and the StartupWindow takes over.
            ActivationPending = true;
            StartupWindow window = new StartupWindow(true);
            window.Show();
            Close();
        }

        /// <summary>
        /// Runs ExecuteOperation on a pool thread; operation errors come back in the result's error
        /// field rather than through the task.
        /// </summary>
        private Task<structReadData> RunOperationAsync(COMMAND cmd, SUB_COMMAND subCmd, object[] param)
        {
            Task<structReadData> txtCall = Task.Run(() =>
            (
                ExecuteOperation(cmd, subCmd, param)
            ));

            return txtCall;
        }

        internal structReadData ExecuteOperation(COMMAND cmd, SUB_COMMAND subCmd, object[] param)
        {
            // Set first because this may run on a pool thread via RunOperationAsync, so parsing
            // and messages use Culture rather than that thread's own culture.
            Thread.CurrentThread.CurrentCulture = Culture;
            Thread.CurrentThread.CurrentUICulture = Culture;

            structReadData data = new structReadData();
            ICommunicationChannel channel = null;

            try
            {
                // The connection mode 0 or 1 builds a driver with a channel. Mode 2 needs jeTovarniKlic and
                // an existing file named by SelectedRecord.name. Any other value reuses the Driver
                // from an earlier call, and channel stays null.
                if (Convert.ToInt32(ConfigTable.Rows[0].Field<int>(StringTable.jl(1752819745))) == 0 || Convert.ToInt32(ConfigTable.Rows[0].Field<int>(StringTable.jl(1752819745))) == 1)
                    Driver = CreateDeviceDriver(out channel, null);
                // When the mode is 2 but jeTovarniKlic is false, neither branch runs and the
                // earlier Driver is used, as for other mode values.
                if (Convert.ToInt32(ConfigTable.Rows[0].Field<int>(StringTable.jl(1752819745))) == 2 && AHoHASP.HASP.HaspInfo.jeTovarniKlic)
                {
                    // A missing name or file throws here, and the catch below records it in
                    // data.error like any communication failure.
                    if (SelectedRecord.name != null && File.Exists(SelectedRecord.name))
                        Driver = CreateDeviceDriverByName(out channel, SelectedRecord.name);
                    else
                        throw new Exception("Chybi propojka zařízení s adresou");
                }

                data = Driver.ExecuteOperation(cmd, subCmd, param);
                // The cast requires Driver to be an ElgasIIDriver; any other driver type throws
                // here and is handled by the catch.
                data.device = ((ElgasII.ElgasIIDriver)Driver).requestFactory.elgasIIDevice;

            }
            catch (Exception exc)
            {
                // ReloadAll runs only with jeTovarniKlic and only for a NackException whose Code
                // is 72; the error is still recorded and reported afterwards.
                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && exc is NackException && Telves.Comms.Core.Enums.In
                       ((exc as NackException).Code, new
                        Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION[] {
                        (Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION)72,
                       }))
                {
                    ReloadAll();
                }

                // The exception is stored before the two calls below, so CheckReadResult receives
                // the result with its error attached.
                data.error = exc;
                HandleCommunicationError(exc, false);
                CheckReadResult(data);
            }
            finally
            {
                // Runs on success and on failure; channel is null when the earlier Driver was
                // reused.
                DisconnectChannel(channel);
            }

            return data;
        }

        internal void LoadEncryptedConfig()
        {
            // The whole file is read into memory, decrypted with ConfigTables.Title, and split:
            // all but the last 10 bytes go to ConfigStream and the last 10 go to ConfigText.
            string path = ActiveVersion + StringTable.jl(1752819130);

            if (File.Exists(path))
            {
                FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
                MemoryStream encrypted = new MemoryStream();
                byte[] buffer = new byte[file.Length];
                file.Read(buffer, 0, (int)file.Length);
                encrypted.Write(buffer, 0, (int)file.Length);
                file.Close();

                MemoryStream decrypted = KeyManager.ClassKeyManager.CryptKeys.DekryptujStream(encrypted, ConfigTables.Title);
                byte[] content = decrypted.ToArray();

                // After Write, the new ConfigStream is positioned at its end, so readers must
                // rewind it before reading.
                ConfigStream = new MemoryStream();
                ConfigStream.Write(content, 0, content.Length - 10);

                // The last 10 decrypted bytes become ConfigText. For 1000 bytes these are offsets
                // 990 to 999. Content shorter than 10 bytes makes the Write above throw.
                byte[] tail = new byte[10];
                Buffer.BlockCopy(content, content.Length - 10, tail, 0, tail.Length);
                ConfigText = EntityFabric.GetString(tail, GetEncoding());
            }
            else
            {
                // With no file yet, a counter table is exported in format 1 and the method calls
                // itself to read the file just written.
                ExportTable(BuildCounterTable(), (ConfigTables.ExportFormat)1, false);
                LoadEncryptedConfig();
            }
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
        }

        /// <summary>
        /// Each toggle shows only its own panel; the sixth also refreshes the hardware button
        /// before its panel appears.
        /// </summary>
        private void OnMenuMouseEnter(object sender, MouseEventArgs e)
        {
            if (sender == FirstMenuToggle)
                FirstMenuPanel.Visibility = Visibility.Visible;

            if (sender == SecondMenuToggle)
                SecondMenuPanel.Visibility = Visibility.Visible;

            if (sender == ThirdMenuToggle)
                ThirdMenuPanel.Visibility = Visibility.Visible;

            if (sender == FourthMenuToggle)
                FourthMenuPanel.Visibility = Visibility.Visible;

            if (sender == FifthMenuToggle)
                FifthMenuPanel.Visibility = Visibility.Visible;

            if (sender == SixthMenuToggle)
            {
                UpdateHardwareButton();
                SixthMenuPanel.Visibility = Visibility.Visible;
            }

            if (sender == SeventhMenuToggle)
                SeventhMenuPanel.Visibility = Visibility.Visible;
        }

        private void OnMenuMouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving any menu hides all seven panels, so at most the hovered panel is open at a
            // time.
            HideMenuPanels();
        }

        private void HideMenuPanels()
        {
            FirstMenuPanel.Visibility = Visibility.Collapsed;
            SecondMenuPanel.Visibility = Visibility.Collapsed;
            ThirdMenuPanel.Visibility = Visibility.Collapsed;
            FourthMenuPanel.Visibility = Visibility.Collapsed;
            FifthMenuPanel.Visibility = Visibility.Collapsed;
            SixthMenuPanel.Visibility = Visibility.Collapsed;
            SeventhMenuPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Joins three parts: BuildMismatchReport's text, Layout entries with no matching
        /// first-level node (outputSettings) and tree nodes with no matching entry (output).
        /// </summary>
        internal string BuildTreeReport(TreeStructure tree)
        {
            ModuleEntry[] data = Layout.Entries;
            string result, output, outputSettings;
            bool found = false;

            outputSettings = string.Empty;
            for (int i = 0; i < data.Length; i++)
            {
                int kind = (int)data[i].Code;

                // Scans the first-level nodes for the current entry and stops at the first match.
                for (int k = 0; k < tree.Nodes[0].Nodes.Count; k++)
                {
                    var tag = tree.Nodes[0].Nodes[k].Tag;

                    if (AddressedKinds.Contains(kind)
                        && tag.Typ == data[i].Type
                        && ((DISPLAYDATA)(ZARIZENIDATA)tag).Adresa == data[i].Address
                        && ((ZARIZENIDATA)tag).Bit_PORT == data[i].PortType)
                    {
                        found = true;
                        break;
                    }

                    if (TypedKinds.Contains(kind) && tag.Typ == data[i].Type)
                    {
                        found = true;
                        break;
                    }

                    // Stops the scan at the first node, so the barometric entry is added once; it
                    // is not added again below, because BarometricKind is in neither
                    // AddressedKinds nor TypedKinds.
                    if (kind == BarometricKind && !tree.JeBarometrickyTlak)
                    {
                        outputSettings += data[i].ModuleName + "\r\n";
                        break;
                    }

                    // Reset after each non-matching node, so found ends true only through a break.
                    found = false;
                }

                // Entries with a null ModuleName are never listed, even when unmatched.
                if (!found && data[i].ModuleName != null && (AddressedKinds.Contains(kind) || TypedKinds.Contains(kind)))
                    outputSettings += data[i].ModuleName + "\r\n";
            }

            OBJEKTCISLODATA pressure = tree.FindObjectTypCislo((Enums.TYP)141, 0);
            if (pressure != null)
            {
                string pressureSettings = string.Empty;
                for (int j = 0; j < data.Length; j++)
                {
                    // The named pressure entries are listed only when no entry's type equals the
                    // pressure object's type.
                    if (((OBJEKTDATA)pressure).Typ == data[j].Type)
                    {
                        pressureSettings = string.Empty;
                        break;
                    }

                    // Example: for entries A (pressure kind) then B (same Typ as the pressure
                    // object), A is collected, then cleared at B, and the loop stops.
                    if (data[j].ModuleName != null && PressureKinds.Contains((int)data[j].Code))
                        pressureSettings += data[j].ModuleName + "\r\n";
                }
                outputSettings += pressureSettings;
            }

            bool matched = false;
            output = string.Empty;
            for (int i = 0; i < tree.Nodes[0].Nodes.Count; i++)
            {
                var tag = tree.Nodes[0].Nodes[i].Tag;

                // Nodes of these six types are never reported by this pass; children of type-29
                // nodes are checked separately further down.
                if (tag.Typ == (Enums.TYP)29 || tag.Typ == (Enums.TYP)28 || tag.Typ == (Enums.TYP)132 || tag.Typ == (Enums.TYP)129 || tag.Typ == (Enums.TYP)135 || tag.Typ == (Enums.TYP)138)
                    continue;

                for (int j = 0; j < data.Length; j++)
                {
                    int kind = (int)data[j].Code;

                    if (NodeAddressedKinds.Contains(kind)
                        && tag.Typ == data[j].Type
                        && ((DISPLAYDATA)(ZARIZENIDATA)tag).Adresa == data[j].Address
                        && ((ZARIZENIDATA)tag).Bit_PORT == data[j].PortType)
                    {
                        matched = true;
                        break;
                    }

                    if (NodeTypedKinds.Contains(kind) && tag.Typ == data[j].Type)
                    {
                        matched = true;
                        break;
                    }

                    // Reset after each non-matching entry, so matched stays true only through a
                    // break.
                    matched = false;
                }

                if (!matched)
                    output += tag.OwnerTreeNodeStructure.Text + "\r\n";
            }

            // barometric ends true only when the tree has barometric pressure and some entry has
            // BarometricKind; otherwise the pressure input node, if any, is reported.
            bool barometric = false;
            for (int j = 0; j < data.Length; j++)
            {
                if (tree.JeBarometrickyTlak && (int)data[j].Code == BarometricKind)
                {
                    barometric = true;
                    break;
                }
            }

            if (!barometric)
            {
                object input = FindPressureInput(tree);
                if (input != null)
                    output += ((ANALOGDATA)input).OwnerTreeNodeStructure.Text + "\r\n";
            }

            // Only children of type 141 under type-29 nodes can be reported, and only when no
            // named pressure-kind entry has the same Typ.
            bool inputFound = false;
            for (int i = 0; i < tree.Nodes[0].Nodes.Count; i++)
            {
                if (tree.Nodes[0].Nodes[i].Tag.Typ != (Enums.TYP)29)
                    continue;

                for (int k = 0; k < tree.Nodes[0].Nodes[i].Nodes.Count; k++)
                {
                    var child = tree.Nodes[0].Nodes[i].Nodes[k].Tag;
                    inputFound = false;

                    for (int j = 0; j < data.Length; j++)
                    {
                        if (data[j].ModuleName != null && PressureKinds.Contains((int)data[j].Code) && child.Typ == data[j].Type)
                        {
                            inputFound = true;
                            break;
                        }
                    }

                    if (!inputFound && child.Typ == (Enums.TYP)141)
                        output += child.OwnerTreeNodeStructure.Text + "\r\n";
                }
            }

            // Example: mismatch text M, settings "A\r\n" and output "B\r\n" give M, "\r\n",
            // Label115 text " - A\r\n", "\r\n", then LocalizedText144 text " - B\r\n".
            result = BuildMismatchReport(tree, data);
            if (result != string.Empty)
                result += "\r\n";

            if (outputSettings != string.Empty)
            {
                result += Strings.FetchLabel115() + " - " + outputSettings;
            }

            if (output != string.Empty)
            {
                if (result != string.Empty)
                    result += "\r\n";

                result += Strings.LocalizedText144() + " - " + output;
            }

            return result;
        }

        /// <summary>
        /// An exception stops the loop: rows already handled stay changed, later rows are
        /// untouched, and the message is shown.
        /// </summary>
        internal void ReplaceRowValues(DataTable tableTranslate)
        {
            try
            {
                foreach (DataRow T in tableTranslate.Rows)
                {
                    // Rows whose protocol code is one of these language names or "–" are left unchanged.
                    if (T.Field<string>(StringTable.jl(1752819798)) == "ANGLICTINA" || T.Field<string>(StringTable.jl(1752819798)) == "NĚMCINA" || T.Field<string>(StringTable.jl(1752819798)) == "THAILANDŠTINA" || T.Field<string>(StringTable.jl(1752819798)) == "RUŠTINA" || T.Field<string>(StringTable.jl(1752819798)) == "AZERBAJDŽÁNŠTINA" || T.Field<string>(StringTable.jl(1752819798)) == "URDŠTINA" || T.Field<string>(StringTable.jl(1752819798)) == "POLŠTINA" || T.Field<string>(StringTable.jl(1752819798)) == "LITEVŠTINA" || T.Field<string>(StringTable.jl(1752819798)) == "LOTYŠTINA" || T.Field<string>(StringTable.jl(1752819798)) == "ESTONŠTINA" || T.Field<string>(StringTable.jl(1752819798)) == "ARABŠTINA" || T.Field<string>(StringTable.jl(1752819798)) == "–")
                        continue;

                    string text = string.Empty;
                    // When a name contains both "_EN" and "_DE", "_EN" is chosen.
                    if (T.Field<string>(StringTable.jl(1752821654)).Contains("_EN") || T.Field<string>(StringTable.jl(1752821654)).Contains("_DE"))
                        text = T.Field<string>(StringTable.jl(1752821654)).Contains("_EN") ? "_EN" : "_DE";

                    // "_CHS" is checked last, so it wins over "_EN" and "_DE" when a name
                    // contains both.
                    if (T.Field<string>(StringTable.jl(1752821654)).Contains("_CHS"))
                        text = "_CHS";

                    // Replacing the whole value with DefaultKey effectively sets the column to
                    // DefaultKey; a null or empty value throws here and ends the loop through the
                    // catch.
                    T[StringTable.jl(1752819798)] = T.Field<string>(StringTable.jl(1752819798)).Replace(T.Field<string>(StringTable.jl(1752819798)), DefaultKey);

                    if (text != string.Empty)
                    {
                        // Every occurrence of the suffix is replaced, e.g. "NAME_EN" becomes
                        // "NAME" followed by DefaultKey.
                        T[StringTable.jl(1752821654)] = T.Field<string>(StringTable.jl(1752821654)).Replace(text, DefaultKey);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        internal void ConfigureWindow(Window window)
        {
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Caps the window at 80% of the primary screen, e.g. 1536 by 864 on a 1920 by 1080
            // screen, while sizing to content and allowing minimize only.
            window.MaxHeight = SystemParameters.PrimaryScreenHeight * 0.8;
            window.MaxWidth = SystemParameters.PrimaryScreenWidth * 0.8;
            window.ResizeMode = ResizeMode.CanMinimize;
            window.SizeToContent = SizeToContent.WidthAndHeight;

            // The owner is set for every other window once this window has been shown, since an
            // owner needs a window handle.
            if (window != this && IsLoaded)
                window.Owner = this;
        }
    }
}
