using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telves.Comms.Core.DataFabric.PARAM;

namespace App.ParamEditor
{
    /// <summary>
    /// Members of the editor that its view (ParameterWindow.xaml, from the Connect) and its pieces
    /// use and that no piece holds, written as the calculator's twin of this window has them.
    /// </summary>
    public sealed partial class ParameterWindow
    {
        // The entries of ParamTree.ListChyb / ListWarning that the next click on the error or
        // warning border selects (HandleBorderClick advances them).
        private int currentErrorIndex;
        private int currentWarningIndex;

        // The push setup (0 to 3) the DLMS server page shows, picked by channel0Radio..channel3Radio.
        private int selectedChannel;

        private void HighlightErrorBorder(object sender, MouseEventArgs e)
        {
            if (ParamTree != null)
            {
                Border border = (Border)sender;
                border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFB3E7FF"));
                border.BorderThickness = new Thickness(2);
                // The tooltip names the entry the next click selects, numbered from 1.
                if (sender == errorBorder && ParamTree.ListChyb.Chyby.Count > currentErrorIndex)
                {
                    errorBorder.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sDalsiErr + " " + (currentErrorIndex + 1) + ": " + ParamTree.ListChyb.Chyby[currentErrorIndex].Message);
                }
                if (sender == warningBorder && ParamTree.ListWarning.Chyby.Count > currentWarningIndex)
                {
                    warningBorder.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sDalsiWar + " " + (currentWarningIndex + 1) + ": " + ParamTree.ListWarning.Chyby[currentWarningIndex].Message);
                }
            }
        }

        private void ClearBorderHighlight(object sender, MouseEventArgs e)
        {
            Border border = (Border)sender;
            border.BorderBrush = Brushes.Transparent;
            border.BorderThickness = new Thickness(0);
        }

        // The default buttons beside the name, designation and both log texts empty their box and
        // store the empty text.
        private void ClearFieldClick(object sender, RoutedEventArgs e)
        {
            TextBox box = null;
            if (sender == NameDefaultButton) box = NameTextBox;
            if (sender == DesignationDefaultButton) box = DesignationTextBox;
            if (sender == TextProLog0DefaultButton) box = TextProLog0TextBox;
            if (sender == TextProLog1DefaultButton) box = TextProLog1TextBox;
            if (box != null)
            {
                box.Text = string.Empty;
                ApplyTextBoxChange(box, true);
            }
        }

        private void OnReadChannelChanged(object sender, RoutedEventArgs e)
        {
            if (SelectedObject is DLMSSERVERDATA)
            {
                if (channel0Radio.IsChecked == true) selectedChannel = 0;
                if (channel1Radio.IsChecked == true) selectedChannel = 1;
                if (channel2Radio.IsChecked == true) selectedChannel = 2;
                if (channel3Radio.IsChecked == true) selectedChannel = 3;
                LoadDlmsServerSettings((DLMSSERVERDATA)SelectedObject);
            }
        }
    }
}
