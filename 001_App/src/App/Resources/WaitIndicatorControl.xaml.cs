/*
 * Loads the wait indicator's layout and sets its DevExpress indicator to the named theme.
 */
using DevExpress.Xpf.Core;
using System.Windows.Controls;

namespace App.Resources
{
    public sealed partial class WaitIndicatorControl : UserControl
    {
        public WaitIndicatorControl()
        {
            InitializeComponent();
            ThemeManager.SetThemeName(waitIndicator, "Office2010Black");
        }
    }
}
