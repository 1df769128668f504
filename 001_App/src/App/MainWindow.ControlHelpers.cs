/*
 * Helpers on the main window that rewrite the ID and text cells of a DataTable with the OEM's
 * protocol name, set size, position and owner rules on dialog windows, and move a DataGrid to its
 * first or last row. The grid can also bring each column's longest row into view: scrol_to calls
 * ScrollToLongestItems only when the OneLineView license feature is present. ValidateTextBox
 * checks a TextBox's text against a value kind, colours the box and builds its warning tooltip
 * with CreateWarningPanel. No state is kept between calls; each method works only on the control
 * or table passed in.
 */
using System;
using System.Data;
using System.Linq;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CommonCore;

namespace App
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Rewrites the table in place, row by row; any exception stops the loop, so rows already
        /// processed stay changed and later rows stay untouched.
        /// </summary>
        internal void ReplaceProtocolNames(DataTable aData)
        {
            // Exceptions are caught and shown through message, so callers never see a failure of
            // this method.
            try
            {
                // Both column names come from StringTable, so each row must hold string values in
                // these two columns for Field<string> to work.
                string strIdColumn = StringTable.GetString(-434680119);
                string strTextColumn = StringTable.GetString(-434680311);
                foreach (DataRow drwRow in aData.Rows)
                {
                    string strId = drwRow.Field<string>(strIdColumn);
                    // Rows whose ID equals one of these twelve strings keep both their ID and
                    // their text unchanged.
                    if (strId == StringTable.GetString(-434693269)
                        || strId == StringTable.GetString(-434671655)
                        || strId == StringTable.GetString(-434693276)
                        || strId == StringTable.GetString(-434693357)
                        || strId == StringTable.GetString(-434693367)
                        || strId == StringTable.GetString(-434693319)
                        || strId == StringTable.GetString(-434693330)
                        || strId == StringTable.GetString(-434693154)
                        || strId == StringTable.GetString(-434693169)
                        || strId == StringTable.GetString(-434693122)
                        || strId == StringTable.GetString(-434693138)
                        || strId == StringTable.GetString(-434693147))
                        continue;
                    // Empty means no text replacement happens for this row; only the ID is
                    // rewritten.
                    string strActual = string.Empty;

                    // Finding either of the two strings selects the second one as the text to
                    // replace, so text that holds only the first string gets no text replacement.
                    if (drwRow.Field<string>(strTextColumn).Contains(StringTable.GetString(-434693232))
                        || drwRow.Field<string>(strTextColumn).Contains(StringTable.GetString(-434671859)))
                        strActual = StringTable.GetString(-434671859);

                    // Checked after the previous test, so when a row contains both matches this
                    // later value wins.
                    if (drwRow.Field<string>(strTextColumn).Contains(StringTable.GetString(-434693236)))
                        strActual = StringTable.GetString(-434693236);

                    // Replacing the whole ID string with the branded name sets the cell to that
                    // name, whatever the ID was.
                    drwRow[strIdColumn] = drwRow.Field<string>(strIdColumn).Replace(drwRow.Field<string>(strIdColumn), CommonParam.dejNazevPelmelioProtokol(OemVersion));

                    // Every occurrence of the selected string in the text cell is replaced by the
                    // same branded name.
                    if (strActual != string.Empty)
                        drwRow[strTextColumn] = drwRow.Field<string>(strTextColumn).Replace(strActual, CommonParam.dejNazevPelmelioProtokol(OemVersion));
                }
            }
            catch (Exception exery)
            {
                ShowMessage(exery.Message);
            }
        }
        /// <summary>
        /// Centres the dialog and caps it at 80% of the primary screen; for example, on a 1920x1080
        /// screen the limits are 1536x864.
        /// </summary>
        internal void ConfigureWindow(Window _dwgWindow) // nastavení parametrů pro zobrazení důležitých hlášek od operátora
        {
            _dwgWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            _dwgWindow.MaxHeight = SystemParameters.PrimaryScreenHeight * 0.8;
            _dwgWindow.MaxWidth = SystemParameters.PrimaryScreenWidth * 0.8;
            // CanMinimize removes resizing, so the window's size comes only from SizeToContent
            // within the maximum limits.
            _dwgWindow.ResizeMode = ResizeMode.CanMinimize;
            _dwgWindow.SizeToContent = SizeToContent.WidthAndHeight;
            // The owner is set for every dialog other than this main window itself, so new
            // dialogs that are not yet laid out are tied to the main window too. An owner needs
            // a window handle, so this is skipped while the main window has not been shown.
            if (_dwgWindow != this && IsLoaded)
            {
                _dwgWindow.Owner = this;
            }
        }
        /// <summary>
        /// Brings into view, once each, the rows holding the longest text of each column, then
        /// returns to the first row.
        /// </summary>
        internal void ScrollToLongestItems(System.Windows.Controls.DataGrid aTableData)
        {
            // The cast requires ItemsSource to be a DataView. The row indexes found below are
            // applied to aTableData.Items, so they assume Items follow the table's row order.
            var dataTable = ((DataView)(aTableData.ItemsSource)).Table;
            int[] columnMaxLength = new int[dataTable.Columns.Count];
            int[] rowMaxLengthPosition = new int[dataTable.Columns.Count];
            string[] rowMaxLengthText = new string[dataTable.Columns.Count];

            for (int column = 0; column < dataTable.Columns.Count; column++)
            {
                // -1 marks a column with no non-empty cell; such columns are dropped before
                // scrolling.
                rowMaxLengthPosition[column] = -1;
                rowMaxLengthText[column] = string.Empty;
            }

            for (int row = 0; row < dataTable.Rows.Count; row++)
            {
                for (int column = 0; column < dataTable.Columns.Count; column++)
                {
                    // Null cells count as empty text, so they never become a column's longest
                    // entry.
                    string cellText = dataTable.Rows[row].ItemArray[column]?.ToString() ?? string.Empty;
                    // The strict comparison keeps the first row on ties; for example, a column
                    // with "ab", "abcd" and "wxyz" records row 1.
                    if (cellText.Length > columnMaxLength[column])
                    {
                        //Update the col max length
                        columnMaxLength[column] = cellText.Length;
                        rowMaxLengthPosition[column] = row;
                        rowMaxLengthText[column] = cellText;
                    }
                }

            }

            // Several columns may point at the same row; Distinct scrolls to each such row only
            // once.
            int[] array = rowMaxLengthPosition.Where(delegate (int aInteger)
            {
                return aInteger != -1;
            }).Distinct().ToArray<int>();
            int[] array2 = array;
            for (int j = 0; j < array2.Length; j++)
            {
                int num = array2[j];
                aTableData.ScrollIntoView(aTableData.Items[num]);
            }
            // Called unconditionally at the end, so the grid always finishes on its first item.
            aTableData.ScrollIntoView(aTableData.Items[0]);
        }
        /// <summary>
        /// nastavení scroll baru
        /// </summary>
        internal void scrol_to(System.Windows.Controls.DataGrid aInfoGrid, int aScroll) //vynucení scrolování gridu
        {
            // Any exception, including from ScrollToLongestItems, is swallowed by the empty catch,
            // so scrolling failures are silent.
            try
            {
                // The grid's first visual child is expected to be a Decorator wrapping the
                // ScrollViewer; if either is missing, the selection and scroll are skipped.
                Decorator child = null;
                if (aInfoGrid.Items.Count > 0)
                    child = VisualTreeHelper.GetChild(aInfoGrid, 0) as Decorator;
                ScrollViewer value = ((child != null && child.Child != null) ? (child.Child as ScrollViewer) : null);

                if (value != null)
                {
                    // 1 means jump to the last row; any other value selects and scrolls to the
                    // first row.
                    if (aScroll == 1)
                    {
                        aInfoGrid.SelectedIndex = aInfoGrid.Items.Count - 1;
                        value.ScrollToEnd();
                    }
                    else
                    {
                        aInfoGrid.SelectedIndex = 0;
                        value.ScrollToHome();
                    }
                }
                // Runs after the scroll above, and ScrollToLongestItems ends on the first item.
                if (CheckLicenseFeature(DisplayMode.FeatureFlag.OneLineView)) ScrollToLongestItems(aInfoGrid);
            }
            catch
            {

            }

        }
        /// <summary>
        /// HasError here flags a rejected value: when true the box turns red and gets a warning
        /// tooltip, when false it turns white and the tooltip is cleared. Value is set only when
        /// parsing succeeds.
        /// </summary>
        internal ParseResult ValidateTextBox(TextBox aTextBox, DisplayMode.FieldIndex aKind)
        {
            ParseResult result = default(ParseResult);
            result.HasError = false;
            result.Value = null;

            // The rejected substring depends on the culture check: one string for cultures other
            // than en-US and en-GB, another for those two.
            if (!CultureHelper.JeENG_US && !CultureHelper.JeENG_GB)
            {
                if (aTextBox.Text.Contains(StringTable.GetString(-434669380)))
                    result.HasError = true;
            }
            else
            {
                if (aTextBox.Text.Contains(StringTable.GetString(-434670251)))
                    result.HasError = true;
            }

            // IP address and endpoint kinds ignore the substring check and are decided only by
            // their own validators below.
            if (aKind == DisplayMode.FieldIndex.IpAddress || aKind == DisplayMode.FieldIndex.Endpoint)
                result.HasError = false;

            if (!result.HasError && aTextBox.Text != string.Empty)
            {
                // Each case parses with the current culture and marks the text rejected on
                // failure; for example, Byte accepts "42" as 42 but rejects "300".
                switch (aKind)
                {
                    // RecordCount, the Modbus map's count box, is read back as int by its callers.
                    case DisplayMode.FieldIndex.Int:
                    case DisplayMode.FieldIndex.RecordCount:
                        int iValue;
                        if (int.TryParse(aTextBox.Text, out iValue))
                            result.Value = int.Parse(aTextBox.Text);
                        else
                            result.HasError = true;
                        break;
                    // INT, the equation editor's kind, is a number its boxes are read back as by
                    // Convert.ToDouble (input values "1,5" as 1.5), as its twin checks them as decimals.
                    case DisplayMode.FieldIndex.Double:
                    case DisplayMode.FieldIndex.INT:
                        double dValue;
                        if (double.TryParse(aTextBox.Text, out dValue))
                            result.Value = double.Parse(aTextBox.Text);
                        else
                            result.HasError = true;
                        break;
                    // Decimal (gas composition, heating value, density) and T_Float (a ratio) are read
                    // back as float by their callers.
                    case DisplayMode.FieldIndex.Float:
                    case DisplayMode.FieldIndex.Decimal:
                    case DisplayMode.FieldIndex.T_Float:
                        float fValue;
                        if (float.TryParse(aTextBox.Text, out fValue))
                            result.Value = float.Parse(aTextBox.Text);
                        else
                            result.HasError = true;
                        break;
                    // T_UInt32 (a serial number) and UnsignedNumber (a unit number of the device
                    // selection) are read back as UInt32 by their callers.
                    case DisplayMode.FieldIndex.UInt:
                    case DisplayMode.FieldIndex.T_UInt32:
                    case DisplayMode.FieldIndex.UnsignedNumber:
                        uint uiValue;
                        if (uint.TryParse(aTextBox.Text, out uiValue))
                            result.Value = uint.Parse(aTextBox.Text);
                        else
                            result.HasError = true;
                        break;
                    case DisplayMode.FieldIndex.Byte:
                        byte bValue;
                        if (byte.TryParse(aTextBox.Text, out bValue))
                            result.Value = byte.Parse(aTextBox.Text);
                        else
                            result.HasError = true;
                        break;
                    case DisplayMode.FieldIndex.SByte:
                        sbyte sbValue;
                        if (sbyte.TryParse(aTextBox.Text, out sbValue))
                            result.Value = sbyte.Parse(aTextBox.Text);
                        else
                            result.HasError = true;
                        break;
                    case DisplayMode.FieldIndex.UShort:
                        ushort usValue;
                        if (ushort.TryParse(aTextBox.Text, out usValue))
                            result.Value = ushort.Parse(aTextBox.Text);
                        else
                            result.HasError = true;
                        break;
                    case DisplayMode.FieldIndex.Char:
                        char cValue;
                        // Null characters are trimmed from both ends first, so "a\0" gives 'a',
                        // while any text longer than one character is rejected.
                        if (char.TryParse(aTextBox.Text.Trim('\0'), out cValue))
                            result.Value = char.Parse(aTextBox.Text.Trim('\0'));
                        else
                            result.HasError = true;
                        break;
                    case DisplayMode.FieldIndex.Short:
                        short sValue;
                        if (short.TryParse(aTextBox.Text, out sValue))
                            result.Value = short.Parse(aTextBox.Text);
                        else
                            result.HasError = true;
                        break;
                    case DisplayMode.FieldIndex.HexUInt:
                        uint uiHex;
                        // HexNumber allows hex digits only, without a 0x prefix; "FF" gives 255
                        // here.
                        if (uint.TryParse(aTextBox.Text, NumberStyles.HexNumber, null, out uiHex))
                            result.Value = uint.Parse(aTextBox.Text, NumberStyles.HexNumber);
                        else
                            result.HasError = true;
                        break;
                    case DisplayMode.FieldIndex.HexUShort:
                        ushort usHex;
                        if (ushort.TryParse(aTextBox.Text, NumberStyles.HexNumber, null, out usHex))
                            result.Value = ushort.Parse(aTextBox.Text, NumberStyles.HexNumber);
                        else
                            result.HasError = true;
                        break;
                    case DisplayMode.FieldIndex.HexByte:
                        byte bHex;
                        if (byte.TryParse(aTextBox.Text, NumberStyles.HexNumber, null, out bHex))
                            result.Value = byte.Parse(aTextBox.Text, NumberStyles.HexNumber);
                        else
                            result.HasError = true;
                        break;
                    case DisplayMode.FieldIndex.Alphanumeric:
                        if (IsAlphanumericText(aTextBox.Text))
                            result.Value = aTextBox.Text;
                        else
                            result.HasError = true;
                        break;
                    case DisplayMode.FieldIndex.IpAddress:
                        if (IsIpv4Address(aTextBox.Text))
                            result.Value = aTextBox.Text;
                        else
                            result.HasError = true;
                        break;
                    case DisplayMode.FieldIndex.Endpoint:
                        if (IsEndpointAddress(aTextBox.Text))
                            result.Value = aTextBox.Text;
                        else
                            result.HasError = true;
                        break;
                }
            }

            // Empty text is always flagged as rejected, after all the other checks.
            if (aTextBox.Text == string.Empty)
                result.HasError = true;

            if (result.HasError)
            {
                aTextBox.Background = Brushes.IndianRed;
                // The tooltip text is the resource message followed by the same StringTable string
                // used in the non-English substring check.
                aTextBox.ToolTip = CreateWarningPanel(CommonCore.Properties.Resources.sSpatnyFormat + StringTable.GetString(-434669380));
            }
            else
            {
                aTextBox.Background = Brushes.White;
                aTextBox.ToolTip = null;
            }
            return result;
        }
        /// <summary>
        /// Returns null for empty text, so assigning the result to a ToolTip then leaves it unset.
        /// </summary>
        internal object CreateWarningPanel(string aText)
        {
            if (aText != string.Empty)
            {
                StackPanel stackPanel = new StackPanel();
                // The colour comes from a StringTable string converted by BrushConverter;
                // CreateValueTextBox uses the same string.
                stackPanel.Background = (Brush)new BrushConverter().ConvertFromString(StringTable.GetString(-434693191));
                Label label = new Label();
                label.Content = aText;
                label.FontSize = 14;
                label.Margin = new Thickness(10, 10, 10, 10);
                stackPanel.Children.Add(label);
                return stackPanel;
            }
            return null;
        }
        internal object CreateValueTextBox(string aText)
        {
            TextBox textBox = new TextBox();
            // Assigning an empty explicit Style replaces any implicit TextBox style from the
            // application resources, so only the properties set below shape the box.
            Style style = new Style();
            style.TargetType = typeof(TextBox);
            style.BasedOn = null;
            textBox.Style = style;
            textBox.Text = aText;
            textBox.FontFamily = new FontFamily(StringTable.GetString(-434676132));
            textBox.Margin = new Thickness(5);
            textBox.FontSize = 22;
            textBox.Background = (Brush)new BrushConverter().ConvertFromString(StringTable.GetString(-434693191));
            return textBox;
        }
    }
}
