/*
 * Runs a TCP listener on a background task and keeps per-station SQLite records in a
 * NASTAVENISTANICE table, which SaveReading writes for each reading and LoadStations lists in
 * FilesList. Background code never reads WPF controls directly. It creates a small reader object,
 * runs its method through Application.Current.Dispatcher.Invoke, and then reads the field that the
 * method filled; Invoke blocks the caller until the UI thread has run it. StartListening starts
 * the accept loop and StopListening closes the channel's interface. OpenDataDialog and
 * OpenSettingsDialog reopen a listed row by the path and row index that LoadStations stored on its
 * DeviceSelection.
 */
using static AHoHASP.HASP;
using CommonCore;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.Logs;
using Telves.Comms.Win.Channels;
using Telves.Comms.Win.Communication;
using Properties = CommonCore.Properties;

namespace App.ParamEditor
{
	public sealed partial class StationWindow : Window
	{
		/// <summary>
		/// Runs on the task started by StartListening. It creates a TCP channel, binds it to the
		/// first address that the wildcard resolves to, on the port from GetPort, and listens with
		/// the backlog from GetBacklog. If resolution gives no address, it only clears the busy
		/// state and returns.
		/// </summary>
		private void ListenForConnections()
		{
			CommunicationChannelParamsBase communicationChannelParamsBase = new TcpChannelParams();
			CommunicationChannelFactory communicationChannelFactory = new CommunicationChannelFactory();
			this.Channel = (TcpCommunicationChannel)communicationChannelFactory.Create(communicationChannelParamsBase, null);
			IPHostEntry hostEntry = Dns.Resolve(IPAddress.Any.ToString());
			bool flag = hostEntry.AddressList.Length < 1;
			if (flag)
			{
				this.SetBusy(false);
			}
			else
			{
				IPAddress address = hostEntry.AddressList[0];
				IPEndPoint iPLocalEndPoint = new IPEndPoint(address, this.GetPort());
				this.Channel.Bind(iPLocalEndPoint);
				this.Log(Properties.Resources.sPoslouchaniStart + " - " + iPLocalEndPoint.ToString() + " - " + hostEntry.AddressList[0].ToString() + " (", string.Empty);
				int num = this.GetBacklog();
				this.Channel.Listen(num);
				this.Log(Properties.Resources.sMaxFronta + " - " + num.ToString(), string.Empty);
				// The checkbox is re-read on the UI thread once per loop, so unchecking it takes
				// effect only after the blocking Accept below returns.
				while (this.IsCheckBoxChecked(this.ShowDetailsCheck))
				{
					TcpSocket tcpSocket = (TcpSocket)this.Channel.Accept();
					bool flag2 = tcpSocket == null;
					if (flag2)
					{
						// A null socket from Accept ends the loop and the listener.
						this.Log(Properties.Resources.sPoslouchaniKonec + " !!! (hgx fce)", string.Empty);
						break;
					}
					// The queue is shared with ProcessPendingSockets, so Enqueue and Dequeue both
					// take this lock.
					lock (this.pendingSockets)
					{
						this.pendingSockets.Enqueue(tcpSocket);
					}
					// Sockets are drained on this same thread, so each accepted socket is read
					// completely before Accept is called again.
					this.ProcessPendingSockets();
				}
			}
		}

		/// <summary>
		/// Dequeues under the lock and hands each socket to ReadFromSocket in arrival order until
		/// the queue is empty.
		/// </summary>
		private void ProcessPendingSockets()
		{
			while (this.pendingSockets.Count > 0)
			{
				TcpSocket tcpSocket;
				lock (this.pendingSockets)
				{
					tcpSocket = this.pendingSockets.Dequeue();
				}
				this.ReadFromSocket(tcpSocket);
			}
		}

		/// <summary>
		/// The reader starts at false. Because Dispatcher.Invoke is synchronous, the value that
		/// UpdateCheckedState leaves in IsChecked is ready when Invoke returns, so this is callable
		/// from the listener thread.
		/// </summary>
		private bool IsCheckBoxChecked(CheckBox checkBox)
		{
			StationWindow.CheckBoxReader reader = new StationWindow.CheckBoxReader();
			reader.Check = checkBox;
			reader.IsChecked = false;
			Application.Current.Dispatcher.Invoke(new Action(reader.UpdateCheckedState));
			return reader.IsChecked;
		}

