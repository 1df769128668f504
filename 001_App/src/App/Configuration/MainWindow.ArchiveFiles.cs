/*
 * Helpers on the main window for archive handling and display. They build the fixed list of
 * archive read requests, move and rename the device's data file into the data folder, and parse a
 * chosen firmware archive through Norm before moving it into ArchivNormovanych. They also zip a
 * folder tree, fill and select combo boxes from DataTable rows, and turn tables, SCADA records and
 * GPRS modem data into text for the log. Feature checks read the HASP key flags and, for one
 * feature, the first row of ArchiveTable2, which the two int readers at the end also use. Every
 * file-moving method builds paths by concatenating onto DataFolder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Security;
using CommonCore.Properties;
using AHoHASP;
using GPRSNorm;


namespace App.Configuration
{
	public sealed partial class MainWindow : Window, IComponentConnector
	{
		/// <summary>
		/// Role key values that IsFeatureEnabled compares against HASP.HaspInfo.RoleKlic after
		/// casting it to int.
		/// </summary>
		private const int RoleKeyUpdate = 1312;
		private const int RoleKeyFtd2xx = 1557;
		private const int RoleKeyFtd2xx2020 = 1558;

		/// <summary>
		/// Returns nine requests, each pairing one single-bit SUB_COMMAND value with an ARCHIVETYPE
		/// and a default Cas_Od_Do time range. Callers get them in the order they are added here.
		/// </summary>
		internal List<ViewModes.ArchiveRequest> BuildArchiveRequests()
		{
			List<ViewModes.ArchiveRequest> list = new List<ViewModes.ArchiveRequest>();
			ViewModes.ArchiveRequest cNCICtypRecord = new ViewModes.ArchiveRequest();
			cNCICtypRecord.kcq = (SUB_COMMAND)8;
			cNCICtypRecord.kcp = (ARCHIVETYPE)1;
			cNCICtypRecord.kcr = default(Cas_Od_Do);
			list.Add(cNCICtypRecord);
			ViewModes.ArchiveRequest cNCICtypRecord2 = new ViewModes.ArchiveRequest();
			cNCICtypRecord2.kcq = (SUB_COMMAND)16;
			cNCICtypRecord2.kcp = (ARCHIVETYPE)3;
			cNCICtypRecord2.kcr = default(Cas_Od_Do);
			list.Add(cNCICtypRecord2);
			ViewModes.ArchiveRequest cNCICtypRecord3 = new ViewModes.ArchiveRequest();
			cNCICtypRecord3.kcq = (SUB_COMMAND)32;
			cNCICtypRecord3.kcp = (ARCHIVETYPE)4;
			cNCICtypRecord3.kcr = default(Cas_Od_Do);
			list.Add(cNCICtypRecord3);
			ViewModes.ArchiveRequest cNCICtypRecord4 = new ViewModes.ArchiveRequest();
			cNCICtypRecord4.kcq = (SUB_COMMAND)4096;
			cNCICtypRecord4.kcp = (ARCHIVETYPE)9;
			cNCICtypRecord4.kcr = default(Cas_Od_Do);
			list.Add(cNCICtypRecord4);
			ViewModes.ArchiveRequest cNCICtypRecord5 = new ViewModes.ArchiveRequest();
			cNCICtypRecord5.kcq = (SUB_COMMAND)128;
			cNCICtypRecord5.kcp = (ARCHIVETYPE)0;
			cNCICtypRecord5.kcr = default(Cas_Od_Do);
			list.Add(cNCICtypRecord5);
			ViewModes.ArchiveRequest cNCICtypRecord6 = new ViewModes.ArchiveRequest();
			cNCICtypRecord6.kcq = (SUB_COMMAND)64;
			cNCICtypRecord6.kcp = (ARCHIVETYPE)2;
			cNCICtypRecord6.kcr = default(Cas_Od_Do);
			list.Add(cNCICtypRecord6);
			ViewModes.ArchiveRequest cNCICtypRecord7 = new ViewModes.ArchiveRequest();
			cNCICtypRecord7.kcq = (SUB_COMMAND)2048;
			cNCICtypRecord7.kcp = (ARCHIVETYPE)8;
			cNCICtypRecord7.kcr = default(Cas_Od_Do);
			list.Add(cNCICtypRecord7);
			ViewModes.ArchiveRequest cNCICtypRecord8 = new ViewModes.ArchiveRequest();
			cNCICtypRecord8.kcq = (SUB_COMMAND)8192;
			cNCICtypRecord8.kcp = (ARCHIVETYPE)10;
			cNCICtypRecord8.kcr = default(Cas_Od_Do);
			list.Add(cNCICtypRecord8);
			ViewModes.ArchiveRequest cNCICtypRecord9 = new ViewModes.ArchiveRequest();
			cNCICtypRecord9.kcq = (SUB_COMMAND)1024;
			cNCICtypRecord9.kcp = (ARCHIVETYPE)5;
			cNCICtypRecord9.kcr = default(Cas_Od_Do);
			list.Add(cNCICtypRecord9);
			return list;
		}

		/// <summary>
		/// Trims every column name in place and returns the same instance. DataColumnCollection
		/// rejects duplicate names regardless of case, so if trimming makes two names equal ("Name
		/// " and "Name"), it throws DuplicateNameException.
		/// </summary>
		internal DataTable TrimColumnNames(DataTable dataTable)
		{
			foreach (DataColumn col in dataTable.Columns)
			{
				col.ColumnName = col.ColumnName.Trim();
			}
			return dataTable;
		}

		/// <summary>
		/// Selects the first item whose text equals the row's port exactly (the columns are those
		/// SettingsWindow.SaveFormValues stores each combo under). If nothing matches, the current
		/// selection is left as it was. i must be a valid row index.
		/// </summary>
		internal void SelectComboItemExact(ComboBox x_ammeter, DataTable temp_Table, int i)
		{
			for (int l = 0; l < x_ammeter.Items.Count; l++)
			{
				if (x_ammeter.Items[l].ToString() == DataRowExtensions.Field<string>(temp_Table.Rows[i], ResourceStrings.jj(-103253014)))
				{
					x_ammeter.SelectedIndex = l;
					break;
				}
			}
		}

		/// <summary>
		/// Same matching as SelectComboItemExact, but reads a different column of row i. A null
		/// field never equals an item's text, so the selection stays unchanged.
		/// </summary>
		internal void SelectComboItemAlternate(ComboBox x_ammeter, DataTable temp_Table, int i)
		{
			for (int l = 0; l < x_ammeter.Items.Count; l++)
			{
				if (x_ammeter.Items[l].ToString() == DataRowExtensions.Field<string>(temp_Table.Rows[i], ResourceStrings.jj(-103253220)))
				{
					x_ammeter.SelectedIndex = l;
					break;
				}
			}
		}

		/// <summary>
		/// Same as the other exact-match selectors, reading a third column. The first match wins
		/// and the loop stops; with no match the current selection is kept.
		/// </summary>
		internal void SelectComboItemThird(ComboBox x_ammeter, DataTable temp_Table, int i)
		{
			for (int l = 0; l < x_ammeter.Items.Count; l++)
			{
				if (x_ammeter.Items[l].ToString() == DataRowExtensions.Field<string>(temp_Table.Rows[i], ResourceStrings.jj(-103253138)))
				{
					x_ammeter.SelectedIndex = l;
					break;
				}
			}
		}

		/// <summary>
		/// Compares case-insensitively via ToUpper. A null value throws.
		/// </summary>
		internal void SelectComboItemIgnoreCase(ComboBox x_ammeter, DataTable temp_Table, int i)
		{
			for (int l = 0; l < x_ammeter.Items.Count; l++)
			{
				if (x_ammeter.Items[l].ToString().ToUpper()  == DataRowExtensions.Field<string>(temp_Table.Rows[i], ResourceStrings.jj(-103253126)).ToUpper())
				{
					x_ammeter.SelectedIndex = l;
					break;
				}
			}
		}

		/// <summary>
		/// Returns the ElgasIIDevice held by whichever of four holder types _mainObj is, checked in
		/// this order. An ElgasIIDriver is reached through its requestFactory. A null argument or
		/// any other type fails every `is` test and yields null.
		/// </summary>
		internal ElgasIIDevice ResolveDevice(object _mainObj)
		{
			bool flag = _mainObj is DeviceCommandExecutor;
			if (flag)
			{
				return ((DeviceCommandExecutor)_mainObj).elgasIIDevice;
			}
			bool flag2 = _mainObj is ElgasIIDriver;
			if (flag2)
			{
				return ((ElgasIIDriver)_mainObj).requestFactory.elgasIIDevice;
			}
			bool flag3 = _mainObj is ElgasSecurity;
			if (flag3)
			{
				return ((ElgasSecurity)_mainObj).elgasIIDevice;
			}
			bool flag4 = _mainObj is ElgasIIRequestFactory;
			ElgasIIDevice result;
			if (flag4)
			{
				result = ((ElgasIIRequestFactory)_mainObj).elgasIIDevice;
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// DeviceDriver must be an ElgasIIDriver, or the casts throw. A non-empty nameDT means a
		/// data file is present, so its fullNameDT is moved rather than copied.
		/// </summary>
		internal void ArchiveImportedFile(bool pCitelnostVNormovaciCasti, bool pPouzeJmenoDT)
		{
			bool flag = ((ElgasIIDriver)this.DeviceDriver).requestFactory.elgasIIDevice.souborDT.nameDT != string.Empty;
			if (flag)
			{
				string source = ((ElgasIIDriver)this.DeviceDriver).requestFactory.elgasIIDevice.souborDT.fullNameDT;
				string text = Path.GetFileNameWithoutExtension(source);
				string extension = Path.GetExtension(source);
				string text2 = string.Empty;
				bool flag2 = pCitelnostVNormovaciCasti;
				if (flag2)
				{
					// The subfolder is created first so File.Move has a destination;
					// CreateDirectory does nothing if it already exists. Because DataFolder is
					// concatenated directly, it needs a trailing separator for "1" to become a
					// subfolder.
					Directory.CreateDirectory(this.DataFolder + "1");
					// Example: fullNameDT "C:\in\abc.dat" becomes DataFolder + "1\abc_" +
					// FormatDateLong(now) + ".dat". The original extension is kept after the
					// timestamp.
					text2 = this.DataFolder + "1\\" + text + "_" + this.FormatDateLong(DateTime.Now) + extension;
				}
				else
				{
					text2 = this.DataFolder + text + "_" + this.FormatDateLong(DateTime.Now) + extension;
				}
				File.Move(source, text2);
				// The success notice with the new path appears only when the second flag is set.
				// Without it the move happens silently.
				bool flag3 = pPouzeJmenoDT;
				if (flag3)
				{
					this.NotifyExportResult(text2, CommonCore.Properties.Resources.sPrikazProveden);
				}
			}
			else
			{
				this.ShowLogMessage(CommonCore.Properties.Resources.sNenalezeno + " " + CommonCore.Properties.Resources.sVyrobniC);
			}
		}

		internal BitmapImage LoadBitmap(string s)
		{
			return new BitmapImage(new Uri("pack://siteoforigin:,,,/" + s));
		}

		/// <summary>
		/// File.Create overwrites any existing archive at destinationArchiveFileName. The wait
		/// cursor is cleared on both the success and the exception path, so no path leaves it
		/// stuck. Disposing the ZipArchive before the stream writes out the central directory.
		/// </summary>
		private void ExportArchiveZip(string path, string destinationArchiveFileName)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				using (FileStream zipToOpen = File.Create(destinationArchiveFileName))
				{
					using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Create))
					{
						this.AddDirectoryToZip(path, archive, path);
					}
				}
				Mouse.OverrideCursor = null;
				this.ShowLogMessage("Vytvoreno. Archiv se nachazi v adresari aplikace.");
			}
			catch (Exception ex)
			{
				Mouse.OverrideCursor = null;
				this.ShowErrorMessage(string.Concat("Chyba při vytvoření komprimovaného souboru:\r\n", ex.Message));
			}
		}

		/// <summary>
		/// Adds every file under path recursively, keeping basicPath fixed so entry names stay
		/// relative to the top folder. Directories without files produce no entry.
		/// </summary>
		private void AddDirectoryToZip(string path, ZipArchive archive, string basicPath)
		{
			string[] files = Directory.GetFiles(path);
			foreach (string fileName in files)
			{
				// The +1 skips the separator after basicPath. Example: basicPath "C:\d" and file
				// "C:\d\sub\a.txt" give "sub\a.txt", stored as "normovaci_cast\sub\a.txt".
				string entryName = fileName.Substring(basicPath.Length + 1);
				ZipArchiveEntry entry = archive.CreateEntry(Path.Combine("normovaci_cast", entryName));
				using (Stream destination = entry.Open())
				{
					using (FileStream source = File.OpenRead(fileName))
					{
						source.CopyTo(destination);
					}
				}
			}
			string[] dirs = Directory.GetDirectories(path);
			foreach (string dir in dirs)
			{
				this.AddDirectoryToZip(dir, archive, basicPath);
			}
		}

		/// <summary>
		/// Sets both text boxes from the template index: 1, 4 and 5 give 20/10; 3 and 6 give 90/10;
		/// 0 and 2 give 10/10. Any other index leaves the boxes as they were.
		/// </summary>
		internal void SetStatusTexts(int _selectedTemplate, TextBox _p_ammeterNumber, TextBox _zn_ammeterNumber)
		{
			switch (_selectedTemplate)
			{
			case 1:
			case 4:
			case 5:
				_p_ammeterNumber.Text = "20";
				_zn_ammeterNumber.Text = "10";
				break;
			case 3:
			case 6:
				_p_ammeterNumber.Text = "90";
				_zn_ammeterNumber.Text = "10";
				break;
			case 0:
			case 2:
				_p_ammeterNumber.Text = "10";
				_zn_ammeterNumber.Text = "10";
				break;
			}
		}

		/// <summary>
		/// Builds one log message for all items, with a numbered header per item and a blank line
		/// between items.
		/// </summary>
		internal void ShowScadaItems(SCADA pScadaList)
		{
			SCADA_item sCADA_item = default(SCADA_item);
			bool flag = default(bool);
			string text = string.Empty;
			int num = 0;
			foreach (SCADA_item item in pScadaList.Items)
			{
				sCADA_item = item;
				num++;
				flag = (num > 1);
				if (flag)
				{
					text += "\r\n\r\n";
				}
				text = text + "Záznam GSM datové SCADA-části - " + num.ToString() + " z 10 :\r\n";
				foreach (KeyValuePair<string, object> item2 in (Dictionary<string, object>)((EntityFabric)sCADA_item).ToDictionary())
				{
					// Only string values and lists are printed; values of any other type are
					// skipped.
					if (item2.Value is string)
					{
						text = text + item2.Key + ": " + item2.Value + "\r\n";
					}
					if (item2.Value is List<object>)
					{
						text = text + item2.Key + ":\r\n";
						foreach (object item3 in (List<object>)item2.Value)
						{
							// Within a list, only dictionary elements are printed, one
							// tab-indented line per key. A null value there throws at ToString.
							if (item3 is Dictionary<string, object>)
							{
								foreach (KeyValuePair<string, object> item4 in (Dictionary<string, object>)item3)
								{
									text = text + "\t" + item4.Key + ": " + item4.Value.ToString() + "\r\n";
								}
							}
						}
						text += "\r\n";
					}
				}
			}
			this.ShowLogMessage(text);
		}

		/// <summary>
		/// Appends ten items numbered from _pPocetKrokuLC up to _pPocetKrokuLC + 9. Existing items
		/// are not cleared. Example: start 5 with text " x" gives "5 x" through "14 x".
		/// </summary>
		internal void FillComboItems(ComboBox _selectedLogCh, int _pPocetKrokuLC, string _pCelkemKroků)
		{
			int num = default(int);
			for (int i = 0; i < 10; i++)
			{
				ComboBoxItem comboBoxItem = new ComboBoxItem();
				ComboBoxItem obj = comboBoxItem;
				int arg = _pPocetKrokuLC + i;
				num = arg;
				obj.Content = num.ToString() + _pCelkemKroků;
				// Tag keeps the number as an int so callers can read it without parsing the
				// displayed text.
				comboBoxItem.Tag = _pPocetKrokuLC + i;
				_selectedLogCh.Items.Add(comboBoxItem);
			}
		}

		/// <summary>
		/// Values 0 and 5 are always on, and any value without a case is off. Values 1 to 4 need a
		/// factory key. Value 6 needs a development or test key. Value 7 also allows RoleKeyUpdate,
		/// and value 8 allows the USA flag or either FTD2XX role key.
		/// </summary>
		internal bool IsFeatureEnabled(ViewModes.FeatureKind mode)
		{
			bool result;
			switch (mode)
			{
			default:
				result = false;
				break;
			case (ViewModes.FeatureKind)0:
			case (ViewModes.FeatureKind)5:
				result = true;
				break;
			case (ViewModes.FeatureKind)1:
			case (ViewModes.FeatureKind)2:
			case (ViewModes.FeatureKind)3:
			case (ViewModes.FeatureKind)4:
				result = HASP.HaspInfo.jeTovarniKlic;
				break;
			case (ViewModes.FeatureKind)6:
				result = (HASP.HaspInfo.Je_VYVOJ_SW || HASP.HaspInfo.Je_TESTOVACI);
				break;
			case (ViewModes.FeatureKind)7:
				result = (HASP.HaspInfo.Je_VYVOJ_SW || HASP.HaspInfo.Je_TESTOVACI || (int)HASP.HaspInfo.RoleKlic == RoleKeyUpdate);
				break;
			case (ViewModes.FeatureKind)8:
				result = (HASP.HaspInfo.Je_USA_spoluprace || (int)HASP.HaspInfo.RoleKlic == RoleKeyFtd2xx || (int)HASP.HaspInfo.RoleKlic == RoleKeyFtd2xx2020);
				break;
			case (ViewModes.FeatureKind)9:
				// This reads only when the key is a factory key, because && stops early.
				// ArchiveTable2 then needs at least one row and an int column of the maintenance window's sort choice.
				result = (HASP.HaspInfo.jeTovarniKlic && DataRowExtensions.Field<int>(this.ArchiveTable2.Rows[0], ResourceStrings.jj(-103275545)) == 2);
				break;
			}
			return result;
		}

		/// <summary>
		/// Returns an empty string for a null table or one without columns. Each column width is
		/// the longest of its name and cell texts, plus two spaces of padding.
		/// </summary>
		public string FormatTableAsText(DataTable dataTable)
		{
			string result;
			if (dataTable == null || dataTable.Columns.Count == 0)
			{
				result = string.Empty;
			}
			else
			{
				int[] array = new int[dataTable.Columns.Count];
				for (int i = 0; i < dataTable.Columns.Count; i++)
				{
					array[i] = dataTable.Columns[i].ColumnName.Length;
				}
				foreach (DataRow dataRow in dataTable.Rows)
				{
					for (int j = 0; j < dataTable.Columns.Count; j++)
					{
						// DBNull cells print as an empty string, so they count as length 0.
						// Example: column "Id" with values "7" and "123" gets width 3 and is
						// padded to 5 characters.
						int length = dataRow[j].ToString().Length;
						if (length > array[j])
						{
							array[j] = length;
						}
					}
				}
				StringBuilder stringBuilder = new StringBuilder();
				for (int k = 0; k < dataTable.Columns.Count; k++)
				{
					stringBuilder.Append(dataTable.Columns[k].ColumnName.PadRight(array[k] + 2));
				}
				stringBuilder.AppendLine();
				for (int l = 0; l < dataTable.Columns.Count; l++)
				{
					// The dash row matches the padded widths exactly, so the rule lines up under
					// each header.
					stringBuilder.Append(new string('-', array[l] + 2));
				}
				stringBuilder.AppendLine();
				foreach (DataRow dataRow2 in dataTable.Rows)
				{
					for (int m = 0; m < dataTable.Columns.Count; m++)
					{
						stringBuilder.Append(dataRow2[m].ToString().PadRight(array[m] + 2));
					}
					stringBuilder.AppendLine();
				}
				result = stringBuilder.ToString();
			}
			return result;
		}

		/// <summary>
		/// The layout starts at Start 30 and Length 50. A record with Verze above 2 moves Start to
		/// 50 and also gets the six battery lines at the end; both decisions use the same test.
		/// </summary>
		public string BuildGprsReport(REGISTRACEGPRSDATA pModemInfo)
		{
			ReportLayout layout = default(ReportLayout);
			layout.Buffer = new StringBuilder();
			layout.Start = 30;
			layout.Length = 50;
			bool flag = pModemInfo.Verze > 2;
			if (flag)
			{
				layout.Start = 50;
				layout.Length = 50;
			}
			AppendPaddedLine(CommonCore.Properties.Resources.sIdentifikaceStanice, pModemInfo.NazevStanice, ref layout);
			AppendPaddedLine(CommonCore.Properties.Resources.sVyrobniCisloPristroje, pModemInfo.VyrobniCisloPristroje.ToString(), ref layout);
			AppendPaddedLine(CommonCore.Properties.Resources.sVerzeFW + " " + CommonCore.Properties.Resources.sModem + ":", pModemInfo.VerzeFWModem, ref layout);
			AppendPaddedLine(CommonCore.Properties.Resources.sLokalniIP + " " + CommonCore.Properties.Resources.sPraveTed + ":", pModemInfo.LocalIP, ref layout);
			AppendPaddedLine(CommonCore.Properties.Resources.sIdSim, pModemInfo.ID_SIM, ref layout);
			AppendPaddedLine(CommonCore.Properties.Resources.sIdModem, pModemInfo.ID_Modem, ref layout);
			// Values are formatted with one decimal in the current culture, so a signal of 57
			// prints as "57.0%".
			float num3 = (float)pModemInfo.SilaSignalu;
			AppendPaddedLine(CommonCore.Properties.Resources.sLastGSMpower, num3.ToString("F1") + "%", ref layout);
			num3 = (float)pModemInfo.BatCapacityModem;
			AppendPaddedLine(CommonCore.Properties.Resources.sModemBaterieKapacita, num3.ToString("F1") + "%", ref layout);
			num3 = pModemInfo.BatVoltageModem;
			AppendPaddedLine(CommonCore.Properties.Resources.sModemBaterieNapeti, num3.ToString("F1") + " [V]", ref layout);
			// Error value 0 prints a fixed text. Otherwise the line shows the numeric byte, the
			// enum name and LastErrTime.
			bool flag2 = pModemInfo.LastErr == (MODEM_ERROR)0;
			if (flag2)
			{
				AppendPaddedLine(CommonCore.Properties.Resources.sPosledniChyba, "ZADNA X", ref layout);
			}
			else
			{
				AppendPaddedLine(CommonCore.Properties.Resources.sPosledniChyba, string.Format("{0}[{1}], casChyby: {2}", (byte)pModemInfo.LastErr, pModemInfo.LastErr, pModemInfo.LastErrTime), ref layout);
			}
			bool flag3 = pModemInfo.Verze > 2;
			if (flag3)
			{
				AppendPaddedLine(CommonCore.Properties.Resources.sModemText_1, pModemInfo.BatCapacityHours.ToString(), ref layout);
				AppendPaddedLine(CommonCore.Properties.Resources.sModemText_2, pModemInfo.BatHours.ToString(), ref layout);
				AppendPaddedLine(CommonCore.Properties.Resources.sModemText_3, pModemInfo.BatCapacityInit.ToString(), ref layout);
				AppendPaddedLine(CommonCore.Properties.Resources.sModemText_4, pModemInfo.BatCapacityHoursModem.ToString(), ref layout);
				AppendPaddedLine(CommonCore.Properties.Resources.sModemText_5, pModemInfo.BatHoursModem.ToString(), ref layout);
				AppendPaddedLine(CommonCore.Properties.Resources.sModemText_6, pModemInfo.BatCapacityInitModem.ToString(), ref layout);
			}
			return layout.Buffer.ToString();
		}

		/// <summary>
		/// Scans every type in the running assembly and its members of every binding, counting
		/// names that start with ZZ0, ZZ1 or ZZ2. It logs the count and returns true only when the
		/// count is above zero.
		/// </summary>
		private bool ReportTrackedMembers()
		{
			int num = 0;
			string text = string.Empty;
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			Type[] types = executingAssembly.GetTypes();
			Type[] array = types;
			foreach (Type type in array)
			{
				if (this.IsTrackedName(type.Name))
				{
					num++;
					text = text + type.Name + "\r\n";
				}
				MemberInfo[] members = type.GetMembers(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				MemberInfo[] array2 = members;
				foreach (MemberInfo memberInfo in array2)
				{
					bool flag = this.IsTrackedName(memberInfo.Name);
					if (flag)
					{
						num++;
						// A matching member adds its declaring type's name to the text, so one
						// type can appear several times.
						text = text + type.Name + "\r\n";
					}
				}
			}
			bool result;
			if (num == 0)
			{
				result = false;
			}
			else
			{
				this.ShowLogMessage("Pocet nalezenych nezname nechtene vashledane veci v sw:" + num.ToString() + "\r\nInfo o nalezenych veci: " + text);
				result = true;
			}
			return result;
		}

		private bool IsTrackedName(string pCesta)
		{
			return pCesta.StartsWith("ZZ0") || pCesta.StartsWith("ZZ1") || pCesta.StartsWith("ZZ2");
		}

		/// <summary>
		/// The dialog opens in DataFolder and shows only .firmware files. Cancel or close returns
		/// false or null, and then nothing is imported.
		/// </summary>
		private void OnBrowseArchiveClick(object sender, RoutedEventArgs e)
		{
			bool checkFileExists = true;
			Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
			openFileDialog.InitialDirectory = this.DataFolder;
			openFileDialog.Filter = "Firmware (*.firmware)|*.firmware";
			bool? flag = openFileDialog.ShowDialog();
			// This is true only when ShowDialog returned true; the local is simply the constant
			// true used in the comparison.
			if ((flag.GetValueOrDefault() == checkFileExists) & flag.HasValue)
			{
				string fileName = Path.GetFullPath(openFileDialog.FileName);
				// An empty name makes the moved file "_" + timestamp + ".firmware" in
				// ArchivNormovanych.
				this.ImportArchiveFile(fileName, string.Empty);
			}
		}

		internal void ImportArchiveFile(string _fileForNormovanni, string _p_NameForDelete)
		{
			Norm norm = new Norm();
			// Only state 0 continues; any other state shows the same error message used when the
			// move fails.
			Norm.State state = norm.ParseCommunicationArchive(800u, true, -1, _fileForNormovanni, true, true);
			bool flag = state == (Norm.State)0;
			if (flag)
			{
				// The parsed file is looked for under ArchivNormovanych and under folder 1, by the
				// same file name, and moved to one timestamped name.
				string text = this.DataFolder + "ArchivNormovanych\\" + Path.GetFileName(_fileForNormovanni);
				string text2 = this.DataFolder + "1\\" + Path.GetFileName(_fileForNormovanni);
				string intoFileName = this.DataFolder + "ArchivNormovanych\\" + _p_NameForDelete + "_" + this.FormatDateLong(DateTime.Now) + ".firmware";
				bool flag2 = File.Exists(text);
				if (flag2)
				{
					File.Move(text, intoFileName);
				}
				bool flag3 = File.Exists(text2);
				if (flag3)
				{
					File.Move(text2, intoFileName);
				}
				// If no candidate existed, the target is missing and the error is shown. Otherwise
				// the moved file is passed to StartProcess.
				bool flag4 = !File.Exists(intoFileName);
				if (flag4)
				{
					this.ShowErrorMessage(CommonCore.Properties.Resources.sChybaOperace + CommonCore.Properties.Resources.sArchivKomunikace + " " + CommonCore.Properties.Resources.sArchiv.ToLower());
				}
				else
				{
					this.StartProcess("- Ne-normovaný firmware:", intoFileName);
				}
			}
			else
			{
				this.ShowErrorMessage(CommonCore.Properties.Resources.sChybaOperace + CommonCore.Properties.Resources.sArchivKomunikace + " " + CommonCore.Properties.Resources.sArchiv.ToLower());
			}
		}

		/// <summary>
		/// Returns 0 when ArchiveTable2 lacks the column. When the column exists, row 0 must exist
		/// and hold a non-null int, or Field&lt;int&gt; throws. It reads the same column that
		/// IsFeatureEnabled checks for value 9.
		/// </summary>
		internal int ReadPrimaryIntValue()
		{
			int result;
			if (this.ArchiveTable2.Columns.Contains(ResourceStrings.jj(-103275545)))
			{
				result = DataRowExtensions.Field<int>(this.ArchiveTable2.Rows[0], ResourceStrings.jj(-103275545));
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Same rules as ReadPrimaryIntValue, but for a second column: 0 when the column is absent,
		/// and row 0 must hold a non-null int otherwise.
		/// </summary>
		internal int ReadSecondaryIntValue()
		{
			int result;
			if (this.ArchiveTable2.Columns.Contains(ResourceStrings.jj(-103275530)))
			{
				result = DataRowExtensions.Field<int>(this.ArchiveTable2.Rows[0], ResourceStrings.jj(-103275530));
			}
			else
			{
				result = 0;
			}
			return result;
		}
	}
}
