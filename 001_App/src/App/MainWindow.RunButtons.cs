/*
 * Main window code that fills two data tables with connection rows, keeps tab headers and option
 * buttons in step with the selected tab, and drives device operations. Start and Reset both clear
 * panels and call ProcessAsync. Start also records its button in RepeatButton, and a ten-second
 * timer clicks that button again while the repeat box is checked. Break sets breakRequested, stops
 * the driver and refreshes on the UI thread. Resizing switches the toolbar between wide, medium
 * and narrow layouts.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


using System.Xml.Linq;

using System.Diagnostics.Eventing.Reader;

using Telves.Comms.Core;
using Telves.Comms.Core.Drivers;

using CommonCore;

using Microsoft.Win32;

using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Data;
using System.Data.SQLite;
using System.Net.Sockets;
using System.Windows.Ink;

namespace App
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public sealed partial class MainWindow : Window  {

    /// <summary>
    /// Adds exactly one row to DeviceTable on each call, so calling it twice gives two identical
    /// rows. It uses the same twelve column keys that LoadChannelRows writes into ArchiveTable, so
    /// both tables must define these columns.
    /// </summary>
    internal void AddDefaultSettingsRow()
    {
      DataRow row = DeviceTable.NewRow();
      row[StringTable.dje_zR4969SHZ_ejd(-434694066)] = 1;
      row[StringTable.dje_zR4969SHZ_ejd(-434680311)] = StringTable.dje_zR4969SHZ_ejd(-434680311);
      row[StringTable.dje_zR4969SHZ_ejd(-434680257)] = 1024;
      row[StringTable.dje_zR4969SHZ_ejd(-434680245)] = 5000;
      row[StringTable.dje_zR4969SHZ_ejd(-434680251)] = 3;
      row[StringTable.dje_zR4969SHZ_ejd(-434680273)] = StringTable.dje_zR4969SHZ_ejd(-434671815);
      row[StringTable.dje_zR4969SHZ_ejd(-434680202)] = string.Empty;
      row[StringTable.dje_zR4969SHZ_ejd(-434680231)] = StringTable.dje_zR4969SHZ_ejd(-434693650);
      row[StringTable.dje_zR4969SHZ_ejd(-434680099)] = 38400;
      row[StringTable.dje_zR4969SHZ_ejd(-434680209)] = 0;
      row[StringTable.dje_zR4969SHZ_ejd(-434680290)] = 0;
      row[StringTable.dje_zR4969SHZ_ejd(-434680119)] = StringTable.dje_zR4969SHZ_ejd(-434671859);
      DeviceTable.Rows.Add(row);
    }

    /// <summary>
    /// Adds one ArchiveTable row per entry in the first dimension of the two-dimensional array. A
    /// 3×12 array gives three rows, and an empty array adds none. Each cell is unboxed to int or
    /// cast to string, so an element of any other type throws an InvalidCastException.
    /// </summary>
    internal void LoadChannelRows()
    {
      for (int i = 0; i < DisplayMode.DefaultChannels.GetLength(0); i++)
      {
        DataRow row = ArchiveTable.NewRow();
        row[StringTable.dje_zR4969SHZ_ejd(-434694066)] = (int)DisplayMode.DefaultChannels[i, 0];
        row[StringTable.dje_zR4969SHZ_ejd(-434680311)] = (string)DisplayMode.DefaultChannels[i, 1];
        row[StringTable.dje_zR4969SHZ_ejd(-434680257)] = (int)DisplayMode.DefaultChannels[i, 2];
        row[StringTable.dje_zR4969SHZ_ejd(-434680245)] = (int)DisplayMode.DefaultChannels[i, 3];
        row[StringTable.dje_zR4969SHZ_ejd(-434680251)] = (int)DisplayMode.DefaultChannels[i, 4];
        row[StringTable.dje_zR4969SHZ_ejd(-434680273)] = (string)DisplayMode.DefaultChannels[i, 5];
        row[StringTable.dje_zR4969SHZ_ejd(-434680202)] = (string)DisplayMode.DefaultChannels[i, 6];
        row[StringTable.dje_zR4969SHZ_ejd(-434680231)] = (string)DisplayMode.DefaultChannels[i, 7];
        row[StringTable.dje_zR4969SHZ_ejd(-434680099)] = (int)DisplayMode.DefaultChannels[i, 8];
        row[StringTable.dje_zR4969SHZ_ejd(-434680209)] = (int)DisplayMode.DefaultChannels[i, 9];
        row[StringTable.dje_zR4969SHZ_ejd(-434680290)] = (int)DisplayMode.DefaultChannels[i, 10];
        row[StringTable.dje_zR4969SHZ_ejd(-434680119)] = (string)DisplayMode.DefaultChannels[i, 11];
        ArchiveTable.Rows.Add(row);
      }
    }

    /// <summary>
    /// Every tab header is first reset to one template, and only then does the selected tab get the
    /// other, so exactly one tab shows the selected look.
    /// </summary>
    void OnMainTabSelectionChanged(object sender, SelectionChangedEventArgs e)
    {

      for (int i = 0; i < MainTabControl.Items.Count; i++)
      {
        ((TabItem)MainTabControl.Items[i]).HeaderTemplate = MainTabControl.FindResource(StringTable.dje_zR4969SHZ_ejd(-434693659)) as DataTemplate;
      }


      if (MainTabControl.SelectedItem is TabItem selectedTab)
      {
        selectedTab.HeaderTemplate = MainTabControl.FindResource(StringTable.dje_zR4969SHZ_ejd(-434693739)) as DataTemplate;
      }
      if (MainTabControl.SelectedItem != null)
      {
        if (((TabItem)MainTabControl.SelectedItem).Name == StringTable.dje_zR4969SHZ_ejd(-434694476))
        {
          // Reads the first row of SettingsTable, so that table must hold at least one row. The
          // values 0, 1 and 2 check the matching option button on the ConfigWindow stored in the
          // tab's Tag, and any other value leaves the buttons as they are.
          if (SettingsTable.Rows[0].Field<int>(StringTable.dje_zR4969SHZ_ejd(-434680132)) == 0 && (ConfigWindow)((TabItem)MainTabControl.SelectedItem).Tag != null)
          {
            ((ConfigWindow)((TabItem)MainTabControl.SelectedItem).Tag).radioOption0.IsChecked = true;
          }
          if (SettingsTable.Rows[0].Field<int>(StringTable.dje_zR4969SHZ_ejd(-434680132)) == 1 && (ConfigWindow)((TabItem)MainTabControl.SelectedItem).Tag != null)
          {
            ((ConfigWindow)((TabItem)MainTabControl.SelectedItem).Tag).radioOption1.IsChecked = true;
          }
          if (SettingsTable.Rows[0].Field<int>(StringTable.dje_zR4969SHZ_ejd(-434680132)) == 2 && (ConfigWindow)((TabItem)MainTabControl.SelectedItem).Tag != null)
          {
            ((ConfigWindow)((TabItem)MainTabControl.SelectedItem).Tag).radioOption2.IsChecked = true;
          }
        }
        // StatusText2 is visible only while this one tab is selected.
        if (((TabItem)MainTabControl.SelectedItem).Name == StringTable.dje_zR4969SHZ_ejd(-434694338))
        {
          StatusText2.Visibility = Visibility.Visible;
        }
        else
        {
          StatusText2.Visibility = Visibility.Collapsed;
        }
      }

    }

    #region page_interfaces 

    /// <summary>
    /// The handler is removed before it is added, so checking the box again does not subscribe it
    /// twice, which would fire two clicks per tick.
    /// </summary>
    private void OnRepeatCheckChanged(object sender, RoutedEventArgs e)
    {
      if (TraceCheckBox.IsChecked.GetValueOrDefault())
      {
        refreshTimer.Tick -= new EventHandler(OnRefreshTick);
        refreshTimer.Tick += new EventHandler(OnRefreshTick);
        refreshTimer.Interval = new TimeSpan(0, 0, 10);
        refreshTimer.Start();
      }
      else
      {
        refreshTimer.Stop();
        // Clearing RepeatButton makes a tick that is already queued do nothing.
        RepeatButton = null;
      }
    }

    private void OnDebugCheckChanged(object sender, RoutedEventArgs e)
    {
      if (DebugCheckBox.IsChecked.GetValueOrDefault())
      {
        // An indeterminate (null) check state counts as unchecked, because GetValueOrDefault
        // returns false.
        IsRepeatEnabled = true;
      }
      else
      {
        IsRepeatEnabled = false;
      }
    }

    /// <summary>
    /// The clicked button is stored in both PendingItem and RepeatButton, so the repeat timer
    /// re-raises exactly this button's click.
    /// </summary>
    internal void OnStartClicked(object sender, RoutedEventArgs e) {

      CheckForUpdatesAsync();
      PendingItem = sender;
      HideAllPanels();
      RepeatButton = (Button)sender;
      ProcessAsync(sender, DisplayMode.ConfigMode.BRB_SET, false);

    }

    /// <summary>
    /// Unlike Start, Reset does not replace RepeatButton, so an active repeat keeps clicking the
    /// last Start button.
    /// </summary>
    internal void OnResetClicked(object sender, RoutedEventArgs e) {

      CurrentTest = null;

      CheckForUpdatesAsync();
      HideAllPanels();
      ProcessAsync(sender, DisplayMode.ConfigMode.BRB_SET, false);
    }


    internal void OnBreakClicked(object sender, RoutedEventArgs e) {
      // The flag is set before the driver check, so a break is recorded even when no driver
      // exists.
      breakRequested = true;
      if (DeviceDriver != null) {

        DeviceDriver.Break_Operation(null);
        RefreshOnUiThread();

        FocusTarget.Focus();
      }
    }


    /// <summary>
    /// Does nothing when ActiveSession is null. Dispatcher.Invoke is synchronous, so the UI-thread
    /// work has finished before DispatchProgressReset runs.
    /// </summary>
    internal void RefreshOnUiThread() {
      if (ActiveSession != null) {

        System.Windows.Application.Current.Dispatcher.Invoke(new Action(EnableSessionControls));
        DispatchProgressReset();
      }


    }


    /// <summary>
    /// Each tick adds one to activeTabIndex and shows the count on the repeat check box, then
    /// raises Click on the stored button, which runs that button's normal handler again.
    /// </summary>
    private void OnRefreshTick(object sender, EventArgs e) {

      if (RepeatButton != null) {

        activeTabIndex++;
        TraceCheckBox.Content = activeTabIndex.ToString();
        RepeatButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

      }


    }


    private void OnRemoveTabClicked(object sender, RoutedEventArgs e) {


      TabItem tab = null;

      // The button's CommandParameter must carry the Name of the tab to close.
      string tabName = (sender as Button)?.CommandParameter.ToString();


      foreach (TabItem item in MainTabControl.Items) {
        tab = item;
        if (tab.Name.Equals(tabName)) {
          // Clearing the reference that belongs to the closed page lets a later open create that
          // page again.
          if (GetTabTitle(DisplayMode.ConfigMode.EMC_SET) == tabName) {
            PreviewPanel = null;
          }
          if (GetTabTitle(DisplayMode.ConfigMode.IAC_SET) == tabName) {
            SecondarySlot = null;
          }
          if (GetTabTitle(DisplayMode.ConfigMode.SPA_SET) == tabName) {
            DetailView = null;
          }
          MainTabControl.Items.Remove(tab);
          // The break is required: changing Items inside the foreach would throw on the next step
          // of the loop.
          break;
        }
      }

      // The counter drops by one on every call, and at zero the empty-state image is shown.
      OpenedTabCount--;
      if (OpenedTabCount == 0) {
        EmptyStateImage.Visibility = Visibility.Visible;
      }

    }

    /// <summary>
    /// At 1620 or less, toggles get width 200 and icons are shown. Below 1100, toggles get width
    /// 140 and icons are hidden. At 1620 or more, the side panel replaces IconImage. For example,
    /// 1050 first sets 200, is overridden to 140, and skips the second block. 1300 keeps 200 and
    /// collapses the side panel.
    /// </summary>
    private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e) {
      int wideWidth = 1620;
      int mediumWidth = 1500;
      int narrowWidth = 1100;

      if (e.NewSize.Width <= wideWidth) {
        SidePanel.Visibility = Visibility.Collapsed;
        IconImage.Visibility = Visibility.Visible;
        FirstToggle.Width = 200;
        SecondToggle.Width = 200;
        SectionToggle3.Width = 200;
        SectionToggle4.Width = 200;
        FifthToggle.Width = 200;
        SectionToggle6.Width = 200;
        SectionToggle7.Width = 200;
        SecondIcon.Visibility = Visibility.Visible;
        FourthIcon.Visibility = Visibility.Visible;
        ThirdIcon.Visibility = Visibility.Visible;
        SixthIcon.Visibility = Visibility.Visible;
        FirstIcon.Visibility = Visibility.Visible;
        FifthIcon.Visibility = Visibility.Visible;
        SeventhIcon.Visibility = Visibility.Visible;
        sideContainer.HorizontalAlignment = HorizontalAlignment.Left;

        if (e.NewSize.Width <= mediumWidth) {
          SidePanel.Visibility = Visibility.Collapsed;
          IconImage.Visibility = Visibility.Visible;
          sideContainer.HorizontalAlignment = HorizontalAlignment.Left;

          if (e.NewSize.Width < narrowWidth) {
            SidePanel.Visibility = Visibility.Collapsed;
            IconImage.Visibility = Visibility.Visible;
            FirstToggle.Width = 140;
            SecondToggle.Width = 140;
            SectionToggle3.Width = 140;
            SectionToggle4.Width = 140;
            FifthToggle.Width = 140;
            SectionToggle6.Width = 140;
            SectionToggle7.Width = 140;
            SecondIcon.Visibility = Visibility.Collapsed;
            FourthIcon.Visibility = Visibility.Collapsed;
            ThirdIcon.Visibility = Visibility.Collapsed;
            SixthIcon.Visibility = Visibility.Collapsed;
            FirstIcon.Visibility = Visibility.Collapsed;
            FifthIcon.Visibility = Visibility.Collapsed;
            SeventhIcon.Visibility = Visibility.Collapsed;
            sideContainer.HorizontalAlignment = HorizontalAlignment.Left;

          }
        }
      }

      // Exactly 1100 skips this block, leaving only the width-200 layout from the first block.
      if (e.NewSize.Width > narrowWidth) {
        SidePanel.Visibility = Visibility.Collapsed;
        IconImage.Visibility = Visibility.Visible;
        sideContainer.HorizontalAlignment = HorizontalAlignment.Left;

        if (e.NewSize.Width >= mediumWidth) {
          SidePanel.Visibility = Visibility.Collapsed;
          IconImage.Visibility = Visibility.Visible;
          if (e.NewSize.Width >= wideWidth) {
            SidePanel.Visibility = Visibility.Visible;
            IconImage.Visibility = Visibility.Collapsed;
            FirstToggle.Width = 200;
            SecondToggle.Width = 200;
            SectionToggle3.Width = 200;
            SectionToggle4.Width = 200;
            FifthToggle.Width = 200;
            SectionToggle6.Width = 200;
            SectionToggle7.Width = 200;
            SecondIcon.Visibility = Visibility.Visible;
            FourthIcon.Visibility = Visibility.Visible;
            ThirdIcon.Visibility = Visibility.Visible;
            SixthIcon.Visibility = Visibility.Visible;
            FirstIcon.Visibility = Visibility.Visible;
            FifthIcon.Visibility = Visibility.Visible;
            SeventhIcon.Visibility = Visibility.Visible;
            sideContainer.HorizontalAlignment = HorizontalAlignment.Left;

          }
        }
      }
    }

    #endregion


  }
}
