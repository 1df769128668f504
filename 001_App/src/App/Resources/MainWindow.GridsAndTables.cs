/*
 * Runs the main window's data grids and configuration tables, and validates typed values against
 * column types. It scrolls grids, builds tooltip and label panels, and loads and saves tables as
 * XML with embedded schema. It also reads and reports the HASP key's license details and exports
 * encrypted address/name lists. SaveTableToFile stamps the table name that LoadTableFromFile later
 * checks, so the two form a round trip. CheckLicense may replace this window with a new
 * StartupWindow when the key's software variant changes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using AHoHASP;
using System.Data;
using System.Globalization;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;
using System.Text;
using System.IO.Compression;

using Telves.Comms.Core.DataFabric;
using KeyManager;



namespace App.Resources
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// For each column, finds the first row holding that column's longest text and scrolls
        /// every such row into view, then returns to the first item. Example: columns A and B with
        /// rows ("ab","x") and ("abc","") give maxRowNo = [1, 0], so rows 1 and 0 are visited. A
        /// column whose values are all empty keeps -1 and is skipped. Scrolling to a row makes the
        /// grid realize it, so its cells take part in layout. An empty grid throws at
        /// grid.Items[0].
        /// </summary>
        internal void ScrollToLongestValues(DataGrid grid)
        {
            // The grid must be bound to a DataView, or this cast throws.
            DataTable table = ((DataView)grid.ItemsSource).Table;

            int pocetR = table.Columns.Count;      // целое число, соответствующее количеству столбцов
            int[] maxLenght = new int[pocetR];  // массив целых чисел размером равным количеству столбцов
            int[] maxRowNo = new int[pocetR];
            string[] maxRowSTR = new string[pocetR];

            for (int i = 0; i < pocetR; i++)
            {
                maxRowNo[i] = -1;
                maxRowSTR[i] = string.Empty;
            }



            for (int j = 0; j < table.Rows.Count; j++)
            {
                DataRow r = table.Rows[j];

                for (int i = 0; i < pocetR; i++)
                {
                    // DBNull.ToString() returns an empty string, so null cells count as length 0.
                    string ra = r.ItemArray[i] != null ? r.ItemArray[i].ToString() : string.Empty;

                    // Strict '>' keeps the earliest row when lengths tie, and never records
                    // zero-length values.
                    if (ra.Length > maxLenght[i])
                    {
                        maxLenght[i] = ra.Length;
                        maxRowNo[i] = j;
                        maxRowSTR[i] = ra;
                    }
                }

            }

            // Several columns can share one row; Distinct scrolls to each row once.
            int[] aaaa = maxRowNo.Where(d => d != -1).Distinct().ToArray();

            foreach (int i in aaaa)
            {
                grid.ScrollIntoView(grid.Items[i]);
            }

            // Ends on the first item, so the viewport finishes at the top whatever was visited
            // above.
            grid.ScrollIntoView(grid.Items[0]);

        }
        /// <summary>
        /// Moves the selection and viewport to the last item when direction is 1, and to the first
        /// item for any other value. Then, if licensed, passes the grid to ScrollToLongestValues.
        /// Every exception is swallowed, including those from an unapplied template or an empty
        /// grid.
        /// </summary>
        internal void ScrollGridToEdge(DataGrid grid, int direction)
        {
            try
            {
                // Reaches the grid's ScrollViewer through the first visual child, expected to be a
                // Decorator wrapping it. This is skipped entirely when there are no items.
                Decorator child = (grid.Items.Count > 0) ? (VisualTreeHelper.GetChild(grid, 0) as Decorator) : null;

                if (child != null)
                {
                    ScrollViewer sv = child.Child as ScrollViewer;

                    if (sv != null)
                    {
                        if (direction == 1)
                        {
                            grid.SelectedIndex = grid.Items.Count - 1;
                            sv.ScrollToEnd();
                        }
                        else
                        {
                            grid.SelectedIndex = 0;
                            sv.ScrollToHome();
                        }
                    }
                }

                // ScrollToLongestValues finishes on item 0, so after a scroll to the end the
                // viewport moves back to the top while SelectedIndex stays on the last row.
                if (IsLicenseValid(ConfigTables.LicenseState.Licensed))
                {
                    ScrollToLongestValues(grid);
                }

            }
            catch
            {
            }


        }
        /// <summary>
        /// Checks textBox.Text against the column type and colors the box. Here isSuccess = true
        /// means the text is rejected: red background plus tooltip. isSuccess = false means
        /// accepted, with the parsed value in payload. Rejection comes from a culture-dependent
        /// marker string, an empty box, or a failed parse. An unknown column type accepts any
        /// non-empty text without the marker, leaving payload null.
        /// </summary>
        internal OperationResult ValidateInput(TextBox textBox, ConfigTables.ColumnType type)
        {
            OperationResult result = new OperationResult();



            result.isSuccess = false;
            result.payload = null;

            // The two culture names choose which marker string counts as forbidden. If the marker
            // is present, the text is rejected before any parsing.
            if (Culture.Name != ResourceLookup.GetString(1752800949) && Culture.Name != ResourceLookup.GetString(1752800802))
            {
                if (textBox.Text.Contains(ResourceLookup.GetString(1752815641)))
                {
                    result.isSuccess = true;
                }
            }
            else
            {
                if (textBox.Text.Contains(ResourceLookup.GetString(1752815719)))
                {
                    result.isSuccess = true;
                }
            }

            // Parsing runs only for non-empty text that passed the marker check; parse calls
            // without a provider use the current thread culture.
            if ((!result.isSuccess) && textBox.Text != string.Empty)
            {
                switch (type)
                {
                    case ConfigTables.ColumnType.Int:
                        {
                            int parsed = 0;
                            if (int.TryParse(textBox.Text, out parsed))
                            {
                                // TryParse has already succeeded, so Parse here cannot throw; the
                                // boxed value goes out as payload.
                                result.payload = int.Parse(textBox.Text);
                            }
                            else
                            {
                                result.isSuccess = true;
                            }
                            break;
                        }
                    case ConfigTables.ColumnType.Double:
                        {
                            double parsed = 0;
                            if (double.TryParse(textBox.Text, out parsed))
                            {
                                result.payload = double.Parse(textBox.Text);
                            }
                            else
                            {
                                result.isSuccess = true;
                            }
                            break;
                        }
                    case ConfigTables.ColumnType.Float:
                        {
                            float parsed = 0;
                            if (float.TryParse(textBox.Text, out parsed))
                            {
                                result.payload = float.Parse(textBox.Text);
                            }
                            else
                            {
                                result.isSuccess = true;
                            }
                            break;
                        }
                    case ConfigTables.ColumnType.UInt:
                        {
                            uint parsed = 0;
                            if (uint.TryParse(textBox.Text, out parsed))
                            {
                                result.payload = uint.Parse(textBox.Text);
                            }
                            else
                            {
                                result.isSuccess = true;
                            }
                            break;
                        }
                    // Range limits apply. For example, "300" fails byte.TryParse and is rejected,
                    // while "255" is accepted.
                    case ConfigTables.ColumnType.Byte:
                        {
                            byte parsed = 0;
                            if (byte.TryParse(textBox.Text, out parsed))
                            {
                                result.payload = byte.Parse(textBox.Text);
                            }
                            else
                            {
                                result.isSuccess = true;
                            }
                            break;
                        }
                    case ConfigTables.ColumnType.SByte:
                        {
                            sbyte parsed = 0;
                            if (sbyte.TryParse(textBox.Text, out parsed))
                            {
                                result.payload = sbyte.Parse(textBox.Text);
                            }
                            else
                            {
                                result.isSuccess = true;
                            }
                            break;
                        }
                    case ConfigTables.ColumnType.UShort:
                        {
                            ushort parsed = 0;
                            if (ushort.TryParse(textBox.Text, out parsed))
                            {
                                result.payload = ushort.Parse(textBox.Text);
                            }
                            else
                            {
                                result.isSuccess = true;
                            }
                            break;
                        }
                    case ConfigTables.ColumnType.Char:
                        {
                            char parsed = '\0';
                            // NUL characters are trimmed from both ends first; char.TryParse then
                            // needs exactly one remaining character, so "ab" is rejected.
                            if (char.TryParse(textBox.Text.Trim('\0'), out parsed))
                            {
                                result.payload = char.Parse(textBox.Text.Trim('\0'));
                            }
                            else
                            {
                                result.isSuccess = true;
                            }
                            break;
                        }
                    case ConfigTables.ColumnType.Short:
                        {
                            short parsed = 0;
                            if (short.TryParse(textBox.Text, out parsed))
                            {
                                result.payload = short.Parse(textBox.Text);
                            }
                            else
                            {
                                result.isSuccess = true;
                            }
                            break;
                        }
                    case ConfigTables.ColumnType.Hex:
                        {
                            uint parsed = 0;
                            // HexNumber accepts bare hex digits without a "0x" prefix. For
                            // example, "1F" gives 31, and "1G" is rejected.
                            if (uint.TryParse(textBox.Text, NumberStyles.HexNumber, null, out parsed))
                            {
                                result.payload = uint.Parse(textBox.Text, NumberStyles.HexNumber);
                            }
                            else
                            {
                                result.isSuccess = true;
                            }

                            break;
                        }
                    case ConfigTables.ColumnType.String:
                        {
                            // Text is accepted only if IsPrintableAscii returns true.
                            if (IsPrintableAscii(textBox.Text))
                            {
                                result.payload = textBox.Text;
                            }
                            else
                            {
                                result.isSuccess = true;
                            }
                            break;

                        }
                    default:
                        {
                            break;
                        }
                }
            }



            // Empty text is always rejected, even for the default column type.
            if (textBox.Text == string.Empty)
            {
                result.isSuccess = true;
            }

            if (result.isSuccess)
            {
                textBox.Background = Brushes.IndianRed;
                textBox.ToolTip = CreateMessagePanel(global::App.Resources.Resources.GetLocalizedText019() + ResourceLookup.GetString(1752815641));
            }
            else
            {
                textBox.Background = Brushes.White;
                textBox.ToolTip = null;
            }

            return result;

        }

        /// <summary>
        /// Wraps text in a label on a colored StackPanel, used as a tooltip. It returns null for an
        /// empty string, so no tooltip is shown.
        /// </summary>
        internal object CreateMessagePanel(string text)
        {
            if (text != string.Empty)
            {
                StackPanel panel = new StackPanel();
                BrushConverter converter = new BrushConverter();
                panel.Background = (Brush)converter.ConvertFromString(ResourceLookup.GetString(1752794431));

                Label label = new Label();
                label.Content = text;
                label.FontSize = 14;
                label.Margin = new Thickness(10, 10, 10, 10);

                panel.Children.Add(label);

                return panel;
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// Builds a large-font TextBox holding text. Assigning a fresh empty Style stops any
        /// implicit TextBox style from the resources being applied, so only the properties set here
        /// take effect.
        /// </summary>
        internal object CreateValueTextBox(string text)
        {
            TextBox textBox = new TextBox();
            Style style = new Style();
            style.TargetType = typeof(TextBox);
            style.BasedOn = null;
            textBox.Style = style;
            textBox.Text = text;
            textBox.FontFamily = new FontFamily(ResourceLookup.GetString(1752825764));
            textBox.Margin = new Thickness(5, 5, 5, 5);
            textBox.FontSize = 22;
            BrushConverter converter = new BrushConverter();
            textBox.Background = (Brush)converter.ConvertFromString(ResourceLookup.GetString(1752794431));
            return textBox;
        }

        /// <summary>
        /// Builds a horizontal row of three labels on a colored background. Only an empty first
        /// string suppresses the panel (null is returned); empty second or third strings still
        /// produce labels.
        /// </summary>
        internal object CreateLabelRow(string first, string second, string third)
        {
            if (first != string.Empty)
            {
                StackPanel panel = new StackPanel();
                panel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                BrushConverter converter = new BrushConverter();
                panel.Background = (Brush)converter.ConvertFromString(ResourceLookup.GetString(1752794431));

                Label firstLabel = new Label();
                firstLabel.Content = first;
                firstLabel.FontSize = 14;
                firstLabel.Margin = new Thickness(10, 10, 10, 10);

                Label secondLabel = new Label();
                secondLabel.Content = second;
                secondLabel.FontSize = 14;
                secondLabel.Margin = new Thickness(10, 10, 10, 10);

                Label thirdLabel = new Label();
                thirdLabel.Content = third;
                thirdLabel.FontSize = 14;
                thirdLabel.Margin = new Thickness(10, 10, 10, 10);


                panel.Children.Add(firstLabel);
                panel.Children.Add(secondLabel);
                panel.Children.Add(thirdLabel);

                return panel;
            }
            else
            {
                return null;
            }

        }


        /// <summary>
        /// Reads an int selector from row 0 of ConfigTable under key, then returns the string in
        /// the matching column of the same row. Selector values 1 to 3 pick the column; 0 or
        /// anything else gives an empty string. Example: with the else-branch columns and a
        /// selector of 2, the value comes from column2. ConfigTable needs at least one row, and a
        /// DBNull selector makes Field&lt;int&gt; throw.
        /// </summary>
        internal string ReadFirstRowValue(string key)
        {
            string column1 = string.Empty;
            string column2 = string.Empty;
            string column3 = string.Empty;
            // Only this one key uses the first column triple; every other key uses the second.
            if (key == ResourceLookup.GetString(1752819183))
            {
                column1 = ResourceLookup.GetString(1752819265);
                column2 = ResourceLookup.GetString(1752819282);
                column3 = ResourceLookup.GetString(1752819327);
            }
            else
            {
                column1 = ResourceLookup.GetString(1752819204);
                column2 = ResourceLookup.GetString(1752819221);
                column3 = ResourceLookup.GetString(1752819234);
            }

            switch (ConfigTable.Rows[0].Field<int>(key))
            {
                case 0:
                    {
                        return string.Empty;
                    }
                case 1:
                    {
                        return ConfigTable.Rows[0].Field<string>(column1);
                    }
                case 2:
                    {
                        return ConfigTable.Rows[0].Field<string>(column2);
                    }
                case 3:
                    {
                        return ConfigTable.Rows[0].Field<string>(column3);
                    }
                default:
                    {
                        return string.Empty;
                    }
            }
        }
        /// <summary>
        /// With reload, re-decodes the hardware key and compares its software variant to the value
        /// held before. When the variant differs and no activation is pending, it shows a message,
        /// opens a new StartupWindow and closes this window. ActivationPending is cleared afterward
        /// in every reload case. The displayed license fields are refreshed in all cases.
        /// </summary>
        internal void CheckLicense(bool reload)
        {
            if (reload)
            {
                HASP.HASP_Info previousInfo = HASP.HaspInfo;
                ClassKeyManager.CryptKeys.DekodujHWKlic(HASP.HASP_Info.TYP_KLICE.Default);
                if (!ActivationPending)
                {
                    if (HASP.HaspInfo.VariantaSW != previousInfo.VariantaSW)
                    {
                        ShowStatusMessage(AppResources.GetText28());
                        // Set before the new window opens and this one closes, so a reload reached
                        // during that switch skips the variant check.
                        ActivationPending = true;
                        StartupWindow startup = new StartupWindow(true);
                        startup.Show();
                        this.Close();

                    }
                }
                ActivationPending = false;

            }

            RefreshLicenseInfo();
        }
        /// <summary>
        /// Writes the key owner, software variant, serial number and formatted key ID as one status
        /// message. If the variant is Undefined, it writes a short message instead.
        /// </summary>
        internal void ReportLicenseInfo()
        {

            if (HASP.HaspInfo.VariantaSW != HASP.HASP_Info.VARIANT_SW.Undefined)
            {

                string keyId = string.Format(ResourceLookup.GetString(1752821078), HASP.HaspInfo.IDKlice);
                ShowStatusMessage(Strings.LocalizedText1052 + ResourceLookup.GetString(1752822143) + global::App.Resources.Resources.LocalizedText110 + ResourceLookup.GetString(1752816712) + HASP.HaspInfo.MajitelKlice + ResourceLookup.GetString(1752815692) + global::App.Resources.Resources.LocalizedText1202 + ResourceLookup.GetString(1752816712) + HASP.HaspInfo.VariantaSW.ToString() + ResourceLookup.GetString(1752815692) + Strings.Text043 + ResourceLookup.GetString(1752816712) + HASP.HaspInfo.PoradoveCisloKlice.ToString() + ResourceLookup.GetString(1752815692) + Strings.LocalizedText106 + ResourceLookup.GetString(1752816712) + keyId + ResourceLookup.GetString(1752815692));

            }
            else
            {
                ShowStatusMessage(Strings.Label107 + ResourceLookup.GetString(1752816712) + Strings.LocalizedText1052);
            }
        }
        /// <summary>
        /// Shows LicenseButton for a factory key but never hides it here, so once visible it stays
        /// visible. It then copies the key owner and variant name into the window's properties.
        /// </summary>
        internal void RefreshLicenseInfo()
        {
            if (HASP.HaspInfo.jeTovarniKlic)
            {
                LicenseButton.Visibility = System.Windows.Visibility.Visible;
            }

            LicenseOwner = HASP.HaspInfo.MajitelKlice;
            this.LicenseVariant = HASP.HaspInfo.VariantaSW.ToString();

        }

        /// <summary>
        /// Sets the button visibility for the given panel kind. Expert layout overrides the
        /// requested value with Visible. window must be a MainWindow for Main and a DetailPage for
        /// Detail, or the cast throws. Other panel kinds are ignored.
        /// </summary>
        internal void SetPanelVisibility(Window window, ConfigTables.PanelKind panel, Visibility visibility)
        {
            if (CurrentView == ConfigTables.LayoutMode.Expert)
            {
                visibility = Visibility.Visible;
            }

            switch (panel)
            {
                case ConfigTables.PanelKind.Main:
                    {
                        ((MainWindow)window).SecondaryButton.Visibility = visibility;
                        break;
                    }
                case ConfigTables.PanelKind.Detail:
                    {
                        ((DetailPage)window).DetailButton.Visibility = visibility;
                        break;
                    }
            }
        }

        private async void OnClosingAsync(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        /// <summary>
        /// Lets the user pick an XML file and loads it as a DataTable. Success is reported only
        /// when the stored table name equals tableName, which matches the name SaveTableToFile
        /// writes. A cancelled dialog returns the default result with Success false and no message.
        /// A name mismatch or unreadable file returns the same but also shows a status message.
        /// </summary>
        internal ConfigTables.TableResult LoadTableFromFile(string tableName)

        {

            bool confirmed = true;
            ConfigTables.TableResult loadResult = default(ConfigTables.TableResult);
            DataTable table = new DataTable();
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = ActiveVersion;
            dialog.Filter = ResourceLookup.GetString(1752794573);
            if (dialog.ShowDialog() == confirmed)
            {
                try
                {
                    // DataTable.ReadXml needs a schema in the file to build columns; files written
                    // with WriteSchema provide it.
                    table.ReadXml(dialog.FileName);
                }
                catch
                {
                    // A failed read clears the name so the comparison below routes it to the
                    // mismatch branch.
                    table.TableName = string.Empty;
                }

                if (table.TableName == tableName)
                {
                    loadResult.Success = true;
                    loadResult.TableName = table.TableName;
                    loadResult.Table = table;
                    loadResult.FileName = dialog.FileName;
                    loadResult.Message = AppResources.LocalizedString1752771303();
                    return loadResult;
                }
                else
                {
                    ShowStatusMessage(Strings.FetchLabel124());
                    loadResult.Success = false;
                    return loadResult;
                }
            }
            else
            {
                return loadResult;
            }
        }

        /// <summary>
        /// Sets the add/remove buttons for the grid at index, reading grids, addButtons and
        /// removeButtons as parallel arrays. Adding is always enabled and in-grid row adding always
        /// off. Removing is enabled only when the table has rows and a row is selected.
        /// </summary>
        internal void UpdateGridButtons(DataGrid[] grids, int index, Button[] addButtons, Button[] removeButtons)
        {
            if (((DataView)grids[index].ItemsSource).Table.Rows.Count > 0)
            {
                grids[index].CanUserAddRows = false;
                addButtons[index].IsEnabled = true;
                removeButtons[index].IsEnabled = true;
            }
            else
            {
                grids[index].CanUserAddRows = false;
                addButtons[index].IsEnabled = true;
                removeButtons[index].IsEnabled = false;
            }

            if (grids[index].SelectedIndex == -1)
            {
                removeButtons[index].IsEnabled = false;
            }

        }
        /// <summary>
        /// Asks for a target file, then writes table with its schema as XML. Empty fileName falls
        /// back to a default name. Cancelling writes nothing; write errors are not caught here.
        /// </summary>
        internal void SaveTableToFile(string tableName, DataTable table, string fileName)
        {
            bool confirmed = true;

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = fileName == string.Empty ? Strings.Text158 : fileName;
            dialog.DefaultExt = ResourceLookup.GetString(1752794577);
            dialog.ValidateNames = true;
            dialog.InitialDirectory = ActiveVersion;
            dialog.Filter = ResourceLookup.GetString(1752794573);
            if (dialog.ShowDialog() == confirmed)
            {
                // Renames the caller's table before writing, so LoadTableFromFile can later match
                // the file to tableName.
                table.TableName = tableName;
                table.WriteXml(dialog.FileName, XmlWriteMode.WriteSchema);
                NotifyFileSaved(dialog.FileName, AppResources.LocalizedString1752771303());
            }

        }

        /// <summary>
        /// Forwards to ShowLogEntry with message first and file name second, the reverse of this
        /// method's parameter order.
        /// </summary>
        internal void NotifyFileSaved(string fileName, string message)
        {
            ShowLogEntry(message, fileName);
        }


        /// <summary>
        /// Turns each row with a non-null name into one text entry of local address, separator,
        /// name and terminator, as ASCII bytes. When encrypt is true, a password comes from
        /// ManageLogin; cancelling that dialog stops the export. UserFile encrypts with the
        /// password and asks for a target file. FixedFile appends password bytes and writes to a
        /// fixed path under ActiveVersion. Any other format writes nothing.
        /// </summary>
        internal void ExportTable(DataTable table, ConfigTables.ExportFormat format, bool encrypt)
        {

            byte paGrLocalAddress = 0;
            string paGrName = string.Empty;
            bool paGrLoRa = false;
            bool proceed = true;

            string helpSTR = string.Empty;

            foreach (DataRow radek in table.Rows)
            {
                // Field<int> throws on DBNull. The unchecked cast keeps the low 8 bits, so an
                // address of 300 becomes 44.
                paGrLocalAddress = (byte)radek.Field<int>(ResourceLookup.GetString(1752815771));
                paGrName = radek.Field<string>(ResourceLookup.GetString(1752818820));
                // Field<string> returns null for DBNull, so rows without a name are left out.
                paGrLoRa = paGrName != null;
                if (paGrLoRa == true)
                {
                    helpSTR = helpSTR + paGrLocalAddress.ToString() + ResourceLookup.GetString(1752817651) + paGrName + ResourceLookup.GetString(1752815692);
                }
            }

            MemoryStream ticSTREAM = new MemoryStream();
            // ASCII encoding gives one byte per character, so helpSTR.Length equals the byte
            // count.
            ticSTREAM.Write(Encoding.ASCII.GetBytes(helpSTR), 0, helpSTR.Length);
            string password = string.Empty;

            if (encrypt == true)                                            //jedná se o exportu šiforvaného - zobraz dialog
            {
                ManageLogin keyDialog = new ManageLogin(this);
                bool? nullable2 = keyDialog.ShowDialog();
                // Only an explicit true from the dialog counts as confirmed; false or null stops
                // the export.
                if ((nullable2.GetValueOrDefault() == true) & nullable2.HasValue)
                {
                    password = keyDialog.passwordBox.Password;
                }
                else
                {
                    proceed = false;
                }
            }
            else
            {
                password = string.Empty;
            }

            if (proceed == true)
            {
                try
                {
                    FileStream output = null;

                    if (format == ConfigTables.ExportFormat.UserFile)
                    {
                        // Encrypts with the typed password before the save dialog, so a cancelled
                        // dialog leaves output null and nothing is written.
                        ticSTREAM = ClassKeyManager.CryptKeys.KryptujStream(ticSTREAM, password);
                        SaveFileDialog saveDialog = new SaveFileDialog();
                        saveDialog.FileName = ResourceLookup.GetString(1752794603);
                        saveDialog.DefaultExt = ResourceLookup.GetString(1752794618);
                        saveDialog.ValidateNames = true;
                        saveDialog.Filter = ResourceLookup.GetString(1752794509);
                        saveDialog.InitialDirectory = ActiveVersion;
                        bool? nullable3 = saveDialog.ShowDialog();
                        if ((nullable3.GetValueOrDefault() == true) & nullable3.HasValue)
                        {
                            output = new FileStream(saveDialog.FileName, FileMode.Create, FileAccess.Write);
                        }
                    }
                    if (format == ConfigTables.ExportFormat.FixedFile)
                    {
                        // StringToArray fills an 11-byte buffer from the password using
                        // GetEncoding(); the resize below cuts it to 10 bytes, dropping the last
                        // one.
                        byte[] passwordBytes = new byte[11];
                        EntityFabric.StringToArray(password, passwordBytes, GetEncoding());

                        Array.Resize(ref passwordBytes, passwordBytes.Length - 1);

                        // The password bytes go after the text entries, at the end of the stream.
                        ticSTREAM.Position = ticSTREAM.Length;
                        ticSTREAM.Write(passwordBytes, 0, passwordBytes.Length);

                        // The fixed-file export is encrypted with ConfigTables.Title, not the typed
                        // password. The typed password travels inside the encrypted content
                        // instead.
                        ticSTREAM = ClassKeyManager.CryptKeys.KryptujStream(ticSTREAM, ConfigTables.Title);
                        output = new FileStream(ActiveVersion + ResourceLookup.GetString(1752819130), FileMode.Create, FileAccess.Write);
                    }

                    // Only this path writes the file; the status message appears only for
                    // encrypted exports, and any exception is reported through ShowError.
                    if (output != null)
                    {
                        ticSTREAM.WriteTo(output);
                        output.Dispose();

                        if (encrypt == true)
                        {
                            ShowStatusMessage(AppResources.LocalizedString1752771303());
                        }
                    }

                }
                catch (Exception exc)
                {
                    ShowError(Strings.Message036() + exc.Message);
                }
            }
        }


    }
}
