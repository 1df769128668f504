/*
 * Window helpers for the hardware key and the data tied to it: small WPF controls, key-block
 * storage, XML table import and export, PDF export, combo-box filling and handling of
 * communication errors. Key data moves in a loop. SaveKeyData turns a table of numbered rows into
 * "number hex" text lines and encrypts them to a file. ReadKeyBlocks parses the content returned
 * by LoadConfigFile2 back into seven 16-byte blocks, and BuildKeyTable turns those blocks into
 * numbered rows again. FindActiveKeyHex and GetActiveKeyBytes then pick the row named by a level
 * column in the first row of ArchiveTable2. Several methods read or change shared window state:
 * HASP.HaspInfo, DataFolder, the PGP password flags and the footer and help texts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using AHoHASP;

namespace App.Configuration
{
    public sealed partial class MainWindow
    {
        /// <summary>
        /// Gives the new TextBox its own empty Style, whose target type is TextBox and which has no
        /// base style, so any implicit TextBox style from resources is not applied. The box then
        /// gets the font, the margin of 5, the size of 22 and the background set below. It is
        /// returned as object, so callers must cast it back to TextBox.
        /// </summary>
        internal object CreateStyledTextBox(
          string text)
        {
            var textBox = new System.Windows.Controls.TextBox();
            var style = new System.Windows.Style();
            style.TargetType = typeof(System.Windows.Controls.TextBox);
            style.BasedOn = (System.Windows.Style)null;
            textBox.Style = style;
            textBox.Text = text;
            textBox.FontFamily = new System.Windows.Media.FontFamily("Microsoft Sans Serif");
            textBox.Margin = new System.Windows.Thickness(5);
            textBox.FontSize = 22;
            var brushConverter = new System.Windows.Media.BrushConverter();
            // The same ARGB string is parsed for the panel background in BuildInfoPanel, so the
            // two controls share one color.
            textBox.Background = (System.Windows.Media.Brush)brushConverter.ConvertFromString("#FFFBFCE8");
            return textBox;
        }

        /// <summary>
        /// Returns null when first is the empty string, and callers must handle that. Only first is
        /// checked, so an empty or null second or third still yields a panel, with a blank label in
        /// that place.
        /// </summary>
        internal object BuildInfoPanel(
          string first,
          string second,
          string third)
        {
            object result;
            if (first != string.Empty)
            {
                var panel = new System.Windows.Controls.StackPanel();
                panel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                var brushConverter = new System.Windows.Media.BrushConverter();
                panel.Background = (System.Windows.Media.Brush)brushConverter.ConvertFromString("#FFFBFCE8");
                var firstLabel = new System.Windows.Controls.Label();
                firstLabel.Content = first;
                firstLabel.FontSize = 14;
                firstLabel.Margin = new System.Windows.Thickness(10, 10, 10, 10);
                var secondLabel = new System.Windows.Controls.Label();
                secondLabel.Content = second;
                secondLabel.FontSize = 14;
                secondLabel.Margin = new System.Windows.Thickness(10, 10, 10, 10);
                var thirdLabel = new System.Windows.Controls.Label();
                thirdLabel.Content = third;
                thirdLabel.FontSize = 14;
                thirdLabel.Margin = new System.Windows.Thickness(10, 10, 10, 10);
                panel.Children.Add((System.Windows.UIElement)firstLabel);
                panel.Children.Add((System.Windows.UIElement)secondLabel);
                panel.Children.Add((System.Windows.UIElement)thirdLabel);
                result = panel;
            }
            else
            {
                result = (object)null;
            }
            return result;
        }

        /// <summary>
        /// Reads an integer level from levelColumn in the first row of ArchiveTable2 and maps it to
        /// one of three string columns: 1 reads the first name, 2 the second and 3 the third. For
        /// example, level 2 with the user key column reads the second of the first set of column
        /// names. A level of 0, or any value outside 1 to 3, gives an empty string. The table must
        /// have at least one row, and a DBNull level makes Field&lt;int&gt; throw.
        /// </summary>
        internal string ReadFieldByIndex(string levelColumn)
        {
            var empty2 = string.Empty;
            var empty3 = string.Empty;
            var empty4 = string.Empty;
            // Any column other than the user key source reads the factory source's names.
            if (levelColumn == ResourceStrings.jj(-103284147))
            {
                empty2 = ResourceStrings.jj(-103283817);
                empty3 = ResourceStrings.jj(-103283738);
                empty4 = ResourceStrings.jj(-103283763);
            }
            else
            {
                empty2 = ResourceStrings.jj(-103283760);
                empty3 = ResourceStrings.jj(-103283933);
                empty4 = ResourceStrings.jj(-103283914);
            }
            switch (this.ArchiveTable2.Rows[0].Field<int>(levelColumn))
            {
                case 0:
                    return string.Empty;
                case 1:
                    return this.ArchiveTable2.Rows[0].Field<string>(empty2);
                case 2:
                    return this.ArchiveTable2.Rows[0].Field<string>(empty3);
                case 3:
                    return this.ArchiveTable2.Rows[0].Field<string>(empty4);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// When checkKey is false, this only refreshes the owner and variant shown. When it is
        /// true, it snapshots HaspInfo and decodes the key again. Only a change in VariantaSW
        /// starts the restart path, which logs a message, opens the language window and closes this
        /// one. RefreshKeyInfo still runs afterwards in every case.
        /// </summary>
        internal void ApplyKeyChange(bool checkKey)
        {
            if (checkKey)
            {
                HASP.HASP_Info previousInfo = HASP.HaspInfo;
                KeyManager.ClassKeyManager.CryptKeys.DekodujHWKlic(default(HASP.HASP_Info.TYP_KLICE));
                if (!this.KeyChangePending && HASP.HaspInfo.VariantaSW != previousInfo.VariantaSW)
                {
                    this.ShowLogMessage(CommonCore.Properties.Resources.sZmenaOpravneniHW_Klic);
                    this.KeyChangePending = true;
                    var languageWindow = new LanguageSelectionWindow(true);
                    languageWindow.Show();
                    this.Close();
                }
                this.KeyChangePending = false;
            }
            this.RefreshKeyInfo();
        }

        /// <summary>
        /// A VariantaSW of -1 is the only case treated as "no key found". Any other value builds a
        /// multi-line report of owner, variant, serial number and ID.
        /// </summary>
        internal void ShowKeyDetails()
        {
            if ((int)HASP.HaspInfo.VariantaSW != -1)
            {
                // The ID is shown as eight uppercase hex digits, so an ID of 255 becomes
                // "0x000000FF".
                var keyId = String.Format("0x{0:X8}", (object)HASP.HaspInfo.IDKlice);
                var list = new string[18]
                {
            CommonCore.Properties.Resources.sHwKlic,
            ": \r\n",
            CommonCore.Properties.Resources.sUzivatel,
            ": ",
            HASP.HaspInfo.MajitelKlice,
            "\r\n",
            CommonCore.Properties.Resources.sVarianta,
            ": ",
            HASP.HaspInfo.VariantaSW.ToString(),
            "\r\n",
            CommonCore.Properties.Resources.sCislo,
            ": ",
            HASP.HaspInfo.PoradoveCisloKlice.ToString(),
            "\r\n",
            CommonCore.Properties.Resources.sID,
            ": ",
            keyId,
            "\r\n"
                };
                this.ShowLogMessage(string.Concat(list));
            }
            else
                this.ShowLogMessage(CommonCore.Properties.Resources.sNenalezeno + ": " + CommonCore.Properties.Resources.sHwKlic);
        }

        /// <summary>
        /// FactoryButton is only ever made visible here, never hidden, so once a factory key has
        /// been seen the button stays shown while the window lives.
        /// </summary>
        internal void RefreshKeyInfo()
        {
            if (HASP.HaspInfo.jeTovarniKlic)
                this.FactoryButton.Visibility = System.Windows.Visibility.Visible;
            this.KeyOwner = HASP.HaspInfo.MajitelKlice;
            this.KeyVariant = HASP.HaspInfo.VariantaSW.ToString();
        }

        /// <summary>
        /// Only the S and N panel kinds are acted on, and any other kind returns without change. S
        /// casts window to MainWindow and N casts it to ParameterEditorWindow, so passing a window
        /// of the wrong type throws InvalidCastException.
        /// </summary>
        internal void SetPanelVisibility(
          System.Windows.Window window,
          ViewModes.PanelKind panel,
          System.Windows.Visibility visibility)
        {
            // RenamePelmelio access always forces the panel to visible, whatever value was passed.
            if (this.CurrentAccess == ViewModes.AccessLevel.RenamePelmelio)
                visibility = System.Windows.Visibility.Visible;
            ViewModes.PanelKind kind = panel;
            if (kind != ViewModes.PanelKind.S)
            {
                if (kind != ViewModes.PanelKind.N)
                    return;
                var editorWindow = (ParameterEditorWindow)window;
                editorWindow.Panel596.Visibility = visibility;
            }
            else
                ((MainWindow)window).SecondaryButton.Visibility = visibility;
        }

        /// <summary>
        /// Returns one of three results. It gives a filled LookupResult when the chosen file loads
        /// as a table named tableName, and Success false with a logged message when it does not.
        /// When the dialog is cancelled it returns a default LookupResult and logs nothing.
        /// </summary>
        internal ViewModes.LookupResult ImportDataFile(
          string tableName)
        {
            var flag = true;
            var table = new DataTable();
            var openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.InitialDirectory = this.DataFolder;
            openFileDialog.Filter = "Telves xml|*.telves";
            bool? nullable = openFileDialog.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true, meaning the user
            // confirmed, counts.
            if (nullable.GetValueOrDefault() == flag & nullable.HasValue)
            {
                try
                {
                    table.ReadXml(openFileDialog.FileName);
                }
                catch
                {
                    // A file that fails to parse gets an empty table name, so the name check below
                    // rejects it the same way as a file holding a different table.
                    table.TableName = string.Empty;
                }
                // The name check matches files made by ExportTable, which stores tableName in the
                // XML together with the schema.
                if (table.TableName == tableName)
                    return new ViewModes.LookupResult()
                    {
                        Success = true,
                        TableName = table.TableName,
                        Table = table,
                        kcf = openFileDialog.FileName,
                        Message = CommonCore.Properties.Resources.sPrikazProveden
                    };
                this.ShowLogMessage(CommonCore.Properties.Resources.sNespravnySoubor);
                return new ViewModes.LookupResult()
                {
                    Success = false
                };
            }
            return new ViewModes.LookupResult();
        }

        /// <summary>
        /// Both branches turn off the grid's new-row line and turn on the add button. The remove
        /// button stays on only when the table has rows and a row is selected. The grid's
        /// ItemsSource must be a DataView, and index must be valid in all three arrays.
        /// </summary>
        internal void UpdateGridButtons(
          System.Windows.Controls.DataGrid[] grids,
          int index,
          System.Windows.Controls.Button[] addButtons,
          System.Windows.Controls.Button[] removeButtons)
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
            // SelectedIndex is -1 when no row is selected, and removing is then turned off even if
            // rows exist.
            if (grids[index].SelectedIndex != -1)
                return;
            removeButtons[index].IsEnabled = false;
        }

        /// <summary>
        /// Cancelling the dialog returns without writing anything. An empty fileName falls back to
        /// the sExport resource as the suggested name.
        /// </summary>
        internal void ExportTable(
          string tableName,
          DataTable table,
          string fileName)
        {
            var flag = true;
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.FileName = fileName == string.Empty ? CommonCore.Properties.Resources.sExport : fileName;
            saveFileDialog.DefaultExt = ".telves";
            saveFileDialog.ValidateNames = true;
            saveFileDialog.InitialDirectory = this.DataFolder;
            saveFileDialog.Filter = "Telves xml|*.telves";
            bool? nullable = saveFileDialog.ShowDialog();
            if (nullable.GetValueOrDefault() != flag || !nullable.HasValue)
                return;
            // This renames the caller's table object itself, not a copy, so the new name stays on
            // it after the call.
            table.TableName = tableName;
            // WriteSchema stores column types and the table name, so ImportDataFile can rebuild
            // the table and check its name.
            table.WriteXml(saveFileDialog.FileName, XmlWriteMode.WriteSchema);
            this.NotifyExportResult(saveFileDialog.FileName, CommonCore.Properties.Resources.sPrikazProveden);
        }

        /// <summary>
        /// Shows message as a titled message, with the written file name passed along with it.
        /// </summary>
        internal void NotifyExportResult(
          string fileName,
          string message)
        {
            this.ShowTitledMessage(message, fileName);
        }

        /// <summary>
        /// Rows with a null Data field are skipped. Cancelling the password dialog stops the method
        /// before any file is made, and a non-interactive call uses an empty password. Only the SPP
        /// and MS operations write a file, and any other operation ends without output or message.
        /// Exceptions raised while encrypting or writing are caught and shown as an operation
        /// error.
        /// </summary>
        internal void SaveKeyData(
          DataTable table,
          ViewModes.ConfigOperation operation,
          bool interactive)
        {
            var flag = true;
            var proceed = true;
            var str1 = string.Empty;
            foreach (DataRow row in table.Rows)
            {
                // A DBNull header makes Field<int> throw, and this happens before the Data check,
                // so such a row stops the method.
                var num = (byte)row.Field<int>(ResourceStrings.jj(-103266588));
                var str2 = row.Field<string>(ResourceStrings.jj(-103284064));
                if (str2 == null)
                    continue;
                // Each row with data becomes "header data" plus CRLF, for example header 2 and
                // "AB12" give "2 AB12\r\n". Rows with null Data are left out. The header is cast
                // to byte, so values above 255 wrap.
                str1 = str1 + num.ToString() + " " + str2 + "\r\n";
            }
            var memoryStream = new MemoryStream();
            // ASCII encoding turns any non-ASCII character into '?', so the stream holds one byte
            // for each character of the text.
            memoryStream.Write(Encoding.ASCII.GetBytes(str1), 0, str1.Length);
            var password = string.Empty;
            if (interactive)
            {
                var passwordWindow = new VersionLogin(this);
                bool? nullable = passwordWindow.ShowDialog();
                if (nullable.GetValueOrDefault() == flag && nullable.HasValue)
                    password = passwordWindow.result.Password;
                else
                    proceed = false;
            }
            else
                password = string.Empty;
            if (!proceed)
                return;
            try
            {
                // Stays null when the SPP save dialog is cancelled, and the method then ends with
                // no file and no message.
                FileStream fileStream = null;
                byte[] buffer;
                // SPP encrypts the text with the user's password and lets the user choose a .pack
                // file to write it to.
                if (operation == ViewModes.ConfigOperation.SPP)
                {
                    memoryStream = KeyManager.ClassKeyManager.CryptKeys.KryptujStream((Stream)memoryStream, password);
                    var saveFileDialog2 = new Microsoft.Win32.SaveFileDialog();
                    saveFileDialog2.FileName = "Rename";
                    saveFileDialog2.DefaultExt = ".pack";
                    saveFileDialog2.ValidateNames = true;
                    saveFileDialog2.Filter = "pack|*.pack";
                    saveFileDialog2.InitialDirectory = this.DataFolder;
                    bool? nullable = saveFileDialog2.ShowDialog();
                    if (nullable.GetValueOrDefault() == flag & nullable.HasValue)
                        fileStream = new FileStream(saveFileDialog2.FileName, FileMode.Create,
                          FileAccess.Write);
                }
                if (operation == ViewModes.ConfigOperation.MS)
                {
                    // The password is written into an 11-byte buffer and then cut to 10 bytes.
                    // Those 10 bytes go at the end of the plain text before it is encrypted with
                    // CryptKey, so the password sits inside the encrypted file.
                    buffer = new byte[11];
                    // The password is converted using the tree encoding from GetTreeEncoding.
                    Telves.Comms.Core.DataFabric.EntityFabric.StringToArray(password, buffer,
                      this.GetTreeEncoding());
                    Array.Resize<byte>(ref buffer, buffer.Length - 1);
                    // The stream is moved to its end first, so the password bytes are added after
                    // the text lines and do not overwrite them.
                    memoryStream.Position = memoryStream.Length;
                    memoryStream.Write(buffer, 0, buffer.Length);
                    memoryStream = KeyManager.ClassKeyManager.CryptKeys.KryptujStream((Stream)memoryStream,
                      ViewModes.CryptKey);
                    // The stored file LoadConfigFile2 reads back. This
                    // file is replaced on every MS save.
                    fileStream = new FileStream(this.DataFolder + "\\DATA.MPDX",
                      FileMode.Create, FileAccess.Write);
                }
                // The encrypted stream is copied into the file, and the success message is shown
                // only for interactive calls.
                if (fileStream != null)
                {
                    memoryStream.WriteTo((Stream)fileStream);
                    fileStream.Dispose();
                    if (interactive)
                        this.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
            }
            catch (Exception ex)
            {
                this.ShowErrorMessage(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
            }
        }

        /// <summary>
        /// Only keys[0] is used, and an empty list throws ArgumentOutOfRangeException. Each item
        /// shows one enum name and keeps the value from GetEnumKey for that name in its Tag. The
        /// last item is selected, and when there are no names SelectedIndex becomes -1, meaning
        /// nothing is selected.
        /// </summary>
        internal void FillEnumCombo(
          System.Windows.Controls.ComboBox comboBox,
          List<ulong> keys)
        {
            var names = KeyManager.ClassKeyManager.GetListEnumKey(keys[0]);
            comboBox.Items.Clear();
            for (var index = 0; index < names.Length; ++index)
            {
                var comboBoxItem = new System.Windows.Controls.ComboBoxItem();
                comboBoxItem.Content = (object)names[index];
                comboBoxItem.Tag = (object)KeyManager.ClassKeyManager.GetEnumKey(names[index]);
                comboBox.Items.Add((object)comboBoxItem);
            }
            comboBox.SelectedIndex = comboBox.Items.Count - 1;
        }

        /// <summary>
        /// Passes the password to the key manager, sets isPgpPasswordSet and puts the same string
        /// into FooterText. ClearPgpPassword undoes all three.
        /// </summary>
        internal void SetPgpPassword(
          string password)
        {
            KeyManager.ClassKeyManager.PGPSetPassword(password);
            this.isPgpPasswordSet = true;
            this.FooterText = password;
        }

        /// <summary>
        /// Also clears PgpSessionId. It is called by HandleNackError on INCORRECT_PASSWORD and by
        /// ShowErrorMessage when the message contains the sSPATNEHESLA text.
        /// </summary>
        internal void ClearPgpPassword()
        {
            KeyManager.ClassKeyManager.PGPSetPassword(string.Empty);
            this.isPgpPasswordSet = false;
            this.FooterText = string.Empty;
            this.PgpSessionId = new ushort?();
        }

        /// <summary>
        /// Empties HelpText and clears the hasStoredPassword flag together.
        /// </summary>
        internal void ClearStoredPassword()
        {
            this.HelpText = string.Empty;
            this.hasStoredPassword = false;
        }

        /// <summary>
        /// Returns seven 16-byte blocks, all zero at the start. Only lines of exactly 34 characters
        /// are used: a digit from '1' to '7', a space, then 32 hex digits. Subtracting 49 ('1')
        /// from the digit gives the block index, so "3 " followed by 32 hex digits fills block 2.
        /// Lines of any other shape are ignored, a repeated digit overwrites the earlier block, and
        /// reading stops at the first empty line. A non-hex pair makes byte.Parse throw
        /// FormatException.
        /// </summary>
        internal byte[][] ReadKeyBlocks()
        {
            var stream = this.LoadConfigFile2().Content;
            var numArray = new byte[7][];
            for (var index = 0; index < numArray.Length; ++index)
                numArray[index] = new byte[16];
            stream.Position = 0L;
            var streamReader = new StreamReader((Stream)stream);
            streamReader.BaseStream.Position = 0L;
            if (streamReader != null)
            {
                string str;
                while ((str = streamReader.ReadLine()) != null && str.Length > 0)
                {
                    if (str.Length == 34 && str[0] >= '1' && str[0] <= '7' && str[1] == ' ')
                    {
                        for (var index = 0; index < 16; ++index)
                            numArray[(int)str[0] - 49][index] =
                              byte.Parse(str.Substring(2 + 2 * index, 2),
                                System.Globalization.NumberStyles.AllowHexSpecifier);
                    }
                }
                // Closing the reader also closes the stream taken from LoadConfigFile2.
                streamReader.Close();
                return numArray;
            }
            return (byte[][])null;
        }

        /// <summary>
        /// Writes into the rows of the table from BuildNumberTable, in order. Row i gets number i+1
        /// and the hex of blocks[i], two uppercase digits per byte, so 16 bytes give 32 characters.
        /// For example, bytes 0x0A and 0xFF at the start give "0AFF…". The table must not have more
        /// rows than there are blocks. When blocks is null it logs sSpatneHesloKlice and returns
        /// the table unfilled.
        /// </summary>
        internal DataTable BuildKeyTable(
          byte[][] blocks)
        {
            var index1 = 0;
            var empty = string.Empty;
            var dataTable = this.BuildNumberTable();
            if (blocks == null)
            {
                this.ShowLogMessage(CommonCore.Properties.Resources.sSpatneHesloKlice);
            }
            else
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    // The loop length comes from blocks[0], so every block is assumed to be as
                    // long as the first.
                    for (var index2 = 0; index2 < blocks[0].Length; ++index2)
                        empty += blocks[index1][index2].ToString("X2");
                    int num = index1 + 1;
                    row.SetField<int?>(ResourceStrings.jj(-103266588), new int?(num));
                    ++index1;                    row.SetField<string>(ResourceStrings.jj(-103284064), empty);
                    empty = string.Empty;
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Reads and parses the key data again on every call. A level of 0 gives an empty string
        /// when a factory key is present, and otherwise counts as level 1. It then returns the Data
        /// of the row whose number equals the level. For example, level 3 returns the hex of block
        /// index 2. When no row matches, it returns an empty string.
        /// </summary>
        internal string FindActiveKeyHex()
        {
            var keyTable = this.BuildKeyTable(this.ReadKeyBlocks());
            var empty = string.Empty;
            var field = this.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.jj(-103284035));
            if (field == 0 && HASP.HaspInfo.jeTovarniKlic)
                return string.Empty;
            if (field == 0)
                field = 1;
            for (var index = 0; index < keyTable.Rows.Count; ++index)
            {
                var row = keyTable.Rows[index];
                var num2 = (ushort)row.Field<int>(ResourceStrings.jj(-103266588));
                if ((int)num2 == field)
                {
                    var str2 = row.Field<string>(ResourceStrings.jj(-103284064));
                    return str2;
                }
            }
            return empty;
        }

        /// <summary>
        /// Returns null when HasEnabledFeature is true or no active key hex is found. Otherwise it
        /// decodes character pairs (0,1), (2,3) and so on up to (30,31) into 16 bytes, so the hex
        /// must have at least 32 characters, as BuildKeyTable produces from 16-byte blocks.
        /// </summary>
        internal byte[] GetActiveKeyBytes()
        {
            byte[] numArray = (byte[])null;
            if (!this.HasEnabledFeature())
            {
                var keyHex = this.FindActiveKeyHex();
                if (keyHex != string.Empty)
                {
                    numArray = new byte[16];
                    for (var index = 0; index < numArray.Length; ++index)
                        numArray[index] = Telves.Comms.Core.ElgasConvert.HexToByte(keyHex[index * 2],
                          keyHex[index * 2 + 1]);
                }
            }

            return numArray;
        }

        /// <summary>
        /// Returns normally only when error is null and dataObject is not a USER_FORCE
        /// NackException. A USER_FORCE NackException in dataObject refreshes the UI and is rethrown
        /// before error is even looked at. Any other error refreshes the UI and is thrown after an
        /// optional message.
        /// </summary>
        internal void HandleReadError(
          Telves.Comms.Core.Drivers.structReadData readData)
        {
            if (readData.dataObject != null && readData.dataObject is Telves.Comms.Core.Communication.NackException
                  &&
                  Telves.Comms.Core.Enums.In(
                    ((Telves.Comms.Core.Communication.NackException)readData.dataObject).Code,
                    new Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION[1] {
            Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.USER_FORCE }))
            {
                this.RefreshDataOnUi();
                throw ((Telves.Comms.Core.Communication.NackException)readData.dataObject);
            }

            if (readData.error == null)
                return;
            // The extra message appears only when all of these hold: a factory key is present, the
            // NackException code is INCORRECT_PASSWORD, constParam exists with
            // outOfFactoryAssembly equal to 1, and the packet belongs to the IR communication
            // group.
            if (HASP.HaspInfo.jeTovarniKlic
                && readData.error is Telves.Comms.Core.Communication.NackException
                && Telves.Comms.Core.Enums.In(((Telves.Comms.Core.Communication.NackException)readData.error).Code,
                    new Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION[1] {
              Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.INCORRECT_PASSWORD })
                && readData.constParam != null
                && readData.constParam.outOfFactoryAssembly == System.Convert.ToByte(1)
                && ((Telves.Comms.Core.Communication.NackException)readData.error).PacketId ==
                    Telves.Comms.Core.Drivers.ElgasII.PacketGroup.IR_COMMUNICATION)
                this.ShowErrorMessage(
                  CommonCore.Properties.Resources.sNEPROVEDL03);
            // The stack trace is saved before the throw below, because throwing the exception
            // object again resets its StackTrace to this method.
            this.LastErrorStack = "Incorrect data from: " + readData.error.StackTrace;
            this.RefreshDataOnUi();
            throw readData.error;
        }

        /// <summary>
        /// Only NackException codes get special handling. INCORRECT_PASSWORD resets settings and
        /// clears the PGP password. Code 999 hides the message. IMPACT_FORCE and DISCONNECTED
        /// refresh the UI. Other exceptions are only shown, and only when showMessage is true.
        /// </summary>
        internal void HandleNackError(
          Exception exception,
          bool showMessage)
        {
            if (exception is Telves.Comms.Core.Communication.NackException)
            {
                if (((Telves.Comms.Core.Communication.NackException)exception).Code ==
                    Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.INCORRECT_PASSWORD)
                {
                    this.ResetSettingsDefaults();
                    this.ClearPgpPassword();
                }
                if ((int)((Telves.Comms.Core.Communication.NackException)exception).Code == 999)
                    showMessage = false;
                if (((Telves.Comms.Core.Communication.NackException)exception).Code ==
                    Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.IMPACT_FORCE)
                    this.RefreshDataOnUi();
                if (((Telves.Comms.Core.Communication.NackException)exception).Code ==
                    Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.DISCONNECTED)
                    this.RefreshDataOnUi();
            }
            if (!showMessage)
                return;
            this.ShowErrorMessage(exception);
        }

        /// <summary>
        /// Passes the message text to the string overload first. The PGP password is cleared
        /// afterwards only when that text contains the sSPATNEHESLA resource string.
        /// </summary>
        internal void ShowErrorMessage(
          Exception exception)
        {
            this.ShowErrorMessage(exception.Message);
            if (!exception.Message.Contains(CommonCore.Properties.Resources.sSPATNEHESLA))
                return;
            this.ClearPgpPassword();
        }

        /// <summary>
        /// The format string comes from CalculatorApp.GetSettingOne, and an invalid format makes
        /// ToString throw FormatException.
        /// </summary>
        internal string FormatDateShort(
          DateTime date)
        {
            return date.ToString(CalculatorApp.GetSettingOne());
        }

        /// <summary>
        /// Works like FormatDateShort, but takes its format from GetSettingThree.
        /// </summary>
        internal string FormatDateLong(
          DateTime date)
        {
            return date.ToString(CalculatorApp.GetSettingThree());
        }

        /// <summary>
        /// Starting fades opacity from 0 to 1 over 1.5 s, and AutoReverse fades it back, so one
        /// cycle lasts 3 s. A repeatCount of 2 gives two cycles, 6 s in all, while forever repeats
        /// with no end. Stopping applies a null animation, which removes it so opacity returns to
        /// its base value. Exceptions are swallowed, for example the one RepeatBehavior throws for
        /// a negative count.
        /// </summary>
        internal void AnimateFade(
          System.Windows.UIElement element,
          bool start,
          bool forever,
          double repeatCount)
        {
            try
            {
                if (start)
                {
                    var doubleAnimation = new System.Windows.Media.Animation.DoubleAnimation(0.0, 1.0,
                      new System.Windows.Duration(TimeSpan.FromSeconds(1.5)));
                    if (forever)
                        doubleAnimation.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;
                    else
                        doubleAnimation.RepeatBehavior =
                          new System.Windows.Media.Animation.RepeatBehavior(repeatCount);
                    doubleAnimation.AutoReverse = true;
                    element.BeginAnimation(System.Windows.UIElement.OpacityProperty, (System.Windows.Media.Animation.AnimationTimeline)doubleAnimation);
                }
                else
                    element.BeginAnimation(System.Windows.UIElement.OpacityProperty,
                      (System.Windows.Media.Animation.AnimationTimeline)null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens MainWindow2 as a modal dialog and passes it this window.
        /// </summary>
        private void OnAboutClick(
          object sender,
          System.Windows.RoutedEventArgs e)
        {
            new MainWindow2(this).ShowDialog();
        }

        /// <summary>
        /// With an empty fileName, the path is DataFolder followed by the BuildFileName result for
        /// name type 3 and "Rename.pdf", joined with no separator added. An invalid report returns
        /// without writing or showing anything. Errors are shown as an operation error.
        /// </summary>
        public void ExportPdfReport(
          DataTable table,
          ViewModes.PdfReportRequest request,
          string fileName,
          Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            try
            {
                var str = string.Empty;
                if (fileName == string.Empty)
                    str = this.DataFolder + this.BuildFileName((Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT)3, tree) + "Rename.pdf";
                else
                    str = fileName;
                var reDocument = new DeviceReport(this, table, request);
                var flag = reDocument.isValid;
                if (!flag)
                    return;
                reDocument.ExportToPdf(str);
                this.NotifyExportResult(str, CommonCore.Properties.Resources.sPrikazProveden);
            }
            catch (Exception ex)
            {
                this.ShowErrorMessage(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
            }
        }

        /// <summary>
        /// ItemsSource is set to null first and then to a new list, so the combo box always rebinds
        /// to the current port names. No item is selected here.
        /// </summary>
        internal void FillSerialPorts(
          System.Windows.Controls.ComboBox comboBox)
        {
            comboBox.ItemsSource = (System.Collections.IEnumerable)null;
            var portNames = System.IO.Ports.SerialPort.GetPortNames();
            var items = new System.Collections.Generic.List<string>();
            for (var index = 0; index < portNames.Length; ++index)
                items.Add(portNames[index]);
            comboBox.ItemsSource = (System.Collections.IEnumerable)items;
        }

        /// <summary>
        /// The protocol list depends on OemVersion, and the first entry is selected.
        /// </summary>
        internal void FillProtocolList(
          System.Windows.Controls.ComboBox comboBox)
        {
            comboBox.ItemsSource = (System.Collections.IEnumerable)
            CommonCore.CommonParam.SeznamProtokoluProgram_RenamePelmelio(this.OemVersion);
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// The speed list is copied into a new list before binding, and the first entry is
        /// selected.
        /// </summary>
        internal void FillSpeedList(
          System.Windows.Controls.ComboBox comboBox)
        {
            comboBox.ItemsSource =
              (System.Collections.IEnumerable)new List<string>(
                CommonCore.CommonParam.SeznamRychlostiProgram.AsEnumerable());
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Offers two choices, the sSeriovaBezZavorek resource text and the literal "PPP", and
        /// selects the first.
        /// </summary>
        internal void FillParityList(
          System.Windows.Controls.ComboBox comboBox)
        {
            var strList = new System.Collections.Generic.List<string>();
            strList.Add(CommonCore.Properties.Resources.sSeriovaBezZavorek);
            strList.Add("PPP");
            comboBox.ItemsSource = (System.Collections.IEnumerable)strList;
            comboBox.SelectedIndex = 0;
        }
    }
}
