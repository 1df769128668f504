/*
 * Handles the navigation buttons that download data from devices, and defines the small helper
 * classes that carry values between the window and its callbacks. NavButton_Click picks a command
 * and sub-command, then builds a list of DeviceContext results. That list is either one download
 * for the selected grid row, or one per ExtraSettings row whose flag column equals 1. Each result
 * is passed to ReadDataAsync. The fields retryCount and downloadResults are shared with
 * LoadResultsAsync and LoadDownloadAsync, so they are set before those calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.Devices;

using static AHoHASP.HASP;

namespace App.Resources {
	public sealed partial class MainWindow2 : Window, System.Windows.Markup.IComponentConnector {
		private const COMMAND FileReadCommand = (COMMAND)9;

		private const SUB_COMMAND FileReadSubCommand = (SUB_COMMAND)524288;

		private sealed partial class ReadContext {
			/// <summary>
			/// Publishes the read tree, then opens a ParameterChartWindow over the read content.
			/// The window is sized to 80% of the primary screen, its button grid and action column
			/// are hidden, and its parameter grid is scaled up.
			/// </summary>
			internal void ShowWindow() {
				Owner.parameterTree = ReadData.souborDT.treeStructure;

				Owner.archiveMerger = new ParameterChartWindow(Owner.controller, PARAM.CreateActualStructureFromContentDT(ReadData.souborDT, false));

				Owner.archiveTable = Owner.archiveMerger.SourceTable;

				Owner.archiveMerger.ResizeMode = ResizeMode.CanResize;

				Owner.archiveMerger.WindowStartupLocation = WindowStartupLocation.CenterScreen;

				Owner.archiveMerger.Height = SystemParameters.PrimaryScreenHeight * 0.8;

				Owner.archiveMerger.Width = SystemParameters.PrimaryScreenWidth * 0.8;

				Owner.archiveMerger.ButtonGrid.Visibility = Visibility.Collapsed;

				Owner.archiveMerger.ActionColumn.Visibility = Visibility.Collapsed;

				// The same factor is used on both axes, so the grid is enlarged by 30% without
				// distortion.
				double num = 1.3;

				Owner.archiveMerger.ParameterGrid.LayoutTransform = new ScaleTransform(num, num);

				Owner.archiveMerger.Show();

				Owner.archiveMerger.Activate();
			}

			internal void MarkDetailChanged() {
				((TimerControl)Owner.ContentHost.Content).IsActive = true;
			}

			internal void SetBusy() {
				Owner.LoadDeviceList(false);
			}
		}

		private async Task NavButton_Click(object sender, RoutedEventArgs e) {
			err.Text = string.Empty;

			try {
				COMMAND command = GetCommand();

				SUB_COMMAND subCommand = GetSubCommand();

				// The file-read command always replaces the selected sub-command with its own
				// fixed sub-command.
				if (command == FileReadCommand) {
					subCommand = FileReadSubCommand;
				}

				if (sender == NavButton3) {
					TimerControl timerControl = (TimerControl)ContentHost.Content;
					timerControl.IsActive = false;

					int matchCount = 0;

					// Counts the rows that LoadResultsAsync will download, using the same flag
					// test, so the count equals the number of downloads that would start.
					for (int rowIndex = 0; rowIndex < controller.ExtraSettings.Rows.Count; rowIndex++) {
						if (controller.ExtraSettings.Rows[rowIndex].Field<int>(ResourceLookup.jl(1752795538)) == 1) {
							matchCount++;
						}
					}

					// Example: with 3 flagged rows and NumberOfUse 2, nothing is downloaded unless
					// HaspInfo.jeTovarniKlic is set, and a message is logged instead.
					if (HaspInfo.jeTovarniKlic || matchCount <= controller.currentLock.NumberOfUse) {
						List<DeviceContext> elements = await LoadResultsAsync();
						downloadResults = elements;

						for (int elementIndex = 0; elementIndex < downloadResults.Count; elementIndex++) {
							// When FirstCheck is checked, each read is started without awaiting,
							// so the reads overlap. Otherwise each read finishes before the next
							// one begins.
							if (IsAutoUpdateChecked(FirstCheck)) {
								ReadDataAsync(command, subCommand, null, downloadResults[elementIndex]);
							} else {
								await ReadDataAsync(command, subCommand, null, downloadResults[elementIndex]);
							}
						}
					} else {
						LogMessage(archiveFolder, string.Empty);
					}
				}

				if (sender == NavButton1 || sender == NavButton2) {
					// retryCount is set to the selected grid row before LoadDownloadAsync runs.
					// This is the same field that LoadResultsAsync steps through row by row.
					retryCount = RecordsGrid.SelectedIndex;

					DeviceContext element = await LoadDownloadAsync();

					downloadResults = new List<DeviceContext>();
					downloadResults.Add(element);

					// NavButton1 always reads with the file-read command pair, whatever the
					// current selection is. NavButton2 uses the selected command.
					if (sender == NavButton1) {
						await ReadDataAsync(FileReadCommand, FileReadSubCommand, null, downloadResults[0]);
					} else {
						await ReadDataAsync(command, subCommand, null, downloadResults[0]);
					}
				}
			} catch (Exception exception) {
				// Any exception from either branch, including ones from awaited reads, is passed
				// to the controller.
				controller.HandleCommunicationError(exception, true);
			}
		}

		private sealed class ObjectFilter {
			public TYP FilterType;

			public Func<OBJEKTDATA, bool> Filter;

			/// <summary>
			/// Matches on FilterType alone. The Filter delegate is not consulted here.
			/// </summary>
			internal bool Matches(OBJEKTDATA item) {
				return Enums.In(item.Typ, new[] { FilterType });
			}
		}

		private sealed class ByteFetcher {
			public byte ByteValue;

			public MainWindow2 Owner;

			/// <summary>
			/// Convert.ToByte throws on text that is not a number or is outside 0 to 255.
			/// </summary>
			internal void CopyTextToByte() {
				ByteValue = Convert.ToByte(Owner.ValueBox.Text);
			}
		}

		private sealed class DeviceItemAdder {
			public ElgasIIDevice Device;

			public ConfigurationHolder Context;

			internal void AddDeviceItem() {
				UserControl1 stationControl = new UserControl1(Context.progressHolder.window.controller);

				stationControl.stationVC = Device.InformaceZabezpeceniPristroj
					.VyrobniCisloPristroje
					.ToString();

				Context.progressHolder.window.MessagePanel.Children.Add(stationControl);
			}
		}

		private sealed class FileLoadWorker {
			public int Number;

			public MainWindow2 Owner;

			internal void SendNumber() {
				Owner.ReadDeviceFile(Number.ToString());
			}
		}

		private sealed class UShortFetcher {
			public ushort UShortValue;

			public MainWindow2 Owner;

			internal void CopyTextToUShort() {
				// Convert.ToUInt16 throws on text that is not a number or is outside 0 to 65535.
				UShortValue = Convert.ToUInt16(Owner.NameBox.Text);
			}
		}

		private sealed class DownloadState {
			public ActualStructure ActualStructure;

			public DataTable DataTable;

			public DateTime Timestamp;

			public MainWindow2.ReadContext Owner;

			internal void RefreshTitleAndGrid() {
				Owner.Owner.archiveMerger.Title = Owner.Owner.BuildReport(ActualStructure.ActualInformation);

				Owner.Owner.archiveMerger.ParameterGrid.ItemsSource = DataTable.DefaultView;

				// Removing the handler before adding it keeps ColorizeRow attached only once,
				// however many refreshes run.
				Owner.Owner.archiveMerger.ParameterGrid.LoadingRow -= Owner.Owner.ColorizeRow;

				Owner.Owner.archiveMerger.ParameterGrid.LoadingRow += Owner.Owner.ColorizeRow;

				Owner.Owner.archiveMerger.AppendSamples(ActualStructure, Timestamp);
			}
		}

		private sealed class ContainsFilter {
			public string Pattern;

			internal bool Contains2(string text) {
				return text.Contains(Pattern);
			}
		}

		/// <summary>
		/// Returns one DeviceContext per flagged ExtraSettings row, in row order. It returns an
		/// empty list when no row is flagged.
		/// </summary>
		private async Task<List<DeviceContext>> LoadResultsAsync() {
			retryCount = 0;

			List<DeviceContext> elements = new List<DeviceContext>();

			for (int rowIndex = 0; rowIndex < controller.ExtraSettings.Rows.Count; rowIndex++) {
				if (controller.ExtraSettings.Rows[rowIndex].Field<int>(ResourceLookup.jl(1752795538)) == 1) {
					DeviceContext element = await LoadDownloadAsync();

					elements.Add(element);
				}

				// retryCount advances for every row, flagged or not, so during each
				// LoadDownloadAsync call it equals the current rowIndex.
				retryCount++;
			}

			return elements;
		}

		private sealed class ParameterValueReader {
			public MainWindow2 Owner;

			public int Value;

			internal void ReadValue() {
				if (!Owner.controller
					.ValidateInput(Owner.MinBox, default(ConfigTables.ColumnType)).isSuccess)
					Value = (int)Owner.controller
						.ValidateInput(Owner.MinBox, default(ConfigTables.ColumnType)).payload;
			}
		}

		private sealed partial class DeviceItemHolder {
			public UserControl1 Item;

			public DeviceItemAdder Context;
		}
	}
}
