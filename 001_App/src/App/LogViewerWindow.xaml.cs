/*
 * Loads the packets of a log file through a file driver that the owner window creates, and adds
 * one list row per packet in the same order. Because row position equals packet index, the button
 * and selection handlers use SelectedIndex to reach a packet's data or to set the owner's parser
 * start index. The constructor sets owner and filePath before calling LoadPackets, which needs
 * both.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace App
{
    public sealed partial class LogViewerWindow : Window
    {
        /// <summary>
        /// Owner window that supplies the file driver, message display, clipboard, folder opening
        /// and the parser whose start index the selection sets.
        /// </summary>
        private MainWindow owner;
        private string filePath;
        /// <summary>
        /// Filled by LoadPackets; its order matches the list rows one to one.
        /// </summary>
        private System.Collections.Generic.List<Telves.Comms.Driver.Communication.LogPacketInterface> packets;
        public LogViewerWindow(MainWindow mainWindow, string path)
        {
            this.InitializeComponent();
            owner = mainWindow;
            filePath = path;

            logList.FontFamily = new System.Windows.Media.FontFamily("MS Gothic");
            logList.FontSize = 18d;
            LoadPackets();
            // With no row nothing is preselected. Selecting the last row and then the first
            // scrolls to both ends and leaves row 0 selected; each change fires
            // OnLogSelectionChanged, so StartIndex ends at 0.
            if (logList.Items.Count > 0)
            {
                logList.SelectedIndex = logList.Items.Count - 1;
                logList.ScrollIntoView(logList.SelectedItem);
                logList.SelectedIndex = 0;
                logList.ScrollIntoView(logList.SelectedItem);
                // Shows the last index, e.g. 5 rows give 4.
                countLabel.Content = "从" + (logList.Items.Count - 1);
            }
        }

        /// <summary>触发路由事件时所调用的处理程序。</summary>
        /// <param name="sender">事件发送方。</param>
        /// <param name="e">事件参数。</param>
        public void OnEmptyCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
        internal void LoadPackets()
        {
            Telves.Comms.Core.Communication.ICommunicationChannel channel = null;

            // channel is assigned through the out parameter; if it stays null, the next line
            // throws.
            owner.CreateFileDriver(out channel, filePath);
            packets = ((Telves.Comms.Driver.Communication.FileCommunicationInterface)channel.CommunicationInterface).packet;
            for (int i = 0; i < packets.Count; i++)
            {
                var packett = new System.Windows.Controls.ListViewItem();
                var entiy = new ValueBox();

                var str = packets[i] + "";
                // Each packet's string form needs at least three comma-separated fields, or
                // indexing tmpary throws; any extra fields are ignored.
                var tmpary = str.Split(new char[] { ',' });
                entiy.Index = i;
                entiy.Title = tmpary[0];
                entiy.Note = tmpary[1];
                entiy.Detail = tmpary[2];
                packett.Content = entiy;
                logList.Items.Add(packett);
            }
            ((Telves.Comms.Driver.Communication.FileCommunicationInterface)channel.CommunicationInterface).Connect(filePath);
            channelLabel.Content = filePath;
        }
        private void OnButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            string hex = string.Empty;
            if (logList.SelectedItem != null)
            {
                // BitConverter yields "01-AB", and removing the dashes gives "01AB". hex stays
                // empty when no row is selected.
                hex = BitConverter.ToString(packets[logList.SelectedIndex].data).Replace("-", string.Empty);
            }
            if (sender == filterButton)
            {
                List<string> ids = new List<string>();
                for (int i = 0; i < logList.Items.Count; i++)
                {
                    ids.Add(((ValueBox)((ListViewItem)logList.Items[i]).Content).Note);
                }
                // Distinct keeps first-seen order, so Notes A, B, A give "A;B;" with a trailing
                // separator.
                var hids = ids.Distinct().ToList();
                string idss = string.Empty;
                foreach (var id in hids)
                {
                    idss += id + ";";
                }
                owner.ShowMessage(idss);
            }
            else if (sender == selectButton)
            {
                if (logList.SelectedItem != null)
                {
                    owner.CopyToClipboard(hex);
                }
            }
            else if (sender == openButton)
            {
                System.Diagnostics.Process.Start("notepad.exe", hex);
            }
            else if (sender == connectButton)
            {
                owner.OpenFolderSafely(filePath);
            }
        }

        private void OnLogSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            int selectedindex = 0;
            // No selection (-1) maps to element 0, so the parser never gets a negative start.
            if (logList.SelectedIndex == -1)
            {
                selectedindex = 0;
            }
            else
            {
                selectedindex = logList.SelectedIndex;
            }
            owner.ChannelDefaults.StepHandler = selectedindex;//指定反解析起始元素
            indexLabel.Content = "最终选中序号:" + selectedindex;
        }
    }
}
