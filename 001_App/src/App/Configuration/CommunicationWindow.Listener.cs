/*
 * Partial of the communication window that runs a TCP listener for incoming station connections
 * and shows what those stations have stored. Listening starts on a background task. That task
 * blocks in Accept, queues each accepted socket under a lock and drains the queue into
 * ProcessSocketAsync. Because the task is off the UI thread, every control access goes through the
 * application Dispatcher, and port, backlog and checkbox state are read that way before use. Read
 * results are turned into archive tables and handed to Client, and the download list rebuilds
 * station tiles from the database files in Client.DirectoryPath.
 */
using static AHoHASP.HASP;
using CommonCore;
using CommonCore.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Driver.Channels;
using Telves.Comms.Driver.Communication;

namespace App.Configuration
{
	public sealed partial class CommunicationWindow : Window
	{
		internal void AppendLog(string message, string title)
		{
			// Invoke marshals the add onto the UI thread, so the listener task can log through
			// this method. The entry is written as title, then message.
			Application.Current.Dispatcher.Invoke(delegate
			{
				this.CommandCombo.Items.Add(title + " : " + message);
			});
		}

		internal void AppendNotice(string details, string keyword)
		{
			// Same pattern as AppendLog, but the first argument comes first in the logged line.
			Application.Current.Dispatcher.Invoke(delegate
			{
				this.CommandCombo.Items.Add(details + " : " + keyword);
			});
		}

		internal void ProcessReadResult(uint stationId, string fileName, SUB_COMMAND subCommand, structReadData readData)
		{
			// Any non-null error makes this true, whatever its type, so every failed read is
			// reported as interrupted with progress 0.
			bool interrupted = (readData.error != null && readData.error is NackException && ((NackException)readData.error).Code == TYPEERRORCOMMUNICATION.PODSTATENI) || readData.error != null;
			if (interrupted)
			{
				this.NotifyValueChanged(stationId, CommonCore.Properties.Resources.sPreruseno + TextLookup.Get(-103245823), 0u);
			}
			else
			{
				// Progress is set to 80 before the conversion. It only moves to the finished
				// notice when the archive has rows, so an empty read leaves the station at 80.
				this.NotifyValueChanged(stationId, CommonCore.Properties.Resources.sAktualizaceDB + TextLookup.Get(-103245798), 80u);
				PARAM.ArchiveStructure archive = null;
				bool isElektrowar = this.AppState.OemVersion == OEM_Version.Elektrowar;
				if (isElektrowar)
				{
					// For this OEM the structure is built with an explicit
					// DateTime.MinValue..MaxValue range, so no rows are cut by date.
					archive = PARAM.CreateArchiveStructureFromDT(readData.souborDT, CommonParam.preved_SUB_COMMAND_Na_ARCHIVTYPE(subCommand), DateTime.MinValue, DateTime.MaxValue, false, true, false);
				}
				else
				{
					archive = PARAM.CreateArchiveStructureFromDT(readData.souborDT, CommonParam.preved_SUB_COMMAND_Na_ARCHIVTYPE(subCommand), false);
				}
				bool hasRows = archive.Rows.Count > 0;
				if (hasRows)
				{
					DataTable dataTable = PARAM.SetDataTableFromArchiveStructure(archive);
					DataTable setupTable = new DataTable();
					// Only sub-command value 1024 produces a setup-archive part. For every other
					// command an empty DataTable is passed on.
					bool isSetupArchive = (int)subCommand == 1024;
					if (isSetupArchive)
					{
						setupTable = PARAM.SetDataTableFromArchiveStructure_SetupArchive_part(archive);
					}
					// The same prefixed file name is passed twice, alongside the sub-command's
					// display name, the main table and the setup table.
					this.Client.BuildSyncResult(this.AppState.GetSubCommandName(subCommand), dataTable, setupTable, TextLookup.Get(-103282520) + fileName, TextLookup.Get(-103282520) + fileName, this.AppState.DataFolder, fileName);
					this.NotifyValueChanged(stationId, CommonCore.Properties.Resources.sDokonceno, 0u);
				}
			}
		}

