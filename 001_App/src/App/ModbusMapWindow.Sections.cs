/*
 * The per-tab steps this window's other pieces call, joined from the same window of the
 * configuration program (Configuration/ModbusMapa.xaml.cs) under the names used here: reading the
 * selected tab, loading each tab's header (record count box and profile radios) from its first row,
 * writing header edits back into the rows and reading the map number from a file name. The row
 * check, the tab labels and the label swap are this window's own, in TabTemplateMapa.xaml.cs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Compass._Mapy;
using ResourceStrings = App.Configuration.ResourceStrings;

namespace App
{
    public sealed partial class ModbusMapWindow
    {
        private int GetSelectedTabIndex()
        {
            return Controller.GetSelectedTabIndex(MainTabControl);
        }

        /// <summary>
        /// The handlers are detached while the header controls are loaded from the rows, so
        /// OnAddressTextChanged and OnProfileChecked do not write the values back mid-update.
        /// </summary>
        private void RefreshModeControls()
        {
            DetachHandlers();
            for (int section = 0; section < Grids.Length; section++)
            {
                DataTable table = ((DataView)Grids[section].ItemsSource).Table;
                if (AddressTextBoxes[section] != null)
                {
                    if (table.Rows.Count > 0)
                    {
                        TemplateModbusMapa first = new TemplateModbusMapa(((DataRowView)Grids[section].Items[0]).Row);
                        AddressTextBoxes[section].Text = first.NumberRecords.ToString();
                    }
                    else
                    {
                        AddressTextBoxes[section].Text = ResourceStrings.jj(-103270217);
                    }
                }
                if (table.Rows.Count > 0)
                {
                    TemplateModbusMapa first = new TemplateModbusMapa(((DataRowView)Grids[section].Items[0]).Row);
                    AccessRadioButtons[section].IsChecked = !first.ProfileOfRecords;
                    ProfileOnButtons[section].IsChecked = first.ProfileOfRecords;
                }
                else
                {
                    AccessRadioButtons[section].IsChecked = true;
                }
                if (AccessRadioButtons[section].IsChecked == false && ProfileOnButtons[section].IsChecked == false)
                {
                    AccessRadioButtons[section].IsChecked = true;
                    SetRowsProfile(false);
                }
            }
            if (DeviceTypeBox != null)
            {
                SelectFirstDeviceType();
            }
            AttachHandlers();
        }

        private void OnAddressTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateRecordCounts();
            // Once a file is loaded, header edits go straight into MapData, not only into the rows.
            if (AutoSaveEnabled)
            {
                ApplyArchiveRecords(MapData);
            }
        }

        /// <summary>
        /// Only the visible tab's rows are updated, from that tab's box; a box that is not a whole
        /// number leaves the rows as they are.
        /// </summary>
        internal void UpdateRecordCounts()
        {
            if (MainTabControl.SelectedIndex == -1)
            {
                return;
            }
            int count;
            if (!int.TryParse(AddressTextBoxes[MainTabControl.SelectedIndex].Text, out count))
            {
                return;
            }
            foreach (DataRow row in DataTables[MainTabControl.SelectedIndex].Rows)
            {
                TemplateModbusMapa mapa = new TemplateModbusMapa(row);
                mapa.NumberRecords = count;
            }
        }

        internal void UpdateDeviceTypeView()
        {
            for (int section = 0; section < DataTables.Length; section++)
            {
                foreach (DataRow row in DataTables[section].Rows)
                {
                    TemplateModbusMapa mapa = new TemplateModbusMapa(row);
                    mapa.DeviceType = DeviceTypeBox.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// The sender picks the value, but the rows changed are always those of the selected tab.
        /// </summary>
        private void OnProfileChecked(object sender, RoutedEventArgs e)
        {
            if (MainTabControl.SelectedIndex == -1)
            {
                return;
            }
            for (int section = 0; section < AccessRadioButtons.Length; section++)
            {
                if (sender == AccessRadioButtons[section])
                {
                    SetRowsProfile(false);
                }
            }
            for (int section = 0; section < ProfileOnButtons.Length; section++)
            {
                if (sender == ProfileOnButtons[section])
                {
                    SetRowsProfile(true);
                }
            }
            if (AutoSaveEnabled)
            {
                ApplyArchiveRecords(MapData);
            }
        }

        internal void SetRowsProfile(bool byQuantity)
        {
            if (MainTabControl.SelectedIndex == -1)
            {
                return;
            }
            foreach (DataRow row in DataTables[MainTabControl.SelectedIndex].Rows)
            {
                TemplateModbusMapa mapa = new TemplateModbusMapa(row);
                mapa.ProfileOfRecords = byQuantity;
            }
        }

        /// <summary>
        /// Takes the map number from a file name; with no end marker, or when start is not before
        /// end, the number stays 0. The parsed number also becomes the window title.
        /// </summary>
        private ushort ParseAddress(string fileName)
        {
            double number = 0d;
            int start = fileName.IndexOf(ResourceStrings.jj(-103266588));
            if (start == 0)
            {
                start = fileName.IndexOf(ResourceStrings.jj(-103270244));
            }
            if (start == 0)
            {
                start = fileName.IndexOf(ResourceStrings.jj(-103270249));
            }
            if (start == 0)
            {
                start = fileName.IndexOf(ResourceStrings.jj(-103270162));
            }
            if (start > 0)
            {
                start += 2;
            }
            else
            {
                start = 0;
            }
            int end = fileName.IndexOf(ResourceStrings.jj(-103267745));
            if (end == 0)
            {
                end = fileName.IndexOf(ResourceStrings.jj(-103266843));
            }
            if (end == 0)
            {
                end = fileName.Length;
            }
            if (end > 0 && start < end)
            {
                try
                {
                    number = int.Parse(fileName.Substring(start, end - start));
                }
                catch
                {
                }
            }
            if (number > 65535d || number < 0d)
            {
                number = 0d;
            }
            UpdateWindowTitle(number.ToString());
            return (ushort)number;
        }
    }
}
