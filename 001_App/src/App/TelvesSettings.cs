// The program's settings instance, which exists nowhere in the tree: written from its one caller,
// MainWindow.ShowWindowOnUiThread, which keeps in the tree-view settings the position of the window
// another window is centred over.
namespace App
{
    public sealed class TelvesSettings
    {
        public static readonly TelvesSettings Instance = new TelvesSettings();

        public SettingsSet Current = new SettingsSet();

        public sealed class SettingsSet
        {
            public TreeViewSettings TrvSettings = new TreeViewSettings();
        }

        public sealed class TreeViewSettings
        {
            public double Offset_X;
            public double Offset_Y;
        }
    }
}
