/*
 * Edits and persists device connection settings held in DataTables owned by the main window,
 * saving each table as XML with schema in the config folder. The constructor binds the grids to
 * those tables and picks the mode radio from ArchiveTable2 row 0. It fills the combos in Nastaveni
 * and then loads the form from ConnectionTable row 0 in Komponenty; SaveFormValues writes nothing
 * until that load has finished. RunActionAsync handles the load, connect and browse buttons. The
 * connect path tries every serial port against every CalibrationTable row until a read succeeds,
 * then copies the winning row into the form or the records grid.
 */
using System;
using System.Data;
using System.Linq;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using System.Windows;
using static AHoHASP.HASP;
using System.Windows.Input;
using System.Windows.Controls;

namespace App.Configuration
{
	/// <summary>
	/// Interaction logic for SettingsWindow.xaml
	/// </summary>
	public sealed partial class SettingsWindow : Window
	{
		/// <summary>
		/// Owner window passed to the constructor and set before anything else runs; nearly every
		/// method reads its tables or helpers through it.
		/// </summary>
		MainWindow          mainWindow        = null;
		/// <summary>
		/// Driver from the most recent port/row attempt in the connect scan; it is replaced on each
		/// attempt.
		/// </summary>
		IDeviceDriver  deviceDriver       = null;
		
		public ViewModes.ButtonAction connectionState;
		/// <summary>
		/// Guards SaveFormValues: handlers that call it can run while Komponenty is still filling
		/// the controls, and until this is set they write nothing back to ConnectionTable.
		/// </summary>
		private bool   componentsLoaded   = false;
		/// <summary>
		/// Stored record index taken at the start of RunActionAsync; it is put back when the scan
		/// is cancelled or finds nothing.
		/// </summary>
		private int    previousArchiveIndex = 0;
		/// <summary>
		/// Port combo index saved before the scan and restored on cancel or failure; Komponenty and
		/// PreviewMouseDownBoxPorty also refresh it after reselecting the saved port.
		/// </summary>
		private int    previousPortIndex = 0;
		/// <summary>
		/// Set when a port/row pair answers; it stops the outer port loop and tells the finally
		/// block whether to restore the old selections.
		/// </summary>
		private bool   connectionFound = false;
		/// <summary>
		/// Set by a successful load or connect; together with CurrentAccess 0 it makes successText
		/// visible.
		/// </summary>
		internal bool  isConnected = false;
		
		/// <summary>
		/// After UlozHodnotyDataGrid runs, this refers to the same table that backs recordsGrid.
		/// </summary>
		private System.Data.DataTable recordsTable = new System.Data.DataTable();

		#region INICIALIZACE
			public SettingsWindow(MainWindow k)
			{
				InitializeComponent();     // Inicializace tohoto okna
				mainWindow            = k;     // Zapamatování si hlavního okna
				
				mainWindow.ConfigureDialogWindow(this);
				
				// The selected record index comes from a field of ArchiveTable2 row 0, so that
				// table must already hold at least one row.
				recordsGrid.ItemsSource   = new System.Data.DataView(mainWindow.ArchiveTable);
				recordsGrid.SelectedIndex = mainWindow.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.Get(-103253063));
				
				// The same stored field picks the mode: 0, 1 and 2 check the first, second and
				// third radio, and any other value leaves all three unchecked.
				if(mainWindow.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.Get(-103253873)) == 0)
				{
					optionOneRadio.IsChecked     = true;
				}
				