		private void OnRunToggleClick(object sender, RoutedEventArgs e)
		{
			// Only clicks on ShowDetailsCheck are handled; IsBusy decides whether listening starts
			// or stops.
			bool flag = sender == this.ShowDetailsCheck;
			if (flag)
			{
				bool flag2 = this.IsBusy();
				if (flag2)
				{
					this.StartListening();
				}
				else
				{
					this.StopListening();
				}
			}
		}

		internal void StartListening()
		{
			// The label change runs on the UI thread. The accept loop is then started on a pool
			// task, so this method returns without waiting for any connection.
			Application.Current.Dispatcher.Invoke(new Action(this.SetWaitingLabel));
			this.Log(Properties.Resources.sCekani + " - " + Properties.Resources.sStart.ToUpper(), string.Empty);
			Task.Factory.StartNew(delegate()
			{
				this.ListenForConnections();
			});
		}

		internal void StopListening()
		{
			// Channel is null when listening was never started, so the close is skipped then.
			bool flag = this.Channel != null;
			if (flag)
			{
				this.Channel.CommunicationInterface.Close();
			}
			Application.Current.Dispatcher.Invoke(new Action(this.SetStartLabel));
			this.Log(Properties.Resources.sCekani + " - " + Properties.Resources.sStop.ToUpper(), string.Empty);
		}

		/// <summary>
		/// FindStation runs on the UI thread. The result is null unless FindStation sets
		/// FoundStation.
		/// </summary>
		internal StationElement LoadStation(uint id)
		{
			StationWindow.StationFinder finder = new StationWindow.StationFinder();
			finder.Owner = this;
			finder.StationNumber = id;
			finder.FoundStation = null;
			Application.Current.Dispatcher.Invoke(new Action(finder.FindStation));
			return finder.FoundStation;
		}

		/// <summary>
		/// The three toggles act as one group: all are cleared and only the clicked one is set
		/// again. When the sender is one of the three, exactly one of the branches below runs.
		/// Every panel is hidden first, so each branch only has to show its own panels.
		/// </summary>
		internal void OnToggleClick(object sender, RoutedEventArgs e)
		{
			this.ModeToggle.IsChecked = new bool?(false);
			this.ToggleDevices.IsChecked = new bool?(false);
			this.LogToggle.IsChecked = new bool?(false);
			((ToggleButton)sender).IsChecked = new bool?(true);
			this.GridPanel.Visibility = Visibility.Collapsed;
			this.ParityPanel.Visibility = Visibility.Collapsed;
			this.BaudPanel.Visibility = Visibility.Collapsed;
			this.FilesGrid.Visibility = Visibility.Collapsed;
			this.SearchGrid.Visibility = Visibility.Collapsed;
			this.ButtonPanel.Visibility = Visibility.Collapsed;
			this.FooterGrid.Visibility = Visibility.Collapsed;
			this.SearchTextBox.Visibility = Visibility.Collapsed;
			this.LogPanel.Visibility = Visibility.Collapsed;
			this.EnableCheck.Visibility = Visibility.Collapsed;
			this.ListPanel.Children.Clear();
			bool? isChecked = this.ModeToggle.IsChecked;
			bool flag = isChecked.GetValueOrDefault() == true && isChecked != null;
			if (flag)
			{
				this.LoadStations(true);
				this.FilesGrid.Visibility = Visibility.Visible;
			}
			isChecked = this.ToggleDevices.IsChecked;
			flag = (isChecked.GetValueOrDefault() == true && isChecked != null);
			if (flag)
			{
				this.BaudPanel.Visibility = Visibility.Visible;
				this.ParityPanel.Visibility = Visibility.Visible;
				// ButtonPanel is shown only while PortCombo has index 2 selected.
				bool flag2 = this.PortCombo.SelectedIndex == 2;
				if (flag2)
				{
					this.ButtonPanel.Visibility = Visibility.Visible;
				}
				this.FooterGrid.Visibility = Visibility.Visible;
				this.SearchTextBox.Visibility = Visibility.Visible;
				this.SearchGrid.Visibility = Visibility.Visible;
			}
			isChecked = this.LogToggle.IsChecked;
			flag = (isChecked.GetValueOrDefault() == true && isChecked != null);
			if (flag)
			{
				this.EnableCheck.Visibility = Visibility.Visible;
				this.BaudPanel.Visibility = Visibility.Visible;
				this.GridPanel.Visibility = Visibility.Visible;
				bool flag3 = this.PortCombo.SelectedIndex == 2;
				if (flag3)
				{
					this.ButtonPanel.Visibility = Visibility.Visible;
				}
				this.FooterGrid.Visibility = Visibility.Visible;
				this.SearchTextBox.Visibility = Visibility.Visible;
				this.SearchGrid.Visibility = Visibility.Visible;
			}
			this.UpdateContentVisibility();
			this.UpdateCommandPanels();
		}

