using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Telves.Comms.Core.DataFabric;

namespace App.ParamEditor
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the shell shows it as a dialog from its export button) and its twins at that button
    // (GridApplication's CompareWindow, the calculator's XmlDiffWindow): two parameter files
    // dropped on the file-drop control those windows host (FileDropView here) are compared, and
    // its button lists the objects of each file that the other lacks.
    public sealed class ServiceDialog : Window
    {
        private MainWindow mainWindow;
        private FileDropView dropView = new FileDropView();
        private TextBox differencesText = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };

        public ServiceDialog(MainWindow owner)
        {
            mainWindow = owner;
            dropView.ActionButton.Content = "OK";
            dropView.ActionButton.Click += OnCompareClick;
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(dropView, Dock.Top);
            panel.Children.Add(dropView);
            panel.Children.Add(differencesText);
            Content = panel;
            mainWindow.ConfigureWindowLayout(this);
        }

        private void OnCompareClick(object sender, RoutedEventArgs e)
        {
            if (dropView.DroppedFiles == null || dropView.DroppedFiles.Length < 2)
            {
                mainWindow.ShowMessage(CommonCore.Properties.Resources.sDragSoubor);
                return;
            }
            try
            {
                XDocument left = XDocument.Parse(new PARAM.TreeStructureXML().ParamAsXML(new PARAM.TreeStructure(dropView.DroppedFiles[0])));
                XDocument right = XDocument.Parse(new PARAM.TreeStructureXML().ParamAsXML(new PARAM.TreeStructure(dropView.DroppedFiles[1])));
                differencesText.Text = dropView.DroppedFiles[0] + "\r\n" + MissingFrom(left, right) + "\r\n" + dropView.DroppedFiles[1] + "\r\n" + MissingFrom(right, left);
            }
            catch (System.Exception ex)
            {
                mainWindow.ShowError(ex.Message);
            }
        }

        // The elements of the first file that the second holds nowhere, one to a line.
        private static string MissingFrom(XDocument source, XDocument other)
        {
            return string.Join("\r\n", source.Root.Elements().Where(x => !other.Root.Elements().Any(y => XNode.DeepEquals(x, y))));
        }
    }
}