				if(mainWindow.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.Get(-103253873)) == 1)
				{
					optionTwoRadio.IsChecked     = true;
				}
				
				if(mainWindow.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.Get(-103253873)) == 2)
				{
					optionThreeRadio.IsChecked     = true;
				}
				
				entriesGrid.ItemsSource   = new System.Data.DataView(mainWindow.CalibrationTable);
				entriesGrid.SelectedIndex = 0;

				connectionState    = ViewModes.ButtonAction.Connection;
				// The third radio is hidden here even if the stored mode checked it above; its
				// checked state still counts in SaveSelection.
				optionThreeRadio.Visibility = Visibility.Collapsed;
				// Order matters: Nastaveni fills the combos before Komponenty selects items in
				// them. Komponenty also sets componentsLoaded, so the SaveFormValues call that
				// follows really writes ConnectionTable back to XML.
				Nastaveni();
				Komponenty();
				SaveFormValues();

				mainWindow.AnimateFade(connectButton, true, false, 1.5);
				connectButton.ToolTip      = mainWindow.CreateErrorBanner(string.Format(CommonCore.Properties.Resources.sFungujePro, CommonCore.CommonParam.dejNazevPelmelioProtokol(mainWindow.OemVersion)));
				portNameTextBox.ToolTip      = mainWindow.CreateErrorBanner(ResourceStrings.Get(-103253860) + CommonCore.Properties.Resources.sPort);
				
				// Clears the active driver and device so the window opens with nothing selected on
				// the main window.
				ResetSelection();
				
				// When the HaspInfo.Je_VYVOJ_CELY flag is off, the description, speed and port
				// columns are hidden.
				if(!HaspInfo.Je_VYVOJ_CELY)
				{
					descriptionColumn.Visibility = Visibility.Collapsed;
					speedColumn.Visibility = Visibility.Collapsed;
					portColumn.Visibility = Visibility.Collapsed;
				}
				
				// With jeTovarniKlic set, tariffCombo is filled from FactoryOptions and
				// UpdateProtocolPanels runs once so warningPanel matches the flag.
				if(HaspInfo.jeTovarniKlic)
				{
					licenseImage.ToolTip = mainWindow.CreateErrorBanner(ResourceStrings.Get(-103253787));
					mainWindow.FillComboBox(tariffCombo, ViewModes.FactoryOptions);
					UpdateProtocolPanels();
				}
			}
			
			/// <summary>
			/// Drops mainWindow's active driver and device, hides its status icon and restores its
			/// default settings.
			/// </summary>
			internal void ResetSelection()
			{
				mainWindow.ActiveDriver       = null;
				mainWindow.ElgasDevice    = null;
				
				mainWindow.StatusIcon.Visibility = Visibility.Collapsed;
				
				mainWindow.ResetSettingsDefaults();
			}

			/// <summary>
			/// Returns the full path of the file in ArchiveFolder with the newest LastWriteTime, or
			/// an empty string when the folder has no files. A missing folder makes GetFiles throw
			/// instead of returning an empty array.
			/// </summary>
			internal string FindLatestFile()
			{
				System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(mainWindow.ArchiveFolder);
				if (di.GetFiles().Length > 0)
				{
					System.IO.FileInfo[] files = di.GetFiles();
					System.IO.FileInfo newest = files.OrderByDescending(f => f.LastWriteTime).First();

					return newest.FullName;
				}
				else
				{
					return string.Empty;
				}
			}
		#endregion
		
		#region OVLADANI
			/// <summary>
			/// Shared click handler. useFileButton opens the path typed in pathTextBox if that file
			/// exists, and otherwise the newest archive file; every other sender goes to
			/// RunActionAsync.
			/// </summary>
			private void OtevriSouborProtokol(object sender, RoutedEventArgs e)
			{
				if (sender == useFileButton)
				{
					if (pathTextBox.Text != string.Empty && System.IO.File.Exists(pathTextBox.Text))
					{
						OpenConfigFile(pathTextBox.Text);
					}
					else
					{
						// When the archive folder is empty, FindLatestFile returns an empty string
						// and that empty path goes to OpenConfigFile.
						OpenConfigFile(FindLatestFile());
					}
				}
				else
				{
					// RunActionAsync returns to this method at its first await. The load path
					// awaits, so contentGrid is re-enabled while the read is still pending; the
					// connect scan has no await and keeps the grid disabled until it ends.
					mainWindow.contentGrid.IsEnabled = false;
					RunActionAsync(sender);
					mainWindow.contentGrid.IsEnabled = true;
				}
			}

			/// <summary>
			/// Branches on the clicked button: load reads through mainWindow, connect scans ports,
			/// browse picks a file. Any exception disables the TertiaryDetail connect button and
			/// goes to HandleNackError.
			/// </summary>
			internal async void RunActionAsync(object sender)
			{
				ICommunicationChannel channel = null;

				isConnected          = false;
				// Snapshots are taken before the scan overwrites the stored index and the port
				// combo, so both can be put back.
				previousArchiveIndex = mainWindow.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.Get(-103253063));
				previousPortIndex    = portCombo.SelectedIndex;

				try
				{
					if (sender == loadButton)
					{
						// Load only acts in the first two modes; in the file mode it does nothing.
						if ((optionOneRadio.IsChecked == true) || (optionTwoRadio.IsChecked == true))
						{
							structReadData readData = await mainWindow.ExecuteCommandAsync(COMMAND.READ_DATA, SUB_COMMAND.READ_DATA__FCD, null);

							// A null error means the read worked: it enables the TertiaryDetail
							// connect button, logs the key info and offers ConfirmReset.
							if (readData.error == null)
							{
								if (mainWindow.TertiaryDetail != null)
								{
									mainWindow.TertiaryDetail.ConnectButton.IsEnabled = true;
								}

								isConnected = true;
								mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sTestPripojeniOK + mainWindow.GetFactoryKeyInfo(readData.dataObject));
								ConfirmReset();
							}
						}
					}

					if (sender == connectButton)
					{
						// For this OEM version, a failure in InitializeOnDispatcher refreshes the
						// UI and rethrows to the outer catch, so the scan never starts.
						if (PARAM.Je_OEM_Pakistan(mainWindow.OemVersion))
						{
							try
							{
								mainWindow.InitializeOnDispatcher();
							}
							catch
							{
								mainWindow.RefreshDataOnUi();
								throw;
							}
						}
						
						channel   = null;

						// Refilling the port combo first lets the row-copy loop below match the
						// port that answers against the current list.
						mainWindow.FillSerialPorts(portCombo);
						UpdatePortAvailability();
						mainWindow.AnimateFade(connectButton, false, false, 0d);
						
						Application.Current.Dispatcher.Invoke(() =>
							{
								mainWindow.RefreshStatusOnUi();
							});
						
						// The scan uses the system port names directly, not the items in
						// portCombo.
						string[] ports = System.IO.Ports.SerialPort.GetPortNames();

						if (ports.Length > 0)
						{
							connectionFound = false;
							
							mainWindow.ShowOverview();

							// Each CalibrationTable row serves as a settings template, with the
							// current port written into it. For example, with 2 ports and 3 rows
							// there are up to 6 attempts: port A with rows 0, 1, 2, then port B
							// with rows 0, 1, 2.
							for (int i = 0; i < ports.Length; i++)
							{
								// Checked for each port because the break after success only
								// leaves the inner row loop.
								if (!connectionFound)
								{
									for (int j = 0; j < mainWindow.CalibrationTable.Rows.Count; j++)
									{
										// On cancel, the port and stored index are restored and
										// the grid saved. CancelRequested stays set until finally,
										// so each remaining port breaks here at once and repeats
										// the restore.
										if (mainWindow.CancelRequested)
										{
											portCombo.SelectedIndex = previousPortIndex;
											mainWindow.ArchiveTable2.Rows[0].SetField<int>(ResourceStrings.Get(-103253063), previousArchiveIndex);
											UlozHodnotyDataGrid();
											break;
										}

										try
										{
											// Closes the previous attempt's channel before opening
											// a new one; on the first attempt channel is still
											// null.
											mainWindow.DisconnectChannel(channel);

											// When the defaults file is in ConfigFolder, the
											// defaults table is reloaded before every attempt.
											if (System.IO.File.Exists(mainWindow.ConfigFolder + ResourceStrings.Get(-103253120)))
											{
												mainWindow.LoadDefaultsTable();
											}

											// The stored index, row j's port field and
											// useCalibrationTable are all set before
											// CreateDeviceDriver, which gets no other settings
											// argument here.
											mainWindow.ArchiveTable2.Rows[0].SetField<int>(ResourceStrings.Get(-103253063), j);
											
											mainWindow.CalibrationTable.Rows[j].SetField<string>(ResourceStrings.Get(-103253014), ports[i]);
											
											if (PARAM.Je_OEM_Pakistan(mainWindow.OemVersion))
											{
												mainWindow.CalibrationTable.Rows[j].SetField<int>(ResourceStrings.Get(-103253000), 1000);
											}
											
											mainWindow.useCalibrationTable = true;
											
											deviceDriver = mainWindow.CreateDeviceDriver(out channel, null);

											// The read runs synchronously on the calling UI
											// thread, so the window does not respond during each
											// attempt.
											structReadData readData = deviceDriver.ExecuteOperation(COMMAND.READ_DATA, SUB_COMMAND.READ_DATA__FCD, null);

											// On success, two fields of row j are overwritten with
											// fixed values before the row is copied to the form or
											// compared with grid rows.
											if (readData.error == null)
											{
												mainWindow.CalibrationTable.Rows[j].SetField<int>(ResourceStrings.Get(-103253000), 5555);
												mainWindow.CalibrationTable.Rows[j].SetField<int>(ResourceStrings.Get(-103253002), 3);
												
												// Match bookkeeping for the second mode. ser_ne
												// starts at -1 so the first grid row counts as 0,
												// serv keeps the index of the last identical row,
												// and nov stays true if no row matched.
												bool nov          = true;
												int  serv         = 0;
												int  ser_ne       = -1;

												// In the first mode, row j is copied into the text
												// boxes and each combo is selected by string match.
												// An unmatched value leaves that combo as it was,
												// and SaveFormValues then stores the result in
												// ConnectionTable.
												if (optionOneRadio.IsChecked == true)
												{
													portNameTextBox.Text        = mainWindow.CalibrationTable.Rows[j].Field<string>(ResourceStrings.Get(-103253051));
													firstNumberTextBox.Text       = mainWindow.CalibrationTable.Rows[j].Field<int>(ResourceStrings.Get(-103253028)).ToString();
													secondNumberTextBox.Text       = mainWindow.CalibrationTable.Rows[j].Field<int>(ResourceStrings.Get(-103253203)).ToString();
													nameTextBox.Text      = mainWindow.CalibrationTable.Rows[j].Field<string>(ResourceStrings.Get(-103253190));
													thirdNumberTextBox.Text      = mainWindow.CalibrationTable.Rows[j].Field<int>(ResourceStrings.Get(-103253236)).ToString();
													fourthNumberTextBox.Text       = mainWindow.CalibrationTable.Rows[j].Field<int>(ResourceStrings.Get(-103253000)).ToString();
													fifthNumberTextBox.Text       = mainWindow.CalibrationTable.Rows[j].Field<int>(ResourceStrings.Get(-103253002)).ToString();

													for (int pr = 0; pr < protocolCombo.Items.Count; pr++)
													{
														if (protocolCombo.Items[pr].ToString() == mainWindow.CalibrationTable.Rows[j].Field<string>(ResourceStrings.Get(-103253220)))
														{
															protocolCombo.SelectedIndex = pr;
															break;
														}
													}

													for (int ryc = 0; ryc < portCombo.Items.Count; ryc++)
													{
														if (portCombo.Items[ryc].ToString() == mainWindow.CalibrationTable.Rows[j].Field<string>(ResourceStrings.Get(-103253014)))
														{
															portCombo.SelectedIndex = ryc;
															break;
														}
													}

													for (int dat = 0; dat < speedCombo.Items.Count; dat++)
													{
														if (speedCombo.Items[dat].ToString() == mainWindow.CalibrationTable.Rows[j].Field<string>(ResourceStrings.Get(-103253138)))
														{
															speedCombo.SelectedIndex = dat;
															break;
														}
													}

													for (int par = 0; par < parityCombo.Items.Count; par++)
													{
														// Parity is matched case-insensitively; the other
														// combos need an exact string match.
														if (parityCombo.Items[par].ToString().ToUpper() == mainWindow.CalibrationTable.Rows[j].Field<string>(ResourceStrings.Get(-103253126)).ToUpper())
														{
															parityCombo.SelectedIndex = par;
															break;
														}
													}

													SaveFormValues();
												}

												// SequenceEqual compares the two ItemArrays value by
												// value with Equals. For example, with 4 grid rows
												// and a match at index 2, row 2 is selected; with no
												// match, ImportRow appends a copy of row j and index
												// 4 is selected and stored.
												if (optionTwoRadio.IsChecked == true)
												{
													foreach(System.Data.DataRow existingRow in ((System.Data.DataView)recordsGrid.ItemsSource).Table.Rows)
													{
														object[] newValues     = mainWindow.CalibrationTable.Rows[j].ItemArray;
														object[] oldValues = existingRow.ItemArray;

														ser_ne   = ser_ne + 1;

														if (newValues.SequenceEqual(oldValues))
														{
															nov = false;
															
															serv   = ser_ne;
														}
														
														newValues = null;
														oldValues = null;
													}

													if (nov)
													{
														System.Data.DataRow newRow = ((System.Data.DataView)recordsGrid.ItemsSource).Table.NewRow();
														((System.Data.DataView)recordsGrid.ItemsSource).Table.ImportRow(mainWindow.CalibrationTable.Rows[j]);
														recordsGrid.SelectedIndex = recordsGrid.Items.Count - 1;
														
														mainWindow.ArchiveTable2.Rows[0].SetField<int>(ResourceStrings.Get(-103253063), recordsGrid.Items.Count - 1);
													}
													else
													{
														recordsGrid.SelectedIndex = serv;
													}

													UlozHodnotyDataGrid();
												}
												
												string info = string.Format(CommonCore.Properties.Resources.sProtokol + ResourceStrings.Get(-103253173) + CommonCore.Properties.Resources.sRychlost + ResourceStrings.Get(-103253178) + CommonCore.Properties.Resources.sPort + ResourceStrings.Get(-103253163), mainWindow.CalibrationTable.Rows[j].Field<string>(ResourceStrings.Get(-103253126)), mainWindow.CalibrationTable.Rows[j].Field<string>(ResourceStrings.Get(-103253138)), mainWindow.CalibrationTable.Rows[j].Field<string>(ResourceStrings.Get(-103253014)));

												mainWindow.CloseOverview();

												mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sTestPripojeniOK + ResourceStrings.Get(-103268337) + info + mainWindow.GetFactoryKeyInfo(readData.dataObject));

												isConnected = true;
												
												connectionFound = true;

												// Leaves the row loop; the outer loop then skips the
												// remaining ports because connectionFound is set.
												break;
											}
										}
										catch
										{ }
										finally
										{
											// Runs after every attempt, including the successful
											// one, so no channel is left open when the scan ends.
											mainWindow.DisconnectChannel(channel);
										}
									}
								}
							}
							
							// Nothing answered on any port/row pair, so the progress overview is
							// closed and an error shown; finally then restores the earlier
							// selections.
							if (!connectionFound)
							{
								mainWindow.CloseOverview();
								
								mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sBohuzelNepripojeno);
							}
						}
						else
						{
							// Shown when the system reports no serial ports at all.
							mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sKontrolaHlavice+ ResourceStrings.Get(-103267996) + CommonCore.Properties.Resources.sZadneSeriovePorty + ResourceStrings.Get(-103266764));
						}
						
						// Runs after every scan, whether or not a device answered.
						mainWindow.RefreshDataOnUi();
						ConfirmReset();

						channel = null;
					}

					// The file dialog starts in ArchiveFolder, and the chosen file is opened by
					// its full path.
					if (sender == browseFileButton)
					{
						Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
						dialog.InitialDirectory = mainWindow.ArchiveFolder;
						dialog.Filter           = ResourceStrings.Get(-103253855);

						if (dialog.ShowDialog() == true)
						{
							OpenConfigFile(System.IO.Path.GetFullPath(dialog.FileName));
						}
					}

					// The success text needs both a connection in this run and CurrentAccess cast
					// to 0.
					if (isConnected && (int)mainWindow.CurrentAccess == 0)
					{
						successText.Visibility = Visibility.Visible;
					}
					else
					{
						successText.Visibility = Visibility.Collapsed;
					}
				}
				catch (Exception ex)
				{
					if (mainWindow.TertiaryDetail != null)
					{
						mainWindow.TertiaryDetail.ConnectButton.IsEnabled = false;
					}

					mainWindow.HandleNackError(ex, true);
				}
				finally
				{
					// When no device was found, the grid and port selections go back to what they
					// were when RunActionAsync started. The scan flag and CancelRequested are always
					// cleared so the next run starts from a clean state.
					if(!connectionFound)
					{
						recordsGrid.SelectedIndex = previousArchiveIndex;
						portCombo.SelectedIndex = previousPortIndex;
					}
					
					mainWindow.useCalibrationTable  = false;
					mainWindow.CancelRequested = false;
				}
			}

			/// <summary>
			/// Shows a wait cursor, stores the path through SetConfigPath, closes any open
			/// ProtocolViewer and opens a new LogDlg on that path.
			/// </summary>
			internal void OpenConfigFile(string pt)
			{
				Mouse.OverrideCursor = Cursors.Wait;
				
				SetConfigPath(pt);
				
				if(mainWindow.ProtocolViewer != null)
				{
					mainWindow.ProtocolViewer.Close();
				}
				
				mainWindow.ProtocolViewer = new LogDlg(mainWindow, pathTextBox.Text);
				
				mainWindow.ProtocolViewer.Show();
				
				Mouse.OverrideCursor = null;
			}
			
			public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
			{
			}

			/// <summary>
			/// Closes the window when the close command binding fires.
			/// </summary>
			private void ExecutedCloseCmdBinding(object sender, ExecutedRoutedEventArgs e)
			{
				Close();
			}
			
			private void KeyDownOkno(object sender, KeyEventArgs e)
			{
			}

			/// <summary>
			/// Writes whichever table backs recordsGrid, ArchiveTable or an imported table, to XML
			/// with its schema and a fixed table name.
			/// </summary>
			private void UlozHodnotyDataGrid()
			{
				recordsTable   = ((System.Data.DataView)recordsGrid.ItemsSource).Table;
				recordsTable.TableName = ResourceStrings.Get(-103253635);
				recordsTable.WriteXml(mainWindow.ConfigFolder + ResourceStrings.Get(-103252320), System.Data.XmlWriteMode.WriteSchema);
			}

			/// <summary>
			/// Copies the form into each ConnectionTable row and rewrites its XML. The protocol,
			/// speed and parity combos must have a selection, while the port is written only when
			/// one is selected. Each number field is stored only when ParseField reports no error,
			/// so text that fails to parse keeps the previous value.
			/// </summary>
			internal void SaveFormValues()
			{
				if (mainWindow != null)
				{
					if (componentsLoaded)
					{
						foreach (System.Data.DataRow row in mainWindow.ConnectionTable.Rows)
						{
							row.SetField<string>(ResourceStrings.Get(-103253220), protocolCombo.SelectedValue.ToString());

							if (portCombo.SelectedValue != null)
							{
								row.SetField<string>(ResourceStrings.Get(-103253014), portCombo.SelectedValue.ToString());
							}

							row.SetField<string>(ResourceStrings.Get(-103253138), speedCombo.SelectedValue.ToString());

							row.SetField<string>(ResourceStrings.Get(-103253126), parityCombo.SelectedValue.ToString());
							
							row.SetField<string>(ResourceStrings.Get(-103253051), portNameTextBox.Text);
							
							row.SetField<string>(ResourceStrings.Get(-103253190), nameTextBox.Text);

							if (!mainWindow.ParseField(firstNumberTextBox, ViewModes.FieldKind.Integer).HasError)
							{
								row.SetField<int?>(ResourceStrings.Get(-103253028), (int)mainWindow.ParseField(firstNumberTextBox, ViewModes.FieldKind.Integer).Value);
							}

							if (!mainWindow.ParseField(secondNumberTextBox, ViewModes.FieldKind.Integer).HasError)
							{
								row.SetField<int?>(ResourceStrings.Get(-103253203), (int)mainWindow.ParseField(secondNumberTextBox, ViewModes.FieldKind.Integer).Value);
							}

							if (!mainWindow.ParseField(thirdNumberTextBox, ViewModes.FieldKind.Integer).HasError)
							{
								row.SetField<int?>(ResourceStrings.Get(-103253236), (int)mainWindow.ParseField(thirdNumberTextBox, ViewModes.FieldKind.Integer).Value);
							}

							if (!mainWindow.ParseField(fourthNumberTextBox, ViewModes.FieldKind.Integer).HasError)
							{
								row.SetField<int?>(ResourceStrings.Get(-103253000), (int)mainWindow.ParseField(fourthNumberTextBox, ViewModes.FieldKind.Integer).Value);
							}

							if (!mainWindow.ParseField(fifthNumberTextBox, ViewModes.FieldKind.Integer).HasError)
							{
								row.SetField<int?>(ResourceStrings.Get(-103253002), (int)mainWindow.ParseField(fifthNumberTextBox, ViewModes.FieldKind.Integer).Value);
							}

							// The write sits inside the row loop, so with N rows the same file is
							// written N times; the last write holds all rows.
							mainWindow.ConnectionTable.TableName = ResourceStrings.Get(-103252337);
							mainWindow.ConnectionTable.WriteXml(mainWindow.ConfigFolder + ResourceStrings.Get(-103252241), System.Data.XmlWriteMode.WriteSchema);
						}
					}
				}
			}

			/// <summary>
			/// Stores the grid selection and mode in each ArchiveTable2 row, then writes the XML.
			/// No selection (-1) is stored as 0. The mode is 0, 1 or 2 by checked radio and is left
			/// unchanged if none is checked.
			/// </summary>
			private void SaveSelection()
			{
				foreach (System.Data.DataRow row in mainWindow.ArchiveTable2.Rows)
				{
					if (recordsGrid.SelectedIndex == -1)
					{
						row.SetField<int?>(ResourceStrings.Get(-103253063), 0);
					}
					else
					{
						row.SetField<int?>(ResourceStrings.Get(-103253063), recordsGrid.SelectedIndex);
					}
				}

				foreach (System.Data.DataRow row in mainWindow.ArchiveTable2.Rows)
				{
					if (optionOneRadio.IsChecked == true)
					{
						row.SetField<int?>(ResourceStrings.Get(-103253873), 0);
					}

					if (optionTwoRadio.IsChecked == true)
					{
						row.SetField<int?>(ResourceStrings.Get(-103253873), 1);
					}

					if (optionThreeRadio.IsChecked == true)
					{
						row.SetField<int?>(ResourceStrings.Get(-103253873), 2);
					}
				}

				mainWindow.ArchiveTable2.TableName = ResourceStrings.Get(-103254619);
				mainWindow.ArchiveTable2.WriteXml(mainWindow.ConfigFolder + ResourceStrings.Get(-103254648), System.Data.XmlWriteMode.WriteSchema);
			}

			/// <summary>
			/// Every change of grid selection is persisted right away.
			/// </summary>
			private void SelectionChangedDataGrid(object sender, SelectionChangedEventArgs e)
			{
				SaveSelection();
			}

			/// <summary>
			/// Edits the record only when the double click lands inside a DataGridRow; clicks on
			/// headers or empty space are marked handled and ignored.
			/// </summary>
			private void MouseDoubleClickDataGrid(object sender, MouseButtonEventArgs e)
			{
				DataGridRow row = mainWindow.FindVisualAncestor<DataGridRow>(e.OriginalSource as DependencyObject);

				if (row != null)
				{
					mainWindow.EditDataRow(recordsGrid, false, false);
					UlozHodnotyDataGrid();
				}
				else
				{
					e.Handled = true;
				}
			}

			/// <summary>
			/// On success the imported table replaces ArchiveTable and becomes the grid source.
			/// Later deletes and saves then act on that same table.
			/// </summary>
			private void ClickImport(object sender, RoutedEventArgs e)
			{
				ViewModes.LookupResult result = mainWindow.ImportDataFile(ResourceStrings.Get(-103253635));

				if (result.Success)
				{
					recordsGrid.ItemsSource   = new System.Data.DataView(result.Table);
					recordsGrid.SelectedIndex = 0;
					mainWindow.ArchiveTable   = result.Table;
					UlozHodnotyDataGrid();
					mainWindow.ShowLogMessage(result.Message);
				}
			}

			/// <summary>
			/// Exports the grid's current table under a name built from a resource prefix and
			/// today's date.
			/// </summary>
			private void ClickExport(object sender, RoutedEventArgs e)
			{
				System.Data.DataTable table = new System.Data.DataTable();
				table = ((System.Data.DataView)recordsGrid.ItemsSource).Table;
				mainWindow.ExportTable(ResourceStrings.Get(-103253635), table, ResourceStrings.Get(-103253689) + mainWindow.FormatDateLong(DateTime.Now));
			}

			/// <summary>
			/// Handles the navigation, delete and add buttons of the records grid.
			/// </summary>
			private void DatagridPresouvani(object sender, RoutedEventArgs e)
			{
				int current;

				if (sender == firstButton)
				{
					recordsGrid.SelectedIndex = 0;
				}

				if (sender == previousButton)
				{
					if (recordsGrid.SelectedIndex > 0)
					{
						recordsGrid.SelectedIndex -= 1;
					}
				}

				if (sender == nextButton)
				{
					// At the last row this does nothing. With an empty grid, -1 equals Items.Count
					// - 1, so it also does nothing.
					if (recordsGrid.SelectedIndex != recordsGrid.Items.Count - 1)
					{
						recordsGrid.SelectedIndex += 1;
					}
				}

				if (sender == lastButton)
				{
					// With an empty grid this sets -1, meaning no selection.
					recordsGrid.SelectedIndex = recordsGrid.Items.Count - 1;
				}

				// Deletion always leaves at least one row. After removing from ArchiveTable and
				// rebinding, the selection moves up one: deleting index 3 selects 2, and deleting
				// index 0 selects the new row 0.
				if (sender == deleteButton)
				{
					if (recordsGrid.Items.Count > 1)
					{
						current = recordsGrid.SelectedIndex;
						if (current < 0)
						{
							return;
						}
						
						mainWindow.ArchiveTable.Rows.Remove(((DataRowView)recordsGrid.SelectedItem).Row);
						recordsGrid.ItemsSource   = new System.Data.DataView(mainWindow.ArchiveTable);
						
						UlozHodnotyDataGrid();

						if (current == 0)
						{
							recordsGrid.SelectedIndex = current;
						}
						else
						{
							recordsGrid.SelectedIndex = current - 1;
						}
					}
					else
					{
						mainWindow.ShowErrorMessage(CommonCore.Properties.Resources.sNelzeSRadek);
					}
				}

				// Adds a row through EditDataRow, then selects the last row and saves the grid.
				if (sender == addButton)
				{
					mainWindow.EditDataRow(recordsGrid, true, false);
					recordsGrid.SelectedIndex = recordsGrid.Items.Count - 1;
					
					UlozHodnotyDataGrid();
				}
			}

			/// <summary>
			/// Hides every mode panel and then shows the ones for the checked radio.
			/// secondTableGrid needs a license key and CurrentAccess other than 0. The chosen mode
			/// is saved at the end.
			/// </summary>
			private void RadioButtonChange(object sender, RoutedEventArgs e)
			{
				optionOnePanel.Visibility   = Visibility.Collapsed;
				footerPanel.Visibility = Visibility.Collapsed;
				pathGroup.Visibility  = Visibility.Collapsed;
				tableGrid.Visibility = Visibility.Collapsed;
				importButton.Visibility  = Visibility.Collapsed;
				exportButton.Visibility = Visibility.Collapsed;
				entryPanel.Visibility        = Visibility.Collapsed;
				portGroup.Visibility  = Visibility.Collapsed;
				secondTableGrid.Visibility = Visibility.Collapsed;
				
				if (optionOneRadio.IsChecked == true)
				{
					optionOnePanel.Visibility   = Visibility.Visible;
					portGroup.Visibility   = Visibility.Visible;
					footerPanel.Visibility = Visibility.Visible;

					if (mainWindow.HasLicenseKey())
					{
						if ((int)mainWindow.CurrentAccess != 0)
						{
							secondTableGrid.Visibility = Visibility.Visible;
						}
					}
				}

				if (optionTwoRadio.IsChecked == true)
				{
					mainWindow.LoadParamTable();
					
					// Reselects the stored record after LoadParamTable runs.
					recordsGrid.SelectedIndex      = mainWindow.ArchiveTable2.Rows[0].Field<int>(ResourceStrings.Get(-103253063));
					optionOnePanel.Visibility       = Visibility.Visible;
					footerPanel.Visibility     = Visibility.Visible;
					tableGrid.Visibility   = Visibility.Visible;
					importButton.Visibility    = Visibility.Visible;
					exportButton.Visibility           = Visibility.Visible;
					entryPanel.Visibility  = Visibility.Visible;

					if (mainWindow.HasLicenseKey())
					{
						if ((int)mainWindow.CurrentAccess != 0)
						{
							secondTableGrid.Visibility = Visibility.Visible;
						}
					}
				}

				if (optionThreeRadio.IsChecked == true)
				{
					pathGroup.Visibility  = Visibility.Visible;
					// The file mode pre-fills the path box with the newest archive file, or an
					// empty string if there is none.
					pathTextBox.Text = FindLatestFile();
				}
				
				SaveSelection();
			}

			/// <summary>
			/// A protocol change updates the panels and a parity change updates the status texts;
			/// in both cases the form is then saved.
			/// </summary>
			private void SelectionChangedBox(object sender, SelectionChangedEventArgs e)
			{
				if (sender == protocolCombo)
				{
					UpdateProtocolPanels();
				}

				if (sender == parityCombo)
				{
					if (parityCombo != null)
					{
						mainWindow.SetStatusTexts(parityCombo.SelectedIndex, firstNumberTextBox, secondNumberTextBox);
					}
				}

				SaveFormValues();
			}
			
			/// <summary>
			/// Index 0 shows the auto and COM panels and enables connect. Index 1 shows the manual
			/// panel, disables connect and shows the warning with a factory key. Any other index
			/// only hides the warning.
			/// </summary>
			internal void UpdateProtocolPanels()
			{
				warningPanel.Visibility = Visibility.Collapsed;
				
				if (protocolCombo.SelectedIndex == 0)
				{
					manualPanel.Visibility = Visibility.Collapsed;
					autoPanel.Visibility   = Visibility.Visible;
					comPanel.Visibility   = Visibility.Visible;
					connectButton.IsEnabled    = true;
				}
				
				if (protocolCombo.SelectedIndex == 1)
				{
					autoPanel.Visibility   = Visibility.Collapsed;
					manualPanel.Visibility = Visibility.Visible;
					comPanel.Visibility   = Visibility.Collapsed;
					connectButton.IsEnabled    = false;
					
					if (HaspInfo.jeTovarniKlic)
					{
						warningPanel.Visibility = Visibility.Visible;
					}
				}
			}

			/// <summary>
			/// Each text change in a form box is saved at once.
			/// </summary>
			private void KeyUpTextBox(object sender, TextChangedEventArgs e)
			{
				SaveFormValues();
			}
			
			/// <summary>
			/// Fills the four combos and then updates the connect button from the port count.
			/// </summary>
			private void Nastaveni()
			{
				mainWindow.FillProtocolList (parityCombo);
				mainWindow.FillSpeedList(speedCombo);
				mainWindow.FillParityList(protocolCombo);
				mainWindow.FillSerialPorts(portCombo);

				UpdatePortAvailability();
			}
			
			/// <summary>
			/// Loads the form from ConnectionTable row 0. Field&lt;int&gt; throws on a DBNull
			/// value, so those columns must hold numbers. componentsLoaded is set last so saving
			/// starts only after the whole form is filled.
			/// </summary>
			private void Komponenty()
			{
				portNameTextBox.Text      = mainWindow.ConnectionTable.Rows[0].Field<string>(ResourceStrings.Get(-103253051));
				firstNumberTextBox.Text     = mainWindow.ConnectionTable.Rows[0].Field<int>(ResourceStrings.Get(-103253028)).ToString();
				secondNumberTextBox.Text     = mainWindow.ConnectionTable.Rows[0].Field<int>(ResourceStrings.Get(-103253203)).ToString();
				nameTextBox.Text    = mainWindow.ConnectionTable.Rows[0].Field<string>(ResourceStrings.Get(-103253190));
				thirdNumberTextBox.Text    = mainWindow.ConnectionTable.Rows[0].Field<int>(ResourceStrings.Get(-103253236)).ToString();
				fourthNumberTextBox.Text     = mainWindow.ConnectionTable.Rows[0].Field<int>(ResourceStrings.Get(-103253000)).ToString();
				fifthNumberTextBox.Text     = mainWindow.ConnectionTable.Rows[0].Field<int>(ResourceStrings.Get(-103253002)).ToString();
				
				mainWindow.SelectComboItemAlternate(protocolCombo, mainWindow.ConnectionTable, 0);
				mainWindow.SelectComboItemExact(portCombo, mainWindow.ConnectionTable, 0);
				previousPortIndex = portCombo.SelectedIndex;
				mainWindow.SelectComboItemThird(speedCombo, mainWindow.ConnectionTable, 0);
				mainWindow.SelectComboItemIgnoreCase(parityCombo, mainWindow.ConnectionTable, 0);
				
				componentsLoaded = true;
			}
			
			/// <summary>
			/// Any key other than Escape opens the drop-down.
			/// </summary>
			private void PreviewKeyDownComboBox(object sender, KeyEventArgs e)
			{
				if (e.Key != Key.Escape)
				{
					((ComboBox)sender).IsDropDownOpen = true;
				}
			}
			/// <summary>
			/// The port list is rebuilt on each mouse down so newly attached ports appear, then the
			/// saved port is reselected.
			/// </summary>
			private void PreviewMouseDownBoxPorty(object sender, MouseButtonEventArgs e)
			{
				if (sender == portCombo)
				{
					mainWindow.FillSerialPorts(portCombo);
					mainWindow.SelectComboItemExact(portCombo, mainWindow.ConnectionTable, 0);
					previousPortIndex = portCombo.SelectedIndex;
					UpdatePortAvailability();
				}
			}
			
			/// <summary>
			/// Mirrors the path into the tooltip and into mainWindow.Preferences.
			/// </summary>
			internal void SetConfigPath(string path)
			{
				pathTextBox.Text    = path;
				pathTextBox.ToolTip = mainWindow.CreateErrorBanner(path);
				
				mainWindow.Preferences.Text = path;
			}
			
			private void TextChangedTextBlock(object sender, TextChangedEventArgs e)
			{
				SetConfigPath(pathTextBox.Text);
			}
			
			/// <summary>
			/// Because this enables connect whenever ports exist, calling it after
			/// UpdateProtocolPanels overrides the disabled state set for protocol index 1.
			/// </summary>
			internal void UpdatePortAvailability()
			{
				noPortsLabel.Visibility = Visibility.Collapsed;
				connectButton.IsEnabled  = true;
				
				if(portCombo.Items.Count == 0)
				{
					noPortsLabel.Visibility = Visibility.Visible;
					connectButton.IsEnabled  = false;
				}
			}
			
			/// <summary>
			/// When AutoReadEnabled is on, asks the user and on OK opens the ReadAll page through
			/// F8Button; it runs after a successful load and after every connect scan.
			/// </summary>
			internal void ConfirmReset()
			{
				if(mainWindow.AutoReadEnabled)
				{
					if(mainWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sCti + ResourceStrings.Get(-103267667) + CommonCore.Properties.Resources.sVseDoDT + ResourceStrings.Get(-103268337) + CommonCore.Properties.Resources.sPokracovat) == PARAM.EventReturn.OK)
					{
						mainWindow.OpenPageAsync(mainWindow.F8Button, ViewModes.ButtonAction.ReadAll, false);
					}
				}
			}
			
			/// <summary>
			/// Copies the chosen tariff's tag into portNameTextBox and its content into
			/// nameTextBox. The selected item must be a ComboBoxItem with a non-null tag.
			/// </summary>
			private void SelectionChangedProti(object sender, SelectionChangedEventArgs e)
			{
				portNameTextBox.Text = mainWindow.GetSelectedTag(tariffCombo).ToString();
				nameTextBox.Text = ((ComboBoxItem)tariffCombo.SelectedItem).Content.ToString();
			}
		#endregion
	}
}
