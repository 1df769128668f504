/*
 * Helper methods for the main window. Several of them walk the device tree, where the root's
 * children are devices and each device's children are property nodes whose Tag holds typed data.
 * They look up an analog input by number or a quantity by database id, or report controllers whose
 * address differs from a channel list. Others open tabs and dialogs, add DataTable columns, write
 * grid rows from an edit dialog, export a table to Excel and run SQL queries through one
 * QueryTable helper that opens a new connection per call. Access and visibility checks read flags
 * from AHoHASP.HASP.HaspInfo and from the first row of ConfigTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Resources
{
	public sealed partial class MainWindow : Window
	{
		#region Basic Methods

		/// <summary>
		/// Checks each channel whose ModuleName contains a hyphen against the top-level
		/// CONTROLLER_X and CONTROLLER_CC nodes. When a controller has the same serial number but a
		/// different address, it appends that serial, the tree address and the channel address.
		/// Returns the header plus those entries, or an empty string when nothing mismatched, so
		/// callers can test for empty. Assumes tree.Nodes[0] exists.
		/// </summary>
		internal string BuildMismatchReport(TreeStructure tree, ModuleEntry[] channels)
		  {
			string odl = string.Empty;
			string retVal;
			string header = global::App.Resources.Resources.LocalizedText084 + ": " + Strings.Message032() + StringTable.jl(1752816773) + Strings.Text172 + StringTable.jl(1752817561);

			for (int i = 0; i < channels.Length; i++)
			  {
				// The null check must come first so that Contains is never called on a null name;
				// channels without a hyphen are skipped.
				if (channels[i].ModuleName != null && channels[i].ModuleName.Contains("-"))
				  {
					for (int j = 0; j < tree.Nodes[0].Nodes.Count; j++)
					  {//controllers
						if (Telves.Comms.Core.Enums.In(tree.Nodes[0].Nodes[j].Tag.Typ,
							Telves.Comms.Core.Enums.TYP.CONTROLLER_X,
							Telves.Comms.Core.Enums.TYP.CONTROLLER_CC))
						  {
							// The tag is cast to TLAKELGASDATA and to DISPLAYDATA, so a
							// controller-typed tag of any other class throws InvalidCastException.
							if (((TLAKELGASDATA)tree.Nodes[0].Nodes[j].Tag).VyrobniCislo == channels[i].SerialNo && ((DISPLAYDATA)((TLAKELGASDATA)tree.Nodes[0].Nodes[j].Tag)).Adresa != channels[i].Address)
							  {
								odl += "; " + AppResources.Text04 + ": " + ((TLAKELGASDATA)tree.Nodes[0].Nodes[j].Tag).VyrobniCislo
									+ "; " + Strings.Text172 + StringTable.jl(1752816773) + Strings.Label181 + StringTable.jl(1752793624) + ((DISPLAYDATA)((TLAKELGASDATA)tree.Nodes[0].Nodes[j].Tag)).Adresa
									+ "; " + Strings.Text172 + StringTable.jl(1752816773) + global::App.Resources.Resources.GetLocalizedText083() + StringTable.jl(1752793624) + channels[i].Address + "; ";
								// Stops at the first mismatching controller, so each channel adds
								// at most one entry.
								break;
							  }
						  }
					  }
				  }
			  }
			if (odl != string.Empty)
			  {
				retVal = header + odl;
			  }
			else
			  {
				retVal = string.Empty;
			  }
			return retVal;
		  }

		/// <summary>
		/// Returns the Tag of the first property node with ANALOGDATA.Vstup == 3 under the first
		/// device, in tree order, whose Attrib.HardwarePristroje is set. Returns null when nothing
		/// matches, so callers must cast the result and check it for null.
		/// </summary>
		internal object FindPressureInput(TreeStructure tree)
			{
				for (int i = 0; i < tree.Nodes[0].Nodes.Count; i++) 
				{//count Device list
				  if (tree.Nodes[0].Nodes[i].Tag.Attrib.HardwarePristroje) 
					{ // check JE HW
						for (int j = 0; j < tree.Nodes[0].Nodes[i].Nodes.Count; j++) 
						{ // Properties Device
							if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is ANALOGDATA && ((ANALOGDATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag).Vstup == 3) 
							{ // ANALOG DATA - IN3
								return tree.Nodes[0].Nodes[i].Nodes[j].Tag;// Return
							}
						}
					}
				}
				return null;
			}

		/// <summary>
		/// Same search as FindPressureInput, but only under devices of type DI_STATION_P_1 and for
		/// Vstup == 7; returns null if there is none.
		/// </summary>
		internal object FindTemperatureInput(TreeStructure tree)
			{
				for (int i = 0; i < tree.Nodes[0].Nodes.Count; i++) //count Device list
				{
					if (tree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.DI_STATION_P_1)
					{
						for (int j = 0; j < tree.Nodes[0].Nodes[i].Nodes.Count; j++) // Properties Device
						{
							if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is ANALOGDATA && ((ANALOGDATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag).Vstup == 7) // ANALOG DATA - IN7
							{ 
								return tree.Nodes[0].Nodes[i].Nodes[j].Tag; // Return
							}
						}
					}
				}
				return null;
			}

		/// <summary>
		/// Searches AI8_AO6_V2 devices for the analog input whose Vstup equals the channel cast to
		/// byte, so a channel with underlying value 2 matches Vstup 2. Returns null if none
		/// matches.
		/// </summary>
		internal object FindInputByChannel(TreeStructure tree, ConfigTables.InputRef channel)
		  {
			for (int i = 0; i < tree.Nodes[0].Nodes.Count; i++) 
			  {  //count Device list
				if (tree.Nodes[0].Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.AI8_AO6_V2)
				  {
					for (int j = 0; j < tree.Nodes[0].Nodes[i].Nodes.Count; j++) 
					  { // Properties Device
						if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is ANALOGDATA && ((ANALOGDATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag).Vstup == (byte)channel)
						  { // Return
							return tree.Nodes[0].Nodes[i].Nodes[j].Tag;
						  }
					  }
				  }
			  }
			return null;
		  }

		/// <summary>
		/// Creates a styled tab whose Tag keeps the source window and whose Content is that
		/// window's content element. The tab is recorded in tabItems as well as in MainTabs.Items.
		/// The selection then moves to the index held in pendingCount, not necessarily to the new
		/// tab.
		/// </summary>
		internal void AddTab(string header, string name, Window content)
		  {
			TabItem item = new TabItem();
			item.Header = header;
			item.Name = name;
			// FindResource throws if the key is missing; the as cast gives null only when the
			// resource exists but is not a Style.
			item.Style = this.FindResource("TabItemStyle1") as System.Windows.Style;
			item.HeaderTemplate = MainTabs.FindResource("Tab") as DataTemplate;

			tabItems.Add(item);
			MainTabs.Items.Add(item);
			item.Tag = content;
			item.Content = content.Content;
			MainTabs.SelectedIndex = pendingCount;
		  }

		internal void AddColumn(DataTable table, string columnName, string typeName)
		  {
			DataColumn col = new DataColumn();
			// Type.GetType needs a name it can resolve, such as "System.Int32"; types outside
			// mscorlib need an assembly-qualified name; a name it cannot resolve (the hidden-string
			// stand-in's token) gives a column that holds any value.
			col.DataType = System.Type.GetType(typeName) ?? typeof(object);
			col.ColumnName = columnName;
			// Adding a second column with the same name throws DuplicateNameException.
			table.Columns.Add(col);  
		  }

		/// <summary>
		/// Click handler that uses only the newest file in BackupFolder whose name contains
		/// BAD_REQUEST. It takes the request-body section, replaces it with the error details when
		/// those are non-empty and shorter, and falls back to the query-string section above 6000
		/// characters. It then hands an address built from the text to the shell.
		/// </summary>
		private void OpenLatestLog(object sender, System.Windows.RoutedEventArgs e)
		  {
			// EnumerateFiles throws DirectoryNotFoundException if BackupFolder does not exist.
			var files = new DirectoryInfo(BackupFolder).EnumerateFiles()
				.Where(file => file.Name.Contains("BAD_REQUEST"))
				.OrderByDescending(file => file.CreationTime)
				.ToArray();

			string xmlString;
			string errDetails;
			if (HasValidFile(files))
			  {
				string[] lines = System.IO.File.ReadAllLines(files[0].FullName);
				xmlString = ExtractSection(lines, "%RequestBody:");
				errDetails = ExtractSection(lines, "%ErrorDetails:");
				// Example: with a body of 8000 characters and details of 500, the details are
				// used; with empty details the body is kept.
				if (errDetails.Length>0 && errDetails.Length<xmlString.Length)
				  {
					xmlString = errDetails;
				  }
				// Above 6000 characters the status bar reports the failure and the query-string
				// section is used instead, with no further length check.
				if (xmlString.Length > 6000)
				  {
					ShowStatusMessage("Selhalo odeslání dat na server!");
					xmlString = ExtractSection(lines, "%QueryString:");
				  }
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("http://dataroom.example/?data=" + xmlString) { UseShellExecute = true });
			  }
		  }

		/// <summary>
		/// Finds the last line containing param, then joins the text after the first ": " of that
		/// line and of every later line that contains ": ", each followed by a newline, so later
		/// sections are included too. Returns an empty string when param is absent, and removes
		/// every "%2F".
		/// </summary>
		private string ExtractSection(string[] lines, string param)
		  {
			int paramStart = -1;
			string by = String.Empty;
			
			// Searching backwards picks the last occurrence when the log holds several entries.
			for(int i = lines.Length - 1; i >=0; i--)
			{
				if (lines[i].Contains(param))
				  {
					paramStart = i;
					break;
				  }
			}
			
			if (paramStart >= 0)
			  {
				for (int j = paramStart; j < lines.Length; j++)
				  {
					if (lines[j].Contains(": "))
					  {
						by = by + lines[j].Substring(lines[j].IndexOf(": ") + 2) + Environment.NewLine;
					  }
				  }
			  }
			
			by = by.Replace("%2F", String.Empty);
			return by;
		  }

		/// <summary>
		/// Returns false and shows a status message when the array is empty or when the first,
		/// newest, file has zero length; only files[0] is checked.
		/// </summary>
		internal bool HasValidFile(System.IO.FileInfo[] files)
		  {
			bool retVal;
			if (files.Length == 0)
			  {
				ShowStatusMessage(Strings.FetchLabel117());
				retVal = false;
			  }
			else
			  {
				// A new FileInfo reads the current length from disk instead of the value cached
				// during enumeration.
				if (new System.IO.FileInfo(files[0].FullName).Length == 0)
				  {
					ShowStatusMessage(Strings.FetchLabel117());
					retVal = false;
				  }
				else
				  {
					retVal = true;
				  }
			  }
			return retVal;
		  }

		/// <summary>
		/// When jeTovarniKlic is set, the result comes from Je_PRODUKCE_CYAN, otherwise from
		/// Je_BACKUP_VIP, both in the first ConfigTable row; any non-zero value gives true.
		/// Field&lt;int&gt; throws if the table has no rows or the column does not hold an int.
		/// </summary>
		internal bool HasFactoryFlag()
		  {
			bool retVal = false;
			if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
			  {
				if (ConfigTable.Rows[0].Field<int>("Je_PRODUKCE_CYAN") != 0)
				  {
					retVal = true;
				  }
			  }
			else
			  {
				if (ConfigTable.Rows[0].Field<int>("Je_BACKUP_VIP") != 0)
				  {
					retVal = true;
				  }
			  }
			return retVal;
		  }

		/// <summary>
		/// Opens the device export window only when Je_VYVOJ_CELY or Je_OBCHODNI is set; otherwise
		/// it shows a status message.
		/// </summary>
		private void OnToolClick(object sender, System.Windows.RoutedEventArgs e)
		{
			bool allowed = AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY || AHoHASP.HASP.HaspInfo.Je_OBCHODNI;
			if (allowed)
			  {
				ShowReportWindow2();
			  }
			else
			  {
				ShowStatusMessage("Tato služba je dostupná jen ve vývojářské a obchodní verzi.");
			  }
		  }

        /// <summary>
        /// Writes the whole DataTable to one worksheet of an Excel file at fileName. Columns are
        /// auto-fitted, formats follow the current Culture name, and fonts are fixed.
        /// ActionAfterExport None means nothing is done with the file after saving.
        /// </summary>
        internal void ExportToExcel(DataTable table, string fileName)
		  {
			Spire.DataExport.XLS.WorkSheet sheet1 = new Spire.DataExport.XLS.WorkSheet();
			sheet1.DataTable = table;
			sheet1.DataSource = Spire.DataExport.Common.ExportSource.DataTable;
			sheet1.StartDataCol = 0;
			sheet1.AutoFitColWidth = true;
			//Create CellExport object:
			Spire.DataExport.XLS.CellExport CellExport1 = new Spire.DataExport.XLS.CellExport();
			CellExport1.AutoFitColWidth = true;

		    CellExport1.DataFormats.CultureName = Culture.Name;
		    CellExport1.DataFormats.Currency = StringTable.jl(1752816923);
		    CellExport1.DataFormats.DateTime = "ddd";
		    CellExport1.DataFormats.Float = StringTable.jl(1752816923);
		    CellExport1.DataFormats.Integer = "short";
		    CellExport1.DataFormats.Time = "hh:mm";
		    CellExport1.SheetOptions.AggregateFormat.Font.Name = "Microsoft Sans Serif";
		    CellExport1.SheetOptions.CustomDataFormat.Font.Name = "Microsoft Sans Serif";
		    CellExport1.SheetOptions.DefaultFont.Name = "Microsoft Sans Serif";
		    CellExport1.SheetOptions.FooterFormat.Font.Name = "Microsoft Sans Serif";
		    CellExport1.SheetOptions.HeaderFormat.Font.Name = "Microsoft Sans Serif";
		    CellExport1.SheetOptions.HyperlinkFormat.Font.Color = Spire.DataExport.XLS.CellColor.Blue;
		    CellExport1.SheetOptions.HyperlinkFormat.Font.Name = "Microsoft Sans Serif";
		    CellExport1.SheetOptions.HyperlinkFormat.Font.Underline = Spire.DataExport.XLS.XlsFontUnderline.Single;
		    CellExport1.SheetOptions.NoteFormat.Alignment.Horizontal = Spire.DataExport.XLS.HorizontalAlignment.Left;
		    CellExport1.SheetOptions.NoteFormat.Alignment.Vertical = Spire.DataExport.XLS.VerticalAlignment.Top;
		    CellExport1.SheetOptions.NoteFormat.Font.Bold = true;
		    CellExport1.SheetOptions.NoteFormat.Font.Name = "MS Sans Serif";
		    CellExport1.SheetOptions.NoteFormat.Font.Size = 8f;
		    CellExport1.SheetOptions.TitlesFormat.Font.Bold = true;
		    CellExport1.SheetOptions.TitlesFormat.Font.Name = "Microsoft Sans Serif";
		    CellExport1.ActionAfterExport = Spire.DataExport.Common.ActionType.None;
			//Add WorkSheet to CellExport
			CellExport1.Sheets.Add(sheet1);
			//Save to File
			CellExport1.SaveToFile(fileName);
		  }
		
		/// <summary>
		/// Returns the Nazev of the first VELICINADATA property node whose IDVDatabazi equals dbId,
		/// scanning devices in tree order. When nothing matches it returns a fixed StringTable text
		/// instead of null.
		/// </summary>
		internal string FindNameByDbId(TreeStructure tree, ushort dbId)
		  {
			for (int i = 0; i < tree.Nodes[0].Nodes.Count; i++)
			  {
				for (int j = 0; j < tree.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Nodes.Count; j++)
				  {
					if (tree.Nodes[0].Nodes[i].Nodes[j].Tag is VELICINADATA && dbId == ((VELICINADATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag).IDVDatabazi)
					  {
						return ((OBJEKTCISLODATA)(VELICINADATA)tree.Nodes[0].Nodes[i].Nodes[j].Tag).Nazev;
					  }
				  }
			  }

			return StringTable.jl(1752816751);
		  }

		private void OnPlaceholderClick(object sender, System.Windows.RoutedEventArgs e)
		  {

		  }

		/// <summary>
		/// Shows the dialog modally only when its constructor reports IsDataLoaded; otherwise the
		/// dialog is created and then dropped.
		/// </summary>
		internal void ShowStartupDialog()
		  {
			AboutDialog dialog = new AboutDialog(this);
			if (dialog.IsDataLoaded)
			  {
				dialog.ShowDialog();
			  }
		  }

		/// <summary>
		/// Opens EditDialog for the grid, with OptionalPanel shown or collapsed according to
		/// showOptional. On OK it copies twelve fields from dialog.Entry into either a new row of
		/// the grid's table or the selected row. grid.ItemsSource must be a DataView, and when
		/// editing, SelectedItem must be a DataRowView, or the casts throw.
		/// </summary>
		internal void EditRow(System.Windows.Controls.DataGrid grid, bool isNew, bool showOptional)
		  {
			EditDialog dialog = new EditDialog(this, grid);
			
			if (showOptional)
			  {
				dialog.OptionalPanel.Visibility = System.Windows.Visibility.Visible;
			  }
			else
			  {
				dialog.OptionalPanel.Visibility = System.Windows.Visibility.Collapsed;
			  }
			
			// ShowDialog returns bool?, and only an explicit true counts; a cancelled or closed
			// dialog changes nothing.
			if (dialog.ShowDialog() == true)
			  {
				DataRow row = null;
			
				if (isNew)
				  {
					row = ((DataView)grid.ItemsSource).Table.NewRow();
				  }
				else
				  {
					row = ((DataRowView)grid.SelectedItem).Row;
				  }
			
				// Column names must match the table exactly, diacritics included; a missing column
				// makes the indexer throw ArgumentException.
				row["kp_poradi"] = dialog.Entry.Order;
				row["n_id"] = dialog.Entry.NodeId;
				row["kp_id_poradi"] = dialog.Entry.IdOrder;
				row["kp_typ_přístroje"] = dialog.Entry.DeviceType;
				row["kp_speciální"] = dialog.Entry.Special;
				row["kp_instalační_kód"] = dialog.Entry.InstallCode;
				row["kp_min_hodnota"] = dialog.Entry.MinValue;
				row["kp_zobrazení_hodnoty"] = dialog.Entry.ValueDisplay;
				row["hodnota"] = dialog.Entry.Value;
				row["kp_default_hodnota"] = dialog.Entry.DefaultValue;
				row["kp_text"] = dialog.Entry.Text;
				row["ovl_id"] = dialog.Entry.ControllerId;
			
				// An existing row is changed in place, so only a new row is added, and only after
				// all fields are set.
				if (isNew)
				  {
					((DataView)grid.ItemsSource).Table.Rows.Add(row);
				  }
			  }
		  }

		/// <summary>
		/// Walks up the visual tree recursively, starting from child's parent. Returns the nearest
		/// ancestor of type T, or null at the root; child itself is never returned.
		/// </summary>
		internal T FindAncestor<T>(System.Windows.DependencyObject child) where T : System.Windows.DependencyObject
		  {
			System.Windows.DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(child);
			T retVal;
			if (parent == null)
			  {
				retVal = default(T);
			  }
			else
			  {
				T t = parent as T;
				if (t != null)
				  {
					retVal = t;
				  }
				else
				  {
					retVal = this.FindAncestor<T>(parent);
				  }
			  }
			return retVal;
		  }

		internal List<ulong> GetIdList(string id)
		  {
			string cmdText = "select n_kpid from vazTabulkaParam where kp_id=@id;";
			DataTable dataTable = this.QueryTable(cmdText, id);
			List<ulong> retVal = new List<ulong>(dataTable.Rows.Count);
			foreach (DataRow dataRow in dataTable.Rows)
			  {
				retVal.Add(Convert.ToUInt64(dataRow["n_kpid"]));
			  }
			return retVal;
		  }

		/// <summary>
		/// Returns poznámka from the first row only, or a fixed fallback text when the group id has
		/// no rows.
		/// </summary>
		internal string GetFirstValue(string groupId)
		  {
			string cmdText = "select poznámka from TabulkaGrpID where skupina_id=@id;";
			DataTable dataTable = this.QueryTable(cmdText, groupId);
			foreach (DataRow dataRow in dataTable.Rows)
			  {
				return dataRow["poznámka"].ToString();
			  }
			return "Neznámý přístroj";
		  }

		/// <summary>
		/// Concatenates "column: value; " for every column of every matching row, in kp_poradi
		/// order, into a single string; returns an empty string when no rows match.
		/// </summary>
		internal string GetAllColumnsText(string id)
		  {
			string cmdText = "select * from tabulkaparam where kp_id=@id order by kp_poradi;";
			DataTable dataTable = this.QueryTable(cmdText, id);
			string retVal = string.Empty;
			foreach (DataRow dataRow in dataTable.Rows)
			  {
				foreach (DataColumn dataColumn in dataTable.Columns)
				  {
					retVal = retVal + dataColumn.ColumnName + ": " + dataRow[dataColumn].ToString() + "; ";
				  }
			  }
			return retVal;
		  }

		internal DataTable QueryTable(string commandText)
		  {
			return QueryTable(commandText, null);
		  }

		private DataTable QueryTable(string commandText, string id)
		  {
			string initString = KeyManager.ClassKeyManager.GetInitString("Aqua-IMC-TDBdatabase");
			SqlConnection sqlConnection = new SqlConnection(initString);
			sqlConnection.Open();
			DataTable dataTable = new DataTable();
			SqlDataAdapter sqlDataAdapter = new SqlDataAdapter();
			sqlDataAdapter.SelectCommand = new SqlCommand(commandText, sqlConnection);
			if (id != null)
			  {
				sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@id", id);
			  }
			sqlDataAdapter.SelectCommand.CommandTimeout = 120;
			sqlDataAdapter.Fill(dataTable);
			sqlConnection.Close();
			return dataTable;
		  }

		/// <summary>
		/// True only if every character lies between space (0x20) and tilde (0x7E); an empty string
		/// gives true, and null throws ArgumentNullException.
		/// </summary>
		public static bool IsPrintableAscii(string text)
		  {
			return text.All(ch => ch >= ' ' && ch <= '~');
		  }

		/// <summary>
		/// Shows or hides hardwareButton only for the VIP device version; for any other version the
		/// visibility is left unchanged.
		/// </summary>
		private void UpdateHardwareButton()
		  {
			if (DeviceVersion == Telves.Comms.Core.Enums.OEM_Version.VIP)
			  {
				if (this.CanShowHardware(DeviceVersion))
				  {
					this.hardwareButton.Visibility = System.Windows.Visibility.Visible;
				  }
				else
				  {
					this.hardwareButton.Visibility = System.Windows.Visibility.Collapsed;
				  }
			  }
		  }

		/// <summary>
		/// True for any non-VIP version and for any version when jeTovarniKlic is set. For VIP
		/// without jeTovarniKlic it is true only when Je_BACKUP_VIP is 0; for example VIP,
		/// jeTovarniKlic false and Je_BACKUP_VIP 1 gives false. ConfigTable is read only in that
		/// last case.
		/// </summary>
		internal bool CanShowHardware(Telves.Comms.Core.Enums.OEM_Version version)
		  {
			bool value = version != Telves.Comms.Core.Enums.OEM_Version.VIP || AHoHASP.HASP.HaspInfo.jeTovarniKlic || !AHoHASP.HASP.HaspInfo.jeTovarniKlic && version == Telves.Comms.Core.Enums.OEM_Version.VIP && this.ConfigTable.Rows[0].Field<int>("Je_BACKUP_VIP") == 0;
			bool retVal;
			if (value)
			  {
				retVal = true;
			  }
			else
			  {
				retVal = false;
			  }
			return retVal;
		  }

		/// <summary>
		/// Runs an external process with name as its argument. If that call throws, a second
		/// command from StringTable is tried, and any exception from it propagates.
		/// </summary>
		internal void LogStatus(string name)
		  {
			try
			  {
				this.RunExternalProcess(StringTable.jl(1752808986), name);
			  }
			catch (Exception)
			  {
				this.RunExternalProcess(StringTable.jl(1752808998), name);
			  }
		  }

		/// <summary>
		/// Shows the export window without blocking and clears its device selection after it is
		/// shown.
		/// </summary>
		internal void ShowReportWindow2()
		  {
			DeviceExportWindow window = new DeviceExportWindow(this);
			window.Show();
			window.ClearDeviceSelection();
		  }

		/// <summary>
		/// Passes the window through the helper's field and runs CenterOnScreen synchronously on
		/// the application dispatcher, so the call can come from any thread.
		/// </summary>
		internal void ShowOnUiThread(Window window)
		  {
			DispatchHelper helper = new DispatchHelper();
			helper.window = window;
			System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(helper.CenterOnScreen));
		  }

		/// <summary>
		/// Joins the station name and the device serial number from the tree into one labelled
		/// text.
		/// </summary>
		internal string BuildDeviceHeader(TreeStructure tree)
		  {
			string retVal = string.Empty;
			retVal += Strings.LocalizedText1102 + ": " + tree.SystemData.NazevStanice;
			retVal += StringTable.jl(1752816639) + AppResources.Text04 + ": " + tree.ConstParam.VyrobniCisloPristrojeText;

			return retVal;
		  }

		/// <summary>
		/// Uploads only when jeTovarniKlic is set and the configured int in the first ConfigTable
		/// row is not 2. The file at path must exist and stream must be non-null before both go to
		/// DetailView2.SaveDownloadRecord. A missing file, like any exception, is shown only when
		/// jeJochecKlic is set and is otherwise ignored.
		/// </summary>
		public void SendReportFile(string name, MemoryStream stream)
		  {
			try
			  {
				bool upload = AHoHASP.HASP.HaspInfo.jeTovarniKlic && this.ConfigTable.Rows[0].Field<int>(StringTable.jl(1752819745)) != 2;

				if (upload)
				  {
					string path = StringTable.jl(1752809008);

					if (File.Exists(path))
					  {
						string target = StringTable.jl(1752800267) + path;
						if (stream != null)
						  {
							this.DetailView2.SaveDownloadRecord(target, name, stream, this.LicenseOwner);
						  }
					  }
					else
					  {
						if (AHoHASP.HASP.HaspInfo.jeJochecKlic)
						  {
							this.ShowError(StringTable.jl(1752809207) + path);
						  }
					  }
				  }
			  }
			catch (Exception ex)
			  {
				if (AHoHASP.HASP.HaspInfo.jeJochecKlic)
				  {
					this.ShowError(ex.ToString());
				  }
			  }
		  }

		/// <summary>
		/// Uses the current tree's SystemData encoding, or Encoding.Default when no tree is loaded.
		/// </summary>
		internal Encoding GetEncoding()
		  {
			Encoding result;
			Encoding @default;

			if(CurrentTreeStructure == null)
			{  
				@default = Encoding.Default;
			}
			else
			{
				@default = CurrentTreeStructure.SystemData.GetEncoding();
			}

			result = @default;
			return result;
		  }

		#endregion Basic Methods
    }
}
