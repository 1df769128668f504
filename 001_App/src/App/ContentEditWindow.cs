using System;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the content edit button opens it with the configuration read from the device, false; the file window with a file's, true). It shows its data as read-only text.
    public sealed class ContentEditWindow : Window
    {
        private MainWindow mainWindow;

        public ContentEditWindow(MainWindow owner, ContentDT content, bool fromFile)
        {
            mainWindow = owner;
            Content = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Text = string.Join(Environment.NewLine, mainWindow.BuildReportHeader(content.treeStructure)) };
            mainWindow.ConfigureWindow(this);
        }
    }
}