		private void OnExportClick(object sender, RoutedEventArgs e)
		{
			DataTable dataTable = new DataTable();
			// The grid's ItemsSource must be a DataView, or the cast throws. The table exported is
			// the live one behind the grid, so unsaved edits are included.
			dataTable = ((DataView)this.PageGrid.ItemsSource).Table;
			this.AppState.ExportTable(TextLookup.Get(-103253635), dataTable, TextLookup.Get(-103253689) + this.AppState.FormatDateLong(DateTime.Now));
		}

		private void OnLoadClick(object sender, RoutedEventArgs e)
		{
			// On a failed import nothing changes: the grid, ParameterTable and the saved XML keep
			// their previous state.
			ViewModes.LookupResult loadResult = this.AppState.ImportDataFile(TextLookup.Get(-103253635));
			bool success = loadResult.Success;
			if (success)
			{
				this.PageGrid.ItemsSource = new DataView(loadResult.Table);
				this.PageGrid.SelectedIndex = 0;
				// The grid, AppState.ParameterTable and the XML file all end up pointing at the
				// same imported table.
				this.AppState.ParameterTable = loadResult.Table;
				this.SaveTableXml();
				this.AppState.ShowLogMessage(loadResult.Message);
			}
		}

		public void OnExecutedClose(object sender, ExecutedRoutedEventArgs e)
		{
			this.Close();
		}

		private void OnKeyPreview(object sender, KeyEventArgs e)
		{
		}

		private void SaveTableXml()
		{
			// The cached table is whatever the grid currently shows, so this must run after
			// ItemsSource has been set.
			this.CachedTable = ((DataView)this.PageGrid.ItemsSource).Table;
			// DataTable.WriteXml refuses a table with no name, so the name is set before writing.
			// The schema is written alongside so the file can be read back with column types.
			this.CachedTable.TableName = TextLookup.Get(-103253635);
			this.CachedTable.WriteXml(this.AppState.ConfigFolder + TextLookup.Get(-103281484), XmlWriteMode.WriteSchema);
		}

		private void OnComboKeyDown(object sender, KeyEventArgs e)
		{
			// Every key except Escape opens the drop-down, so typing shows the list and Escape
			// leaves it closed.
			bool notEscape = e.Key != Key.Escape;
			if (notEscape)
			{
				((ComboBox)sender).IsDropDownOpen = true;
			}
		}

		internal void SetListeningState(bool enabled)
		{
			Application.Current.Dispatcher.Invoke(delegate
			{
				this.ArchiveToggle.IsEnabled = enabled;
				this.FirstModeToggle.IsEnabled = enabled;
				this.SecondModeToggle.IsEnabled = enabled;
			});
		}

		private void StartListener()
		{
			CommunicationChannelParamsBase communicationChannelParamsBase = new TcpChannelParams();
			CommunicationChannelFactory communicationChannelFactory = new CommunicationChannelFactory();
			// The factory is given default TCP parameters, and its result is cast to the concrete
			// TcpCommunicationChannel that Bind, Listen and Accept are called on.
			this.TcpChannel = (TcpCommunicationChannel)communicationChannelFactory.Create(communicationChannelParamsBase, null);
			IPHostEntry hostEntry = Dns.Resolve(IPAddress.Any.ToString());
			bool noAddress = hostEntry.AddressList.Length < 1;
			// With no resolved address the three mode toggles are disabled and the task ends
			// without listening.
			if (noAddress)
			{
				this.SetListeningState(false);
			}
			else
			{
				// Only the first resolved address is bound. The port comes from GetListenPort,
				// which reads it on the UI thread.
				IPAddress ipAddress = hostEntry.AddressList[0];
				IPEndPoint localEP = new IPEndPoint(ipAddress, this.GetListenPort());
				this.TcpChannel.Bind(localEP);
				this.AppendLog(CommonCore.Properties.Resources.sPoslouchaniStart + TextLookup.Get(-103267667) + localEP + TextLookup.Get(-103245801) + hostEntry.AddressList[0] + TextLookup.Get(-103245724), string.Empty);
				int maxQueue = this.GetMaxQueue();
				this.TcpChannel.Listen(maxQueue);
				this.AppendLog(CommonCore.Properties.Resources.sMaxFronta + TextLookup.Get(-103267667) + maxQueue, string.Empty);
				// The checkbox is only re-read after Accept returns. Unchecking it therefore takes
				// effect only once the next connection arrives or Accept returns null.
				while (this.IsListenChecked(this.ListenCheckBox))
				{
					TcpSocket tcpSocket = (TcpSocket)this.TcpChannel.Accept();
					bool noSocket = tcpSocket == null;
					if (noSocket)
					{
						// A null socket is treated as the end of listening and leaves the loop.
						this.AppendLog(CommonCore.Properties.Resources.sPoslouchaniKonec + TextLookup.Get(-103266843), string.Empty);
						break;
					}
					object obj = this.PendingSockets;
					lock (obj)
					{
						this.PendingSockets.Enqueue(tcpSocket);
					}
					// The queue is drained right after each enqueue, so sockets are normally
					// handed on one at a time in arrival order.
					this.AcceptPendingSockets();
				}
			}
		}