		/// <summary>
		/// Lists every TABLE_PARAM.dat under the data directory as DeviceSelection rows behind a
		/// leading PlaceholderControl. With synchro set and without the jeTovarniKlic key, a file
		/// count above NumberOfUse asks the user first.
		/// </summary>
		internal void LoadStations(bool synchro)
		{
			this.FilesList.Items.Clear();
			bool flag = Directory.Exists(this.Settings.DataDirectory);
			if (flag)
			{
				this.FilesList.Items.Add(new PlaceholderControl());
				string[] files = Directory.GetFiles(this.Settings.DataDirectory, "*\\TABLE_PARAM.dat");
				bool flag2 = !HaspInfo.jeTovarniKlic && synchro;
				if (flag2)
				{
					bool flag3 = files.Length > this.Controller.CurrentUserIp.NumberOfUse;
					if (flag3)
					{
						EventReturn eventReturn = this.Controller.AskUserConfirmation(this.destinationPath + "\n" + Properties.Resources.sStaniceMazani + "\n" + Properties.Resources.sPokracovat);
						bool flag4 = eventReturn == EventReturn.Yes;
						if (flag4)
						{
							// Files are sorted oldest first by creation time and the first
							// NumberOfUse are kept. With NumberOfUse 3 and five files, the two
							// newest are deleted, and any file that IsFileLocked reports locked is
							// left in place.
							IEnumerable<string> enumerable = files.OrderBy(file => File.GetCreationTime(file)).ToArray<string>();
							IEnumerable<string> enumerable2 = enumerable.Skip(this.Controller.CurrentUserIp.NumberOfUse);
							foreach (string text in enumerable2)
							{
								try
								{
									bool flag5 = this.IsFileLocked(text);
									if (!flag5)
									{
										File.Delete(text);
									}
								}
								catch (Exception ex)
								{
									this.Controller.ShowError(ex.ToString());
								}
							}
						}
						else
						{
							// On refusal the window is disabled and busy is cleared, but the
							// listing below still runs.
							this.Controller.ShowMessage(this.destinationPath + "\n" + Properties.Resources.sZavreteOkno + "\n\n" + Properties.Resources.sSM_AMR + " - 1312");
							bool flag6 = this.IsBusy();
							if (flag6)
							{
								this.SetBusy(false);
							}
							this.MainGrid.IsEnabled = false;
						}
					}
				}
				// The directory is read again so the count and list reflect any deletions just
				// made.
				files = Directory.GetFiles(this.Settings.DataDirectory, "*\\TABLE_PARAM.dat");
				this.InfoText.Text = Properties.Resources.sNastenka + "\n\n" + files.Length.ToString() + " - 1312";
				int num = 0;
				while (num < files.Length)
				{
					// The "..\" prefix is part of the key passed to Settings and is what
					// ExtractStationId's pattern expects before the station folder.
					string text2 = "..\\" + files[num];
					bool flag7 = this.Settings.RecordExists(text2, "NASTAVENISTANICE");
					if (flag7)
					{
						DataTable dataTable = this.Settings.QueryTable(text2, "NASTAVENISTANICE");
						try
						{
							int i = 0;
							while (i < dataTable.Rows.Count)
							{
								// Columns 0, 1, 2, 3 and 7 follow the CREATE TABLE order in
								// SaveReading: DATETIME, STATIONNAME, VYROBNICISLO, TYPPRISTROJE
								// and POCETAKCI. Nastenka_ID stores the row index, which
								// OpenDataDialog later uses to find the same row.
								DeviceSelection donastenka = new DeviceSelection(this.Controller, this);
								donastenka.Time = dataTable.Rows[i].ItemArray[0].ToString();
								donastenka.Name_station = dataTable.Rows[i].ItemArray[1].ToString();
								donastenka.Serial_number = dataTable.Rows[i].ItemArray[2].ToString();
								donastenka.Type_device = this.GetCommandName(dataTable.Rows[i].ItemArray[3].ToString());
								donastenka.PocetAkci = dataTable.Rows[i].ItemArray[7].ToString();
								donastenka.IkonaObrazek = this.Controller.LoadBitmap("Ico\\OK_ICO.ico");
								donastenka.Nastenka_ID = i;
								donastenka.stanice_CS = text2;
								// Column 8 is LASTCOMMAND, which holds a Base64 CommandResult. An
								// empty Error is shown as the upper-case OK text, and any text
								// other than OK switches to the error icon.
								bool flag8 = dataTable.Rows[i].ItemArray[8].ToString() != string.Empty;
								if (flag8)
								{
									CommandResult responseStatus = new CommandResult();
									responseStatus.Deserialize(new MemoryStream(Convert.FromBase64String((string)dataTable.Rows[i].ItemArray[dataTable.Columns.IndexOf("LASTCOMMAND")])));
									donastenka.PosledniCommand = responseStatus.Command;
									donastenka.PosledniChyba = ((responseStatus.Error == string.Empty) ? Properties.Resources.sOK.ToUpper() : responseStatus.Error);
									bool flag9 = donastenka.PosledniChyba != ResourceString.GetString("OK");
									if (flag9)
									{
										donastenka.IkonaObrazek = this.Controller.LoadBitmap("Ico\\FLAG_ERROR_32x32.ico");
									}
								}
								// Column 10 is IDDISTRPRI, the download state, which SaveReading
								// leaves empty on insert and untouched on update (VYROBNIANALYZA
								// holds the reading itself). An empty value shows "---".
								bool flag10 = dataTable.Rows[i].ItemArray[10].ToString() != string.Empty;
								if (flag10)
								{
									INFORMACEDOWNLOADU informacedownload = new INFORMACEDOWNLOADU();
									informacedownload.Deserialize(new MemoryStream(Convert.FromBase64String((string)dataTable.Rows[i].ItemArray[dataTable.Columns.IndexOf("IDDISTRPRI")])));
									double percentage = informacedownload.Percentage;
									donastenka.ProcentaFW = percentage.ToString() + " %";
									// The percentage is compared as text: 100 gives "100" and
									// keeps the OK icon, while 99.5 gives "99.5" and switches to
									// the error icon.
									bool flag11 = percentage.ToString() != "100";
									if (flag11)
									{
										donastenka.IkonaObrazek = this.Controller.LoadBitmap("Ico\\FLAG_ERROR_32x32.ico");
									}
								}
								else
								{
									donastenka.ProcentaFW = "---";
								}
								this.FilesList.Items.Add(donastenka);
								// Column widths are recomputed after every added row so that
								// auto-sized columns fit the new content.
								this.ResetColumnWidths(this.FilesList);
								i++;
							}
						}
						catch (Exception ex2)
						{
							// An exception here stops the remaining rows of this file only; the
							// loop continues with the next file.
							this.Controller.ShowError("Chyba -->" + ex2.ToString());
						}
					}
					bool flag12 = this.Settings.RecordExists(text2, "VYROBCIS_13");
					if (flag12)
					{
						DataTable outDT = this.Settings.QueryTable(text2, "VYROBCIS_13");
						try
						{
							this.Controller.WriteTableToFile(new List<string>(), outDT, this.Settings.DataDirectory + this.ExtractStationId(text2) + "\\EXPORT\\VYROBNICIS_13.XML");
						}
						catch (Exception ex3)
						{
							this.Controller.ShowError(ex3.Message);
						}
					}
					num++;
				}
			}
		}

