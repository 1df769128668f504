/*
 * Edits the schedule rows of an OKNODATA object in a WPF data grid and writes them back when OK is
 * pressed. The constructor calls LoadRows, which has CreateRowsTable build a 19-column DataTable
 * and the action, period and day combo sources, then copies the first PocetRadkuOken entries of
 * RadkyOken into table rows. CommitRows does the reverse, reading each row through TemplateSpinaci
 * into a new RADKYOKEN list. The table wrapped by the grid's DataView is the shared state:
 * GetRowsTable reads it, import swaps it, and add and delete change it, with adding refused once
 * there are eight rows. When a combo closes, or the current cell or selected row changes,
 * ApplyColumnRules clears fields the row's period or action does not use and sets which grid
 * columns are read-only, while UpdateLabelsForRow relabels the start and duration headers.
 */
using Compass._Mapy;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonCore.Properties;

namespace App.Configuration
{
	public sealed partial class ScheduleWindow : Window
	{
		/// <summary>
		/// Copied from windowData.TypOkna in the constructor; it picks defaultAction and the title,
		/// and whether the action column is hidden.
		/// </summary>
		private TYPOKNA windowType;

		private MainWindow mainWindow;

		private OKNODATA windowData;

		/// <summary>
		/// The action given to rows made by CreateDefaultRow, and the action SetLabelsForMode tests
		/// when choosing between the offset and duration labels. It is set once from windowType in
		/// the constructor.
		/// </summary>
		private OKNO_AKCE defaultAction;

		private DataTable rowsTable = new DataTable();

		/// <summary>
		/// These four one-element arrays are filled in the constructor so they can be passed, with
		/// index 0, to the shared UpdateGridButtons helper.
		/// </summary>
		private DataGrid[] grids = new DataGrid[1];

		private DataTable[] tables = new DataTable[1];

		private Button[] addButtons = new Button[1];

		private Button[] deleteButtons = new Button[1];

		/// <summary>
		/// When true, OK commits rows without closing the window, and HideOkButtonIfEmbedded
		/// collapses the OK button.
		/// </summary>
		internal bool isEmbedded = false;

		/// <summary>
		/// The index of each name is the ValueMember of its item in the period combo, and that
		/// index is cast straight to OKNO_PERIOD, so the order of these entries has to follow the
		/// enum. CreateDefaultRow's period 0 is the first entry.
		/// </summary>
		public string[] periodNames = new string[]
		{
			CommonCore.Properties.Resources.sHodinova,
			CommonCore.Properties.Resources.sDenni,
			CommonCore.Properties.Resources.sTydenni,
			CommonCore.Properties.Resources.sMesicne,
			CommonCore.Properties.Resources.sUzivDefDen,
			CommonCore.Properties.Resources.sUzivDefMesic
		};

		public ScheduleWindow(MainWindow owner, ref OKNODATA data)
		{
			this.InitializeComponent();
			this.mainWindow = owner;
			this.mainWindow.ConfigureDialogWindow(this);
			this.windowData = data;
			this.windowType = this.windowData.TypOkna;
			// LoadRows must run before the arrays below are filled and before the hidden columns
			// are removed, since CreateRowsTable copies those columns' bindings.
			this.LoadRows();
			this.grids[0] = this.rowsGrid;
			this.tables[0] = this.rowsTable;
			this.addButtons[0] = this.addButton;
			this.deleteButtons[0] = this.deleteButton;
			base.Title = CommonCore.Properties.Resources.sNeznamy;
			// The title starts as the selected object type's text, or sNeznamy if nothing is
			// selected; types 2 and 4 then replace it below.
			bool hasSelectedType = this.mainWindow.MainDetail.ObjectTypeCombo.SelectedItem != null;
			if (hasSelectedType)
			{
				base.Title = ((ComboBoxItem)this.mainWindow.MainDetail.ObjectTypeCombo.SelectedItem).Content.ToString();
			}
			// Types 2, 6 and 12 give new rows OKNO_ZADAT_ZMENA; every other type, including ones
			// not listed, gives OKNO_ZADAT_TRVALE. Types 2 and 4 also set their own title and hide
			// the action column.
			switch (this.windowType)
			{
			case 0:
				this.defaultAction = OKNO_AKCE.OKNO_ZADAT_TRVALE;
				break;
			case (TYPOKNA)1:
				this.defaultAction = OKNO_AKCE.OKNO_ZADAT_TRVALE;
				break;
			case (TYPOKNA)2:
				this.defaultAction = OKNO_AKCE.OKNO_ZADAT_ZMENA;
				base.Title = CommonCore.Properties.Resources.sServisniOkno;
				this.CollapseActionColumn();
				break;
			case (TYPOKNA)3:
				this.defaultAction = OKNO_AKCE.OKNO_ZADAT_TRVALE;
				break;
			case (TYPOKNA)4:
				this.defaultAction = OKNO_AKCE.OKNO_ZADAT_TRVALE;
				base.Title = CommonCore.Properties.Resources.sVolaciOkno;
				this.CollapseActionColumn();
				break;
			case (TYPOKNA)5:
				this.defaultAction = OKNO_AKCE.OKNO_ZADAT_TRVALE;
				break;
			case (TYPOKNA)6:
				this.defaultAction = OKNO_AKCE.OKNO_ZADAT_ZMENA;
				break;
			case (TYPOKNA)7:
				this.defaultAction = OKNO_AKCE.OKNO_ZADAT_TRVALE;
				break;
			case (TYPOKNA)10:
				this.defaultAction = OKNO_AKCE.OKNO_ZADAT_TRVALE;
				break;
			case (TYPOKNA)12:
				this.defaultAction = OKNO_AKCE.OKNO_ZADAT_ZMENA;
				break;
			case (TYPOKNA)14:
				this.defaultAction = OKNO_AKCE.OKNO_ZADAT_TRVALE;
				break;
			default:
				this.defaultAction = OKNO_AKCE.OKNO_ZADAT_TRVALE;
				break;
			}
			// The final title has the form "<type> - <Nazev> (<Oznaceni>)", with both values read
			// through a cast of windowData to OBJEKTCISLODATA.
			base.Title = base.Title + " - " + ((OBJEKTCISLODATA)this.windowData).Nazev + " (" + ((OBJEKTCISLODATA)this.windowData).Oznaceni + ")";
			// The first three grid columns are hidden text columns that exist only to lend their
			// bindings to the action, period and day combo columns. CreateRowsTable copies those
			// bindings inside LoadRows, so the removal must come after it. Afterwards the grid
			// order is enabled, action, period, DST, Mo–Su, day, then the start and duration
			// fields.
			for (int i = 0; i < 3; i++)
			{
				this.rowsGrid.Columns.RemoveAt(0);
			}
			// Sets the enabled state of the add and delete buttons for the rows just loaded.
			this.mainWindow.UpdateGridButtons(this.grids, 0, this.addButtons, this.deleteButtons);
			bool hasRows = this.rowsGrid.Items.Count > 0;
			if (hasRows)
			{
				this.rowsGrid.SelectedIndex = 0;
				// After the three columns are removed, index 2 is the period combo, so editing
				// starts on the first row's period cell.
				DataGridColumn currentColumn = this.rowsGrid.Columns[2];
				this.rowsGrid.CurrentColumn = currentColumn;
			}
			base.Focus();
		}

