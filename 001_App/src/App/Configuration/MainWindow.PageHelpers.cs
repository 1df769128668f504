using System;
using System.Globalization;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Configuration
{
    public sealed partial class MainWindow
    {
        /// <summary>
        /// Set by OpenPageAsync: false when a page command starts, true when it failed.
        /// </summary>
        internal bool commandFailed;

        /// <summary>
        /// HandleCommunicationEvent: true for a plain (non-WAIT) error or warning, which shows
        /// message boxes; WAIT events only update the status.
        /// </summary>
        private bool ErrorTimer;

        /// <summary>
        /// The wrong-key warning shows once; HandleCommunicationEvent clears this after showing it.
        /// </summary>
        private bool showWrongKeyMessage = true;

        /// <summary>
        /// Set by KeyStorageWindow: true while the built-in PGP key is in use (a source with no
        /// key file), false while a key file is.
        /// </summary>
        internal bool DefaultKeyActive;

        /// <summary>
        /// The number of FTDI adapters the identification window (MainWindow2) last found.
        /// </summary>
        internal int DeviceCount;

        /// <summary>
        /// What ParseField read from a text box: HasError when the text does not fit the kind,
        /// else Value holds it boxed as the type the callers cast it to.
        /// </summary>
        public struct FieldValue
        {
            public bool HasError;
            public object Value;
        }

        /// <summary>
        /// Reads the text of a box as the given kind. A box that does not parse turns IndianRed
        /// and gives HasError; one that parses turns white.
        /// </summary>
        internal FieldValue ParseField(TextBox box, ViewModes.FieldKind kind)
        {
            FieldValue result = default(FieldValue);
            string text = box.Text.Trim();
            NumberStyles hex = NumberStyles.HexNumber;
            CultureInfo culture = CultureInfo.CurrentCulture;
            bool isHex = kind == ViewModes.FieldKind.Hex32 || kind == ViewModes.FieldKind.HexByte || kind == ViewModes.FieldKind.HexUInt16 || kind == ViewModes.FieldKind.bri_Hexadecimalni;
            if (isHex && text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(2);
            bool ok;
            switch (kind)
            {
                case ViewModes.FieldKind.Byte:
                    { byte v; ok = byte.TryParse(text, NumberStyles.Integer, culture, out v); result.Value = v; }
                    break;
                case ViewModes.FieldKind.SByte:
                    { sbyte v; ok = sbyte.TryParse(text, NumberStyles.Integer, culture, out v); result.Value = v; }
                    break;
                case ViewModes.FieldKind.Char:
                    ok = text.Length == 1;
                    result.Value = ok ? text[0] : '\0';
                    break;
                case ViewModes.FieldKind.Int16:
                    { short v; ok = short.TryParse(text, NumberStyles.Integer, culture, out v); result.Value = v; }
                    break;
                case ViewModes.FieldKind.UInt16:
                    { ushort v; ok = ushort.TryParse(text, NumberStyles.Integer, culture, out v); result.Value = v; }
                    break;
                case ViewModes.FieldKind.UInt32:
                case ViewModes.FieldKind.SerialNumber:
                    { uint v; ok = uint.TryParse(text, NumberStyles.Integer, culture, out v); result.Value = v; }
                    break;
                case ViewModes.FieldKind.HexByte:
                    { byte v; ok = byte.TryParse(text, hex, culture, out v); result.Value = v; }
                    break;
                case ViewModes.FieldKind.HexUInt16:
                    { ushort v; ok = ushort.TryParse(text, hex, culture, out v); result.Value = v; }
                    break;
                case ViewModes.FieldKind.Hex32:
                case ViewModes.FieldKind.bri_Hexadecimalni:
                    { uint v; ok = uint.TryParse(text, hex, culture, out v); result.Value = v; }
                    break;
                case ViewModes.FieldKind.Decimal:
                case ViewModes.FieldKind.Float:
                case ViewModes.FieldKind.Float24:
                    { float v; ok = float.TryParse(text, NumberStyles.Float, culture, out v); result.Value = v; }
                    break;
                case ViewModes.FieldKind.Double:
                case ViewModes.FieldKind.DOUBLE:
                case ViewModes.FieldKind.D0:
                case ViewModes.FieldKind.Delitko:
                case ViewModes.FieldKind.Number:
                case ViewModes.FieldKind.fractional3:
                case ViewModes.FieldKind.NEREZERV:
                    { double v; ok = double.TryParse(text, NumberStyles.Float, culture, out v); result.Value = v; }
                    break;
                case ViewModes.FieldKind.IpAddress:
                    { IPAddress v; ok = IPAddress.TryParse(text, out v); result.Value = v; }
                    break;
                case ViewModes.FieldKind.IpEndpoint:
                    { IPEndPoint v; ok = IPEndPoint.TryParse(text, out v); result.Value = v; }
                    break;
                case ViewModes.FieldKind.Codeword:
                    ok = text.Length > 0;
                    result.Value = text;
                    break;
                default:
                    { int v; ok = int.TryParse(text, NumberStyles.Integer, culture, out v); result.Value = v; }
                    break;
            }
            result.HasError = !ok;
            if (!ok)
                result.Value = null;
            box.Background = ok ? Brushes.White : Brushes.IndianRed;
            return result;
        }

        /// <summary>
        /// The tooltip the windows put on their fields and icons: the text on a pale yellow
        /// panel, as DateTimeInput shows its reset hint.
        /// </summary>
        internal StackPanel CreateErrorBanner(string text)
        {
            StackPanel panel = new StackPanel();
            panel.Background = (Brush)new BrushConverter().ConvertFromString("#FFFFF9C5");
            Label label = new Label();
            label.Content = text;
            label.FontSize = 16;
            label.Margin = new Thickness(10, 10, 10, 10);
            panel.Children.Add(label);
            return panel;
        }

        /// <summary>
        /// Centres a dialog and caps it at 80% of the primary screen, as the other windows of the
        /// tool do; the owner is set for every dialog once this window has been shown.
        /// </summary>
        internal void ConfigureDialogWindow(Window window)
        {
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            window.MaxHeight = SystemParameters.PrimaryScreenHeight * 0.8;
            window.MaxWidth = SystemParameters.PrimaryScreenWidth * 0.8;
            window.ResizeMode = ResizeMode.CanMinimize;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            if (window != this && IsLoaded)
                window.Owner = this;
        }

        internal void ScrollGridToEnd(DataGrid grid, int rowsFromEnd)
        {
            // Brings the row rowsFromEnd from the end into view: 1 is the last row. An empty grid
            // is left as it is.
            int index = grid.Items.Count - rowsFromEnd;
            if (index >= 0 && index < grid.Items.Count)
                grid.ScrollIntoView(grid.Items[index]);
        }

        /// <summary>
        /// Collapses the seven fly-out panels that hovering a menu toggle opens (OnPanelHover);
        /// runs when the pointer leaves a menu group and before a page opens.
        /// </summary>
        internal void HideOptionalPanels()
        {
            foreach (StackPanel panel in new[] { ChannelPanel, ModulePanel, AddressPanel, BaudPanel, TimeoutPanel, RetryPanel, LimitPanel })
                panel.Visibility = Visibility.Collapsed;
        }
    }
}