		/// <summary>
		/// Opening with FileShare.None fails with IOException while another handle is open, and
		/// that is reported as locked. Other exceptions reach the caller's catch.
		/// </summary>
		private bool IsFileLocked(string filePath)
		{
			try
			{
				using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
				{
					fileStream.Close();
				}
			}
			catch (IOException)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Takes the folder name between "..\" and the next backslash, made only of digits,
		/// underscores, upper-case letters and whitespace. For example, "..\AB 12\TABLE_PARAM.dat"
		/// gives "AB 12". A name with lower-case letters does not match and yields sExport.
		/// </summary>
		internal string ExtractStationId(string namestation)
		{
			string text = namestation;
			Match match = Regex.Match(text, "\\.\\.\\\\([0-9_A-Z\\s]+)\\\\");
			bool success = match.Success;
			string result;
			if (success)
			{
				string value = match.Groups[1].Value;
				result = value;
			}
			else
			{
				result = Properties.Resources.sExport;
			}
			return result;
		}

		/// <summary>
		/// Setting Width to NaN makes a GridView column auto-size. A column that is already NaN is
		/// first set to 1, so that NaN is assigned as a change and the column is measured again.
		/// Views that are not a GridView, or that have no columns, are left alone.
		/// </summary>
		internal void ResetColumnWidths(ListView lw)
		{
			GridView gridView = lw.View as GridView;
			bool flag = gridView == null || gridView.Columns.Count < 1;
			if (!flag)
			{
				foreach (GridViewColumn gridViewColumn in gridView.Columns)
				{
					bool flag2 = double.IsNaN(gridViewColumn.Width);
					if (flag2)
					{
						gridViewColumn.Width = 1.0;
					}
					gridViewColumn.Width = double.NaN;
				}
			}
		}

		/// <summary>
		/// Returns a fixed limit chosen by HaspInfo. jeJochecKlic is checked before RoleKlic, and
		/// any RoleKlic other than the three listed gives 0.
		/// </summary>
		internal int GetLicenseLimit()
		{
			bool jeJochecKlic = HaspInfo.jeJochecKlic;
			int result;
			if (jeJochecKlic)
			{
				result = 8127;
			}
			else
			{
				bool flag = (int)HaspInfo.RoleKlic == 1489;
				if (flag)
				{
					result = 8647;
				}
				else
				{
					bool flag2 = (int)HaspInfo.RoleKlic == 1131;
					if (flag2)
					{
						result = 8113;
					}
					else
					{
						bool flag3 = (int)HaspInfo.RoleKlic == 1475;
						if (flag3)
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

		internal int GetPort()
		{
			// Port 0 is returned if CaptureValue leaves Value unchanged.
			StationWindow.PortReader reader = new StationWindow.PortReader();
			reader.Owner = this;
			reader.Value = 0;
			Application.Current.Dispatcher.Invoke(new Action(reader.CaptureValue));
			return reader.Value;
		}

		internal int GetBacklog()
		{
			StationWindow.BacklogReader reader = new StationWindow.BacklogReader();
			reader.Owner = this;
			// 20 is the backlog used if CaptureLength does not set Length.
			reader.Length = 20;
			Application.Current.Dispatcher.Invoke(new Action(reader.CaptureLength));
			return reader.Length;
		}

		internal int GetMode()
		{
			StationWindow.ModeReader reader = new StationWindow.ModeReader();
			reader.Owner = this;
			// 1 is returned if CaptureOffset leaves Offset unchanged.
			reader.Offset = 1;
			Application.Current.Dispatcher.Invoke(new Action(reader.CaptureOffset));
			return reader.Offset;
		}

		/// <summary>
		/// Stores a reading in the serial's own SQLite database, but only when the reading carries
		/// a tree structure with a nonzero device type. Otherwise it only updates the download
		/// record, and only when the command has a StationId. The table is created on first use.
		/// </summary>
		public void SaveReading(string serial, structReadData sRdata, CommandResult vDP1)
		{
			Directory.CreateDirectory(this.Settings.DataDirectory);
			bool flag = sRdata.souborDT != null && sRdata.souborDT.treeStructure != null && sRdata.souborDT.treeStructure.ConstParam.Typ != 0;
			if (flag)
			{
				TreeStructure treeStructure = sRdata.souborDT.treeStructure;
				SQLiteConnection sqlcon = this.Settings.CreateConnection(serial);
				sqlcon.Open();
				string sqlcommand = "CREATE TABLE if not exists NASTAVENISTANICE (\r\nDATETIME VARCHAR(100) NOT NULL,\r\nSTATIONNAME VARCHAR(100) NOT NULL,\r\nVYROBNICISLO VARCHAR(100) NOT NULL,\r\nTYPPRISTROJE VARCHAR(100) NOT NULL,\r\nPAREMETERSERIALIZED VARCHAR(20000) NOT NULL,\r\nTREESARTUCTUREPARAMETERS VARCHAR(50000) NOT NULL, \r\nCRC_PARAM VARCHAR(20000) NOT NULL,\r\nPOCETAKCI VARCHAR(20000) NOT NULL,\r\nLASTCOMMAND MEDIUMBLOB NOT NULL,\r\nVYROBNIANALYZA MEDIUMBLOB NOT NULL,\r\nIDDISTRPRI VARCHAR(20000) NOT NULL, \r\nPOSLEDNIKALIBRACE VARCHAR(20000) NOT NULL);\r\n";
				SQLiteCommand sqlcomand = new SQLiteCommand(sqlcommand, sqlcon);
				sqlcomand.ExecuteNonQuery();
				// The update-or-insert step runs only when Settings.RecordExists reports the table
				// for this serial.
				bool flag2 = this.Settings.RecordExists(serial, "NASTAVENISTANICE");
				if (flag2)
				{
					DataTable dataTable = this.Settings.QueryTable(serial, "NASTAVENISTANICE");
					bool flag3 = false;
					bool flag4 = dataTable.Rows.Count > 0;
					if (flag4)
					{
						int num = 0;
						while (num < dataTable.Rows.Count)
						{
							// Rows are matched on column 2, VYROBNICISLO, against the device's
							// serial text. The first match is updated and the scan stops.
							bool flag5 = treeStructure.ConstParam.VyrobniCisloPristrojeText == dataTable.Rows[num].ItemArray[2].ToString();
							if (flag5)
							{
								int num2 = Convert.ToInt32(dataTable.Rows[num].ItemArray[7]);
								// POCETAKCI counts commands. A stored "4" becomes "5", except for
								// a PREDpusteniPRACHU command, which rewrites the row but keeps
								// the count.
								bool flag6 = vDP1.Command != COMMAND.PREDpusteniPRACHU.ToString();
								if (flag6)
								{
									num2++;
								}
								// The WHERE clause matches by serial, so every row with that
								// VYROBNICISLO receives these values. IDDISTRPRI and
								// POSLEDNIKALIBRACE are not in the SET list and keep their stored
								// values.
								string sqlcommand2 = "UPDATE NASTAVENISTANICE SET \"DATETIME\"=@datetime,\"STATIONNAME\"=@stationname,\"VYROBNICISLO\"=@vyrobnicislo,\"TYPPRISTROJE\"=@typpristroje,\"PAREMETERSERIALIZED\"=@parameters,\"TREESARTUCTUREPARAMETERS\"=@treestructure,\"CRC_PARAM\"=@crcparam,\"POCETAKCI\"=@pocetakci,\"LASTCOMMAND\"=@lastcommand,\"VYROBNIANALYZA\"=@vyrobnianalyza WHERE VYROBNICISLO=@serial;";
								SQLiteCommand sqlcomand2 = new SQLiteCommand(sqlcommand2, sqlcon);
								sqlcomand2.Parameters.AddWithValue("@datetime", DateTime.Now.ToString());
								sqlcomand2.Parameters.AddWithValue("@stationname", treeStructure.SystemData.NazevStanice);
								sqlcomand2.Parameters.AddWithValue("@vyrobnicislo", treeStructure.ConstParam.VyrobniCisloPristrojeText);
								sqlcomand2.Parameters.AddWithValue("@typpristroje", ((int)treeStructure.ConstParam.Typ).ToString());
								sqlcomand2.Parameters.AddWithValue("@parameters", Convert.ToBase64String(treeStructure.ConstParam.Serialize().ToArray()));
								sqlcomand2.Parameters.AddWithValue("@treestructure", Convert.ToBase64String(treeStructure.Serialize().ToArray()));
								sqlcomand2.Parameters.AddWithValue("@crcparam", treeStructure.ConstParam.CRCPARAMETRU.ToString());
								sqlcomand2.Parameters.AddWithValue("@pocetakci", num2.ToString());
								sqlcomand2.Parameters.AddWithValue("@lastcommand", Convert.ToBase64String(vDP1.Serialize().ToArray()));
								sqlcomand2.Parameters.AddWithValue("@vyrobnianalyza", Convert.ToBase64String(sRdata.memoryStream.ToArray()));
								sqlcomand2.Parameters.AddWithValue("@serial", treeStructure.ConstParam.VyrobniCisloPristrojeText);
								sqlcomand2.ExecuteNonQuery();
								flag3 = true;
								break;
							}
							num++;
						}
					}
					bool flag7 = !flag3;
					if (flag7)
					{
						// A new row starts with a count of 1, and its last two columns start
						// empty.
						string sqlcommand2 = "INSERT INTO NASTAVENISTANICE VALUES (@datetime,@stationname,@vyrobnicislo,@typpristroje,@parameters,@treestructure,@crcparam,@pocetakci,@lastcommand,@vyrobnianalyza,@iddistrpri,@poslednikalibrace)";
						sqlcomand = new SQLiteCommand(sqlcommand2, sqlcon);
						sqlcomand.Parameters.AddWithValue("@datetime", DateTime.Now.ToString());
						sqlcomand.Parameters.AddWithValue("@stationname", treeStructure.SystemData.NazevStanice);
						sqlcomand.Parameters.AddWithValue("@vyrobnicislo", treeStructure.ConstParam.VyrobniCisloPristrojeText);
						sqlcomand.Parameters.AddWithValue("@typpristroje", ((int)treeStructure.ConstParam.Typ).ToString());
						sqlcomand.Parameters.AddWithValue("@parameters", Convert.ToBase64String(treeStructure.ConstParam.Serialize().ToArray()));
						sqlcomand.Parameters.AddWithValue("@treestructure", Convert.ToBase64String(treeStructure.Serialize().ToArray()));
						sqlcomand.Parameters.AddWithValue("@crcparam", treeStructure.ConstParam.CRCPARAMETRU.ToString());
						sqlcomand.Parameters.AddWithValue("@pocetakci", 1.ToString());
						sqlcomand.Parameters.AddWithValue("@lastcommand", Convert.ToBase64String(vDP1.Serialize().ToArray()));
						sqlcomand.Parameters.AddWithValue("@vyrobnianalyza", Convert.ToBase64String(sRdata.memoryStream.ToArray()));
						sqlcomand.Parameters.AddWithValue("@iddistrpri", string.Empty);
						sqlcomand.Parameters.AddWithValue("@poslednikalibrace", string.Empty);
						sqlcomand.ExecuteNonQuery();
					}
				}
				sqlcon.Close();
			}
			else
			{
				bool flag8 = vDP1.StationId != string.Empty;
				if (flag8)
				{
					this.Settings.UpdateDownloadRecord(vDP1, serial, vDP1.StationId);
				}
			}
		}

		/// <summary>
		/// Re-queries the table and picks the row by Nastenka_ID, so it relies on the rows coming
		/// back in the same order LoadStations saw. The stored PAREMETERSERIALIZED Base64 is
		/// decoded into the dialog's stream, and the dialog is shown only if LoadContent accepts
		/// it.
		/// </summary>
		internal void OpenDataDialog(DeviceSelection okno)
		{
			bool flag = this.Settings.RecordExists(okno.stanice_CS, "NASTAVENISTANICE");
			if (flag)
			{
				DataTable dataTable = this.Settings.QueryTable(okno.stanice_CS, "NASTAVENISTANICE");
				SelectedFileWindow dialog = new SelectedFileWindow(this.Controller);
				dialog.CurrentStream = new MemoryStream(Convert.FromBase64String((string)dataTable.Rows[okno.Nastenka_ID].ItemArray[dataTable.Columns.IndexOf("PAREMETERSERIALIZED")]));
				bool flag2 = dialog.LoadContent(dialog.CurrentStream);
				if (flag2)
				{
					dialog.CloseAfterSave = true;
					dialog.ShowDialog();
				}
			}
			else
			{
				this.Controller.ShowMessage(Properties.Resources.sNeobsahujeData);
			}
		}

		internal void OpenSettingsDialog(DeviceSelection okno)
		{
			bool flag = this.Settings.RecordExists(okno.stanice_CS, "NASTAVENISTANICE");
			if (flag)
			{
				this.Settings.QueryTable(okno.stanice_CS, "NASTAVENISTANICE");
				// The dialog loads the station from stanice_CS itself and is shown read-only as a
				// modal window.
				StationDetailDialog dialog = new StationDetailDialog(this.Controller);
				dialog.LoadFile(okno.stanice_CS);
				dialog.IsReadOnly = true;
				dialog.ShowDialog();
			}
			else
			{
				this.Controller.ShowMessage(Properties.Resources.sNeobsahujeData);
			}
		}
	}
}