		/// <summary>
		/// Returns true once RadkyOken has been replaced. Each period copies only the fields it
		/// uses: monthly kinds keep day, time and full duration; weekly keeps time, day bits and
		/// full duration; daily kinds zero the duration day; hourly zeroes hour and the duration
		/// day and hour. A period that none of the cases matches still adds the row, with only
		/// enable, DST, action and period set.
		/// </summary>
		internal bool CommitRows()
		{
			// The list is replaced only after every row is validated. If a row fails, RadkyOken
			// keeps its previous rows and the method returns false.
			List<RADKYOKEN> committedRows = new List<RADKYOKEN>();
			foreach (DataRow current in this.GetRowsTable().Rows)
			{
				TemplateSpinaci templateSpinaci = new TemplateSpinaci(current);
				RADKYOKEN windowRow = new RADKYOKEN((OBJEKTDATA)this.windowData);
				windowRow.Enable = templateSpinaci.Enable;
				windowRow.DST = templateSpinaci.DST;
				windowRow.Akce = templateSpinaci.TypeRow;
				windowRow.Period = templateSpinaci.Period;
				switch (windowRow.Period)
				{
				case OKNO_PERIOD.PER_MESICNE:
				case OKNO_PERIOD.PER_UZIV_DEF_MESIC:
				{
					// Only user-defined monthly rows are limited here. Ordinary monthly rows pass
					// any Start_Day on to the byte cast.
					bool dayOutOfRange = windowRow.Period == OKNO_PERIOD.PER_UZIV_DEF_MESIC && templateSpinaci.Start_Day > 30;
					if (dayOutOfRange)
					{
						// The message is joined from resource strings 756 and 863 and sDen.
						// Returning here leaves any rows already built unused.
						this.mainWindow.ShowLogMessage(ResourceString.GetString("756") + " " + ResourceString.GetString("863") + " - " + CommonCore.Properties.Resources.sDen + ")");
						return false;
					}
					windowRow.Monthly_Day = (byte)templateSpinaci.Start_Day;
					windowRow.Hour = (byte)templateSpinaci.Start_Hour;
					windowRow.Minute = (byte)templateSpinaci.Start_Minute;
					windowRow.Second = (byte)templateSpinaci.Start_Second;
					windowRow.Duration_Day = (byte)templateSpinaci.Duration_Day;
					windowRow.Duration_Hour = (byte)templateSpinaci.Duration_Hour;
					windowRow.Duration_Minute = (byte)templateSpinaci.Duration_Minute;
					windowRow.Duration_Second = (byte)templateSpinaci.Duration_second;
					break;
				}
				case OKNO_PERIOD.PER_TYDENNE:
				{
					windowRow.Hour = (byte)templateSpinaci.Start_Hour;
					windowRow.Minute = (byte)templateSpinaci.Start_Minute;
					windowRow.Second = (byte)templateSpinaci.Start_Second;
					// The value returned by AddSeconds(0u), read after the start time is assigned,
					// rotates the weekday bits within field. Monday uses bit num % 7 and each
					// later day the next bit, wrapping at 7. For example, with num = 2, Monday
					// sets bit 2, Saturday sets bit (5 + 2) % 7 = 0 and Sunday sets bit 1.
					// LoadRows reads the bits back with the same rotation.
					uint num = windowRow.AddSeconds(0u);
					if (templateSpinaci.Monday)
					{
						windowRow.field |= (byte)(1 << (int)(num % 7u));
					}
					if (templateSpinaci.Tuesday)
					{
						windowRow.field |= (byte)(1 << (int)((1u + num) % 7u));
					}
					if (templateSpinaci.Wednesday)
					{
						windowRow.field |= (byte)(1 << (int)((2u + num) % 7u));
					}
					if (templateSpinaci.Thursday)
					{
						windowRow.field |= (byte)(1 << (int)((3u + num) % 7u));
					}
					if (templateSpinaci.Friday)
					{
						windowRow.field |= (byte)(1 << (int)((4u + num) % 7u));
					}
					if (templateSpinaci.Saturday)
					{
						windowRow.field |= (byte)(1 << (int)((5u + num) % 7u));
					}
					if (templateSpinaci.Sunday)
					{
						windowRow.field |= (byte)(1 << (int)((6u + num) % 7u));
					}
					windowRow.Duration_Day = (byte)templateSpinaci.Duration_Day;
					windowRow.Duration_Hour = (byte)templateSpinaci.Duration_Hour;
					windowRow.Duration_Minute = (byte)templateSpinaci.Duration_Minute;
					windowRow.Duration_Second = (byte)templateSpinaci.Duration_second;
					break;
				}
				// Daily and user-defined hourly rows share one shape: a start time of day and a
				// duration with no day part.
				case OKNO_PERIOD.PER_DENNI:
				case OKNO_PERIOD.PER_UZIV_DEF_HODINOVA:
					windowRow.Hour = (byte)templateSpinaci.Start_Hour;
					windowRow.Minute = (byte)templateSpinaci.Start_Minute;
					windowRow.Second = (byte)templateSpinaci.Start_Second;
					windowRow.AddSeconds(0u);
					windowRow.Duration_Day = 0;
					windowRow.Duration_Hour = (byte)templateSpinaci.Duration_Hour;
					windowRow.Duration_Minute = (byte)templateSpinaci.Duration_Minute;
					windowRow.Duration_Second = (byte)templateSpinaci.Duration_second;
					break;
				case OKNO_PERIOD.PER_HODINOVA:
					windowRow.Minute = (byte)templateSpinaci.Start_Minute;
					windowRow.Second = (byte)templateSpinaci.Start_Second;
					windowRow.AddSeconds(0u);
					// Hour is cleared after AddSeconds is called, so it is always stored as 0 for
					// hourly rows, whatever the cell held.
					windowRow.Hour = 0;
					windowRow.Duration_Day = 0;
					windowRow.Duration_Hour = 0;
					windowRow.Duration_Minute = (byte)templateSpinaci.Duration_Minute;
					windowRow.Duration_Second = (byte)templateSpinaci.Duration_second;
					break;
				}
				committedRows.Add(windowRow);
			}
			this.windowData.RadkyOken = committedRows;
			return true;
		}

