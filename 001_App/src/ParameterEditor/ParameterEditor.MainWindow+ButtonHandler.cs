/*
 * Routes toolbar buttons and tree-node selections to device screens and one-shot device commands.
 * HandleButtonAsync tests each screen in turn against the selection value or the sender button. A
 * matching screen has its old tab closed and fetches data with SendCommandAsync where it needs it,
 * stores raw responses through SaveResponse, and then either floats its window or docks it as a
 * tab. It shares paramTree, channels, channelData, hasError and the per-screen window fields with
 * the rest of MainWindow. The finally block always restores keyboard handling, the title, the busy
 * indicator and the button states.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Devices;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;

namespace ParameterEditor
{
	public sealed partial class MainWindow : Window
	{
		/// <summary>
		/// The checks are separate ifs, not else-ifs, so every matching block runs in source order.
		/// For example, NodeSelection.ParameterEditor matches both the read-parameters block and
		/// the open-parameters block. A window is floated when showDetached or separateWindows is
		/// true and docked as a tab otherwise.
		/// </summary>
		private async Task HandleButtonAsync(object sender, NodeSelection selection, bool showDetached)
		{
			// The outer finally runs whether the work completes or an exception is handled by the
			// inner catch, so the busy indicator and the key handler are restored in both cases.
			try
			{
				try
				{
					// While device commands are awaited, key presses do not reach
					// MainWindow_KeyDown; the handler is attached again at the end of the finally
					// block.
					KeyDown -= MainWindow_KeyDown;
					// Reset per call so the finally block reacts only to a failure in this call,
					// not in an earlier one.
					hasError = false;

					if (selection == NodeSelection.Overview || sender == overviewButton)
					{
						currentScreen = ScreenId.Overview;
						// Each screen closes its tab by title before building a new window, so the
						// new window takes the place of any earlier one.
						CloseTab(GetTabTitle(NodeSelection.Overview));
						structReadData overviewResponse = await SendCommandAsync((COMMAND)5, (SUB_COMMAND)0, null);
						SaveResponse(((Button)sender).Name, overviewResponse.memoryStream);
						paramTree = PARAM.CreateTreeStructureFromDT(overviewResponse.memoryStream);
						// The actual structure is built from the same response stream together
						// with the tree just parsed from it, so the two calls must stay in this
						// order.
						actualStructure = PARAM.CreateActualStructureFromDT(overviewResponse.memoryStream, paramTree);
						// The status string is derived from the freshly built tree and actual
						// structure and is shown before the tree view is refreshed.
						statusText = PARAM.GetActualStatusString((TYPDIAGNOSTIKY)1, paramTree, actualStructure, (byte[])null);
						ShowStatusText(statusText);
						UpdateParameterTree(paramTree);
						paramTreeWindow = new ParamTreeWindow(this, actualStructure);
						if (showDetached || separateWindows)
						{
							paramTreeWindow.Show();
							paramTreeWindow.Activate();
						}
						else
						{
							DockWindow(NodeSelection.Overview, paramTreeWindow);
						}
					}

					// The status screen sends no device command here; the window gets the main
					// window and a true flag.
					if (selection == NodeSelection.Status || sender == statusButton)
					{
						currentScreen = ScreenId.Status;
						CloseTab(GetTabTitle(NodeSelection.Status));
						statusWindow = new StatusWindow(this, true);
						if (showDetached || separateWindows)
						{
							statusWindow.Show();
							statusWindow.Activate();
						}
						else
						{
							DockWindow(NodeSelection.Status, statusWindow);
						}
					}

					if (selection == NodeSelection.Modem || sender == modemButton)
					{
						currentScreen = ScreenId.Modem;
						CloseTab(GetTabTitle(NodeSelection.Modem));
						// Device data is refreshed before the modem read, so the read runs after
						// that refresh completes.
						await RefreshDeviceDataAsync(true, null);
						structReadData modemResponse = await SendCommandAsync((COMMAND)1, (SUB_COMMAND)262145, null);
						// Only the part of the response that belongs to object 135 is cut out and
						// parsed as REGISTRACEGPRSDATA from offset 0.
						var gprsStream = PARAM.SubStreamForObject(modemResponse.memoryStream, 135);
						var registration = new REGISTRACEGPRSDATA(gprsStream, 0u);
						// An empty sub-stream means no modem data came back. A non-empty one whose
						// ModemExistuje is false means no modem is fitted. Only the remaining case
						// opens the window.
						if (gprsStream.Length != 0L)
						{
							if (!registration.ModemExistuje())
							{
								ShowMessage(MessageTexts.ModemNotPresent());
							}
							else
							{
								modemWindow = new ModemWindow(this, registration);
								if (showDetached || separateWindows)
								{
									modemWindow.Show();
									modemWindow.Activate();
								}
								else
								{
									DockWindow(NodeSelection.Modem, modemWindow);
									// Selects the last tab, Items.Count - 1: with four tabs open
									// after docking, index 3 becomes active.
									mainTabControl.SelectedIndex = mainTabControl.Items.Count - 1;
								}
							}
						}
						else
						{
							ShowMessage(MessageTexts.NoModemData());
						}
					}

					if (selection == NodeSelection.Archive || sender == archiveButton)
					{
						CloseTab(GetTabTitle(NodeSelection.Archive));
						// The raw archive stream is handed to ArchiveWindow, which parses it
						// itself.
						structReadData archiveResponse = await SendCommandAsync((COMMAND)25, (SUB_COMMAND)0, null);
						SaveResponse(((Button)sender).Name, archiveResponse.memoryStream);
						archiveWindow = new ArchiveWindow(this, archiveResponse.memoryStream, false);
						if (showDetached || separateWindows)
						{
							archiveWindow.Show();
							archiveWindow.Activate();
						}
						else
						{
							DockWindow(NodeSelection.Archive, archiveWindow);
						}
					}

					if (selection == NodeSelection.Data || sender == dataButton)
					{
						currentScreen = ScreenId.Data;
						CloseTab(GetTabTitle(NodeSelection.Data));
						structReadData dataResponse = await SendCommandAsync((COMMAND)2, (SUB_COMMAND)0, null);
						SaveResponse(((Button)sender).Name, dataResponse.memoryStream);
						// The data response replaces paramTree, so the title in the finally block
						// is later taken from this tree.
						paramTree = PARAM.CreateTreeStructureFromDT(dataResponse.memoryStream);
						dataWindow = new DataWindow(this, dataResponse.memoryStream, false);
						if (showDetached || separateWindows)
						{
							dataWindow.Show();
							dataWindow.Activate();
						}
						else
						{
							DockWindow(NodeSelection.Data, dataWindow);
						}
					}

					if (selection == NodeSelection.Service || sender == serviceButton)
					{
						currentScreen = ScreenId.Service;
						CloseTab(GetTabTitle(NodeSelection.Service));
						// An open firmware window needs confirmation before the service screen
						// opens; answering No opens nothing. Both paths close the firmware tab
						// before the service window is created.
						if (firmwareWindow != null)
						{
							// The question is assembled from a prefix, the firmware window name, a
							// separator string and a suffix.
							if (AskQuestion(string.Concat(MessageTexts.ConfirmClosePrefix(), MessageTexts.FirmwareWindowName, StringTable.Get(228642830), MessageTexts.ConfirmCloseSuffix())) == MessageBoxResult.Yes)
							{
								CloseTab(GetTabTitle(NodeSelection.Firmware));
								serviceWindow = new ServiceWindow(this);
								if (showDetached || separateWindows)
								{
									serviceWindow.Show();
									serviceWindow.Activate();
								}
								else
								{
									DockWindow(NodeSelection.Service, serviceWindow);
								}
							}
						}
						else
						{
							CloseTab(GetTabTitle(NodeSelection.Firmware));
							serviceWindow = new ServiceWindow(this);
							if (showDetached || separateWindows)
							{
								serviceWindow.Show();
								serviceWindow.Activate();
							}
							else
							{
								DockWindow(NodeSelection.Service, serviceWindow);
							}
						}
					}

					if (selection == NodeSelection.BinaryData || sender == binaryDataButton)
					{
						currentScreen = ScreenId.BinaryData;
						CloseTab(GetTabTitle(NodeSelection.BinaryData));
						structReadData constResponse = await SendCommandAsync((COMMAND)3, (SUB_COMMAND)0, null);
						SaveResponse(((Button)sender).Name, constResponse.memoryStream);
						// The binary data screen opens only when Umi_HeslaSkupin accepts the
						// constants and the OEM value is not 16; otherwise a message is shown and
						// no second command is sent.
						if (PARAM.Umi_HeslaSkupin(constResponse.dataKonst) && constResponse.dataKonst.oem != (OEM_Version)16)
						{
							byte[] request = new byte[3] { 33, 3, 50 };
							// The request bytes travel as the single element of the argument array
							// for command 39, and the reply's dataObject is expected to be a byte
							// array.
							object[] arguments = new object[1] { request };
							structReadData binaryResponse = await SendCommandAsync((COMMAND)39, (SUB_COMMAND)0, arguments);
							byte[] binaryData = (byte[])binaryResponse.dataObject;
							binaryDataWindow = new BinaryDataWindow(this, binaryData);
							if (showDetached || separateWindows)
							{
								binaryDataWindow.Show();
								binaryDataWindow.Activate();
							}
							else
							{
								DockWindow(NodeSelection.BinaryData, binaryDataWindow);
							}
						}
						else
						{
							ShowMessage(MessageTexts.PasswordsNotSupported());
						}
					}

					if (selection == NodeSelection.Utility || sender == utilityButton)
					{
						CloseTab(GetTabTitle(NodeSelection.Utility));
						utilityWindow = new UtilityWindow(this);
						if (showDetached || separateWindows)
						{
							utilityWindow.Show();
							utilityWindow.Activate();
						}
						else
						{
							DockWindow(NodeSelection.Utility, utilityWindow);
						}
					}

					if (selection == NodeSelection.Control || sender == controlButton)
					{
						currentScreen = ScreenId.Control;
						CloseTab(GetTabTitle(NodeSelection.Control));
						controlWindow = new ControlWindow(this);
						if (showDetached || separateWindows)
						{
							controlWindow.Show();
							controlWindow.Activate();
						}
						else
						{
							DockWindow(NodeSelection.Control, controlWindow);
						}
					}

					if (selection == NodeSelection.Firmware || sender == firmwareButton)
					{
						currentScreen = ScreenId.Firmware;
						CloseTab(GetTabTitle(NodeSelection.Firmware));
						// When service, parameter editor or clock windows are open, their names
						// are joined into one question. With service and editor open and no clock,
						// the text is ServiceWindowName, the 228643251 separator,
						// ParameterEditorName and then the 228643481 string.
						if (serviceWindow != null || parameterEditorWindow != null || clockWindow != null)
						{
							string openWindows = string.Empty;
							if (serviceWindow != null)
							{
								openWindows += MessageTexts.ServiceWindowName;
								if (parameterEditorWindow == null)
								{
									openWindows += StringTable.Get(228642830);
								}
								else
								{
									openWindows += StringTable.Get(228643251);
								}
							}
							if (parameterEditorWindow != null)
							{
								openWindows += MessageTexts.ParameterEditorName;
								if (clockWindow == null)
								{
									openWindows += StringTable.Get(228643481);
								}
							}
							if (AskQuestion(string.Concat(MessageTexts.ConfirmClosePrefix(), openWindows, MessageTexts.ConfirmCloseSuffix())) == MessageBoxResult.Yes)
							{
								firmwareWindow = new FirmwareWindow(this);
								if (showDetached || separateWindows)
								{
									firmwareWindow.Show();
									firmwareWindow.Activate();
								}
								else
								{
									// Only in docked mode does the confirmed path also close the
									// service, parameter editor and clock tabs before docking
									// firmware; detached mode leaves them.
									CloseTab(GetTabTitle(NodeSelection.Service));
									CloseTab(GetTabTitle(NodeSelection.ParameterEditor));
									CloseTab(GetTabTitle(NodeSelection.Clock));
									DockWindow(NodeSelection.Firmware, firmwareWindow);
								}
							}
						}
						else
						{
							firmwareWindow = new FirmwareWindow(this);
							if (showDetached || separateWindows)
							{
								firmwareWindow.Show();
								firmwareWindow.Activate();
							}
							else
							{
								// With none of the three windows open, no question is asked and
								// only the service tab is closed in docked mode.
								CloseTab(GetTabTitle(NodeSelection.Service));
								DockWindow(NodeSelection.Firmware, firmwareWindow);
							}
						}
					}

					if (selection == NodeSelection.ParameterEditor || sender == readParametersButton)
					{
						currentScreen = ScreenId.ParameterEditor;
						CloseTab(GetTabTitle(NodeSelection.ParameterEditor));
						structReadData parametersResponse = await SendCommandAsync((COMMAND)2, (SUB_COMMAND)0, null);
						SaveResponse(((Button)sender).Name, parametersResponse.memoryStream);
						paramTree = PARAM.CreateTreeStructureFromDT(parametersResponse.memoryStream);
						// Device data is refreshed with the constants that came with the parameter
						// response before the editor window is built.
						await RefreshDeviceDataAsync(true, parametersResponse.dataKonst);
						parameterEditorWindow = new ParameterEditorWindow(this, parametersResponse.memoryStream);
						// The editor receives the channel names held in channels, which are filled
						// by the read-channels button.
						ApplyChannels(parameterEditorWindow, channels);
						if (showDetached || separateWindows)
						{
							parameterEditorWindow.Show();
							parameterEditorWindow.Activate();
						}
						else
						{
							DockWindow(NodeSelection.ParameterEditor, parameterEditorWindow);
						}
						// After the window is shown, the tree is rebuilt from the same stream and
						// pushed to the tree view, the editor tab header is set and the parameter
						// view is updated.
						paramTree = PARAM.CreateTreeStructureFromDT(parametersResponse.memoryStream);
						UpdateParameterTree(paramTree);
						SetHeader(editorTab, StringTable.Get(228643292));
						UpdateParameterView(paramTree);
						// Cleared last, after all setup, so the editor starts with no pending
						// changes.
						parameterEditorWindow.HasChanges = false;
					}

					if (selection == NodeSelection.ParameterEditor || sender == openParametersButton)
					{
						currentScreen = ScreenId.ParameterEditor;
						// Offline mode loads offlineFilePath without a dialog. Online mode asks
						// for a file in dataDirectory; cancelling leaves the current window and
						// tabs untouched.
						if (isOfflineMode)
						{
							parameterEditorWindow = new ParameterEditorWindow(this, offlineFilePath);
							if (isConnected && !parameterEditorWindow.LoadFailed)
							{
								DockWindow(NodeSelection.ParameterEditor, parameterEditorWindow);
							}
						}
						else
						{
							OpenFileDialog openFileDialog = new OpenFileDialog();
							openFileDialog.InitialDirectory = dataDirectory;
							openFileDialog.Filter = StringTable.Get(228647405);
							if (openFileDialog.ShowDialog() == true)
							{
								CloseTab(GetTabTitle(NodeSelection.ParameterEditor));
								parameterEditorWindow = new ParameterEditorWindow(this, openFileDialog.FileName);
								// The editor is docked only while connected and when its load did
								// not fail; otherwise it is not docked here.
								if (isConnected && !parameterEditorWindow.LoadFailed)
								{
									DockWindow(NodeSelection.ParameterEditor, parameterEditorWindow);
								}
							}
						}
						// Needed because a cancelled dialog can leave parameterEditorWindow null
						// when no editor was opened before.
						if (parameterEditorWindow != null)
						{
							parameterEditorWindow.HasChanges = false;
						}
					}

					if (selection == NodeSelection.ParamEdit || sender == paramEditButton)
					{
						currentScreen = ScreenId.ParamEdit;
						CloseTab(GetTabTitle(NodeSelection.ParamEdit));
						structReadData paramEditResponse = await SendCommandAsync((COMMAND)5, (SUB_COMMAND)0, null);
						SaveResponse(((Button)sender).Name, paramEditResponse.memoryStream);
						paramTree = PARAM.CreateTreeStructureFromDT(paramEditResponse.memoryStream);
						await RefreshDeviceDataAsync(true, paramEditResponse.dataKonst);
						// A new editor is built only while the paramEditWindow field is null. The
						// local editWindow is not stored in that field here.
						if (paramEditWindow == null)
						{
							ParamEditWindow editWindow = new ParamEditWindow(this, paramTree, channels);
							if (showDetached || separateWindows)
							{
								editWindow.Show();
								editWindow.Activate();
							}
							else
							{
								DockWindow(NodeSelection.ParamEdit, editWindow);
							}
						}
					}

					if (sender == readChannelsButton)
					{
						CloseTab(GetTabTitle(NodeSelection.ParamEdit));
						// channels is reset to an empty 25-entry array before the channel data is
						// read.
						channels = new ChannelInfo[25];
						structReadData channelResponse = await SendCommandAsync((COMMAND)36, (SUB_COMMAND)0, null);
						channelData = (byte[])channelResponse.dataObject;
						((ElgasIIDriver)driver).requestFactory.elgasIIDevice.ConstParametersArray = null;
						structReadData constantsResponse = await SendCommandAsync((COMMAND)3, (SUB_COMMAND)0, null);
						var constParameters = constantsResponse.dataKonst;
						// The channel file path is built from two table strings around
						// dataDirectory. The file is written with the new constants and channel
						// bytes whichever way CheckFile answers.
						channelFilePath = string.Concat(StringTable.Get(228647361), dataDirectory, StringTable.Get(228647377));
						if (CheckFile(channelFilePath, StringTable.Get(228647341)))
						{
							SaveChannelFile(channelFilePath, constParameters, channelData);
						}
						else
						{
							SaveChannelFile(channelFilePath, constParameters, channelData);
						}
						channels = ParseChannels(channelData);
						string channelNames = string.Empty;
						// Only entries with a non-null Name are listed. Each trimmed name is
						// followed by the separator string, so the list ends with one separator.
						for (int i = 0; i < channels.Length; i++)
						{
							if (channels[i].Name != null)
							{
								channelNames = string.Concat(channelNames, channels[i].Name.Trim(), StringTable.Get(228645454));
							}
						}
						ShowMessage(string.Concat(new string[] { MessageTexts.OperationDone(), StringTable.Get(228642830), MessageTexts.ChannelsLabel, StringTable.Get(228647353), channelNames }));
					}

					if (sender == clockButton)
					{
						CloseTab(GetTabTitle(NodeSelection.Clock));
						structReadData clockResponse = await SendCommandAsync((COMMAND)9, (SUB_COMMAND)0, null);
						// The reply's dataObject is cast to the timestamp response type and
						// converted to the DateTime that seeds ClockWindow.
						DateTime deviceTime = ((ElgasIIReadTimestamp6CResponse)clockResponse.dataObject).Time.GetDateTime();
						clockWindow = new ClockWindow(deviceTime, this);
						if (showDetached || separateWindows)
						{
							clockWindow.Show();
							clockWindow.Activate();
						}
						else
						{
							DockWindow(NodeSelection.Clock, clockWindow);
						}
					}

					if (sender == infoButton)
					{
						currentScreen = ScreenId.Info;
						CloseTab(GetTabTitle(NodeSelection.Info));
						// Info and log windows read from offlineFilePath in offline mode and from
						// the connected device otherwise.
						if (isOfflineMode)
						{
							infoWindow = new InfoWindow(this, offlineFilePath);
						}
						else
						{
							infoWindow = new InfoWindow(this);
						}
						if (showDetached || separateWindows)
						{
							infoWindow.Show();
							infoWindow.Activate();
						}
						else
						{
							DockWindow(NodeSelection.Info, infoWindow);
						}
					}

					if (sender == logButton)
					{
						currentScreen = ScreenId.Log;
						CloseTab(GetTabTitle(NodeSelection.Log));
						if (isOfflineMode)
						{
							logWindow = new LogWindow(this, offlineFilePath);
						}
						else
						{
							logWindow = new LogWindow(this);
						}
						if (showDetached || separateWindows)
						{
							logWindow.Show();
							logWindow.Activate();
						}
						else
						{
							DockWindow(NodeSelection.Log, logWindow);
						}
					}

					if (selection == NodeSelection.Report || sender == reportButton)
					{
						CloseTab(GetTabTitle(NodeSelection.Report));
						reportWindow = new ReportWindow(this);
						// The report window is always docked; showDetached and separateWindows do
						// not apply here.
						DockWindow(NodeSelection.Report, reportWindow);
					}

					if (sender == downloadButton)
					{
						// The direct download with command 31 runs only when downloadEntity
						// exists, its AdresaDownloadu is above zero and the user answers Yes. Any
						// other case, including answering No, falls through to choosing a file.
						if (downloadEntity != null && downloadEntity.AdresaDownloadu > 0u && AskQuestion(MessageTexts.ConfirmDownload()) == MessageBoxResult.Yes)
						{
							object[] entityArguments = new object[1] { downloadEntity };
							await SendCommandAsync((COMMAND)31, (SUB_COMMAND)0, entityArguments);
							ShowMessage(MessageTexts.DownloadDone());
						}
						else
						{
							string downloadPath = string.Empty;
							if (useFileBrowser)
							{
								// If the file browser window throws for any reason, a plain
								// OpenFileDialog with the same filter is shown instead.
								try
								{
									FileBrowserWindow fileBrowser = new FileBrowserWindow(this);
									if (fileBrowser.ShowDialog() == true)
									{
										downloadPath = fileBrowser.SelectedPath;
									}
								}
								catch
								{
									OpenFileDialog fallbackDialog = new OpenFileDialog();
									fallbackDialog.Filter = StringTable.Get(228651896);
									if (fallbackDialog.ShowDialog() == true)
									{
										downloadPath = Path.GetFullPath(fallbackDialog.FileName);
									}
								}
							}
							else
							{
								OpenFileDialog downloadDialog = new OpenFileDialog();
								downloadDialog.Filter = StringTable.Get(228651896);
								if (downloadDialog.ShowDialog() == true)
								{
									downloadPath = Path.GetFullPath(downloadDialog.FileName);
								}
							}
							// An empty path, from a cancelled dialog, sends nothing. After a file
							// download, downloadEntity is cleared, so the next press starts from
							// file selection again.
							if (downloadPath != string.Empty)
							{
								object[] pathArguments = new object[1] { downloadPath };
								await SendCommandAsync((COMMAND)7, (SUB_COMMAND)0, pathArguments);
								ShowMessage(MessageTexts.DownloadDone());
								downloadEntity = null;
							}
						}
					}

					if (sender == command15Button)
					{
						await SendCommandAsync((COMMAND)15, (SUB_COMMAND)0, null);
						ShowMessage(MessageTexts.OperationDone());
					}

					if (sender == command18Button)
					{
						await SendCommandAsync((COMMAND)18, (SUB_COMMAND)0, null);
						ShowMessage(MessageTexts.OperationDone());
					}

					if (sender == saveDataFileButton)
					{
						// Command 46 gets a one-element argument array whose element is null.
						object[] saveArguments = new object[1];
						await SendCommandAsync((COMMAND)46, (SUB_COMMAND)0, saveArguments);
						// The driver's nameDTfile is read only after command 46 completes.
						string dataFileName = ((ElgasIIDriver)driver).requestFactory.elgasIIDevice.nameDTfile;
						string baseName = Path.GetFileNameWithoutExtension(dataFileName);
						string extension = Path.GetExtension(dataFileName);
						// The new name keeps the base name and extension with a separator and the
						// current timestamp between them. For "a.dt" this is dataDirectory, "a",
						// the separator, the timestamp, then ".dt".
						string newPath = string.Concat(new string[] { dataDirectory, baseName, StringTable.Get(228643827), FormatTimestamp(DateTime.Now), extension });
						// File.Move throws if the target already exists, and that exception is
						// handled by the catch below.
						File.Move(string.Concat(dataDirectory, dataFileName), newPath);
						OpenDataFile(newPath, string.Empty);
					}

					if (sender == helpButton)
					{
						if (IsManualAvailable())
						{
							// If starting the first viewer program throws, a second program is
							// started with the same manual path, wrapped in the same string on
							// both sides.
							try
							{
								Process viewer = new Process();
								viewer.StartInfo.FileName = StringTable.Get(228647311);
								string manualPath = string.Concat(applicationDirectory, StringTable.Get(228647323));
								viewer.StartInfo.Arguments = string.Concat(StringTable.Get(228644082), manualPath, StringTable.Get(228644082));
								viewer.Start();
							}
							catch (Exception)
							{
								Process fallbackViewer = new Process();
								fallbackViewer.StartInfo.FileName = StringTable.Get(228648555);
								string fallbackPath = string.Concat(applicationDirectory, StringTable.Get(228647323));
								fallbackViewer.StartInfo.Arguments = string.Concat(StringTable.Get(228644082), fallbackPath, StringTable.Get(228644082));
								fallbackViewer.Start();
							}
						}
					}

					if (sender == disconnectButton)
					{
						if (parameterEditorWindow != null)
						{
							// The editor's confirmation is awaited before Disconnect(true) runs.
							await parameterEditorWindow.ConfirmCloseAsync();
						}
						Disconnect(true);
					}

					if (sender == licenseButton)
					{
						licenseInfoWindow = new LicenseInfoWindow(this);
						licenseInfoWindow.ShowDialog();
					}

					if (sender == productInfoButton)
					{
						structReadData productResponse = await SendCommandAsync((COMMAND)50, (SUB_COMMAND)0, null);
						// When OutOfFactoryAssembly is 0, the command 50 reply is replaced by the
						// command 48 reply, which is also saved. The window then shows whichever
						// reply remains.
						if (((VyrobniInformaceFabric)productResponse.dataObject).OutOfFactoryAssembly == 0)
						{
							productResponse = await SendCommandAsync((COMMAND)48, (SUB_COMMAND)0, null);
							SaveResponse(((Button)sender).Name, productResponse.memoryStream);
						}
						ProductInfoWindow productInfoWindow = new ProductInfoWindow(this, (VyrobniInformaceFabric)productResponse.dataObject, true, false, productResponse.dataKonst);
						productInfoWindow.ShowDialog();
					}

					if (sender == productionInfoButton)
					{
						structReadData productionResponse = await SendCommandAsync((COMMAND)48, (SUB_COMMAND)0, null);
						SaveResponse(((Button)sender).Name, productionResponse.memoryStream);
						// The same window is used as for product info, but with the first flag
						// false and the data always from command 48.
						ProductInfoWindow productionInfoWindow = new ProductInfoWindow(this, (VyrobniInformaceFabric)productionResponse.dataObject, false, false, productionResponse.dataKonst);
						productionInfoWindow.ShowDialog();
					}

					if (sender == signBoardButton)
					{
						InputDialog serialDialog = new InputDialog(this, DialogMode.SerialNumber, null, 0);
						if (serialDialog.ShowDialog() == true)
						{
							// The array's runtime type is VyrobniInformaceFabric[], so storing a
							// dataObject of any other type into it throws
							// ArrayTypeMismatchException.
							object[] productionInfo = new VyrobniInformaceFabric[] { new VyrobniInformaceFabric() };
							((VyrobniInformaceFabric)productionInfo[0]).VyrobniCisloDesky = serialDialog.Result.BoardSerialNumber;
							// The board serial is set before the read and set again on the
							// returned record. Command 47 then receives the record with that
							// serial, and its byte reply is passed to SignPCB. Only after signing
							// is the record written with command 49.
							structReadData readResponse = await SendCommandAsync((COMMAND)48, (SUB_COMMAND)0, productionInfo);
							productionInfo[0] = readResponse.dataObject;
							((VyrobniInformaceFabric)productionInfo[0]).VyrobniCisloDesky = serialDialog.Result.BoardSerialNumber;
							structReadData signatureResponse = await SendCommandAsync((COMMAND)47, (SUB_COMMAND)0, productionInfo);
							((VyrobniInformaceFabric)productionInfo[0]).SignPCB((byte[])signatureResponse.dataObject);
							await SendCommandAsync((COMMAND)49, (SUB_COMMAND)0, productionInfo);
							ShowMessage(StringTable.Get(228648569));
						}
					}

					if (sender == manualModeButton)
					{
						// Manual mode needs service rights alone, while calibration accepts any
						// one of service, calibration, production or developer rights.
						if (hasServiceRights)
						{
							ManualWindow manualWindow = new ManualWindow(this);
							manualWindow.ShowDialog();
						}
						else
						{
							ShowMessage(StringTable.Get(228648478));
						}
					}

					if (sender == calibrationButton)
					{
						if (hasServiceRights || hasCalibrationRights || hasProductionRights || hasDeveloperRights)
						{
							CalibrationWindow calibrationWindow = new CalibrationWindow(this);
							calibrationWindow.ShowDialog();
						}
						else
						{
							ShowMessage(StringTable.Get(228648478));
						}
					}

					if (sender == checkChipButton)
					{
						// The single request byte array is sent with command 56. At most the first
						// 28 bytes of the reply go to VerifyChipId.
						object[] chipRequest = new byte[][] { new byte[] { 0, 1, 224, 15, 48, 0 } };
						structReadData chipResponse = await SendCommandAsync((COMMAND)56, (SUB_COMMAND)0, chipRequest);
						SaveResponse(((Button)sender).Name, chipResponse.memoryStream);
						if (VerifyChipId(((byte[])chipResponse.dataObject).Take(28).ToArray()))
						{
							ShowInfo(StringTable.Get(228648701));
						}
						else
						{
							ShowMessage(StringTable.Get(228648594));
						}
					}

					if (sender == backupButton)
					{
						BackupWindow backupWindow = new BackupWindow(this);
						backupWindow.ShowDialog();
					}

					if (sender == serviceModeButton)
					{
						// The same window serves both service modes; the flag is false here and
						// true for the extended mode.
						ServiceModeWindow serviceModeWindow = new ServiceModeWindow(this, false);
						serviceModeWindow.ShowDialog();
					}

					if (sender == extendedServiceModeButton)
					{
						ServiceModeWindow extendedServiceModeWindow = new ServiceModeWindow(this, true);
						extendedServiceModeWindow.ShowDialog();
					}

					if (sender == command54Button)
					{
						await SendCommandAsync((COMMAND)54, (SUB_COMMAND)0, null);
						ShowMessage(MessageTexts.OperationDone());
					}

					if (sender == command55Button)
					{
						await SendCommandAsync((COMMAND)55, (SUB_COMMAND)0, null);
						ShowMessage(MessageTexts.OperationDone());
					}
				}
				catch (Exception ex)
				{
					// The failure is recorded for the finally block, passed to HandleException,
					// and pendingRequest is cleared.
					hasError = true;
					HandleException(ex);
					pendingRequest = null;
				}
			}
			finally
			{
				// The tree view is refreshed whenever a tree and channel data both exist,
				// including trees and channel data left over from earlier calls.
				if (paramTree != null && channelData != null)
				{
					UpdateParameterTree(paramTree);
				}
				// The title is rewritten only after a successful call with a tree present. It uses
				// the station name in the first node's Tag and the device serial from
				// KonstParametry, and it is emptied when not connected.
				if (!hasError && paramTree != null)
				{
					if (isConnected)
					{
						titleText.Text = string.Concat(new string[]
						{
							MessageTexts.StationLabel,
							StringTable.Get(228643517),
							((PARAM.SYSTEMDATA)paramTree.Nodes[0].Tag).NazevStanice,
							StringTable.Get(228643251),
							MessageTexts.SerialNumberLabel,
							StringTable.Get(228643517),
							paramTree.KonstParametry.VyrobniCisloPristroje.ToString()
						});
					}
					else
					{
						titleText.Text = string.Empty;
					}
				}
				// The busy indicator is hidden, key handling is restored and the buttons are
				// refreshed on every exit path.
				busyIndicator.Visibility = Visibility.Collapsed;
				busyText.Visibility = Visibility.Collapsed;
				KeyDown += MainWindow_KeyDown;
				RefreshButtons();
			}
		}
	}
}
