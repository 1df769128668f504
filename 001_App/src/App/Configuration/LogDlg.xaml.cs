/*
 * Shows the packets of a log file as a list, read through a file-backed communication channel that
 * the parent window creates for the given path. The constructor loads the packets and then selects
 * the first one. Items are added in packet order, so a list index is also the index into _datas,
 * and the buttons use it to find the raw bytes of the selection. Selection changes go to the
 * parent's Preferences.Number. The buttons pass the selected packet's hex, or the distinct packet
 * titles, back to the parent window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using Telves.Comms.Core.Communication;
using System.Windows;
using System.Windows.Input;
using Telves.Comms.Driver.Communication;
using System.Linq;
using System.Diagnostics;

namespace App.Configuration
{
    /// <summary>
    /// Logika interakcji dla klasy LogDlg.xaml
    /// </summary>
    public sealed partial class LogDlg : Window
    {
        private MainWindow _parent;
        private string _path;
        /// <summary>
        /// Packets of the file channel, in the same order as the list items, so index i in one
        /// matches index i in the other.
        /// </summary>
        private List<LogPacketInterface> _datas;

        public LogDlg(MainWindow parent, string path)
        {
            InitializeComponent();

            _parent = parent;
            _path = path;
            PacketList.FontFamily = new System.Windows.Media.FontFamily("Consolas");
            PacketList.FontSize = 18;
            LoadPackets();

            // The list scrolls to the last packet and then back to the first, so the first packet
            // ends up selected. Each change raises SelectionChanged, which leaves Preferences.Number at 0.
            // With no packet, nothing is selected and the count stays blank.
            if (PacketList.Items.Count > 0)
            {
                PacketList.SelectedIndex = PacketList.Items.Count - 1;
                PacketList.ScrollIntoView(PacketList.SelectedItem);
                PacketList.SelectedIndex = 0;
                PacketList.ScrollIntoView(PacketList.SelectedItem);
                // Shows the last index rather than the count: with 5 packets the label reads "/4",
                // matching "#0" to "#4" in SelectionLabel.
                CountLabel.Content = "/" + (PacketList.Items.Count - 1);
            }
        }

        public void HandleCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void CommandBinding_Executed_1(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        internal void LoadPackets()
        {
            ICommunicationChannel channel = null;
            _parent.CreateFileDeviceDriver(out channel, _path);

            // The channel's interface must be a FileCommunicationInterface, or this cast throws.
            _datas = ((FileCommunicationInterface)channel.CommunicationInterface).packet;

            for (int i = 0; i < _datas.Count ; i++)
            {
                ListViewItem lvi = new ListViewItem();
                FieldSet item = new FieldSet();
                // Each packet's text must hold at least three comma-separated fields, or the
                // indexing below throws. For example, "a,b,c" gives Key a, Title b and Value c,
                // and any fields after the third are ignored.
                string[] content = _datas[i].ToString().Split(',');

                item.Index = i;
                item.Key = content[0];
                item.Value = content[2];

                item.Title = content[1];

                lvi.Content = item;

                PacketList.Items.Add(lvi);
            }

            ((FileCommunicationInterface)channel.CommunicationInterface).Connect(_path);
            FileLabel.Content = _path;
            
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            string packet = string.Empty;

            if (PacketList.SelectedItem != null)
            {
                // Raw bytes as uppercase hex with no separators, so bytes 0x01 0xAB give "01AB".
                // The string stays empty when nothing is selected, and the Open and Distinct
                // branches still run in that case.
                packet = BitConverter.ToString(_datas[PacketList.SelectedIndex].data).Replace("-", string.Empty);
            }

            if (sender == DistinctButton)
            {
                List<string> packList = new List<string>();
                for (int i = 0; i < PacketList.Items.Count; i++)
                {
                    packList.Add(((FieldSet)((ListViewItem)PacketList.Items[i]).Content).Title);
                }

                // A title repeated across packets is kept once, and each kept title is followed by
                // a newline in the message.
                List<string> Packages = packList.Distinct().ToList();

                string Data = string.Empty;
                foreach (string package in Packages)
                {
                    Data = Data + package + Environment.NewLine;
                }
                _parent.ShowLogMessage(Data);
                
            }

            if (sender == SendButton)
            {
                if (PacketList.SelectedItem != null)
                {
                    _parent.CopyToClipboard(packet);
                }
            }
            if(sender == OpenButton)
            {
                // Without a selection this still runs, with an empty File value.
                Process.Start("fastrace:?File=" + packet);
            }
            if(sender == ReloadButton)
            {
                _parent.OpenDocument(_path);
            }
        }

        private void PacketList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int index = 0;
            // A cleared selection (-1) is stored as 0, so Preferences.Number always holds a non-negative
            // index.
            if (PacketList.SelectedIndex == -1)
            {
                index = 0;
            }
            else
            {
                index = PacketList.SelectedIndex;
            }
            _parent.Preferences.Number = index;
            SelectionLabel.Content = "#" + index;
        }
    }
}