		private void AcceptPendingSockets()
		{
			while (this.PendingSockets.Count > 0)
			{
				TcpSocket tcpSocket;
				lock (this.PendingSockets)
				{
					// Dequeue happens under the same lock as Enqueue in StartListener. Each socket
					// is passed to ProcessSocketAsync outside the lock.
					tcpSocket = this.PendingSockets.Dequeue();
				}
				this.ProcessSocketAsync(tcpSocket);
			}
		}

		private bool IsListenChecked(CheckBox checkBox)
		{
			bool isChecked = false;
			Application.Current.Dispatcher.Invoke(delegate
			{
				// The checkbox must hold true or false here, since the cast from bool? throws on
				// null.
				isChecked = (bool)checkBox.IsChecked;
			});
			return isChecked;
		}

		private void OnListenToggle(object sender, RoutedEventArgs e)
		{
			bool isListenBox = sender == this.ListenCheckBox;
			if (isListenBox)
			{
				// Only ListenCheckBox is handled. A ready device starts waiting for connections;
				// otherwise any running listener is stopped.
				bool ready = this.IsDeviceReady();
				if (ready)
				{
					this.ShowWaiting();
				}
				else
				{
					this.StopListening();
				}
			}
		}

		internal void ShowWaiting()
		{
			Application.Current.Dispatcher.Invoke(delegate
			{
				this.WaitLabel.Content = CommonCore.Properties.Resources.sCekani;
			});
			this.AppendLog(CommonCore.Properties.Resources.sCekani + TextLookup.Get(-103268089) + CommonCore.Properties.Resources.sStart.ToUpper(), string.Empty);
			// StartListener blocks in Accept, so it runs on a thread-pool task to keep the window
			// responsive.
			Task.Factory.StartNew(delegate
			{
				this.StartListener();
			});
		}

		internal void StopListening()
		{
			bool hasChannel = this.TcpChannel != null;
			if (hasChannel)
			{
				// Closing the channel's communication interface is the only teardown done here;
				// the channel field itself is left set.
				this.TcpChannel.CommunicationInterface.Close();
			}
			Application.Current.Dispatcher.Invoke(new Action(this.ShowStartCaption));
			this.AppendLog(CommonCore.Properties.Resources.sCekani + TextLookup.Get(-103268089) + CommonCore.Properties.Resources.sStop.ToUpper(), string.Empty);
		}

		internal StationPanel FindRecord(uint stationId)
		{
			StationPanel result = null;
			Application.Current.Dispatcher.Invoke(delegate
			{
				// Matching is by text, comparing stationVC with the decimal form of the id (42
				// gives "42"). The result is null when no StationPanel matches.
				result = this.FirstModeGrid.Children.OfType<StationPanel>().FirstOrDefault((StationPanel station) => station.stationVC == stationId.ToString());
			});
			return result;
		}

