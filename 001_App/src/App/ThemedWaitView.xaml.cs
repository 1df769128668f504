/*
 * Applies a theme name read from the string table to the XAML busy indicator once the component
 * has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using CommonCore;

namespace App
{
    public sealed partial class ThemedWaitView
    {
        public ThemedWaitView()
        {
            this.InitializeComponent();
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this.Indicator, StringTable.Get(-434671503));
        }
    }
}
