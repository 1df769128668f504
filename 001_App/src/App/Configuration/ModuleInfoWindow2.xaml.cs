/*
 * Shows what is stored for the device behind the tree's selected node: module identity fields, a
 * byte dump of its memory blocks with gas-meter correction summaries, and a grid of its analog
 * inputs from which a read command produces a PDF report. The constructor keeps a strict order: it
 * builds the correction structs, then the dump (which reads them), then ShowModuleInfo (which
 * fills parameterDictionary and the grid), then the grid-dependent control states, and finally
 * UpdateButtonStates. The selected node is captured once and shared by every method. The copy
 * button later logs parameterDictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Input;

using static AHoHASP.HASP;
using CommonCore;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Configuration
{
	public sealed partial class ModuleInfoWindow2 : Window
	{
		/// <summary>
		/// Each constant only gives a name to a numeric Enums.TYP value. The value is compared with
		/// selectedNode.Tag.Typ in the switches and Enums.In lists below, so a constant's name
		/// carries no meaning beyond its number.
		/// </summary>
		private const Enums.TYP Typ4 = (Enums.TYP)4;
		private const Enums.TYP Typ6 = (Enums.TYP)6;
		private const Enums.TYP Typ16 = (Enums.TYP)16;
		private const Enums.TYP Typ26 = (Enums.TYP)26;
		private const Enums.TYP Typ37 = (Enums.TYP)37;
		private const Enums.TYP Typ38 = (Enums.TYP)38;
		private const Enums.TYP Typ40 = (Enums.TYP)40;
		private const Enums.TYP Typ50 = (Enums.TYP)50;
		private const Enums.TYP Typ96 = (Enums.TYP)96;
		private const Enums.TYP Typ97 = (Enums.TYP)97;
		private const Enums.TYP Typ98 = (Enums.TYP)98;
		private const Enums.TYP Typ99 = (Enums.TYP)99;
		private const Enums.TYP Typ104 = (Enums.TYP)104;
		private const Enums.TYP Typ107 = (Enums.TYP)107;
		private const Enums.TYP Typ109 = (Enums.TYP)109;
		private const Enums.TYP Typ113 = (Enums.TYP)113;
		private const Enums.TYP Typ118 = (Enums.TYP)118;
		private const Enums.TYP Typ121 = (Enums.TYP)121;
		private const Enums.TYP Typ123 = (Enums.TYP)123;
		private const Enums.TYP Typ129 = (Enums.TYP)129;
		private const Enums.TYP Typ132 = (Enums.TYP)132;
		private const Enums.TYP Typ135 = (Enums.TYP)135;
		private const Enums.TYP Typ138 = (Enums.TYP)138;
		private const Enums.TYP Typ140 = (Enums.TYP)140;
		private const Enums.TYP Typ143 = (Enums.TYP)143;
		private const Enums.TYP Typ145 = (Enums.TYP)145;
		private const Enums.TYP Typ147 = (Enums.TYP)147;
		private const Enums.TYP Typ148 = (Enums.TYP)148;
		private const Enums.TYP Typ149 = (Enums.TYP)149;
		private const Enums.TYP Typ150 = (Enums.TYP)150;
		private const Enums.TYP Typ152 = (Enums.TYP)152;
		private const Enums.TYP Typ154 = (Enums.TYP)154;
		private const Enums.TYP Typ155 = (Enums.TYP)155;

		/// <summary>
		/// ReadCommand is sent together with one of the three subcommands. Which subcommand is sent
		/// depends on which read radio button is checked when ReadSelectedAnalog runs.
		/// </summary>
		private const COMMAND ReadCommand = (COMMAND)33;
		private const SUB_COMMAND ReadSubCommandFirst = (SUB_COMMAND)263;
		private const SUB_COMMAND ReadSubCommandSecond = (SUB_COMMAND)264;
		private const SUB_COMMAND ReadSubCommandThird = (SUB_COMMAND)265;

		/// <summary>
		/// This is the tree passed to the constructor. It supplies the selected node, the
		/// ConstParam flags, ZarizeniHW and SystemData, and it is passed on as an argument to both
		/// the read command and the PDF export.
		/// </summary>
		private TreeStructure treeStructure;

		/// <summary>
		/// PopulateAnalogGrid builds this table behind analogDataGrid. It stays null when the
		/// node's type is not in the Enums.In list in ShowModuleInfo.
		/// </summary>
		private DataTable analogTable;

		private MainWindow mainWindow;

		/// <summary>
		/// Several sources can assign this field, and the last one wins. The order is
		/// FlashTeplotaLiteELCOR3, then ModulInfo, then FlashBaromTlak for E3 hardware. Only
		/// OnCopyButtonClick reads it, and it logs a fallback message while the field is still
		/// null.
		/// </summary>
		private Dictionary<string, object> parameterDictionary;

		/// <summary>
		/// These are filled only when the matching FlashKorekcniCitac block is non-null. Otherwise
		/// they stay default: tableActive is false and tabKoef is null.
		/// </summary>
		private PolynomialCorrection correction1;

		private PolynomialCorrection correction2;

		/// <summary>
		/// The node is read once here. Selecting another tree node later does not change what this
		/// window shows or reads.
		/// </summary>
		private TreeNodeStructure selectedNode;

		public ModuleInfoWindow2(TreeStructure tree, MainWindow owner)
		{
			InitializeComponent();
			mainWindow = owner;
			mainWindow.ConfigureDialogWindow(this);
			treeStructure = tree;
			selectedNode = treeStructure.SelectedNode;
			// The correction structs must exist before ShowMemoryDump runs, because the dump
			// formats correction1 and correction2 whenever the flash blocks hold data.
			if (((ZARIZENIDATA)selectedNode.Tag).FlashKorekcniCitac1 != null)
			{
				correction1 = CreateCorrectionData(((ZARIZENIDATA)selectedNode.Tag).FlashKorekcniCitac1);
			}
			if (((ZARIZENIDATA)selectedNode.Tag).FlashKorekcniCitac2 != null)
			{
				correction2 = CreateCorrectionData(((ZARIZENIDATA)selectedNode.Tag).FlashKorekcniCitac2);
			}
			// The memory dump is built and shown only at Service access. At any other level
			// contentGrid is hidden and the dump text is never produced.
			if (mainWindow.CurrentAccess == ViewModes.AccessLevel.Service)
			{
				contentGrid.Visibility = Visibility.Visible;
				ShowMemoryDump();
			}
			else
			{
				contentGrid.Visibility = Visibility.Hidden;
			}
			// ShowModuleInfo fills the grid for the listed types. It must run before the item
			// count check below, or that check would always see an empty grid.
			ShowModuleInfo();
			// The grid stays empty in two cases: the type was not listed, so ItemsSource was never
			// set, or no child node qualified. In either case all read controls are disabled.
			if (analogDataGrid.Items.Count == 0)
			{
				gridPanel.Visibility = Visibility.Hidden;
				readButton.IsEnabled = false;
				firstReadRadio.IsEnabled = false;
				secondReadRadio.IsEnabled = false;
				thirdReadRadio.IsEnabled = false;
			}
			// The copy button is hidden by default and shown, with a tooltip, only when
			// jeTovarniKlic is set.
			copyButton.Visibility = Visibility.Hidden;
			if (HaspInfo.jeTovarniKlic)
			{
				copyButton.Visibility = Visibility.Visible;
				copyButton.ToolTip = mainWindow.CreateErrorBanner(ResourceStrings.jj(-103224033));
			}
			// This call comes last so that, for its own list of types, it decides the final
			// enabled state of readButton. An empty grid still leaves the button disabled, because
			// the call rechecks the item count.
			UpdateButtonStates();
		}

		#region UziToGen
		public void OnExecutedNoOp(object sender, ExecutedRoutedEventArgs e)
		{
		}

		public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// This is async void, so the click handler cannot await it. Any exception thrown inside
		/// the try, including a failed command, goes to HandleNackError and the window stays open.
		/// The method assumes a selected grid row exists, which PopulateAnalogGrid arranges by
		/// selecting index 0.
		/// </summary>
		private async void ReadSelectedAnalog(object sender)
		{
			try
			{
				if (sender == readButton)
				{
					// Fetches the ANALOGDATA that PopulateAnalogGrid stored in the table, using
					// the row behind the grid's selected item.
					ANALOGDATA analog = (ANALOGDATA)((DataRowView)analogDataGrid.SelectedItem).Row.Field<object>(ResourceStrings.jj(-103267737));
					// The argument order the command receives is: the ANALOGDATA of the selected
					// row, the tree, then CalculatorApp.GetSettingOne().
					object[] args = new object[3];
					args[0] = analog;
					args[1] = treeStructure;
					args[2] = CalculatorApp.GetSettingOne();
					// The three radio checks are independent. Each checked one sends its own
					// command, and readData keeps the result of the last one in this order. If
					// none is checked, readData stays default.
					structReadData readData = default(structReadData);
					if (firstReadRadio.IsChecked == true)
					{
						readData = await mainWindow.ExecuteCommandAsync(ReadCommand, ReadSubCommandFirst, args);
					}
					if (secondReadRadio.IsChecked == true)
					{
						readData = await mainWindow.ExecuteCommandAsync(ReadCommand, ReadSubCommandSecond, args);
					}
					if (thirdReadRadio.IsChecked == true)
					{
						readData = await mainWindow.ExecuteCommandAsync(ReadCommand, ReadSubCommandThird, args);
					}
					// These steps run only after the awaited command returns. The returned
					// dataObject becomes the report's label lines, the report is exported, and the
					// window closes with DialogResult true.
					mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
					ViewModes.PdfReportRequest request = default(ViewModes.PdfReportRequest);
					request.Kind = ViewModes.ReadDialogKind.Calibration;
					request.AnalogInput = analog;
					request.LabelLines = (List<string>)readData.dataObject;
					mainWindow.ExportPdfReport(null, request, string.Empty, treeStructure);
					DialogResult = true;
					Close();
				}
			}
			catch (Exception ex)
			{
				mainWindow.HandleNackError(ex, true);
			}
		}

		private void ShowModuleInfo()
		{
			if (((ZARIZENIDATA)selectedNode.Tag).FlashTeplotaLiteELCOR3 != null)
			{
				parameterDictionary = ((ZARIZENIDATA)selectedNode.Tag).FlashTeplotaLiteELCOR3.ToDictionary();
			}
			if (((ZARIZENIDATA)selectedNode.Tag).ModulInfo != null)
			{
				parameterDictionary = ((ZARIZENIDATA)selectedNode.Tag).ModulInfo.ToDictionary();
				// The type code decides which parameter class ModulInfo is cast to. All branches
				// fill the same six text boxes. For a type that is not listed, the boxes keep
				// their XAML contents.
				switch (selectedNode.Tag.Typ)
				{
				case Typ4:
				case Typ6:
				case Typ16:
				case Typ40:
				case Typ104:
				case Typ107:
				case Typ109:
				case Typ113:
				case Typ118:
				case Typ123:
				case Typ145:
					PARAMMAXIELCOR deviceParam = (PARAMMAXIELCOR)((ZARIZENIDATA)selectedNode.Tag).ModulInfo;
					serialTextBox.Text = deviceParam.VyrobniCislo.ToString();
					hwVersionTextBox.Text = deviceParam.VerzeHW;
					swVersionTextBox.Text = deviceParam.VerzeSW;
					// The CRC is shown as four uppercase hex digits, so a value of 4660 displays
					// as "1234".
					crcTextBox.Text = deviceParam.CRCProgramu.ToString("X4");
					addressTextBox.Text = deviceParam.AdresaModulu.ToString();
					// Each status entry appears on its own line of the multi-line text box.
					statusTextBox.Text = string.Join("\r\n", deviceParam.StatusList);
					break;
				case Typ37:
				case Typ38:
					PARAMTLAKTEPLOTA pressureTemperatureParam = (PARAMTLAKTEPLOTA)((ZARIZENIDATA)selectedNode.Tag).ModulInfo;
					serialTextBox.Text = pressureTemperatureParam.VyrobniCislo.ToString();
					hwVersionTextBox.Text = pressureTemperatureParam.VerzeHW;
					swVersionTextBox.Text = pressureTemperatureParam.VerzeSW;
					crcTextBox.Text = string.Empty;
					addressTextBox.Text = pressureTemperatureParam.AdresaModulu.ToString();
					statusTextBox.Text = string.Join("\r\n", pressureTemperatureParam.StatusList);
					break;
				case Typ97:
				case Typ98:
				case Typ99:
				case Typ152:
					PARAMSCRNAMUR3 namurParam = (PARAMSCRNAMUR3)((ZARIZENIDATA)selectedNode.Tag).ModulInfo;
					serialTextBox.Text = namurParam.VyrobniCislo.ToString();
					hwVersionTextBox.Text = namurParam.VerzeHW;
					swVersionTextBox.Text = namurParam.VerzeSW;
					// Two stored CRCs are shown as hex and joined by a slash, for example
					// "00AB/1234".
					crcTextBox.Text = namurParam.CRC_LDR_Ulozene.ToString("X4") + "/" + namurParam.CRC_APP_Ulozene.ToString("X4");
					addressTextBox.Text = namurParam.AdresaModulu.ToString();
					statusTextBox.Text = string.Join("\r\n", namurParam.StatusList);
					break;
				case Typ154:
					PARAMEDT129 edtParam = (PARAMEDT129)((ZARIZENIDATA)selectedNode.Tag).ModulInfo;
					serialTextBox.Text = edtParam.VyrobniCislo.ToString();
					hwVersionTextBox.Text = edtParam.VerzeHW;
					swVersionTextBox.Text = edtParam.VerzeSW;
					crcTextBox.Text = string.Empty;
					addressTextBox.Text = edtParam.AdresaModulu.ToString();
					statusTextBox.Text = string.Join("\r\n", edtParam.StatusList);
					break;
				case Typ150:
					PARAMTEPLOTA_4W fourWireParam = (PARAMTEPLOTA_4W)((ZARIZENIDATA)selectedNode.Tag).ModulInfo;
					serialTextBox.Text = fourWireParam.VyrobniCislo.ToString();
					hwVersionTextBox.Text = fourWireParam.VerzeHW;
					swVersionTextBox.Text = fourWireParam.VerzeSW;
					crcTextBox.Text = string.Empty;
					addressTextBox.Text = fourWireParam.AdresaModulu.ToString();
					statusTextBox.Text = string.Join("\r\n", fourWireParam.StatusList);
					break;
				case Typ140:
				case Typ147:
				case Typ148:
				case Typ149:
				case Typ155:
					PARAM_EXT1 extParam = (PARAM_EXT1)((ZARIZENIDATA)selectedNode.Tag).ModulInfo;
					serialTextBox.Text = extParam.VyrobniCislo.ToString();
					hwVersionTextBox.Text = extParam.VerzeHW;
					swVersionTextBox.Text = extParam.VerzeSW;
					crcTextBox.Text = extParam.CRC_LDR_Ulozene.ToString("X4") + "/" + extParam.CRC_APP_Ulozene.ToString("X4");
					addressTextBox.Text = extParam.AdresaModulu.ToString();
					statusTextBox.Text = string.Join("\r\n", extParam.StatusList);
					break;
				}
				if (treeStructure.ConstParam.Umi_a_ma_CidloLite && serialTextBox.Text != string.Empty)
				{
					// Relies on the switch above having left a decimal number in serialTextBox.
					// For a type not listed there the box keeps its empty text, and nothing is
					// swapped.
					serialTextBox.Text = ElgasConvert.ProhodLong(uint.Parse(serialTextBox.Text)).ToString();
				}
			}
			// The correction panel is shown for every device except E3 or E2 hardware and the
			// types Typ37 and Typ38.
			if (!CommonParam.jeZarizeniTypHW_E3(selectedNode.Tag) && !CommonParam.jeZarizeniTypHW_E2(selectedNode.Tag) && selectedNode.Tag.Typ != Typ37 && selectedNode.Tag.Typ != Typ38)
			{
				correctionPanel.Visibility = Visibility.Visible;
			}
			else
			{
				correctionPanel.Visibility = Visibility.Hidden;
			}
			// For E3 hardware the pressure panel is hidden. If FlashBaromTlak exists, it replaces
			// whatever parameterDictionary held before, so the copy button logs that block.
			if (CommonParam.jeZarizeniTypHW_E3(selectedNode.Tag))
			{
				pressurePanel.Visibility = Visibility.Hidden;
				if (((ZARIZENIDATA)selectedNode.Tag).FlashBaromTlak != null)
				{
					parameterDictionary = ((ZARIZENIDATA)selectedNode.Tag).FlashBaromTlak.ToDictionary();
				}
			}
			// Only these types get an analog grid. For every other type, ItemsSource is never set,
			// and the constructor then disables the read controls.
			if (Enums.In(selectedNode.Tag.Typ, Typ37, Typ38, Typ150, Typ26, Typ154, Typ104, Typ113, Typ118, Typ121, Typ143, Typ132, Typ135, Typ138, Typ107, Typ123, Typ140, Typ155, Typ147))
			{
				PopulateAnalogGrid();
			}
		}

		#endregion
		private void OnReadButtonClick(object sender, RoutedEventArgs e)
		{
			ReadSelectedAnalog(sender);
		}

		/// <summary>
		/// Each block that is present and non-empty gets a header line, then rows of up to eight
		/// byte pairs printed as [ddd,ddd] in three-digit decimal. The row count is (pairs - 1) / 8
		/// + 1. For example, 36 bytes gives 18 pairs and rows 0 to 2 holding 8, 8 and 2 pairs.
		/// Because pairs = length / 2, an odd trailing byte is not printed, except in the
		/// FlashKorekcniCitac blocks.
		/// </summary>
		private void ShowMemoryDump()
		{
			outputTextBox.Clear();
			ZARIZENIDATA device = null;
			if (selectedNode.Tag != null)
			{
				device = (ZARIZENIDATA)selectedNode.Tag;
			}
			// A RamModulu that is null or empty produces no EEPROM section at all.
			if (device.RamModulu != null && device.RamModulu.Length != 0)
			{
				// Here the row label is the pair index i * 8, printed as four hex digits: 0x0000,
				// 0x0008, and so on.
				for (int i = 0; i <= (device.RamModulu.Length / 2 - 1) / 8; i++)
				{
					outputTextBox.AppendText(string.Format("\r\nEEPROM 0x{0:X4}:", (ushort)(i * 8)));
					for (int j = 0; j < 8 && i * 8 + j < device.RamModulu.Length / 2; j++)
					{
						outputTextBox.AppendText(string.Format(" [{0:D3},{1:D3}]", device.RamModulu[i * 8 * 2 + j * 2], device.RamModulu[i * 8 * 2 + j * 2 + 1]));
					}
					outputTextBox.AppendText("\r\n");
				}
				// With jeTovarniKlic set and the type Typ149, two particular values of the first
				// RamModulu byte each append their own suffix to the title. Any other value leaves
				// the title unchanged.
				if (HaspInfo.jeTovarniKlic && selectedNode.Tag.Typ == Typ149)
				{
					if (device.RamModulu[0] == 66)
					{
						base.Title += "-BAREVNA_OBRAZOVKA";
					}
					if (device.RamModulu[0] == 75)
					{
						base.Title += "-KODOVANA_TASTATURA";
					}
				}
			}
			if (selectedNode.Tag is ZARIZENIDATA)
			{
				if (device.AnalogEepromTlak != null && device.AnalogEepromTlak.Data != null && device.AnalogEepromTlak.Data.Length != 0)
				{
					// A blank line is inserted only when something has already been printed, so
					// the first section starts at the top. Every later section repeats this check.
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222539)) + " " + ResourceString.GetString(ResourceStrings.jj(-103222568)) + ":\r\n");
					for (int k = 0; k <= (device.AnalogEepromTlak.Data.Length / 2 - 1) / 8; k++)
					{
						// In this section the label is the byte offset k * 16, cast to byte. Row
						// 16 therefore wraps and is labelled 0x00.
						outputTextBox.AppendText(string.Format("\r\n   0x{0:X2}: ", (byte)(k * 16)));
						for (int l = 0; l < 8 && k * 8 + l < device.AnalogEepromTlak.Data.Length / 2; l++)
						{
							outputTextBox.AppendText(string.Format(" [{0:D3},{1:D3}]", device.AnalogEepromTlak.Data[k * 8 * 2 + l * 2], device.AnalogEepromTlak.Data[k * 8 * 2 + l * 2 + 1]));
						}
						outputTextBox.AppendText("\r\n");
					}
				}
				if (device.AnalogFlashTeplota != null && device.AnalogFlashTeplota.Data != null && device.AnalogFlashTeplota.Data.Length != 0)
				{
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222539)) + " " + ResourceString.GetString(ResourceStrings.jj(-103222724)) + ":\r\n");
					for (int m = 0; m <= (device.AnalogFlashTeplota.Data.Length / 2 - 1) / 8; m++)
					{
						outputTextBox.AppendText(string.Format("\r\n   0x{0:X2}: ", (byte)(m * 16)));
						for (int n = 0; n < 8 && m * 8 + n < device.AnalogFlashTeplota.Data.Length / 2; n++)
						{
							outputTextBox.AppendText(string.Format(" [{0:D3},{1:D3}]", device.AnalogFlashTeplota.Data[m * 8 * 2 + n * 2], device.AnalogFlashTeplota.Data[m * 8 * 2 + n * 2 + 1]));
						}
						outputTextBox.AppendText("\r\n");
					}
				}
				if (device.FlashTeplotaLiteELCOR3 != null && device.FlashTeplotaLiteELCOR3.Data != null && device.FlashTeplotaLiteELCOR3.Data.Length != 0)
				{
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222539)) + " " + ResourceString.GetString(ResourceStrings.jj(-103222724)) + ":\r\n");
					for (int row = 0; row <= (device.FlashTeplotaLiteELCOR3.Data.Length / 2 - 1) / 8; row++)
					{
						// This section labels rows with row * 8, the pair index, instead of the
						// byte offset used by most of the other sections.
						outputTextBox.AppendText(string.Format("\r\n   0x{0:X2}: ", (byte)(row * 8)));
						for (int column = 0; column < 8 && row * 8 + column < device.FlashTeplotaLiteELCOR3.Data.Length / 2; column++)
						{
							outputTextBox.AppendText(string.Format(" [{0:D3},{1:D3}]", device.FlashTeplotaLiteELCOR3.Data[row * 8 * 2 + column * 2], device.FlashTeplotaLiteELCOR3.Data[row * 8 * 2 + column * 2 + 1]));
						}
						outputTextBox.AppendText("\r\n");
					}
					// Each of the three flags, CRC_OK, SignFactory_OK and SignService_OK, picks
					// one of two resource strings. The three results fill the placeholders of a
					// third resource format.
					outputTextBox.AppendText("\r\n" + string.Format(ResourceString.GetString(ResourceStrings.jj(-103222780)), device.FlashTeplotaLiteELCOR3.CRC_OK ? ResourceString.GetString(ResourceStrings.jj(-103222682)) : ResourceString.GetString(ResourceStrings.jj(-103222677)), device.FlashTeplotaLiteELCOR3.SignFactory_OK ? ResourceString.GetString(ResourceStrings.jj(-103222682)) : ResourceString.GetString(ResourceStrings.jj(-103222677)), device.FlashTeplotaLiteELCOR3.SignService_OK ? ResourceString.GetString(ResourceStrings.jj(-103222682)) : ResourceString.GetString(ResourceStrings.jj(-103222677))) + "\r\n");
				}
				if (device.AnalogEepromTlakTeplota != null && device.AnalogEepromTlakTeplota.Data != null && device.AnalogEepromTlakTeplota.Data.Length != 0)
				{
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222539)) + " " + ResourceString.GetString(ResourceStrings.jj(-103222672)) + ":\r\n");
					for (int row = 0; row <= (device.AnalogEepromTlakTeplota.Data.Length / 2 - 1) / 8; row++)
					{
						// Here the label is not cast to byte, so row 16 is printed as 0x100 rather
						// than wrapping.
						outputTextBox.AppendText(string.Format("\r\n   0x{0:X2}: ", row * 16));
						for (int column = 0; column < 8 && row * 8 + column < device.AnalogEepromTlakTeplota.Data.Length / 2; column++)
						{
							outputTextBox.AppendText(string.Format(" [{0:D3},{1:D3}]", device.AnalogEepromTlakTeplota.Data[row * 8 * 2 + column * 2], device.AnalogEepromTlakTeplota.Data[row * 8 * 2 + column * 2 + 1]));
						}
						outputTextBox.AppendText("\r\n");
					}
				}
				if (device.FlashBaromTlak != null && device.FlashBaromTlak.Data != null && device.FlashBaromTlak.Data.Length != 0)
				{
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222539)) + " " + ResourceString.GetString(ResourceStrings.jj(-103222692)) + ":\r\n");
					for (int row = 0; row <= (device.FlashBaromTlak.Data.Length / 2 - 1) / 8; row++)
					{
						outputTextBox.AppendText(string.Format("\r\n   0x{0:X2}: ", (byte)(row * 16)));
						for (int column = 0; column < 8 && row * 8 + column < device.FlashBaromTlak.Data.Length / 2; column++)
						{
							outputTextBox.AppendText(string.Format(" [{0:D3},{1:D3}]", device.FlashBaromTlak.Data[row * 8 * 2 + column * 2], device.FlashBaromTlak.Data[row * 8 * 2 + column * 2 + 1]));
						}
						outputTextBox.AppendText("\r\n");
					}
				}
				if (device.AnalogFlashProud1 != null && device.AnalogFlashProud1.Data != null && device.AnalogFlashProud1.Data.Length != 0)
				{
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					// The input number shown in the header is Vstup + 1, so an input with Vstup 0
					// is labelled 1.
					int inputNumber1 = ((VELICINADATA)(ANALOGDATA)device.AnalogFlashProud1.AdresaOkamzitychHodnot.TypCisloObjekt).Vstup + 1;
					outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222539)) + " " + ResourceString.GetString(ResourceStrings.jj(-103222364)) + " " + inputNumber1 + ":\r\n");
					for (int row = 0; row <= (device.AnalogFlashProud1.Data.Length / 2 - 1) / 8; row++)
					{
						outputTextBox.AppendText(string.Format("\r\n   0x{0:X2}: ", (byte)(row * 16)));
						for (int column = 0; column < 8 && row * 8 + column < device.AnalogFlashProud1.Data.Length / 2; column++)
						{
							outputTextBox.AppendText(string.Format(" [{0:D3},{1:D3}]", device.AnalogFlashProud1.Data[row * 8 * 2 + column * 2], device.AnalogFlashProud1.Data[row * 8 * 2 + column * 2 + 1]));
						}
						outputTextBox.AppendText("\r\n");
					}
				}
				if (device.AnalogFlashProud2 != null && device.AnalogFlashProud2.Data != null && device.AnalogFlashProud2.Data.Length != 0)
				{
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					int inputNumber2 = ((VELICINADATA)(ANALOGDATA)device.AnalogFlashProud2.AdresaOkamzitychHodnot.TypCisloObjekt).Vstup + 1;
					outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222539)) + " " + ResourceString.GetString(ResourceStrings.jj(-103222364)) + " " + inputNumber2 + ":\r\n");
					for (int row = 0; row <= (device.AnalogFlashProud2.Data.Length / 2 - 1) / 8; row++)
					{
						outputTextBox.AppendText(string.Format("\r\n   0x{0:X2}: ", (byte)(row * 16)));
						for (int column = 0; column < 8 && row * 8 + column < device.AnalogFlashProud2.Data.Length / 2; column++)
						{
							outputTextBox.AppendText(string.Format(" [{0:D3},{1:D3}]", device.AnalogFlashProud2.Data[row * 8 * 2 + column * 2], device.AnalogFlashProud2.Data[row * 8 * 2 + column * 2 + 1]));
						}
						outputTextBox.AppendText("\r\n");
					}
				}
				if (device.FlashKorekcniCitac1 != null && device.FlashKorekcniCitac1.Data?.Length > 0)
				{
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					int dataLength = device.FlashKorekcniCitac1.Data.Length;
					byte[] data = device.FlashKorekcniCitac1.Data;
					outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222539)) + " " + ResourceString.GetString(ResourceStrings.jj(-103222346)) + ResourceStrings.jj(-103222371));
					// These blocks may have an odd length. The pair count (length + 1) / 2 rounds
					// up, and a final pair that would run past the end is printed as a single
					// [ddd]. For example, 17 bytes gives 9 pairs in rows 0 and 1. In row 1, column
					// 0 has index 16, and since 16 + 1 equals 17 it prints one byte.
					for (int row = 0; row <= ((dataLength + 1) / 2 - 1) / 8; row++)
					{
						outputTextBox.AppendText(string.Format("\r\n   0x{0:X2}: ", (byte)(row * 16)));
						for (int column = 0; column < 8 && row * 8 + column < (dataLength + 1) / 2; column++)
						{
							if (row * 8 * 2 + column * 2 + 1 == dataLength)
							{
								outputTextBox.AppendText(string.Format(" [{0:D3}]", data[row * 8 * 2 + column * 2]));
							}
							else
							{
								outputTextBox.AppendText(string.Format(" [{0:D3},{1:D3}]", data[row * 8 * 2 + column * 2], data[row * 8 * 2 + column * 2 + 1]));
							}
						}
						outputTextBox.AppendText("\r\n");
					}
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					// The summary style follows UmiBytPlynomer. When it is set,
					// AppendPolynomial2Info is used with its extra digit fields; otherwise
					// AppendPolynomial1Info is used. In both cases, an active table prints only a
					// fixed message, a non-empty tabKoef adds one line per coefficient, and
					// otherwise only the info block is printed.
					if (treeStructure.ConstParam.UmiBytPlynomer)
					{
						if (correction1.tableActive)
						{
							outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222297)) + "\r\n");
						}
						else if (correction1.tabKoef.Count > 0)
						{
							AppendPolynomial2Info(ResourceStrings.jj(-103222307), correction1);
							AppendTabKoefTable(correction1);
						}
						else
						{
							AppendPolynomial2Info(ResourceStrings.jj(-103222473), correction1);
						}
					}
					else if (correction1.tableActive)
					{
						outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222297)) + "\r\n");
					}
					else if (correction1.tabKoef.Count > 0)
					{
						AppendPolynomial1Info(ResourceStrings.jj(-103222431), correction1);
						AppendTabKoefTable(correction1);
					}
					else
					{
						AppendPolynomial1Info(ResourceStrings.jj(-103222437), correction1);
					}
				}
				if (device.FlashKorekcniCitac2 != null && device.FlashKorekcniCitac2.Data?.Length > 0)
				{
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					int dataLength2 = device.FlashKorekcniCitac2.Data.Length;
					byte[] data2 = device.FlashKorekcniCitac2.Data;
					outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222539)) + " " + ResourceString.GetString(ResourceStrings.jj(-103222346)) + ResourceStrings.jj(-103223115));
					for (int row = 0; row <= ((dataLength2 + 1) / 2 - 1) / 8; row++)
					{
						outputTextBox.AppendText(string.Format("\r\n   0x{0:X2}: ", (byte)(row * 16)));
						for (int column = 0; column < 8 && row * 8 + column < (dataLength2 + 1) / 2; column++)
						{
							if (row * 8 * 2 + column * 2 + 1 == dataLength2)
							{
								outputTextBox.AppendText(string.Format(" [{0:D3}]", data2[row * 8 * 2 + column * 2]));
							}
							else
							{
								outputTextBox.AppendText(string.Format(" [{0:D3},{1:D3}]", data2[row * 8 * 2 + column * 2], data2[row * 8 * 2 + column * 2 + 1]));
							}
						}
						outputTextBox.AppendText("\r\n");
					}
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					if (treeStructure.ConstParam.UmiBytPlynomer)
					{
						if (correction2.tableActive)
						{
							outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222297)) + "\r\n");
						}
						else if (correction2.tabKoef.Count > 0)
						{
							AppendPolynomial2Info(ResourceStrings.jj(-103222307), correction2);
							AppendTabKoefTable(correction2);
						}
						else
						{
							AppendPolynomial2Info(ResourceStrings.jj(-103222473), correction2);
						}
					}
					else if (correction2.tableActive)
					{
						outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222297)) + "\r\n");
					}
					else if (correction2.tabKoef.Count > 0)
					{
						AppendPolynomial1Info(ResourceStrings.jj(-103222431), correction2);
						AppendTabKoefTable(correction2);
					}
					else
					{
						AppendPolynomial1Info(ResourceStrings.jj(-103222437), correction2);
					}
				}
				// For Typ96 the correction1 summary is printed whether or not its flash block had
				// data. The null-conditional on tabKoef lets a default struct fall through to the
				// info-only branch.
				if (selectedNode.Tag.Typ == Typ96)
				{
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					if (correction1.tableActive)
					{
						outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222297)) + "\r\n");
					}
					else if (correction1.tabKoef?.Count > 0)
					{
						AppendPolynomial1Info(ResourceStrings.jj(-103222431), correction1);
						AppendTabKoefTable(correction1);
					}
					else
					{
						AppendPolynomial1Info(ResourceStrings.jj(-103222437), correction1);
					}
				}
				// Encoder lines are printed for these types when either Namur holds entries.
				// Together with the check above, this line puts two line breaks before the header
				// whenever text already exists. Lines within one list are appended with no
				// separator between them.
				if (Enums.In(selectedNode.Tag.Typ, Typ98, Typ140, Typ155) && (device.Namur1?.InformaceEnkoderList.Count > 0 || device.Namur2?.InformaceEnkoderList.Count > 0))
				{
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					outputTextBox.AppendText(outputTextBox.Text.Length > 0 ? "\r\n" : string.Empty);
					outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222539)) + " " + ResourceString.GetString(ResourceStrings.jj(-103223167)) + ":\r\n");
					if (device.Namur1 != null)
					{
						foreach (string encoderLine in device.Namur1.InformaceEnkoderList)
						{
							outputTextBox.AppendText(encoderLine);
						}
					}
					if (device.Namur2?.InformaceEnkoderList.Count > 0)
					{
						outputTextBox.AppendText("\r\n");
						outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222539)) + " " + ResourceString.GetString(ResourceStrings.jj(-103223167)) + ":\r\n");
						foreach (string encoderLine in device.Namur2.InformaceEnkoderList)
						{
							outputTextBox.AppendText(encoderLine);
						}
					}
				}
				// For Typ99, each SCR encoder line is followed by its own line break.
				if (selectedNode.Tag.Typ == Typ99 && !device.SCR.IsEmpty() && device.SCR.InformaceEnkoderList.Count > 0)
				{
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					outputTextBox.AppendText(ResourceString.GetString(ResourceStrings.jj(-103222539)) + " " + ResourceString.GetString(ResourceStrings.jj(-103223061)) + ":\r\n");
					for (int index = 0; index < device.SCR.InformaceEnkoderList.Count; index++)
					{
						outputTextBox.AppendText(device.SCR.InformaceEnkoderList[index] + "\r\n");
					}
				}
				if (device.Klavesnice?.Data?.Length > 0)
				{
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					// The keyboard line is one resource format filled with FW, CRC and Id, in that
					// order.
					outputTextBox.AppendText(string.Format(ResourceString.GetString(ResourceStrings.jj(-103223053)), device.Klavesnice.FW, device.Klavesnice.CRC, device.Klavesnice.Id));
				}
				if (CommonParam.jeZarizeniTypHW_E3(selectedNode.Tag) && treeStructure.ZarizeniHW.KonfiguraceModulu?.Moduly.Count > 0)
				{
					if (outputTextBox.Text.Length > 0)
					{
						outputTextBox.AppendText("\r\n");
					}
					// For E3 hardware with configured modules, the module configuration is
					// rendered as text for the system's type and appended as it is.
					string text = treeStructure.ZarizeniHW.KonfiguraceModulu.ToString(treeStructure.SystemData.Typ);
					outputTextBox.AppendText(text);
				}
			}
		}

		/// <summary>
		/// Only the listed types are affected. For them Read is enabled when the grid has rows and
		/// Bit_ZakladniVelicina is clear, a metrology key is present, or dqx is set; other types keep the state the
		/// constructor set.
		/// </summary>
		internal void UpdateButtonStates()
		{
			switch (selectedNode.Tag.Typ)
			{
			case Typ26:
			case Typ37:
			case Typ38:
			case Typ129:
			case Typ132:
			case Typ150:
				readButton.IsEnabled = analogDataGrid.Items.Count > 0 && (!((ZARIZENIDATA)selectedNode.Tag).Bit_ZakladniVelicina || HaspInfo.jeMetrologickyKlic || mainWindow.MainDetail.dqx);
				break;
			}
		}

		/// <summary>
		/// The log text is built from parameterDictionary. String values become key=value lines. A
		/// List&lt;object&gt; value becomes a key line followed by its entries, numbered from 0: a
		/// dictionary entry adds one indented key=value line per pair, and any other entry adds
		/// INDEX=n=[value. A value of any other type adds only a blank line. An empty dictionary
		/// produces an empty message, which triggers the first fallback text.
		/// </summary>
		private void OnCopyButtonClick(object sender, RoutedEventArgs e)
		{
			int index = 0;
			if (parameterDictionary != null)
			{
				string message = string.Empty;
				foreach (KeyValuePair<string, object> item in parameterDictionary)
				{
					if (item.Value is string)
					{
						message = message + item.Key + "=" + item.Value?.ToString() + "\r\n";
					}
					if (item.Value is List<object>)
					{
						// The index restarts at 0 for each list, so entries are numbered within
						// their own list.
						index = 0;
						message = message + item.Key + "\r\n";
						foreach (object entry in (List<object>)item.Value)
						{
							if (entry is Dictionary<string, object>)
							{
								message = message + "INDEX=" + index++ + ResourceStrings.jj(-103268026);
								foreach (KeyValuePair<string, object> pair in (Dictionary<string, object>)entry)
								{
									message = message + " " + pair.Key + "=" + pair.Value.ToString() + "\r\n";
								}
								message += "\r\n";
							}
							else
							{
								message = message + "INDEX=" + index++ + "=[" + entry.ToString() + "\r\n";
							}
						}
						message += "\r\n";
					}
					if (!(item.Value is string) && !(item.Value is List<object>))
					{
						message += "\r\n";
					}
				}
				if (message != string.Empty)
				{
					mainWindow.ShowLogMessage(message);
				}
				else
				{
					mainWindow.ShowLogMessage("V tomto přístroji není žádný čip");
				}
			}
			else
			{
				mainWindow.ShowLogMessage("Pro toto zařízení není definované uložení parametrů");
			}
		}

		/// <summary>
		/// A FLASHKOREKCEPLYNOMERU_1 fills only the common fields, leaving polynomialType, digit,
		/// digitRatio and correctionDigit at zero. Any other subclass is cast to
		/// FLASHKOREKCEPLYNOMERU_2, which also copies those fields. tableActive is true whenever
		/// TabulkaPlatna differs from the value compared here.
		/// </summary>
		internal PolynomialCorrection CreateCorrectionData(FLASHKOREKCEPLYNOMERU flash)
		{
			PolynomialCorrection result = default(PolynomialCorrection);
			if (flash is FLASHKOREKCEPLYNOMERU_1)
			{
				FLASHKOREKCEPLYNOMERU_1 flash1 = (FLASHKOREKCEPLYNOMERU_1)flash;
				result.tableActive = flash1.TabulkaPlatna != 165;
				result.tabKoef = flash1.TabKoef;
				result.serialNumberText = flash1.VyrobniCisloPlynomeruText;
				result.certificateNumber = flash1.CisloCertifikatu;
				result.correctionMethod = flash1.CorrectionMethod;
				result.qMin = flash1.QMin;
				result.qMax = flash1.QMax;
			}
			else
			{
				FLASHKOREKCEPLYNOMERU_2 flash2 = (FLASHKOREKCEPLYNOMERU_2)flash;
				result.tableActive = flash2.TabulkaPlatna != 165;
				result.tabKoef = flash2.TabKoef;
				result.serialNumberText = flash2.VyrobniCisloPlynomeruText;
				result.certificateNumber = flash2.CisloCertifikatu;
				result.correctionMethod = flash2.CorrectionMethod;
				result.polynomialType = flash2.TypPlynomeru;
				result.digit = flash2.Digit;
				result.digitRatio = flash2.KorekceDigit / flash2.Digit;
				result.correctionDigit = flash2.KorekceDigit;
				result.qMin = flash2.QMin;
				result.qMax = flash2.QMax;
			}
			return result;
		}

		internal void AppendPolynomial1Info(string resourceKey, PolynomialCorrection correction)
		{
			// The resource format receives five arguments in this order: serial text, certificate
			// number, correction method, qMin, then qMax. Its placeholders must follow that order.
			outputTextBox.AppendText(string.Format(ResourceString.GetString(resourceKey), correction.serialNumberText, correction.certificateNumber, correction.correctionMethod, correction.qMin, correction.qMax));
		}

		internal void AppendPolynomial2Info(string resourceKey, PolynomialCorrection correction)
		{
			// This format receives nine arguments. The sixth is recomputed here as correctionDigit
			// / digit, and the stored digitRatio field is not used for it.
			outputTextBox.AppendText(string.Format(ResourceString.GetString(resourceKey), correction.serialNumberText, correction.certificateNumber, correction.correctionMethod, correction.polynomialType, correction.digit, correction.correctionDigit / correction.digit, correction.correctionDigit, correction.qMin, correction.qMax));
		}

		internal void AppendTabKoefTable(PolynomialCorrection correction)
		{
			for (int i = 0; i < correction.tabKoef.Count; i++)
			{
				// One formatted line is written per tabKoef entry, with q as the first argument
				// and k as the second.
				outputTextBox.AppendText(string.Format(ResourceStrings.jj(-103222791), correction.tabKoef[i].q, correction.tabKoef[i].k));
			}
		}

		/// <summary>
		/// The table has six typed columns, and the last one holds the ANALOGDATA object itself,
		/// which ReadSelectedAnalog reads back. A child node gets a row only when its tag is
		/// VELICINADATA, its type is not Typ50, and a module is found. For Typ149 no rows are ever
		/// added.
		/// </summary>
		internal void PopulateAnalogGrid()
		{
			analogTable = new DataTable();
			mainWindow.AddTypedColumn(analogTable, ResourceStrings.jj(-103227156), ResourceStrings.jj(-103275585));
			mainWindow.AddTypedColumn(analogTable, ResourceStrings.jj(-103222845), ResourceStrings.jj(-103275606));
			mainWindow.AddTypedColumn(analogTable, ResourceStrings.jj(-103222817), ResourceStrings.jj(-103275585));
			mainWindow.AddTypedColumn(analogTable, ResourceStrings.jj(-103222997), ResourceStrings.jj(-103223919));
			mainWindow.AddTypedColumn(analogTable, ResourceStrings.jj(-103222991), ResourceStrings.jj(-103223919));
			mainWindow.AddTypedColumn(analogTable, ResourceStrings.jj(-103267737), ResourceStrings.jj(-103223036));
			for (int i = 0; i < selectedNode.Nodes.Count; i++)
			{
				if (selectedNode.Nodes[i].Tag is ANALOGDATA && selectedNode.Nodes[i].Tag.Typ != Typ50)
				{
					TreeNodeStructure node = selectedNode.Nodes[i];
					DataRow row = analogTable.NewRow();
					EntityModul module = ElgasIIDriver.NajdiModul((ANALOGDATA)selectedNode.Nodes[i].Tag);
					if (module != null && selectedNode.Nodes[i].Tag is VELICINADATA)
					{
						// These start at 1 and 0, so a row shows these defaults when
						// GetDigitOffset leaves them unchanged.
						float digit = 1f;
						float offset = 0f;
						module.GetDigitOffset((VELICINADATA)selectedNode.Nodes[i].Tag, ref digit, ref offset);
						row[ResourceStrings.jj(-103227156)] = CommonParam.dejOznaceniKoncovka((OBJEKTCISLODATA)(ANALOGDATA)node.Tag);
						row[ResourceStrings.jj(-103222845)] = ((VELICINADATA)(ANALOGDATA)node.Tag).Vstup + 1;
						row[ResourceStrings.jj(-103222817)] = ((OBJEKTCISLODATA)(ANALOGDATA)node.Tag).Nazev;
						row[ResourceStrings.jj(-103267737)] = node.Tag;
						row[ResourceStrings.jj(-103222997)] = digit;
						row[ResourceStrings.jj(-103222991)] = offset;
						if (selectedNode.Tag.Typ != Typ149)
						{
							analogTable.Rows.Add(row);
						}
					}
				}
			}
			analogDataGrid.ItemsSource = new DataView(analogTable);
			// Selecting the first row gives ReadSelectedAnalog a selected item. With no rows,
			// nothing is selected.
			analogDataGrid.SelectedIndex = 0;
		}

		/// <summary>
		/// This is a value type that CreateCorrectionData fills. Each assignment copies the fields,
		/// although tabKoef still refers to the same list.
		/// </summary>
		public struct PolynomialCorrection
		{
			/// <summary>
			/// When true, the dump shows only a fixed message for this correction, with no
			/// coefficients or info block.
			/// </summary>
			public bool tableActive;

			/// <summary>
			/// This holds the q and k pairs printed by AppendTabKoefTable. It is null in a default
			/// struct, one built when no flash block existed.
			/// </summary>
			public List<FLASHKOREKCEPLYNOMERU.TABKOEF> tabKoef;

			public string serialNumberText;

			public string certificateNumber;

			public byte correctionMethod;

			public byte polynomialType;

			/// <summary>
			/// This is set only from a FLASHKOREKCEPLYNOMERU_2 block, and is zero otherwise.
			/// </summary>
			public double digitRatio;

			/// <summary>
			/// Both digit and correctionDigit are zero for a FLASHKOREKCEPLYNOMERU_1 block.
			/// AppendPolynomial2Info divides correctionDigit by digit.
			/// </summary>
			public double digit;

			public double correctionDigit;

			public float qMin;

			public float qMax;
		}
	}
}