		internal void OnModeChanged(object sender, RoutedEventArgs e)
		{
			// The three toggles act as a radio group: all are cleared and only the clicked one is
			// checked again.
			this.FirstModeToggle.IsChecked = new bool?(false);
			this.SecondModeToggle.IsChecked = new bool?(false);
			this.ArchiveToggle.IsChecked = new bool?(false);
			((ToggleButton)sender).IsChecked = new bool?(true);
			this.ThirdModePanel.Visibility = Visibility.Collapsed;
			this.SecondModeSubPanel.Visibility = Visibility.Collapsed;
			this.SecondModePanel.Visibility = Visibility.Collapsed;
			this.FirstModeGrid.Visibility = Visibility.Collapsed;
			this.SecondModeGrid.Visibility = Visibility.Collapsed;
			this.FilePanel.Visibility = Visibility.Collapsed;
			this.ThirdModeGrid.Visibility = Visibility.Collapsed;
			this.PathTextBox.Visibility = Visibility.Collapsed;
			this.DateRangePanel.Visibility = Visibility.Collapsed;
			this.ThirdModeCheckBox.Visibility = Visibility.Collapsed;
			// Every mode panel starts collapsed and the callers panel is emptied, so only the
			// chosen mode's parts are shown afterwards.
			this.callersPanel.Children.Clear();
			bool firstMode = this.FirstModeToggle.IsChecked == true;
			if (firstMode)
			{
				// Entering the first mode rebuilds the download list with the usage limit checked.
				this.LoadDownloadList(true);
				this.FirstModeGrid.Visibility = Visibility.Visible;
			}
			bool secondMode = this.SecondModeToggle.IsChecked == true;
			if (secondMode)
			{
				this.SecondModePanel.Visibility = Visibility.Visible;
				this.SecondModeSubPanel.Visibility = Visibility.Visible;
				// Command index 2 is the only selection that also shows the file panel, in both
				// the second and the archive modes.
				bool fileCommand = this.CommandCombo.SelectedIndex == 2;
				if (fileCommand)
				{
					this.FilePanel.Visibility = Visibility.Visible;
				}
				this.ThirdModeGrid.Visibility = Visibility.Visible;
				this.PathTextBox.Visibility = Visibility.Visible;
				this.SecondModeGrid.Visibility = Visibility.Visible;
			}
			bool archiveMode = this.ArchiveToggle.IsChecked == true;
			if (archiveMode)
			{
				this.ThirdModeCheckBox.Visibility = Visibility.Visible;
				this.SecondModePanel.Visibility = Visibility.Visible;
				this.ThirdModePanel.Visibility = Visibility.Visible;
				bool fileCommand = this.CommandCombo.SelectedIndex == 2;
				if (fileCommand)
				{
					this.FilePanel.Visibility = Visibility.Visible;
				}
				this.ThirdModeGrid.Visibility = Visibility.Visible;
				this.PathTextBox.Visibility = Visibility.Visible;
				this.SecondModeGrid.Visibility = Visibility.Visible;
			}
			// These run last so they can adjust visibility after the mode-specific panels have
			// been shown.
			this.UpdateArchiveVisibility();
			this.UpdateFieldVisibility();
		}

