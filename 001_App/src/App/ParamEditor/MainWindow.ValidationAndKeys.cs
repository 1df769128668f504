/*
 * Editor-window helpers that validate typed values, build small WPF tooltip and row elements, and
 * move parameter and key tables between the grids, XML files and encrypted key files.
 * ValidateTextBox parses a text box into a typed, boxed value and colours the box, using
 * BuildErrorPanel for the error tooltip. CheckKeyVariant, RefreshKeyDisplay and
 * ShowHardwareKeyInfo read HASP.HaspInfo and update ProjectCode, ProjectName and messages from it.
 * ExportTable writes a DataTable as XML under a table name that ImportKeyFile later requires.
 * SaveKeyData turns SessionTable-style rows into sequence/hex text and writes it encrypted, while
 * ParseKeyBlocks and StoreKeyBlocks load seven 16-byte blocks parsed from text back into
 * SessionTable. Most methods share window state: SettingsTable row 0, SessionTable, ExportFolder
 * and the key-session fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using LockManager;
using System.Globalization;
using KeyManager;
using CommonCore;
using Telves.Comms.Core.DataFabric;
using System.Security.Cryptography;
using AHoHASP;
using System.Windows.Interop;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32;

namespace App.ParamEditor
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Selects and scrolls to the last row when direction is 1, and to the first row for any
        /// other value. The ScrollViewer is taken as the Child of the grid's first visual child,
        /// and only when the grid has items; otherwise selection and scrolling are skipped. Every
        /// exception is swallowed, so callers never see a failure here.
        /// </summary>
        internal void ScrollGridToEdge(DataGrid dataGrid, int direction)
        {
            try
            {
                Decorator md = dataGrid.Items.Count > 0 ? VisualTreeHelper.GetChild(dataGrid, 0) as Decorator : null;
                bool on = (md != null && md.Child is ScrollViewer);
                ScrollViewer scrollViewer = on ? (md.Child as ScrollViewer) : null;

                if (scrollViewer != null)
                {

                    if (direction == 1)
                    {
                        dataGrid.SelectedIndex = dataGrid.Items.Count - 1;
                        scrollViewer.ScrollToEnd();
                    }
                    else
                    {
                        dataGrid.SelectedIndex = 0;
                        scrollViewer.ScrollToHome();
                    }

                }

                // ScrollToLongestValues runs only when the feature check passes, whether or not a
                // ScrollViewer was found above.
                if (IsFeatureLicensed(AppConstants.FeatureFlag.Yes))
                {
                    ScrollToLongestValues(dataGrid);
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns a ParseResult and also restyles the box: red background with an error tooltip
        /// when invalid, white with no tooltip when valid. Checks run in order: a forbidden
        /// substring chosen by culture, then a parse for the field role, then an empty-text
        /// rejection, so empty text is always invalid and never parsed.
        /// </summary>
        internal ParseResult ValidateTextBox(TextBox textBox, AppConstants.FieldRole fieldRole)
        {
            // IsInvalid true means the text is rejected. Value is set only when a parse succeeds,
            // boxed as the role's own type.
            ParseResult ch = new ParseResult();
            ch.IsInvalid = false;
            ch.Value = null;

            // The rejected substring depends on the culture flags: one lookup string when neither
            // JeENG_US nor JeENG_GB is set, another otherwise; an occurrence anywhere in the text
            // marks it invalid before any parsing.
            if (CultureHelper.JeENG_US==false && CultureHelper.JeENG_GB == false)
            {
                if (textBox.Text.Contains(StringLookup.Get(-787203266)))
                {
                    ch.IsInvalid = true;
                }
            }
            else
            {
                if (textBox.Text.Contains(StringLookup.Get(-787203248))==true) {
                    ch.IsInvalid = true;
                }
            }

            // Each numeric case calls TryParse first and parses again only on success, so Parse
            // cannot throw here; with no format provider the current culture applies. Ranges come
            // from the target type: for Byte, "255" gives 255 while "256" or "-1" is invalid.
            if (!ch.IsInvalid && textBox.Text != string.Empty)
            {
                switch (fieldRole)
                {
                    case AppConstants.FieldRole.Int32:
                        if (int.TryParse(textBox.Text, out int int32Val))
                        {
                            ch.Value = int.Parse(textBox.Text);
                        }
                        else
                        {
                            ch.IsInvalid = true;
                        }
                        break;
                    case AppConstants.FieldRole.Double:
                        if (double.TryParse(textBox.Text, out double doubleVal))
                        {
                            ch.Value = double.Parse(textBox.Text);
                        }
                        else
                        {
                            ch.IsInvalid = true;
                        }
                        break;
                    case AppConstants.FieldRole.Float:
                        if (float.TryParse(textBox.Text, out float floatVal))
                        {
                            ch.Value = float.Parse(textBox.Text);
                        }
                        else
                        {
                            ch.IsInvalid = true;
                        }
                        break;
                    case AppConstants.FieldRole.UInt32:
                        if (uint.TryParse(textBox.Text, out uint uint32Val))
                        {
                            ch.Value = uint.Parse(textBox.Text);
                        }
                        else
                        {
                            ch.IsInvalid = true;
                        }
                        break;
                    case AppConstants.FieldRole.Byte:
                        if (byte.TryParse(textBox.Text, out byte byteVal))
                        {
                            ch.Value = byte.Parse(textBox.Text);
                        }
                        else
                        {
                            ch.IsInvalid = true;
                        }
                        break;
                    case AppConstants.FieldRole.SByte:
                        if (sbyte.TryParse(textBox.Text, out sbyte sbyteVal))
                        {
                            ch.Value = sbyte.Parse(textBox.Text);
                        }
                        else
                        {
                            ch.IsInvalid = true;
                        }
                        break;
                    case AppConstants.FieldRole.UInt16:
                        if (ushort.TryParse(textBox.Text, out ushort uint16Val))
                        {
                            ch.Value = ushort.Parse(textBox.Text);
                        }
                        else
                        {
                            ch.IsInvalid = true;
                        }
                        break;
                    // Leading and trailing NUL characters are stripped before parsing, so "A\0\0"
                    // yields 'A', while text that still holds more than one character, such as
                    // "ab", is invalid.
                    case AppConstants.FieldRole.Char:
                        if (char.TryParse(textBox.Text.Trim('\0'), out char charVal))
                        {
                            ch.Value = char.Parse(textBox.Text.Trim('\0'));
                        }
                        else
                        {
                            ch.IsInvalid = true;
                        }
                        break;
                    case AppConstants.FieldRole.Int16:
                        if (short.TryParse(textBox.Text, out short int16Val))
                        {
                            ch.Value = short.Parse(textBox.Text);
                        }
                        else
                        {
                            ch.IsInvalid = true;
                        }
                        break;
                    // Hex roles take digits without a prefix and allow surrounding whitespace; for
                    // Hexa_Byte "FF" yields 255 and "100" overflows and is invalid. The boxed
                    // value is uint, ushort or byte respectively.
                    case AppConstants.FieldRole.Hexa_UInt32:
                        if (uint.TryParse(textBox.Text, NumberStyles.HexNumber, null, out uint hexi32Val))
                        {
                            ch.Value = uint.Parse(textBox.Text, NumberStyles.HexNumber);
                        }
                        else
                        {
                            ch.IsInvalid = true;
                        }
                        break;
                    case AppConstants.FieldRole.Hexa_UInt16:
                        if (ushort.TryParse(textBox.Text, NumberStyles.HexNumber, null, out ushort hexi16Val))
                        {
                            ch.Value = ushort.Parse(textBox.Text, NumberStyles.HexNumber);
                        }
                        else
                        {
                            ch.IsInvalid = true;
                        }
                        break;
                    case AppConstants.FieldRole.Hexa_Byte:
                        if (byte.TryParse(textBox.Text, NumberStyles.HexNumber, null, out byte hexbyteVal))
                        {
                            ch.Value = byte.Parse(textBox.Text, NumberStyles.HexNumber);
                        }
                        else
                        {
                            ch.IsInvalid = true;
                        }
                        break;
                    // The raw text becomes Value when AllCharsValid accepts it; no length or
                    // parity check is made here.
                    case AppConstants.FieldRole.String_Hexa:
                        if(AllCharsValid(textBox.Text) == true)
                        {
                            ch.Value = textBox.Text;
                        }
                        else
                        {
                            ch.IsInvalid = true;
                        }
                        break;
                    // Roles not listed here pass with a null Value.
                    default:

                        break;
                }

            }
            // Empty text is flagged after the switch, which it skipped, so Value stays null and
            // the result is invalid whatever came before.
            if (textBox.Text == string.Empty)
            {
                ch.IsInvalid = true;
            }

            // The tooltip is the panel from BuildErrorPanel holding the format-error resource text
            // followed by a lookup string.
            if (ch.IsInvalid == true)
            {
                textBox.Background = Brushes.IndianRed;
                textBox.ToolTip = BuildErrorPanel(CommonCore.Properties.Resources.sSpatnyFormat + StringLookup.Get(-787203266));
            }
            else
            {
                textBox.Background = Brushes.White;
                textBox.ToolTip = null;
            }

            return ch;
        }

        /// <summary>
        /// Glabalni metoda na vytvoreni okna s zpravou tedy StackPanelu.
        /// </summary>
        internal object BuildErrorPanel(string inpStr)
        {
            // Empty input yields null instead of a panel; otherwise one 14-point label with
            // 10-unit margins on a background colour parsed by BrushConverter from a lookup
            // string.
            if (inpStr != string.Empty)
            {
                StackPanel stackPanel1 = new StackPanel();
                BrushConverter bc = new BrushConverter();
                stackPanel1.Background = (Brush)bc.ConvertFromString(StringLookup.Get(-787191568));
                Label newlabel = new Label();
                newlabel.Content = inpStr;
                newlabel.FontSize = 14;
                newlabel.Margin = new Thickness(10, 10, 10, 10);
                stackPanel1.Children.Add(newlabel);
                return stackPanel1;
            }
            else
                return null;

        }

        /// <summary>
        /// Globalni metoda pro vytvoreni Textboxu v DataGridu.
        /// </summary>
        internal object CreateValueTextBox(string inpStr)
        {
            // Assigning a fresh empty Style with no BasedOn replaces any implicit TextBox style
            // from resources, so only the font, margin, size and background set below apply.
            TextBox textBox = new TextBox();
            Style newStyle = new Style();
            newStyle.TargetType = typeof(TextBox);
            newStyle.BasedOn = null;
            textBox.Style = newStyle;
            textBox.Text = inpStr;
            textBox.FontFamily = new FontFamily(StringLookup.Get(-787210653));
            textBox.Margin = new Thickness(5);
            textBox.FontSize = 22;
            BrushConverter brushConverter = new BrushConverter();
            textBox.Background = (Brush)brushConverter.ConvertFromString(StringLookup.Get(-787191568));
            return textBox;
        }

        /// <summary>
        /// Builds a horizontal row of three 14-point labels in the order text1, text2, text3. Only
        /// text1 is tested: an empty text1 returns null even when the other two have content, while
        /// an empty text2 or text3 still produces a blank label.
        /// </summary>
        internal object CreateInfoRow(string text1, string text2, string text3)
        {
            if (text1 != string.Empty)
            {
                StackPanel stackPanel1 = new StackPanel();
                stackPanel1.Orientation = Orientation.Horizontal;

                BrushConverter bc = new BrushConverter();
                stackPanel1.Background = (Brush)bc.ConvertFromString(StringLookup.Get(-787191568));

                Label newlabel = new Label();
                newlabel.Content = text1;
                newlabel.FontSize = 14;
                newlabel.Margin = new Thickness(10, 10, 10, 10);

                Label newlabel2 = new Label();
                newlabel2.Content = text2;
                newlabel2.FontSize = 14;
                newlabel2.Margin = new Thickness(10, 10, 10, 10);

                Label newlabel3 = new Label();
                newlabel3.Content = text3;
                newlabel3.FontSize = 14;
                newlabel3.Margin = new Thickness(10, 10, 10, 10);

                stackPanel1.Children.Add(newlabel);
                stackPanel1.Children.Add(newlabel2);
                stackPanel1.Children.Add(newlabel3);

                return stackPanel1;
            }
            else
                return null;

        }

        /// <summary>
        /// Returns one of three string columns from SettingsTable row 0, chosen by the int stored
        /// in the column named typeKlice; which column triplet is used depends on whether typeKlice
        /// equals one lookup key. Mapping: 0 gives empty, 1 the first column, 2 the second, 3 the
        /// third, any other value empty; a stored 2, for example, returns the middle column's
        /// string. SettingsTable must have a row 0.
        /// </summary>
        internal string ReadKeyField(string typeKlice)
        {
            string ConstEnq = string.Empty;
            string ConstStd = string.Empty;
            string ConstSvc = string.Empty;
            if (typeKlice == StringLookup.Get(-787215982))
            {
                ConstEnq = StringLookup.Get(-787216328);
                ConstStd = StringLookup.Get(-787216337);
                ConstSvc = StringLookup.Get(-787216382);
            }
            else
            {
                ConstEnq = StringLookup.Get(-787216139);
                ConstStd = StringLookup.Get(-787216156);
                ConstSvc = StringLookup.Get(-787216161);
            }
            // A DBNull in the selector column makes Field<int> throw, as it does for any
            // non-nullable value type.
            switch (DataRowExtensions.Field<int>(SettingsTable.Rows[0], typeKlice))
            {
                case 0:
                    return string.Empty;
                case 1:
                    return DataRowExtensions.Field<string>(SettingsTable.Rows[0], ConstEnq);
                case 2:
                    return DataRowExtensions.Field<string>(SettingsTable.Rows[0], ConstStd);
                case 3:
                    return DataRowExtensions.Field<string>(SettingsTable.Rows[0], ConstSvc);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Re-decodes the hardware key only when reloadKey is true; the displayed key data is
        /// refreshed in both cases.
        /// </summary>
        internal void CheckKeyVariant(bool reloadKey)
        {
            if (reloadKey == true)
            {
                // info is read from HaspInfo before DekodujHWKlic so that its VariantaSW can be
                // compared with the one HaspInfo reports afterwards.
                HASP.HASP_Info info = HASP.HaspInfo;
                ClassKeyManager.CryptKeys.DekodujHWKlic(HASP.HASP_Info.TYP_KLICE.HW);
                // While an exit is already pending the comparison is skipped. On a variant change
                // a new MainWindow replaces this window; ExitPending is reset to false below in
                // every case.
                if (ExitPending == false)
                    if (HASP.HaspInfo.VariantaSW != info.VariantaSW)
                    {
                        ShowMessage(CommonCore.Properties.Resources.sZmenaOpravneniHW_Klic);
                        ExitPending = true;
                        MainWindow newWindowA = new MainWindow(true);
                        newWindowA.Show();
                        Close();
                    }

                ExitPending = false;
            }
            RefreshKeyDisplay();
        }

        /// <summary>
        /// When the variant is anything other than Necislovano, shows one message joining labelled
        /// fields: owner, software variant name, serial number and key ID, each label tied to its
        /// value and ended by separators from lookup strings. The ID is first formatted through a
        /// lookup format string. Otherwise a not-found message naming the hardware key is shown.
        /// </summary>
        internal void ShowHardwareKeyInfo()
        {
            if (HASP.HaspInfo.VariantaSW != HASP.HASP_Info.VARIANT_SW.Necislovano)
            {
                string ch2 = string.Format(StringLookup.Get(-787214037), HASP.HaspInfo.IDKlice);
                ShowMessage(CommonCore.Properties.Resources.sHwKlic
                    + StringLookup.Get(-787213054)
                    + CommonCore.Properties.Resources.sUzivatel
                    + StringLookup.Get(-787202185)
                    + HASP.HaspInfo.MajitelKlice
                    + StringLookup.Get(-787202933)
                    + CommonCore.Properties.Resources.sVarianta
                    + StringLookup.Get(-787202185)
                    + HASP.HaspInfo.VariantaSW.ToString()
                    + StringLookup.Get(-787202933)
                    + CommonCore.Properties.Resources.sCislo
                    + StringLookup.Get(-787202185)
                    + HASP.HaspInfo.PoradoveCisloKlice.ToString()
                    + StringLookup.Get(-787202933)
                    + CommonCore.Properties.Resources.sID
                    + StringLookup.Get(-787202185)
                    + ch2
                    + StringLookup.Get(-787202933));

            }
            else
            {
                ShowMessage(CommonCore.Properties.Resources.sNenalezeno + StringLookup.Get(-787202185) + CommonCore.Properties.Resources.sHwKlic);
            }
        }

        /// <summary>
        /// Makes ReportPrintButton visible for a factory key but never hides it, so once shown it
        /// stays visible until other code changes it. ProjectCode takes the key owner and
        /// ProjectName the enum name of the software variant.
        /// </summary>
        internal void RefreshKeyDisplay()
        {
            if (HASP.HaspInfo.jeTovarniKlic == true)
            {
                ReportPrintButton.Visibility = Visibility.Visible;
            }
            this.ProjectCode = HASP.HaspInfo.MajitelKlice;
            this.ProjectName = HASP.HaspInfo.VariantaSW.ToString();
        }

        /// <summary>
        /// Sets a delete button's visibility on the given window; in Service view the requested
        /// value is overridden with Visible. w must be a MainWindow for Users and a KeyListWindow
        /// for Keys or the cast throws; other panel kinds change nothing.
        /// </summary>
        internal void SetWindowVisibility(Window w, AppConstants.PanelKind panel, Visibility v)
        {
            if(this.CurrentViewState == AppConstants.ViewMode.Service)
            {
                v = Visibility.Visible;
            }
            switch (panel)
            {
                case AppConstants.PanelKind.Users:
                    ((MainWindow)w).UserDeleteButton.Visibility = v;
                    break;
                case AppConstants.PanelKind.Keys:
                    ((KeyListWindow)w).KeyDeleteButton.Visibility = v;
                    break;
            }
        }


        /// <summary>
        /// Nacte jeden soubor a omezi nacteni pouze na konkretni table
        /// </summary>
        internal AppConstants.ImportResult ImportKeyFile(string tableNameStr)
        {
            // Lets the user pick a file and loads it with DataTable.ReadXml; it is accepted only
            // when the stored table name equals tableNameStr, which ExportTable writes from its
            // tableName argument. A cancelled dialog returns Success false with no message; a name
            // mismatch shows sNespravnySoubor and returns Success false with the other fields
            // unset.
            DataTable dataSet = new DataTable();

            //initialize and open the file
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = this.ExportFolder;
            openFileDialog.Filter = StringLookup.Get(-787191582);
            if (openFileDialog.ShowDialog() == true)
            {
                // A read error clears TableName, so for a non-empty tableNameStr an unreadable
                // file takes the same mismatch path as a file holding another table.
                try { dataSet.ReadXml(openFileDialog.FileName); } catch { dataSet.TableName = string.Empty; }
                if (dataSet.TableName == tableNameStr)
                {
                    return new AppConstants.ImportResult
                    {
                        Success = true,
                        TableName = dataSet.TableName,
                        Table = dataSet,
                        FileName = openFileDialog.FileName,
                        Comment = CommonCore.Properties.Resources.sPrikazProveden
                    };
                }
                else
                {
                    ShowMessage(CommonCore.Properties.Resources.sNespravnySoubor);
                    return new AppConstants.ImportResult { Success = false };
                }

            }
            else
            {
                return new AppConstants.ImportResult { Success = false };
            }
        }

        /// <summary>
        /// Metoda zaktivne potrebna tlacitka na decku na zaklade toho jestli tam nejake radka existuji nebo ne.
        /// </summary>
        internal void UpdateGridButtons(DataGrid[] xMainDataGrids, int dataG, Button[] btnAdd, Button[] btnDel)
        {

            // ItemsSource must be a DataView; the count comes from its underlying Table, so rows
            // hidden by a view filter still count. CanUserAddRows is false and Add enabled in both
            // branches; only Delete differs. Example: 3 rows with SelectedIndex -1 leave Delete
            // disabled, and 0 rows disable it regardless of selection.
            if (((System.Data.DataView)xMainDataGrids[dataG].ItemsSource).Table.Rows.Count>0)
            {
                xMainDataGrids[dataG].CanUserAddRows = false;
                btnAdd[dataG].IsEnabled = true;
                btnDel[dataG].IsEnabled = true;
            }
            else
            {
                xMainDataGrids[dataG].CanUserAddRows = false;
                btnAdd[dataG].IsEnabled = true;
                btnDel[dataG].IsEnabled = false;
            }

            if (xMainDataGrids[dataG].SelectedIndex == -1)
                btnDel[dataG].IsEnabled = false;
        }

        /// <summary>
        /// Metoda pro export do 
        /// </summary>
        internal void ExportTable(string tableName, DataTable source, string filname)
        {
            //creating save dialog
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // An empty filname falls back to the sExport resource name.
            saveFileDialog.FileName = filname == string.Empty ? CommonCore.Properties.Resources.sExport : filname;
            saveFileDialog.DefaultExt = StringLookup.Get(-787191586);
            saveFileDialog.ValidateNames = true;
            saveFileDialog.InitialDirectory = this.ExportFolder;
            saveFileDialog.Filter = StringLookup.Get(-787191582);
            if (saveFileDialog.ShowDialog() == true)
            {
                //Save file
                source.TableName = tableName;
                // TableName is set on the caller's own table before writing, so the caller sees
                // the change too; ImportKeyFile later compares this name. WriteSchema stores the
                // schema with the data so ReadXml can rebuild column types. Cancelling writes
                // nothing and shows no message.
                source.WriteXml(saveFileDialog.FileName, XmlWriteMode.WriteSchema);
                ShowExportedMessage(saveFileDialog.FileName, CommonCore.Properties.Resources.sPrikazProveden);
            }
        }

        /// <summary>
        /// Metoda pro vypusteni o jake ma operaci jde.
        /// </summary>
        internal void ShowExportedMessage(string fileName, string operationName)
        {
            // Forwards to UpdateStatusPair with the operation first and the file name second, the
            // reverse of this method's parameter order.
            UpdateStatusPair(operationName, fileName);
        }

        /// <summary>
        /// Metoda ktera obsahuje jednotliva kriptovani.
        /// </summary>
        internal void SaveKeyData(DataTable mainData, AppConstants.CryptoMode comboChanged, bool finnalKey)
        {
            // Builds text from every row with a non-null hex column as sequence number, separator,
            // hex and terminator, converts it to ASCII bytes and writes an encrypted file. With
            // finnalKey a password dialog supplies the passphrase and cancelling it writes
            // nothing. Password mode encrypts with that passphrase and asks where to save; Key
            // mode appends a 10-byte block and encrypts with AppConstants.EncKey32 into a fixed
            // file name in ExportFolder. Any other mode writes nothing.
            bool isOK = true;
            string cmdSeqTxt = string.Empty;
            //called for every line of data table
            foreach (DataRow dataRow1 in mainData.Rows)
            {
                //Cte sekvenci
                byte cmdSeq = (byte)DataRowExtensions.Field<int>(dataRow1, StringLookup.Get(-787203140));
                // The sequence cast above keeps only the low 8 bits in the default unchecked
                // context, so a stored 257 is written as 1.
                string constValHex = DataRowExtensions.Field<string>(dataRow1, StringLookup.Get(-787216011));

                // Rows whose hex column is null add nothing to the text.
                if (constValHex == null) continue;
                cmdSeqTxt += cmdSeq.ToString() + StringLookup.Get(-787202851) + constValHex + StringLookup.Get(-787202933);
            }
            //preparing my memory stream for writing
            MemoryStream memoryStream1 = new MemoryStream();
            //conversion my crafted text string to bytes in ASCII format
            memoryStream1.Write(Encoding.ASCII.GetBytes(cmdSeqTxt), 0, cmdSeqTxt.Length);
            //preinitialized Password string
            string aesKeyPassphraseString = string.Empty;
            //only when requested
            if (finnalKey)
            {
                PasswordChangeWindow newWindowPF = new PasswordChangeWindow(this);
                bool? result = newWindowPF.ShowDialog();
                bool flag = true;
                // The dialog counts as accepted only when its result is exactly true; false or
                // null leaves isOK false and skips all encryption and writing.
                if (result.GetValueOrDefault() == flag & result.HasValue)
                    aesKeyPassphraseString = newWindowPF.result.Password;
                else
                    isOK = false;
            }
            else
                aesKeyPassphraseString = string.Empty;
            
            if (isOK)
            {
                try
                {
                    FileStream fileStream1 = null;
                    if (comboChanged == AppConstants.CryptoMode.Password)
                    {
                        //using my CryptKeys to encrypt data in pass stream memory with password
                        memoryStream1 = ClassKeyManager.CryptKeys.KryptujStream(memoryStream1, aesKeyPassphraseString);
                        //using SaveFileDialog to launch window with quation if i want to store pass file
                       
                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        saveFileDialog.FileName = StringLookup.Get(-787191612);
                        saveFileDialog.DefaultExt = StringLookup.Get(-787191627);
                        saveFileDialog.ValidateNames = true;
                        saveFileDialog.Filter = StringLookup.Get(-787191646);
                        saveFileDialog.InitialDirectory = this.ExportFolder;
                        bool? result = saveFileDialog.ShowDialog();
                        bool flag = true;
                        // A cancelled save dialog leaves fileStream1 null, so the encrypted data
                        // is dropped without a message.
                        if (result.GetValueOrDefault() == flag & result.HasValue)
                            fileStream1 = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                    }
                    // In Key mode the passphrase bytes go into an 11-byte buffer via StringToArray
                    // with the encoding from GetEncodingOrDefault, and the resize keeps the first
                    // 10. That block is placed after the command text, then the whole stream is
                    // encrypted once with the fixed key.
                    if (comboChanged == AppConstants.CryptoMode.Key)
                    {
                        //preparing byte array for write complete size of the key data
                        byte[] byteDataFinalA = new byte[11];
                        //convert data to StringToArray
                        EntityFabric.StringToArray(aesKeyPassphraseString, byteDataFinalA, GetEncodingOrDefault());
                        //remove one item out of the Array. It is one item bigger
                        Array.Resize<byte>(ref byteDataFinalA, byteDataFinalA.Length - 1);
                        //setting nextPos to point on the end of the encrypted data stream memory
                        memoryStream1.Position = memoryStream1.Length;
                        //writing my key to the same encrypted data stream memory to follow after the command sequencing data
                        memoryStream1.Write(byteDataFinalA, 0, byteDataFinalA.Length);
                        //again encrypting with the static key the complete stream and its data
                        memoryStream1 = ClassKeyManager.CryptKeys.KryptujStream(memoryStream1, AppConstants.EncKey32);
                        //prepairing my file finalized file name with my path and saving it to stream
                        fileStream1 = new FileStream(ExportFolder + StringLookup.Get(-787216313), FileMode.Create, FileAccess.Write);
                    }
                    // Only a file opened above is written; WriteTo copies the whole memory stream
                    // regardless of its Position. The done message appears only for finnalKey.
                    if (fileStream1 != null)
                    {
                        //inlining complete memory fiele to fileStream memory
                        memoryStream1.WriteTo(fileStream1);
                        //dispose of finalized file stream memory
                        fileStream1.Dispose();
                        //adding comment to list for user
                        if (finnalKey) ShowMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from encryption or file creation are reported as sChybaOperace
                    // plus the exception message and do not leave the method.
                    ShowError(CommonCore.Properties.Resources.sChybaOperace + ex.Message);
                }
            } 
        }

        /// <summary>
        /// Metoda pro vypisku Enum klice.
        /// </summary>
        internal void FillKeyCombo(ComboBox comboBox, List<ulong> keyS)
        {
            // Only keyS[0] is used to list enum names, so keyS must hold at least one element.
            // Each item shows a name and keeps in Tag the value GetEnumKey returns for it; the
            // last item ends selected, or SelectedIndex is -1 when the list is empty.
            string[] listEnumS = ClassKeyManager.GetListEnumKey(keyS[0]);
            //clear current ComboBox item source
            comboBox.Items.Clear();
            //adding all member of listEum to combobox list - with help of enum members
            int index = 0;
            while (index < listEnumS.Length)
            {
                ComboBoxItem newItem = new ComboBoxItem();
                newItem.Content = listEnumS[index];
                newItem.Tag = ClassKeyManager.GetEnumKey(listEnumS[index]);
                comboBox.Items.Add(newItem);
                index++;
            }
            // set to last item
            comboBox.SelectedIndex = comboBox.Items.Count - 1;
        }

        /// <summary>
        /// Pairs with ClearPgpPassword: the password goes to ClassKeyManager, exportReady is set
        /// and the password is kept as ActiveProfile.
        /// </summary>
        internal void SetPgpPassword(string password)
        {
            ClassKeyManager.PGPSetPassword(password);
            exportReady = true;

            ActiveProfile = password;
        }

        internal void ClearPgpPassword()
        {
            // Clearing passes an empty password, resets exportReady and ActiveProfile, and also
            // drops lastCode, which SetPgpPassword leaves untouched.
            ClassKeyManager.PGPSetPassword(string.Empty);
            exportReady = false;

            ActiveProfile = string.Empty;
            lastCode = null;
        }

        internal void ClearImportedKey()
        {
            // Resets the selected device and turns autoRefresh off.
            SelectedDevice = string.Empty;
            autoRefresh = false;
        }

        /// <summary>
        /// Metoda pro zpetne nacteni klice z TXT ho rozdeli na 2D pole bytu.
        /// </summary>
        internal byte[][] ParseKeyBlocks(MemoryStream memoryStreamIn)
        {
            // Parses lines made of a digit 1 to 7, a space and 32 hex characters into seven
            // 16-byte blocks; blocks whose number never appears stay zero-filled. Example: a
            // 34-character line starting "3 " fills block index 2, byte k from characters 2+2k and
            // 3+2k, so byte 15 uses characters 32 and 33. Lines of any other shape are ignored,
            // and a repeated block number overwrites the earlier one.
            string textRead;
            int index1;
            //tvoreni pole pro jednotlive bity. Tedy 7 poli o 16 bytech
            byte[][] byteDataA = new byte[7][];

            int index = 0;
            while (index < byteDataA.Length)
            {
                byteDataA[index] = new byte[16];
                index += 1;
            }

            //nastaveni streamu na index 0 pro cteni
            memoryStreamIn.Position = 0;
            //inicializace streamu cteni
            StreamReader streamReaderIn = new StreamReader(memoryStreamIn);
            //kurzor na zacatek dokumentu
            streamReaderIn.BaseStream.Position = 0;
            //Cyklus do konce streamu
            if (streamReaderIn != null)
            {

                // Reading stops at the end of the stream or at the first empty line, so lines
                // after a blank line are never parsed. A non-hex pair in an accepted line makes
                // byte.Parse throw, and the exception leaves this method.
                while ((textRead = streamReaderIn.ReadLine()) != null && textRead.Length > 0)
                {
                    //Pokud je nacteny radek v poradku a je to 1 nebo 2 nebo 3 nebo 4 nebo 5 nebo 6 nebo 7
                    //a text je dlouzky presne 34 znaku
                    if (textRead.Length == 34 && textRead[0] >= '1' && textRead[0] <= '7' && textRead[1] == ' ')
                    {
                        // Cyklus na vystup hodnot bity na pozici cislo z radku
                        for (index1 = 0; index1 < 16; index1++)
                        {
                            // parse z textu ulozi do pole dany bit
                            byteDataA[(int)(textRead[0] - '1')][index1] = byte.Parse(textRead.Substring(2 + 2 * index1, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                        }
                    }
                }
                //uzavreni streamu
                streamReaderIn.Close();
            }
            // Closing the reader above also closes memoryStreamIn, so the caller cannot read that
            // stream afterwards.
            return byteDataA;
        }

        /// <summary>
        /// Writes key blocks into SessionTable rows in row order: row n gets sequence number n and
        /// block key[n-1] as one string of bytes, each formatted with a lookup format string. Block
        /// length is taken from key[0], and SessionTable must not have more rows than key has
        /// blocks. A null key shows sSpatneHesloKlice and returns false; otherwise true.
        /// </summary>
        internal bool StoreKeyBlocks(byte[][] key)
        {
            int index = 0;
            string byteStr = string.Empty;
            if (key == null)
            {
                ShowMessage(CommonCore.Properties.Resources.sSpatneHesloKlice);
                return false;
            }
            else
            {
                foreach (DataRow dataRow in SessionTable.Rows)
                {
                    int index2;
                    for (index2 = 0; index2 < (int)key[0].Length; ++index2)
                        byteStr += key[index][index2].ToString(StringLookup.Get(-787204217));
                    ++index;

                    DataRowExtensions.SetField<int?>(dataRow, StringLookup.Get(-787203140), new int?(index));
                    DataRowExtensions.SetField<string>(dataRow, StringLookup.Get(-787216011), byteStr);
                    byteStr = string.Empty;
                }
                return true;
            }

        }

        /// <summary>
        /// Returns the hex column of the first SessionTable row whose sequence number equals the
        /// int read into variantSW from SettingsTable row 0, or empty when no row matches. A stored
        /// 0 returns empty for a factory key and is otherwise treated as 1.
        /// </summary>
        internal string FindUserNameByKeyId()
        {
            int index;
            int variantSW = 0;
            string s;
            s = string.Empty;
            variantSW = DataRowExtensions.Field<int>(SettingsTable.Rows[0], StringLookup.Get(-787216030));

            if (variantSW == 0)
            {
                if (HASP.HaspInfo.jeTovarniKlic == true) return string.Empty;
                else variantSW = 1;
            }
            for (index = 0; index < SessionTable.Rows.Count; ++index)
            {
                DataRow dataRow = SessionTable.Rows[index];
                // The sequence is cast to ushort before comparing, so a stored 65537 matches
                // variantSW 1.
                if (((int)(ushort)DataRowExtensions.Field<int>(dataRow, StringLookup.Get(-787203140))) == variantSW)
                {
                    return DataRowExtensions.Field<string>(dataRow, StringLookup.Get(-787216011));
                   
                }
            }
            return s;
        }
    }
}
