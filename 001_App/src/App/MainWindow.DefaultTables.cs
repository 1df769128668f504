/*
 * Builds two in-memory DataTables, each with one row of default values, and saves each to its own
 * XML file under a shared base path. Columns are created through AddColumn and rows are filled by
 * column name, so every StringTable key used to fill a row must match a key passed to AddColumn
 * for that table. Each method replaces its table field, fills it, sets TableName and only then
 * writes, so the field always holds the table that was last saved.
 */
using static AHoHASP.HASP;
using System.Data;
using System.Windows;

namespace App
{
	public sealed partial class MainWindow : Window, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Builds the table held in DeviceTable with twelve columns, then lets
		/// AddDefaultSettingsRow add the row; that call must stay after every AddColumn so that all
		/// the columns it may address exist.
		/// </summary>
		private void CreateSettingsTable()
		{
			this.DeviceTable = new System.Data.DataTable();
			this.AddColumn(this.DeviceTable, StringTable.Get(-434694066), StringTable.Get(-434694024));
			this.AddColumn(this.DeviceTable, StringTable.Get(-434680311), StringTable.Get(-434694033));
			this.AddColumn(this.DeviceTable, StringTable.Get(-434680257), StringTable.Get(-434694024));
			this.AddColumn(this.DeviceTable, StringTable.Get(-434680245), StringTable.Get(-434694024));
			this.AddColumn(this.DeviceTable, StringTable.Get(-434680251), StringTable.Get(-434694024));
			this.AddColumn(this.DeviceTable, StringTable.Get(-434680273), StringTable.Get(-434694033));
			this.AddColumn(this.DeviceTable, StringTable.Get(-434680202), StringTable.Get(-434694033));
			this.AddColumn(this.DeviceTable, StringTable.Get(-434680231), StringTable.Get(-434694033));
			this.AddColumn(this.DeviceTable, StringTable.Get(-434680099), StringTable.Get(-434694033));
			this.AddColumn(this.DeviceTable, StringTable.Get(-434680209), StringTable.Get(-434694024));
			this.AddColumn(this.DeviceTable, StringTable.Get(-434680290), StringTable.Get(-434694024));
			this.AddColumn(this.DeviceTable, StringTable.Get(-434680119), StringTable.Get(-434694033));
			this.AddDefaultSettingsRow();
			// TableName is set before WriteXml because DataTable.WriteXml refuses to serialize a
			// table that has no name; the name also becomes the element name of each row in the
			// file.
			this.DeviceTable.TableName = StringTable.Get(-434687620);
			// The path is the base field with a suffix concatenated directly, with no
			// Path.Combine, so any separator must already be in one of them; WriteSchema embeds
			// the XSD so a later ReadXml restores the column types. An existing file at that path
			// is replaced.
			this.DeviceTable.WriteXml(this.SettingsFolder + StringTable.Get(-434687716), XmlWriteMode.WriteSchema);
		}

		/// <summary>
		/// Builds the table held in SettingsTable with 26 columns and exactly one default row, and
		/// writes it under the same base path as CreateSettingsTable but with a different suffix.
		/// </summary>
		internal void CreateRecordTable()
		{
			this.SettingsTable = new System.Data.DataTable();
			this.AddColumn(this.SettingsTable, StringTable.Get(-434680438), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434686115), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434685961), StringTable.Get(-434694125));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434691486), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434691513), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434680132), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434670062), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434694553), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434694140), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434680857), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434694163), StringTable.Get(-434694033));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434686019), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434685925), StringTable.Get(-434694033));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434685944), StringTable.Get(-434694033));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434685891), StringTable.Get(-434694033));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434686045), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434685914), StringTable.Get(-434694033));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434685737), StringTable.Get(-434694033));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434685704), StringTable.Get(-434694033));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434694215), StringTable.Get(-434694033));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434670389), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434686086), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434694089), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434669990), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434694105), StringTable.Get(-434694024));
			this.AddColumn(this.SettingsTable, StringTable.Get(-434670909), StringTable.Get(-434694024));
			// All 26 columns get a value below, so no field is left DBNull; indexing the row by a
			// name that was not added above would throw ArgumentException at run time.
			DataRow dataRow = this.SettingsTable.NewRow();
			dataRow[StringTable.Get(-434680438)] = 0;
			dataRow[StringTable.Get(-434686115)] = 1;
			dataRow[StringTable.Get(-434685961)] = 0;
			dataRow[StringTable.Get(-434691486)] = 1;
			dataRow[StringTable.Get(-434691513)] = 0;
			dataRow[StringTable.Get(-434680132)] = 0;
			dataRow[StringTable.Get(-434670062)] = 1;
			dataRow[StringTable.Get(-434694553)] = 1;
			dataRow[StringTable.Get(-434694140)] = 0;
			dataRow[StringTable.Get(-434680857)] = 0;
			// Only the product name at index 2 of DisplayMode.ProductNames yields 1; every other
			// AppName, including one not in that list, yields 0.
			bool flag = this.AppName == DisplayMode.ProductNames[2];
			if (flag)
			{
				dataRow[StringTable.Get(-434686019)] = 1;
			}
			else
			{
				dataRow[StringTable.Get(-434686019)] = 0;
			}
			dataRow[StringTable.Get(-434685925)] = string.Empty;
			dataRow[StringTable.Get(-434685944)] = string.Empty;
			dataRow[StringTable.Get(-434685891)] = string.Empty;
			// The HaspInfo.jeTovarniKlic flag is read once here: when set, this column gets 2,
			// otherwise 0, and later changes to the flag do not reach the saved file.
			bool flag2 = HaspInfo.jeTovarniKlic;
			if (flag2)
			{
				dataRow[StringTable.Get(-434686045)] = 2;
			}
			else
			{
				dataRow[StringTable.Get(-434686045)] = 0;
			}
			dataRow[StringTable.Get(-434685914)] = string.Empty;
			dataRow[StringTable.Get(-434685737)] = string.Empty;
			dataRow[StringTable.Get(-434685704)] = string.Empty;
			// This is the only default taken from a method call rather than a constant.
			dataRow[StringTable.Get(-434694163)] = GetAssemblyVersion();
			dataRow[StringTable.Get(-434694215)] = string.Empty;
			dataRow[StringTable.Get(-434670389)] = 0;
			dataRow[StringTable.Get(-434686086)] = 0;
			dataRow[StringTable.Get(-434694089)] = 0;
			dataRow[StringTable.Get(-434669990)] = 0;
			dataRow[StringTable.Get(-434694105)] = 0;
			dataRow[StringTable.Get(-434670909)] = 0;
			// The row is added only after every field is set, so the table never holds a
			// half-filled row when it is written.
			this.SettingsTable.Rows.Add(dataRow);
			this.SettingsTable.TableName = StringTable.Get(-434680944);
			this.SettingsTable.WriteXml(this.SettingsFolder + StringTable.Get(-434680955), XmlWriteMode.WriteSchema);
		}
	}
}
