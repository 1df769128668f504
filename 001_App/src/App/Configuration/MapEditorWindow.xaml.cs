/*
 * Edits the call map of a VOLANIMAPADATA in a dialog of five tabbed grids. The constructor copies
 * every map element into a flat table. It then splits the rows by element type (0, 32, 64, 96 or
 * 128) into five page tables, each shown through a DataView. Add and remove buttons change the
 * table of the selected tab, with at most five rows per page. Save rebuilds callMap.MapaHodnot
 * from all five tables in page order and closes with DialogResult true. Reload and export also use
 * the five tables, with each array index standing for one tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Compass._Mapy;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
	/// <summary>
	/// Interaction logic for MapEditorWindow.xaml
	/// </summary>
	public sealed partial class MapEditorWindow : Window
	{
		/// <summary>
		/// Row filters, one per page index, using the same type values that FillTables uses and
		/// GetElementTypeForPage assigns.
		/// </summary>
		private static readonly string[] PageFilters =
		{
			"[" + ResourceStrings.jj(-103275940) + "] = 0",
			"[" + ResourceStrings.jj(-103275940) + "] = 32",
			"[" + ResourceStrings.jj(-103275940) + "] = 64",
			"[" + ResourceStrings.jj(-103275940) + "] = 96",
			"[" + ResourceStrings.jj(-103275940) + "] = 128"
		};

		MainWindow mainWindow;

		/// <summary>
		/// Flat copy of every map element, filled once by DgpNastaveni and read only by FillTables.
		/// </summary>
		private DataTable allElements = new DataTable();

		private VOLANIMAPADATA callMap;

		/// <summary>
		/// Page arrays share one index, the tab index. Slot i of each array belongs to the same
		/// tab.
		/// </summary>
		private System.Windows.Controls.DataGrid[] pageGrids = new System.Windows.Controls.DataGrid[5];
		private DataTable[] pageTables = new DataTable[5];
		private System.Windows.Controls.Button[] addButtons = new System.Windows.Controls.Button[5];
		private System.Windows.Controls.Button[] removeButtons = new System.Windows.Controls.Button[5];
		/// <summary>
		/// The arrays are filled before DgpNastaveni and FillTables run, because FillTables indexes
		/// pageTables and pageGrids. DgpNastaveni runs first since FillTables reads the allElements
		/// table it builds.
		/// </summary>
		public MapEditorWindow(MainWindow owner, ref VOLANIMAPADATA mapData)
		{
			InitializeComponent();
			mainWindow = owner;
			mainWindow.ConfigureDialogWindow(this);

			pageGrids[0] = Page1Grid;
			pageGrids[1] = Page2Grid;
			pageGrids[2] = Page3Grid;
			pageGrids[3] = Page4Grid;
			pageGrids[4] = Page5Grid;

			pageTables[0] = new DataTable();
			pageTables[1] = new DataTable();
			pageTables[2] = new DataTable();
			pageTables[3] = new DataTable();
			pageTables[4] = new DataTable();

			addButtons[0] = Page1AddButton;
			addButtons[1] = Page2AddButton;
			addButtons[2] = Page3AddButton;
			addButtons[3] = Page4AddButton;
			addButtons[4] = Page5AddButton;

			removeButtons[0] = Page1RemoveButton;
			removeButtons[1] = Page2RemoveButton;
			removeButtons[2] = Page3RemoveButton;
			removeButtons[3] = Page4RemoveButton;
			removeButtons[4] = Page5RemoveButton;

			callMap = mapData;

			DgpNastaveni(callMap);
			FillTables();

			// Sets the add/remove button states for the tab shown when the dialog opens.
			mainWindow.UpdateGridButtons(pageGrids, GetCurrentPageIndex(), addButtons, removeButtons);
		}

		/// <summary>
		/// Empty handler, so a command routed here has no effect.
		/// </summary>
		private void IgnoredCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
		}

		private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Exports the entries of all groups as one table.
		/// </summary>
		private void ExportButton_Click(object sender, RoutedEventArgs e)
		{
			// Merging into an empty table takes the columns from the first page and appends rows
			// in page order 1 to 5.
			DataTable vysledek = new DataTable();

			for (int i = 0; i < pageTables.Length; i++)
				vysledek.Merge(pageTables[i]);

			mainWindow.ExportTable("PARAM", vysledek, ResourceStrings.jj(-103271335) + mainWindow.FormatDateLong(DateTime.Now));
		}

		private void InitComboColumns()
		{
			// Each page table gets the same four columns as CreateElementTable, so rows imported
			// from allElements keep their values.
			for (int i = 0; i < pageTables.Length; i++)
			{
				mainWindow.AddTypedColumn(pageTables[i], ResourceStrings.jj(-103275940), ResourceStrings.jj(-103275606));
				mainWindow.AddTypedColumn(pageTables[i], ResourceStrings.jj(-103253014), ResourceStrings.jj(-103275606));
				mainWindow.AddTypedColumn(pageTables[i], ResourceStrings.jj(-103270963), ResourceStrings.jj(-103275606));
				mainWindow.AddTypedColumn(pageTables[i], ResourceStrings.jj(-103270951), ResourceStrings.jj(-103275585));
			}

			List<MyClassComboItem> typeItems = new List<MyClassComboItem>();
			for (int i = 0; i < Constants.TxtPoleTypModemuMapaVolani.Length; i++)
			{
				typeItems.Add(new MyClassComboItem(Constants.TxtPoleTypModemuMapaVolani[i], null, i));
			}

			// The grid's text columns name the fields in plain words; the tables hold them under the
			// hidden strings DgpNastaveni and CreateNewRow write, so they are bound to those. The type
			// items are the channel kinds (Bit_Kanal, as the settings page's channel box keeps them),
			// the channel items the modems (Bit_Modem).
			Page1TypeColumn.Binding = new Binding(ResourceStrings.jj(-103253014));
			Page1ChannelColumn.Binding = new Binding(ResourceStrings.jj(-103270963));
			foreach (DataGridTextColumn column in new[] { Page1ContactColumn, Page2ContactColumn, Page3ContactColumn, Page4ContactColumn, Page5ContactColumn })
			{
				column.Binding = new Binding(ResourceStrings.jj(-103270951));
			}

			// All five type columns share the same item list and the same binding taken from page 1.
			DataGridComboBoxColumn[] typeCombos = { Page1TypeCombo, Page2TypeCombo, Page3TypeCombo, Page4TypeCombo, Page5TypeCombo };
			foreach (DataGridComboBoxColumn combo in typeCombos)
			{
				// Binds every combo to page 1's column binding. This works because each page table
				// has the same column names.
				BindComboColumn(combo, Page1TypeColumn.Binding, typeItems);
			}

			List<MyClassComboItem> channelItems = new List<MyClassComboItem>();
			// Channel items carry values 0, 1 and 2. Value 0 takes its text from
			// TxtPoleTypModemu[0], and 1 and 2 build theirs from a resource string plus a suffix.
			channelItems.Add(new MyClassComboItem(Constants.TxtPoleTypModemu[0], null, 0));
			channelItems.Add(new MyClassComboItem(null, ResourceString.GetString(ResourceStrings.jj(-103271155)) + ResourceStrings.jj(-103271144), 1));
			channelItems.Add(new MyClassComboItem(null, ResourceString.GetString(ResourceStrings.jj(-103271155)) + ResourceStrings.jj(-103271149), 2));

			DataGridComboBoxColumn[] channelCombos = { Page1ChannelCombo, Page2ChannelCombo, Page3ChannelCombo, Page4ChannelCombo, Page5ChannelCombo };
			foreach (DataGridComboBoxColumn combo in channelCombos)
			{
				BindComboColumn(combo, Page1ChannelColumn.Binding, channelItems);
			}
		}

		private void BindComboColumn(DataGridComboBoxColumn column, BindingBase valueBinding, IEnumerable items)
		{
			// The combo shows the member named by DisplayMemberPath and writes the member named by
			// SelectedValuePath into the bound row column.
			column.SelectedValueBinding = valueBinding;
			column.DisplayMemberPath = ResourceStrings.jj(-103270953);
			column.SelectedValuePath = ResourceStrings.jj(-103271109);
			column.ItemsSource = items;
		}

		private DataTable CreateElementTable()
		{
			// Adds the columns to the existing allElements instance and returns that same
			// instance.
			mainWindow.AddTypedColumn(allElements, ResourceStrings.jj(-103275940), ResourceStrings.jj(-103275606));
			mainWindow.AddTypedColumn(allElements, ResourceStrings.jj(-103253014), ResourceStrings.jj(-103275606));
			mainWindow.AddTypedColumn(allElements, ResourceStrings.jj(-103270963), ResourceStrings.jj(-103275606));
			mainWindow.AddTypedColumn(allElements, ResourceStrings.jj(-103270951), ResourceStrings.jj(-103275585));
			return allElements;
		}

		private void DgpNastaveni(VOLANIMAPADATA mapData)
		{
			allElements = CreateElementTable();

			// Reads the first PocetPrvkuMapy entries of MapaHodnot, so the list needs at least
			// that many. The enum fields are stored as ints so the combos can match them by value.
			for (int i = 0; i < mapData.PocetPrvkuMapy; i++)
			{
				DataRow row = allElements.NewRow();
				row[ResourceStrings.jj(-103275940)] = (int)mapData.MapaHodnot[i].TypPrvku;
				row[ResourceStrings.jj(-103253014)] = (int)mapData.MapaHodnot[i].Bit_Kanal;
				row[ResourceStrings.jj(-103270963)] = (int)mapData.MapaHodnot[i].Bit_Modem;
				row[ResourceStrings.jj(-103270951)] = mapData.MapaHodnot[i].KomunikacniKontakt;
				allElements.Rows.Add(row);
			}
		}

		private void FillTables()
		{
			// Runs first so the page tables have their columns before rows are imported into them.
			InitComboColumns();

			// An element whose type is none of the five values goes to no page, so Save does not
			// write it back.
			DataRow[] PrvkyTabTyp1 = allElements.Select("[" + ResourceStrings.jj(-103275940) + "] = 0");
			for (int i = 0; i < PrvkyTabTyp1.Length; i++)
			{
				pageTables[0].ImportRow(PrvkyTabTyp1[i]);
			}

			DataRow[] PrvkyTabTyp2 = allElements.Select("[" + ResourceStrings.jj(-103275940) + "] = 32");
			for (int i = 0; i < PrvkyTabTyp2.Length; i++)
			{
				pageTables[1].ImportRow(PrvkyTabTyp2[i]);
			}



			DataRow[] PrvkyTabTyp3 = allElements.Select("[" + ResourceStrings.jj(-103275940) + "] = 64");
			for (int i = 0; i < PrvkyTabTyp3.Length; i++)
			{
				pageTables[2].ImportRow(PrvkyTabTyp3[i]);
			}

			DataRow[] PrvkyTabTyp4 = allElements.Select("[" + ResourceStrings.jj(-103275940) + "] = 96");
			for (int i = 0; i < PrvkyTabTyp4.Length; i++)
			{
				pageTables[3].ImportRow(PrvkyTabTyp4[i]);
			}

			DataRow[] PrvkyTabTyp5 = allElements.Select("[" + ResourceStrings.jj(-103275940) + "] = 128");
			for (int i = 0; i < PrvkyTabTyp5.Length; i++)
			{
				pageTables[4].ImportRow(PrvkyTabTyp5[i]);
			}

			// Views are created after the tables are filled. The grids show and edit the page
			// tables through these views.
			for (int i = 0; i < pageGrids.Length; i++)
			{
				pageGrids[i].ItemsSource = new DataView(pageTables[i]);
			}

		}


		DataRow CreateNewRow()
		{
			// NewRow only builds a row with the current page table's columns. The caller adds it
			// to the table.
			DataRow newRow = pageTables[GetCurrentPageIndex()].NewRow();

			
            // Gives the row the type value of its tab. For example, the third tab (index 2) yields
            // 64.
            newRow[ResourceStrings.jj(-103275940)] = GetElementTypeForPage();
			
            // Channel, modem and contact start at 0.
            newRow[ResourceStrings.jj(-103253014)] = 0;
            newRow[ResourceStrings.jj(-103270963)] = 0;
            newRow[ResourceStrings.jj(-103270951)] = 0;
            
			return newRow;
		}

		private int GetCurrentPageIndex()
		{
			return mainWindow.GetSelectedTabIndex(pageTabs);
		}

		private int GetElementTypeForPage()
		{
			int page = GetCurrentPageIndex();
			// Maps tab index 0 to 4 onto 0, 32, 64, 96 and 128, which is the index times 32. Any
			// other index is returned unchanged.
			switch (page)
			{
				case 0:
					return 0;
				case 1:
					return 32;
				case 2:
					return 64;
				case 3:
					return 96;
				case 4:
					return 128;
				default:
					return page;
			}
		}

		private void AddRemoveButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			int page = GetCurrentPageIndex();
			
				
			if (sender == Page1AddButton || sender == Page2AddButton || sender == Page3AddButton || sender == Page4AddButton || sender == Page5AddButton)
			{
				// Adds only while the page has fewer than five rows. With 4 rows a fifth is added;
				// with 5 the limit message is logged instead.
				if (((DataView)pageGrids[page].ItemsSource).Table.Rows.Count < 5)
				{
					DataRow newRow = CreateNewRow();
					((DataView)pageGrids[page].ItemsSource).Table.Rows.Add(newRow);
					mainWindow.ScrollGridToEnd(pageGrids[page],1);
				}
				else mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sMax5Zaznamu);
			}

			if (sender == Page1RemoveButton || sender == Page2RemoveButton || sender == Page3RemoveButton || sender == Page4RemoveButton || sender == Page5RemoveButton)
			{
				if (((DataView)pageGrids[page].ItemsSource).Table.Rows.Count > 0)
				{
					((DataView)pageGrids[page].ItemsSource).Table.Rows.Remove(((DataRowView)pageGrids[page].SelectedItem).Row);
					// Selects the last remaining row. When the page becomes empty this is index
					// -1, which clears the selection.
					pageGrids[page].SelectedIndex = pageGrids[page].Items.Count - 1;
				}
           
			}

            // Refreshes the button states after either action, using the page read before it.
            mainWindow.UpdateGridButtons(pageGrids, page, addButtons, removeButtons);

			
		}
        

		private void Grid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			mainWindow.UpdateGridButtons(pageGrids,GetCurrentPageIndex(), addButtons, removeButtons);
		}

		private void PageTabs_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			mainWindow.UpdateGridButtons(pageGrids, GetCurrentPageIndex(), addButtons, removeButtons);
		}

		private void SaveButton_Click(object sender, RoutedEventArgs e)
		{
			// Replaces the whole list, so the saved map holds only rows on the five pages.
			callMap.MapaHodnot = new List<VOLANIPRVEKMAPY>();

			for (int i = 0; i < pageGrids.Length; i++)
			{
				foreach (DataRow row in ((DataView)pageGrids[i].ItemsSource).Table.Rows)
				{
					TemplateHlavniMapy template = new TemplateHlavniMapy(row);

					// Channels 2 and 5 need a host-and-port contact. A bad contact only logs a
					// message, and the element is still saved.
					bool invalidContact = (template.Channel == 2 || template.Channel == 5)
						&& !MainWindow.IsHostAndPort(template.Contact);
					if (invalidContact)
					{
						mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sSpatnyFormat + ResourceStrings.jj(-103267667) + CommonCore.Properties.Resources.sIPport);
					}

					VOLANIPRVEKMAPY element = new VOLANIPRVEKMAPY();
					// The group value is narrowed to a byte, so types above 255 would wrap.
					element.TypPrvku = (byte)template.IdGroup;
					element.Bit_Kanal = (KOMUNIKACNIKANAL)template.Channel;
					element.Bit_Modem = (KANALMODEM)template.Modem;
					element.KomunikacniKontakt = template.Contact;
					callMap.MapaHodnot.Add(element);
				}
			}

			// Setting DialogResult tells the opener that changes were written to callMap.
			DialogResult = true;
			Close();
		}

		private void ReloadButton_Click(object sender, RoutedEventArgs e)
		{
			ViewModes.LookupResult loaded = mainWindow.ImportDataFile("PARAM");
			// Nothing changes unless the import succeeds.
			if (loaded.Success)
			{
				for (int i = 0; i < pageTables.Length; i++)
				{
					// Clears only the rows. The columns stay, so ImportRow can fill them again.
					pageTables[i].Rows.Clear();
				}

				for (int i = 0; i < PageFilters.Length; i++)
				{
					// Splits the imported rows by PageFilters. Rows with any other type are left
					// out, as in FillTables.
					DataRow[] rows = loaded.Table.Select(PageFilters[i]);
					for (int j = 0; j < rows.Length; j++)
					{
						pageTables[i].ImportRow(rows[j]);
					}
				}

				for (int i = 0; i < pageGrids.Length; i++)
				{
					// New views are assigned so the grids pick up the refilled tables.
					pageGrids[i].ItemsSource = new DataView(pageTables[i]);
				}

				mainWindow.ShowLogMessage(loaded.Message);
			}
		}
	}
}