		/// <summary>
		/// When the window is embedded, rows are still committed but the window stays open. On
		/// failure CommitRows has already logged the reason and the window stays open either way.
		/// </summary>
		internal void OnOkClick(object sender, RoutedEventArgs e)
		{
			if (this.CommitRows())
			{
				if (!this.isEmbedded)
				{
					this.DialogResult = true;
					base.Close();
				}
			}
		}

		public void OnSaveCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}

		public void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			base.Close();
		}

		private void OnImportClick(object sender, RoutedEventArgs e)
		{
			// The table is replaced only on success; on failure the grid keeps its rows and
			// nothing is logged.
			ViewModes.LookupResult result = this.mainWindow.ImportDataFile("Schedule");
			if (result.Success)
			{
				// Both the field and the grid source are swapped, so GetRowsTable and export then
				// work on the imported table.
				this.rowsTable = result.Table;
				this.rowsGrid.ItemsSource = new DataView(this.rowsTable);
				this.mainWindow.ShowLogMessage(result.Message);
			}
		}

		private void OnExportClick(object sender, RoutedEventArgs e)
		{
			// The file name is "Schedule_" followed by the current time formatted by
			// FormatDateLong.
			this.mainWindow.ExportTable("Schedule", this.rowsTable, "Schedule_" + this.mainWindow.FormatDateLong(DateTime.Now));
		}

		/// <summary>
		/// Adds the 19 typed columns, sets up the three combo columns and binds the grid to a new
		/// DataView of rowsTable. The seven weekday columns OKNO_Po to OKNO_Ne must stay next to
		/// each other in this order, because other methods reach them as the OKNO_Po ordinal plus 0
		/// to 6. Table column order must also match grid column order once the hidden columns are
		/// removed, since ApplyColumnRules uses one index for both.
		/// </summary>
		private DataTable CreateRowsTable()
		{
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_EN", typeof(bool).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_AKCE", typeof(int).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_PERIOD", typeof(int).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_DST", typeof(bool).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_Po", typeof(bool).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_Ut", typeof(bool).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_St", typeof(bool).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_Ct", typeof(bool).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_Pa", typeof(bool).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_So", typeof(bool).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_Ne", typeof(bool).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_Den", typeof(int).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_Hodiny", typeof(int).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_Minuty", typeof(int).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_Sekundy", typeof(int).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_Den_trvani", typeof(int).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_Hodiny_trvani", typeof(int).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_Minuty_trvani", typeof(int).FullName);
			this.mainWindow.AddTypedColumn(this.rowsTable, "OKNO_Sekundy_trvani", typeof(int).FullName);
			// The action combo has exactly two items and the period combo six.
			// OnComboSelectionChanged tells them apart by these counts, so adding an item to
			// either list changes which combo it detects.
			List<MyClassComboItem> list = new List<MyClassComboItem>();
			list.Add(new MyClassComboItem("OKNO_ZADAT_TRVALE", null, 0));
			list.Add(new MyClassComboItem("OKNO_ZADAT_ZMENA", null, 1));
			this.actionComboColumn.SelectedValueBinding = this.actionColumn.Binding;
			this.actionComboColumn.DisplayMemberPath = "Text";
			this.actionComboColumn.SelectedValuePath = "ValueMember";
			this.actionComboColumn.ItemsSource = list;
			List<MyClassComboItem> list2 = new List<MyClassComboItem>();
			for (int i = 0; i < this.periodNames.Length; i++)
			{
				list2.Add(new MyClassComboItem(null, this.periodNames[i], i));
			}
			this.periodComboColumn.SelectedValueBinding = this.periodColumn.Binding;
			this.periodComboColumn.DisplayMemberPath = "Text";
			this.periodComboColumn.SelectedValuePath = "ValueMember";
			this.periodComboColumn.ItemsSource = list2;
			List<MyClassComboItem> list3 = new List<MyClassComboItem>();
			// Days 1 to 31 get values 0 to 30; the three sPosledni entries then take 31, 32 and
			// 33, giving the combo 34 items, so it matches neither count checked in
			// OnComboSelectionChanged.
			int num = 1;
			for (int j = 0; j < 31; j++)
			{
				list3.Add(new MyClassComboItem(null, num++.ToString(), j));
			}
			list3.Add(new MyClassComboItem(null, CommonCore.Properties.Resources.sPosledni, 31));
			list3.Add(new MyClassComboItem(null, CommonCore.Properties.Resources.sPosledni + "-1", 32));
			list3.Add(new MyClassComboItem(null, CommonCore.Properties.Resources.sPosledni + "-2", 33));
			this.monthDayColumn.SelectedValueBinding = this.monthDayBindingColumn.Binding;
			this.monthDayColumn.DisplayMemberPath = "Text";
			this.monthDayColumn.SelectedValuePath = "ValueMember";
			this.monthDayColumn.ItemsSource = list3;
			this.rowsGrid.ItemsSource = new DataView(this.rowsTable);
			return this.rowsTable;
		}

		/// <summary>
		/// Builds an unattached row of the current rowsTable, which the caller must add. It is
		/// disabled, has no weekdays and uses defaultAction and the first period. Every time and
		/// duration cell starts as DBNull so the grid shows it empty.
		/// </summary>
		private DataRow CreateDefaultRow()
		{
			DataRow dataRow = this.rowsTable.NewRow();
			dataRow["OKNO_EN"] = false;
			dataRow["OKNO_AKCE"] = Convert.ToInt32(this.defaultAction);
			dataRow["OKNO_DST"] = false;
			dataRow["OKNO_PERIOD"] = 0;
			dataRow["OKNO_Po"] = false;
			dataRow["OKNO_Ut"] = false;
			dataRow["OKNO_St"] = false;
			dataRow["OKNO_Ct"] = false;
			dataRow["OKNO_Pa"] = false;
			dataRow["OKNO_So"] = false;
			dataRow["OKNO_Ne"] = false;
			dataRow["OKNO_Den"] = DBNull.Value;
			dataRow["OKNO_Hodiny"] = DBNull.Value;
			dataRow["OKNO_Minuty"] = DBNull.Value;
			dataRow["OKNO_Sekundy"] = DBNull.Value;
			dataRow["OKNO_Den_trvani"] = DBNull.Value;
			dataRow["OKNO_Hodiny_trvani"] = DBNull.Value;
			dataRow["OKNO_Minuty_trvani"] = DBNull.Value;
			dataRow["OKNO_Sekundy_trvani"] = DBNull.Value;
			return dataRow;
		}

		/// <summary>
		/// Rebuilds the table with CreateRowsTable and then appends one row for each of the first
		/// PocetRadkuOken entries of RadkyOken. Time and duration cells a row's period does not use
		/// are left DBNull, mirroring the fields CommitRows reads.
		/// </summary>
		private void LoadRows()
		{
			this.rowsTable = this.CreateRowsTable();
			for (int i = 0; i < this.windowData.PocetRadkuOken; i++)
			{
				DataRow dataRow = this.rowsTable.NewRow();
				dataRow["OKNO_EN"] = this.windowData.RadkyOken[i].Enable;
				dataRow["OKNO_DST"] = this.windowData.RadkyOken[i].DST;
				dataRow["OKNO_AKCE"] = this.windowData.RadkyOken[i].Akce;
				dataRow["OKNO_PERIOD"] = this.windowData.RadkyOken[i].Period;
				// The change to weekly is applied to windowData and copied to the table row, so
				// the grid shows it too.
				bool isReportWindow = this.windowData.TypOkna == (TYPOKNA)12;
				if (isReportWindow)
				{
					this.windowData.RadkyOken[i].Period = OKNO_PERIOD.PER_TYDENNE;
					dataRow["OKNO_PERIOD"] = this.windowData.RadkyOken[i].Period;
				}
				// Every weekday cell starts false; only weekly rows set them below.
				for (int j = 0; j < 7; j++)
				{
					dataRow[dataRow.Table.Columns["OKNO_Po"].Ordinal + j] = false;
				}
				// A row has a duration when its action is not OKNO_ZADAT_TRVALE or its period is
				// one of the two user-defined kinds. ApplyColumnRules uses the same test.
				bool hasDuration = (OKNO_AKCE)dataRow["OKNO_AKCE"] != OKNO_AKCE.OKNO_ZADAT_TRVALE || (OKNO_PERIOD)dataRow["OKNO_PERIOD"] == OKNO_PERIOD.PER_UZIV_DEF_HODINOVA || (OKNO_PERIOD)dataRow["OKNO_PERIOD"] == OKNO_PERIOD.PER_UZIV_DEF_MESIC;
				if (!hasDuration)
				{
					dataRow["OKNO_Den_trvani"] = DBNull.Value;
					dataRow["OKNO_Hodiny_trvani"] = DBNull.Value;
					dataRow["OKNO_Minuty_trvani"] = DBNull.Value;
					dataRow["OKNO_Sekundy_trvani"] = DBNull.Value;
				}
				OKNO_PERIOD period = (OKNO_PERIOD)dataRow["OKNO_PERIOD"];
				switch (period)
				{
				case OKNO_PERIOD.PER_MESICNE:
				case OKNO_PERIOD.PER_UZIV_DEF_MESIC:
				{
					dataRow["OKNO_Den"] = this.windowData.RadkyOken[i].Monthly_Day;
					dataRow["OKNO_Hodiny"] = this.windowData.RadkyOken[i].Hour;
					dataRow["OKNO_Minuty"] = this.windowData.RadkyOken[i].Minute;
					dataRow["OKNO_Sekundy"] = this.windowData.RadkyOken[i].Second;
					// For example, a PER_MESICNE row with action OKNO_ZADAT_TRVALE gets day and
					// start time but keeps empty duration cells, while the same row as
					// PER_UZIV_DEF_MESIC also shows its duration.
					bool showDuration = (OKNO_AKCE)dataRow["OKNO_AKCE"] != OKNO_AKCE.OKNO_ZADAT_TRVALE || (OKNO_PERIOD)dataRow["OKNO_PERIOD"] == OKNO_PERIOD.PER_UZIV_DEF_MESIC;
					if (showDuration)
					{
						dataRow["OKNO_Den_trvani"] = this.windowData.RadkyOken[i].Duration_Day;
						dataRow["OKNO_Hodiny_trvani"] = this.windowData.RadkyOken[i].Duration_Hour;
						dataRow["OKNO_Minuty_trvani"] = this.windowData.RadkyOken[i].Duration_Minute;
						dataRow["OKNO_Sekundy_trvani"] = this.windowData.RadkyOken[i].Duration_Second;
					}
					break;
				}
				case OKNO_PERIOD.PER_TYDENNE:
				{
					for (int j = 0; j < 7; j++)
					{
						// Each weekday cell takes the bit of field for that day, using the same
						// rotation as CommitRows. For example, if AddSeconds(0u) returns 3, Monday
						// (j = 0) reads bit 3 and Friday (j = 4) reads bit 0.
						dataRow[dataRow.Table.Columns["OKNO_Po"].Ordinal + j] = (this.windowData.RadkyOken[i].field & 1 << (int)((j + this.windowData.RadkyOken[i].AddSeconds(0u)) % 7u));
					}
					dataRow["OKNO_Den"] = DBNull.Value;
					dataRow["OKNO_Hodiny"] = this.windowData.RadkyOken[i].Hour;
					dataRow["OKNO_Minuty"] = this.windowData.RadkyOken[i].Minute;
					dataRow["OKNO_Sekundy"] = this.windowData.RadkyOken[i].Second;
					bool showDuration = (OKNO_AKCE)dataRow["OKNO_AKCE"] != OKNO_AKCE.OKNO_ZADAT_TRVALE;
					if (showDuration)
					{
						dataRow["OKNO_Den_trvani"] = this.windowData.RadkyOken[i].Duration_Day;
						dataRow["OKNO_Hodiny_trvani"] = this.windowData.RadkyOken[i].Duration_Hour;
						dataRow["OKNO_Minuty_trvani"] = this.windowData.RadkyOken[i].Duration_Minute;
						dataRow["OKNO_Sekundy_trvani"] = this.windowData.RadkyOken[i].Duration_Second;
					}
					break;
				}
				case OKNO_PERIOD.PER_DENNI:
				case OKNO_PERIOD.PER_UZIV_DEF_HODINOVA:
				{
					dataRow["OKNO_Den"] = DBNull.Value;
					dataRow["OKNO_Hodiny"] = this.windowData.RadkyOken[i].Hour;
					dataRow["OKNO_Minuty"] = this.windowData.RadkyOken[i].Minute;
					dataRow["OKNO_Sekundy"] = this.windowData.RadkyOken[i].Second;
					bool showDuration = (OKNO_AKCE)dataRow["OKNO_AKCE"] != OKNO_AKCE.OKNO_ZADAT_TRVALE || (OKNO_PERIOD)dataRow["OKNO_PERIOD"] == OKNO_PERIOD.PER_UZIV_DEF_HODINOVA;
					if (showDuration)
					{
						dataRow["OKNO_Den_trvani"] = DBNull.Value;
						dataRow["OKNO_Hodiny_trvani"] = this.windowData.RadkyOken[i].Duration_Hour;
						dataRow["OKNO_Minuty_trvani"] = this.windowData.RadkyOken[i].Duration_Minute;
						dataRow["OKNO_Sekundy_trvani"] = this.windowData.RadkyOken[i].Duration_Second;
					}
					break;
				}
				case OKNO_PERIOD.PER_HODINOVA:
				{
					dataRow["OKNO_Den"] = DBNull.Value;
					dataRow["OKNO_Hodiny"] = DBNull.Value;
					dataRow["OKNO_Minuty"] = this.windowData.RadkyOken[i].Minute;
					dataRow["OKNO_Sekundy"] = this.windowData.RadkyOken[i].Second;
					bool showDuration = (OKNO_AKCE)dataRow["OKNO_AKCE"] != OKNO_AKCE.OKNO_ZADAT_TRVALE;
					if (showDuration)
					{
						dataRow["OKNO_Den_trvani"] = DBNull.Value;
						dataRow["OKNO_Hodiny_trvani"] = DBNull.Value;
						dataRow["OKNO_Minuty_trvani"] = this.windowData.RadkyOken[i].Duration_Minute;
						dataRow["OKNO_Sekundy_trvani"] = this.windowData.RadkyOken[i].Duration_Second;
					}
					break;
				}
				}
				this.rowsTable.Rows.Add(dataRow);
			}
		}

		/// <summary>
		/// Does nothing when no row is selected or the grid has no current column.
		/// </summary>
		private void UpdateCurrentCellRules()
		{
			bool hasCurrentCell = this.rowsGrid.SelectedIndex != -1 && this.rowsGrid.CurrentCell.Column != null;
			if (hasCurrentCell)
			{
				DataGridCellInfo currentCell = this.rowsGrid.CurrentCell;
				this.ApplyColumnRules(currentCell.Column.DisplayIndex, this.rowsGrid.SelectedIndex);
			}
		}

		/// <summary>
		/// The column index is used both as a DataTable column index and as a grid column index,
		/// which is why the two orders must match. Called with column 0, as add and delete do, only
		/// the read-only flags are updated, since OKNO_EN is neither the period nor the action
		/// column.
		/// </summary>
		private void ApplyColumnRules(int columnIndex, int rowIndex)
		{
			DataTable dataTable = this.GetRowsTable();
			DataRow dataRow = dataTable.Rows[rowIndex];
			TemplateSpinaci templateSpinaci = new TemplateSpinaci(dataRow);
			bool invalid = dataTable.Rows.Count == 0 || rowIndex < 0 || dataTable.Columns["OKNO_PERIOD"] == null || dataTable.Columns["OKNO_Den"] == null;
			if (!invalid)
			{
				// For example, a weekly row with action OKNO_ZADAT_TRVALE has no duration, so all
				// four duration columns below become read-only, the weekday columns stay editable
				// and the day column becomes read-only.
				bool hasDuration = templateSpinaci.TypeRow != OKNO_AKCE.OKNO_ZADAT_TRVALE || templateSpinaci.Period == OKNO_PERIOD.PER_UZIV_DEF_HODINOVA || templateSpinaci.Period == OKNO_PERIOD.PER_UZIV_DEF_MESIC;
				// A changed action or period can take away the row's duration, so its four
				// duration cells are cleared.
				bool isPeriodOrAction = dataTable.Columns["OKNO_PERIOD"] == dataTable.Columns[columnIndex] || dataTable.Columns["OKNO_AKCE"] == dataTable.Columns[columnIndex];
				if (isPeriodOrAction)
				{
					if (!hasDuration)
					{
						dataRow["OKNO_Den_trvani"] = DBNull.Value;
						dataRow["OKNO_Hodiny_trvani"] = DBNull.Value;
						dataRow["OKNO_Minuty_trvani"] = DBNull.Value;
						dataRow["OKNO_Sekundy_trvani"] = DBNull.Value;
					}
				}
				bool isPeriod = dataTable.Columns["OKNO_PERIOD"] == dataTable.Columns[columnIndex];
				if (isPeriod)
				{
					// Leaving weekly sets all seven weekday flags to false through the row's
					// TemplateSpinaci.
					bool notWeekly = templateSpinaci.Period != OKNO_PERIOD.PER_TYDENNE;
					if (notWeekly)
					{
						templateSpinaci.Monday = false;
						templateSpinaci.Tuesday = false;
						templateSpinaci.Wednesday = false;
						templateSpinaci.Thursday = false;
						templateSpinaci.Friday = false;
						templateSpinaci.Saturday = false;
						templateSpinaci.Sunday = false;
					}
					bool notMonthly = templateSpinaci.Period != OKNO_PERIOD.PER_MESICNE && templateSpinaci.Period != OKNO_PERIOD.PER_UZIV_DEF_MESIC;
					if (notMonthly)
					{
						dataRow["OKNO_Den"] = DBNull.Value;
					}
					// Covers PER_DENNI, every period with a lower enum value, and user-defined
					// hourly, matching the periods whose duration day CommitRows stores as 0.
					bool noDurationDay = templateSpinaci.Period <= OKNO_PERIOD.PER_DENNI || templateSpinaci.Period == OKNO_PERIOD.PER_UZIV_DEF_HODINOVA;
					if (noDurationDay)
					{
						dataRow["OKNO_Den_trvani"] = DBNull.Value;
					}
					bool isHourly = templateSpinaci.Period == OKNO_PERIOD.PER_HODINOVA;
					if (isHourly)
					{
						dataRow["OKNO_Hodiny"] = DBNull.Value;
						dataRow["OKNO_Hodiny_trvani"] = DBNull.Value;
					}
					// Switching to or from a user-defined period changes the start and duration
					// labels, so they are refreshed here.
					this.UpdateLabelsForRow(rowIndex);
				}
				// The read-only flags below are set on every call, not only after a period change,
				// so moving between rows with different periods updates which cells can be edited.
				for (int i = 0; i < 7; i++)
				{
					this.rowsGrid.Columns[dataTable.Columns["OKNO_Po"].Ordinal + i].IsReadOnly = (templateSpinaci.Period != OKNO_PERIOD.PER_TYDENNE);
				}
				this.rowsGrid.Columns[dataTable.Columns["OKNO_Den"].Ordinal].IsReadOnly = (templateSpinaci.Period != OKNO_PERIOD.PER_MESICNE && templateSpinaci.Period != OKNO_PERIOD.PER_UZIV_DEF_MESIC);
				this.rowsGrid.Columns[dataTable.Columns["OKNO_Hodiny"].Ordinal].IsReadOnly = (templateSpinaci.Period == OKNO_PERIOD.PER_HODINOVA);
				this.rowsGrid.Columns[dataTable.Columns["OKNO_Den_trvani"].Ordinal].IsReadOnly = (templateSpinaci.Period <= OKNO_PERIOD.PER_DENNI || templateSpinaci.Period == OKNO_PERIOD.PER_UZIV_DEF_HODINOVA || !hasDuration);
				this.rowsGrid.Columns[dataTable.Columns["OKNO_Hodiny_trvani"].Ordinal].IsReadOnly = (templateSpinaci.Period == OKNO_PERIOD.PER_HODINOVA || !hasDuration);
				// Read-only exactly when the row has no duration, because a row whose action is
				// not OKNO_ZADAT_TRVALE always has a duration.
				this.rowsGrid.Columns[dataTable.Columns["OKNO_Minuty_trvani"].Ordinal].IsReadOnly = (templateSpinaci.TypeRow == OKNO_AKCE.OKNO_ZADAT_TRVALE && !hasDuration);
				this.rowsGrid.Columns[dataTable.Columns["OKNO_Sekundy_trvani"].Ordinal].IsReadOnly = (templateSpinaci.TypeRow == OKNO_AKCE.OKNO_ZADAT_TRVALE && !hasDuration);
			}
		}

		private void OnSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
		{
			this.UpdateCurrentCellRules();
		}

		private void OnRowSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.mainWindow.UpdateGridButtons(this.grids, 0, this.addButtons, this.deleteButtons);
			bool hasSelection = this.rowsGrid.SelectedIndex != -1;
			if (hasSelection)
			{
				this.UpdateLabelsForRow(this.rowsGrid.SelectedIndex);
				this.UpdateCurrentCellRules();
			}
		}

		/// <summary>
		/// One handler serves both buttons and tells them apart by sender.
		/// </summary>
		private void OnAddDeleteClick(object sender, RoutedEventArgs e)
		{
			DataTable dataTable = this.GetRowsTable();
			bool isDelete = sender == this.deleteButton;
			if (isDelete)
			{
				bool hasRows = dataTable.Rows.Count > 0;
				if (hasRows)
				{
					dataTable.Rows.Remove(((DataRowView)this.rowsGrid.SelectedItem).Row);
					// After deleting, the last row is selected, and its read-only flags are
					// applied if one remains.
					this.rowsGrid.SelectedIndex = this.rowsGrid.Items.Count - 1;
					bool hasSelection = this.rowsGrid.SelectedIndex != -1;
					if (hasSelection)
					{
						this.ApplyColumnRules(0, this.rowsGrid.SelectedIndex);
					}
				}
			}
			bool isAdd = sender == this.addButton;
			if (isAdd)
			{
				// Adding is refused once the table holds eight rows, and sMax8Zaznamu is logged
				// instead.
				bool belowLimit = dataTable.Rows.Count < 8;
				if (belowLimit)
				{
					DataRow value = this.CreateDefaultRow();
					dataTable.Rows.Add(value);
					// The new row is scrolled into view; rules are applied only if a row is
					// selected afterwards.
					this.mainWindow.ScrollGridToEnd(this.rowsGrid, 1);
					bool hasSelection = this.rowsGrid.SelectedIndex != -1;
					if (hasSelection)
					{
						this.ApplyColumnRules(0, this.rowsGrid.SelectedIndex);
					}
				}
				else
				{
					this.mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sMax8Zaznamu);
				}
			}
			// Runs after both branches so the buttons reflect the new row count.
			this.mainWindow.UpdateGridButtons(this.grids, 0, this.addButtons, this.deleteButtons);
		}

		/// <summary>
		/// Records the chosen action or period in the selected row's TemplateSpinaci as soon as the
		/// selection changes. The clearing and read-only rules wait until the dropdown closes.
		/// </summary>
		private void OnComboSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ComboBox comboBox = (ComboBox)sender;
			// Removing before adding keeps exactly one DropDownClosed handler on each combo,
			// although this runs on every selection change.
			comboBox.DropDownClosed -= new EventHandler(this.OnComboDropDownClosed);
			comboBox.DropDownClosed += new EventHandler(this.OnComboDropDownClosed);
			DataRow dataRow = this.GetRowsTable().Rows[this.rowsGrid.SelectedIndex];
			TemplateSpinaci templateSpinaci = new TemplateSpinaci(dataRow);
			bool isActionCombo = comboBox.Items.Count == 2 && e.AddedItems != null && e.AddedItems.Count > 0;
			if (isActionCombo)
			{
				bool hasItem = this.rowsGrid.SelectedIndex != -1 && e.AddedItems[0] is MyClassComboItem;
				if (hasItem)
				{
					OKNO_AKCE action = (OKNO_AKCE)((MyClassComboItem)e.AddedItems[0]).ValueMember;
					templateSpinaci.TypeRow = action;
				}
			}
			bool isPeriodCombo = comboBox.Items.Count == 6 && e.AddedItems != null && e.AddedItems.Count > 0;
			if (isPeriodCombo)
			{
				bool hasItem = this.rowsGrid.SelectedIndex != -1 && e.AddedItems[0] is MyClassComboItem;
				if (hasItem)
				{
					OKNO_PERIOD period = (OKNO_PERIOD)((MyClassComboItem)e.AddedItems[0]).ValueMember;
					templateSpinaci.Period = period;
				}
			}
		}

		/// <summary>
		/// Applies the rules for the column that holds the current cell, which is the action or
		/// period column when one of those combos has just closed.
		/// </summary>
		private void OnComboDropDownClosed(object sender, EventArgs e)
		{
			DataGridCellInfo currentCell = this.rowsGrid.CurrentCell;
			int displayIndex = currentCell.Column.DisplayIndex;
			int selectedIndex = this.rowsGrid.SelectedIndex;
			this.ApplyColumnRules(displayIndex, selectedIndex);
		}

		/// <summary>
		/// Always resets both labels and their tooltips to start and duration first. In
		/// user-defined mode the start label becomes sUzivPeriod, and the duration label becomes
		/// sOffset only when the window's defaultAction, not the row's own action, is
		/// OKNO_ZADAT_TRVALE.
		/// </summary>
		internal void SetLabelsForMode(bool userDefined)
		{
			this.startLabel.Content = CommonCore.Properties.Resources.sStart;
			this.startLabel.ToolTip = this.mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sStart);
			this.durationLabel.Content = CommonCore.Properties.Resources.sTrvani;
			this.durationLabel.ToolTip = this.mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sTrvani);
			if (userDefined)
			{
				this.startLabel.Content = CommonCore.Properties.Resources.sUzivPeriod;
				this.startLabel.ToolTip = this.mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sUzivPeriod);
				bool isPermanent = this.defaultAction == OKNO_AKCE.OKNO_ZADAT_TRVALE;
				if (isPermanent)
				{
					this.durationLabel.Content = CommonCore.Properties.Resources.sOffset;
					this.durationLabel.ToolTip = this.mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sOffset);
				}
				else
				{
					this.durationLabel.Content = CommonCore.Properties.Resources.sTrvani;
					this.durationLabel.ToolTip = this.mainWindow.CreateErrorBanner(CommonCore.Properties.Resources.sTrvani);
				}
			}
		}

		/// <summary>
		/// Hides the action combo column and sets the width of gridColumn to 0 pixels.
		/// </summary>
		internal void CollapseActionColumn()
		{
			this.actionComboColumn.Visibility = Visibility.Collapsed;
			this.gridColumn.Width = new GridLength(0.0, GridUnitType.Pixel);
		}

		/// <summary>
		/// Treats only the two user-defined periods as user-defined mode.
		/// </summary>
		internal void UpdateLabelsForRow(int rowIndex)
		{
			DataTable dataTable = this.GetRowsTable();
			TemplateSpinaci templateSpinaci = new TemplateSpinaci(dataTable.Rows[rowIndex]);
			bool userDefined = templateSpinaci.Period == OKNO_PERIOD.PER_UZIV_DEF_HODINOVA || templateSpinaci.Period == OKNO_PERIOD.PER_UZIV_DEF_MESIC;
			if (userDefined)
			{
				this.SetLabelsForMode(true);
			}
			else
			{
				this.SetLabelsForMode(false);
			}
		}

		/// <summary>
		/// Returns whichever table the grid's DataView currently wraps, so it follows the table
		/// swapped in by OnImportClick.
		/// </summary>
		internal DataTable GetRowsTable()
		{
			return ((DataView)this.rowsGrid.ItemsSource).Table;
		}

		/// <summary>
		/// Takes effect only if isEmbedded is already true; the constructor does not call this.
		/// </summary>
		internal void HideOkButtonIfEmbedded()
		{
			if (this.isEmbedded)
			{
				this.okButton.Visibility = Visibility.Collapsed;
			}
		}
	}
}