		internal void LoadDownloadList(bool checkLimit)
		{
			this.DownloadList.Items.Clear();
			bool folderExists = Directory.Exists(this.Client.DirectoryPath);
			if (folderExists)
			{
				// The blank control is always the first item, ahead of the station tiles.
				this.DownloadList.Items.Add(new BlankControl());
				string[] files = Directory.GetFiles(this.Client.DirectoryPath, TextLookup.Get(-103272502));
				// The usage limit is skipped for the factory key and when the caller passes false.
				bool checkUseLimit = !HaspInfo.jeTovarniKlic && checkLimit;
				if (checkUseLimit)
				{
					int numberOfUse = this.AppState.CurrentUserIp.NumberOfUse;
					bool overLimit = files.Length > numberOfUse;
					if (overLimit)
					{
						PARAM.EventReturn eventReturn = this.AppState.ShowConfirmDialog(this.BasePath + TextLookup.Get(-103268337) + CommonCore.Properties.Resources.sStaniceMazani + TextLookup.Get(-103268337) + CommonCore.Properties.Resources.sPokracovat);
						bool confirmed = eventReturn == PARAM.EventReturn.Aktualizace;
						if (confirmed)
						{
							// Files are ordered oldest first by creation time. Skip keeps the
							// oldest NumberOfUse files and deletes the rest; with 7 files and a
							// limit of 5, the 2 newest are removed.
							string[] array = (from path in files
							orderby File.GetCreationTime(path)
							select path).ToArray<string>();
							IEnumerable<string> filesToDelete = array.Skip(numberOfUse);
							foreach (string file in filesToDelete)
							{
								try
								{
									bool locked = this.IsFileLocked(file);
									if (locked)
									{
										// Locked files are skipped without deletion, so the file
										// count can stay above the limit.
										continue;
									}
									File.Delete(file);
								}
								catch (Exception ex)
								{
									// An error on one file is shown and the loop moves on to the
									// next file.
									this.AppState.ShowErrorMessage(ex.ToString());
								}
							}
						}
						else
						{
							this.AppState.ShowLogMessage(this.BasePath + TextLookup.Get(-103268337) + CommonCore.Properties.Resources.sZavreteOkno + TextLookup.Get(-103267996) + CommonCore.Properties.Resources.sSM_AMR + TextLookup.Get(-103266764));
							bool ready = this.IsDeviceReady();
							if (ready)
							{
								this.SetListeningState(false);
							}
							// Declining leaves the files in place, but the mode toggles (when the
							// device is ready) and the whole content grid are disabled.
							this.ContentGrid.IsEnabled = false;
						}
					}
				}
				// The files are listed again so the status count and tiles reflect any deletions
				// made above.
				files = Directory.GetFiles(this.Client.DirectoryPath, TextLookup.Get(-103272502));
				this.StatusText.Text = CommonCore.Properties.Resources.sNastenka + TextLookup.Get(-103267996) + files.Length + TextLookup.Get(-103266764);
				for (int i = 0; i < files.Length; i++)
				{
					string connectionString = TextLookup.Get(-103282520) + files[i];
					bool tableExists = this.Client.TableExists(connectionString, TextLookup.Get(-103266786));
					if (tableExists)
					{
						// Each row of the table becomes one tile. The columns are taken by
						// position: 0 time, 1 name, 2 serial, 3 device type, 7 action count.
						DataTable dataTable = this.Client.ReadTable(connectionString, TextLookup.Get(-103266786));
						try
						{
							for (int j = 0; j < dataTable.Rows.Count; j++)
							{
								StationTile entry = new StationTile(this.AppState, this);
								entry.Time = dataTable.Rows[j].ItemArray[0].ToString();
								entry.Name_station = dataTable.Rows[j].ItemArray[1].ToString();
								entry.Serial_number = dataTable.Rows[j].ItemArray[2].ToString();
								entry.Type_device = this.GetDisplayName(dataTable.Rows[j].ItemArray[3].ToString());
								entry.PocetAkci = dataTable.Rows[j].ItemArray[7].ToString();
								entry.IkonaObrazek = this.AppState.LoadBitmap(TextLookup.Get(-103269744));
								entry.Nastenka_ID = j;
								entry.stanice_CS = connectionString;
								// Presence is tested on column 8, but the data is read from the
								// column found by name, so both are expected to be the same
								// column.
								bool hasRecord = dataTable.Rows[j].ItemArray[8].ToString() != string.Empty;
								if (hasRecord)
								{
									RecordEntity record = new RecordEntity();
									record.Deserialize(new MemoryStream(Convert.FromBase64String((string)dataTable.Rows[j].ItemArray[dataTable.Columns.IndexOf(TextLookup.Get(-103245712))])));
									entry.PosledniCommand = record.FirstText;
									// An empty fourth text is shown as the upper-cased OK text. A
									// text equal to the looked-up resource string switches the
									// tile to the second icon.
									entry.PosledniChyba = ((record.FourthText == string.Empty) ? CommonCore.Properties.Resources.sOK.ToUpper() : record.FourthText);
									bool hasError = entry.PosledniChyba == Telves.Comms.Core.ResourceString.GetString(TextLookup.Get(-103281856));
									if (hasError)
									{
										entry.IkonaObrazek = this.AppState.LoadBitmap(TextLookup.Get(-103269727));
									}
								}
								bool hasDownloadInfo = dataTable.Rows[j].ItemArray[10].ToString() != string.Empty;
								if (hasDownloadInfo)
								{
									INFORMACEDOWNLOADU downloadInfo = new INFORMACEDOWNLOADU();
									downloadInfo.Deserialize(new MemoryStream(Convert.FromBase64String((string)dataTable.Rows[j].ItemArray[dataTable.Columns.IndexOf(TextLookup.Get(-103248512))])));
									double percentage = downloadInfo.Percentage;
									entry.ProcentaFW = percentage.ToString() + TextLookup.Get(-103273072);
									// The percentage is compared as a string with a fixed lookup
									// text, and any other value marks the tile with the second
									// icon.
									bool unfinished = percentage.ToString() != TextLookup.Get(-103227693);
									if (unfinished)
									{
										entry.IkonaObrazek = this.AppState.LoadBitmap(TextLookup.Get(-103269727));
									}
								}
								else
								{
									entry.ProcentaFW = TextLookup.Get(-103245758);
								}
								this.DownloadList.Items.Add(entry);
								this.FitGridColumns(this.DownloadList);
							}
						}
						catch (Exception ex)
						{
							// An exception stops only the remaining rows of this file. The error
							// is shown and the loop continues with the next file.
							this.AppState.ShowErrorMessage(TextLookup.Get(-103245730) + ex.ToString());
						}
					}
					this.Client.TableExists(connectionString, TextLookup.Get(-103266523));
				}
			}
		}

