/*
 * Handles clicks from four buttons in one async handler and tells them apart by sender. One button
 * clears the archive of the selected tab. A second clears eight archives with a single combined
 * sub-command. A third wipes everything with command 12 when the factory key flag is set, and the
 * fourth requests the next page of records. Each erase awaits the device command through
 * archiveModel, then refreshes the affected tab headers and hides their grids, and any exception
 * ends in archiveModel.HandleError.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace App
{
	public sealed partial class ArchiveWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Several buttons share this handler. Each if block compares sender with one button, and
		/// because the Confirm call sits after &amp;&amp;, the dialog appears only for the button
		/// that was clicked. Since the handler is async void, it must catch its own exceptions, and
		/// the catch at the end does that.
		/// </summary>
		private async void ArchiveButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Telves.Comms.Core.Drivers.structReadData structReadData2;
			int index;
			int selectedIndex;
			try
			{
				if (sender == PrintButton && archiveModel.Confirm(CommonCore.Properties.Resources.sOpravduSmazatArchiv) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.YES)
				{
					// Each tab index maps to one single-bit sub-command under command 13 and to
					// the tab whose header is refreshed. Tab order and bit order differ: index 3
					// sends 4096 while index 4 sends 128, so a reordered tab needs its case
					// changed too.
					selectedIndex = ArchiveTabs.SelectedIndex;
					index = selectedIndex;
					switch (index)
					{
						case 0:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)8, null);
							UpdateTabHeader(ArchiveType1Tab);
							break;
						}
						case 1:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)16, null);
							UpdateTabHeader(ArchiveType3Tab);
							break;
						}
						case 2:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)32, null);
							UpdateTabHeader(AlarmsTab);
							break;
						}
						case 3:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)4096, null);
							UpdateTabHeader(ArchiveType9Tab);
							break;
						}
						case 4:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)128, null);
							UpdateTabHeader(ArchiveType0Tab);
							break;
						}
						case 5:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)256, null);
							UpdateTabHeader(ArchiveType6Tab);
							break;
						}
						case 6:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)512, null);
							UpdateTabHeader(ArchiveType7Tab);
							break;
						}
						case 7:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)64, null);
							UpdateTabHeader(ArchiveType2Tab);
							break;
						}
						case 8:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)2048, null);
							UpdateTabHeader(ArchiveType8Tab);
							break;
						}
						case 9:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)8192, null);
							UpdateTabHeader(ArchiveType10Tab);
							break;
						}
						case 10:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)16384, null);
							UpdateTabHeader(ArchiveTab);
							break;
						}
						case 11:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)1024, null);
							UpdateTabHeader(ArchiveType5Tab);
							// Only this archive also moves ConfigGrid back to its first row after
							// being cleared.
							ConfigGrid.SelectedIndex = 0;
							break;
						}
						case 12:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)32768, null);
							UpdateTabHeader(ArchiveType13Tab);
							break;
						}
						case 13:
						{
							structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)65536, null);
							UpdateTabHeader(ExportTab);
							break;
						}
						// Tabs 14 and 15 share one sub-command, so clearing either clears both. A
						// second confirmation is asked first, and both headers are refreshed
						// together; a no there erases nothing and ends the click without a message.
						case 14:
						case 15:
						{
							Telves.Comms.Core.DataFabric.PARAM.EventReturn answer = archiveModel.Confirm(CommonCore.Properties.Resources.sMazaniDLMSArchivy + StringTable.Get(-434670637) + CommonCore.Properties.Resources.sPokracovat);
							if (answer == Telves.Comms.Core.DataFabric.PARAM.EventReturn.YES)
							{
								structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)8388608, null);
								UpdateTabHeader(ArchiveType14Tab);
								UpdateTabHeader(ArchiveType15Tab);
							}
							else
								return;
							break;
						}
					}
					// The selection is read again after the await, so the message and grid follow
					// the tab selected at that moment. Tab 13 gets a fixed message text and keeps
					// its grid visible, while every other index collapses the grid at its position
					// in dataGrids.
					bool flag2 = ArchiveTabs.SelectedIndex != 13;
					if (flag2)
					{
						// Each tab header must be a TextBlock whose Tag is a string. Otherwise the
						// cast throws, and the catch below reports the error instead of the
						// success message.
						archiveModel.ShowMessage(string.Concat(CommonCore.Properties.Resources.sArchiv, ((string)((System.Windows.Controls.TextBlock)TabItems[ArchiveTabs.SelectedIndex].Header).Tag).ToLower(), CommonCore.Properties.Resources.sSmazan));
						dataGrids[ArchiveTabs.SelectedIndex].Visibility = System.Windows.Visibility.Collapsed;
					}
					else
					{
						archiveModel.ShowMessage(string.Concat(CommonCore.Properties.Resources.sArchiv, CommonCore.Properties.Resources.sArchivKomunikace.ToLower(), CommonCore.Properties.Resources.sSmazan));
					}
				}
				if (sender == ResetButton && archiveModel.Confirm(CommonCore.Properties.Resources.sOpravduSmazatArchivy) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.YES)
				{
					// 5112 is the OR of the eight single-tab sub-commands for indexes 0 to 7:
					// 8+16+32+4096+128+256+512+64 = 5112. That is why exactly those eight headers
					// and grids are updated below.
					structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)13, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)5112, null);
					UpdateTabHeader(ArchiveType1Tab);
					UpdateTabHeader(ArchiveType3Tab);
					UpdateTabHeader(AlarmsTab);
					UpdateTabHeader(ArchiveType9Tab);
					UpdateTabHeader(ArchiveType0Tab);
					UpdateTabHeader(ArchiveType6Tab);
					UpdateTabHeader(ArchiveType7Tab);
					UpdateTabHeader(ArchiveType2Tab);
					// Grids are hidden by archive kind here, whereas the single-tab path collapses
					// them by position in dataGrids.
					HideArchiveGrid(DisplayMode.ArchiveKind.Type1);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type3);
					HideArchiveGrid(DisplayMode.ArchiveKind.Alarms);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type4);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type0);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type6);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type7);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type2);
				}
				// Without the factory key flag, && skips the confirmation entirely and this button
				// does nothing.
				if (sender == ReadButton && AHoHASP.HASP.HaspInfo.jeTovarniKlic && archiveModel.Confirm(StringTable.Get(-434670648)) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.YES)
				{
					// Command 12 with sub-command 0 clears every archive at once. All sixteen
					// headers are then refreshed and fifteen grids hidden, and a single summary
					// message follows.
					structReadData2 = await archiveModel.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)12, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)0, null);
					UpdateTabHeader(ArchiveType1Tab);
					UpdateTabHeader(ArchiveType3Tab);
					UpdateTabHeader(AlarmsTab);
					UpdateTabHeader(ArchiveType9Tab);
					UpdateTabHeader(ArchiveType0Tab);
					UpdateTabHeader(ArchiveType6Tab);
					UpdateTabHeader(ArchiveType7Tab);
					UpdateTabHeader(ArchiveType2Tab);
					UpdateTabHeader(ArchiveType8Tab);
					UpdateTabHeader(ArchiveType10Tab);
					UpdateTabHeader(ArchiveTab);
					UpdateTabHeader(ArchiveType5Tab);
					UpdateTabHeader(ArchiveType13Tab);
					UpdateTabHeader(ExportTab);
					UpdateTabHeader(ArchiveType14Tab);
					UpdateTabHeader(ArchiveType15Tab);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type1);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type3);
					HideArchiveGrid(DisplayMode.ArchiveKind.Alarms);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type4);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type0);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type6);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type7);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type2);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type8);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type10);
					HideArchiveGrid(DisplayMode.ArchiveKind.Archive);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type5);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type13);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type14);
					HideArchiveGrid(DisplayMode.ArchiveKind.Type15);
					archiveModel.ShowMessage(CommonCore.Properties.Resources.sArchivySmazany);
				}
				if (sender == NextPageButton)
				{
					// Merges the current archive's table of the selected tab, with the combined
					// table, from the device's database into its second database, then shows the
					// returned code and message.
					AccessKind.PendingRequest pendingRequest = Publisher.MergeTables(GetCurrentArchiveName(), Tables[GetSelectedIndex()], combinedTable, archiveModel.Paths.ModuleLocation, archiveModel.Paths.ModuleConfigurationBackupPath, archiveModel.DataFolder, archiveModel.Paths.ModuleConfigurationPath);
					archiveModel.ShowFileMessage(pendingRequest.ReturnCode, pendingRequest.Message);
					pendingRequest = null;
				}
			}
			catch (Exception ex)
			{
				// The same true flag is passed for every failure here, whether it comes from a
				// device command, a header cast or the page request.
				archiveModel.HandleCommError(ex, true);
			}
		}
	}
}