		private bool IsFileLocked(string path)
		{
			bool result;
			try
			{
				// Opening with FileShare.None fails with IOException while any other handle is
				// open. Other exceptions are not caught here and reach the caller's catch.
				using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None))
				{
				}
			}
			catch (IOException)
			{
				bool locked = true;
				result = locked;
				return result;
			}
			result = false;
			return result;
		}

		internal string ExtractExportName(string text)
		{
			string result;
			string value = text;
			Match match = Regex.Match(value, TextLookup.Get(-103245531));
			bool success = match.Success;
			if (success)
			{
				// Group 1 of the pattern is returned. Without a match the generic export resource
				// text is used.
				string name = match.Groups[1].Value;
				result = name;
			}
			else
			{
				result = CommonCore.Properties.Resources.sExport;
			}
			return result;
		}

		internal void FitGridColumns(ListView listView)
		{
			// A view that is not a GridView, or one with no columns, leaves the list untouched.
			GridView gridView = listView.View as GridView;
			bool noColumns = gridView == null || gridView.Columns.Count < 1;
			if (noColumns)
			{
			}
			else
			{
				foreach (GridViewColumn current in gridView.Columns)
				{
					bool autoWidth = double.IsNaN(current.Width);
					if (autoWidth)
					{
						// Setting Width to NaN requests auto-size, but assigning NaN over NaN is
						// no change. A column already at NaN is briefly set to 1 so the following
						// assignment makes WPF re-measure it to fit its content.
						current.Width = 1.0;
					}
					current.Width = double.NaN;
				}
			}
		}

		internal int GetLicenseLevel()
		{
			// The first key flag takes priority over the role. Roles other than the three listed,
			// and no flag, give 0.
			bool isJochecKey = HaspInfo.jeJochecKlic;
			int result;
			if (isJochecKey)
			{
				result = 8127;
			}
			else
			{
				bool role1489 = (int)HaspInfo.RoleKlic == 1489;
				if (role1489)
				{
					result = 8647;
				}
				else
				{
					bool role1131 = (int)HaspInfo.RoleKlic == 1131;
					if (role1131)
					{
						result = 8113;
					}
					else
					{
						bool role1475 = (int)HaspInfo.RoleKlic == 1475;
						if (role1475)
						{
							result = 8110;
						}
						else
						{
							result = 0;
						}
					}
				}
			}
			return result;
		}

		internal int GetListenPort()
		{
			PortContext port = new PortContext();
			port.owner = this;
			// CaptureValue runs on the UI thread and fills port.value; the value is read only
			// after Invoke has returned.
			Application.Current.Dispatcher.Invoke(new Action(port.CaptureValue));
			return port.value;
		}

		internal int GetMaxQueue()
		{
			QueueContext maxQueue = new QueueContext();
			maxQueue.owner = this;
			// 20 is returned as the backlog unless CaptureValue overwrites it on the UI thread.
			maxQueue.value = 20;
			Application.Current.Dispatcher.Invoke(new Action(maxQueue.CaptureValue));
			return maxQueue.value;
		}

		internal int GetRetryCount()
		{
			// The seconds between two reads: the interval chosen in the window's interval timer.
			int retryCount = 1;
			Application.Current.Dispatcher.Invoke(delegate
			{
				// With no interval timer shown or no item selected, the preset 1 is returned. The
				// selected item's Tag must be a TimeSpan; for example, 5 minutes gives 300.
				// Fractional seconds are dropped by the int cast.
				IntervalTimerControl timer = this.ArchiveContent.Content as IntervalTimerControl;
				if (timer != null && timer.IntervalBox.SelectedItem != null)
					retryCount = (int)((TimeSpan)((ComboBoxItem)timer.IntervalBox.SelectedItem).Tag).TotalSeconds;
			});
			return retryCount;
		}
	}
}
