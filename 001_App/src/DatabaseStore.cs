/*
 * Keeps SQLite data for the application: it holds DataTables in memory through get and set pairs,
 * and moves tables between database files. Each database method builds a new connection through
 * OpenConnection, so its "path" argument is a connection string, opens it, runs its commands and
 * closes it. Whole tables are written by dropping them, rebuilding the schema from the DataTable's
 * column types through GetSqliteType, and inserting every row in one transaction. Many readers
 * call TableExists before ReadTable. BuildSyncResult merges an in-memory table into a target
 * database: it appends only rows dated after the target's last row, renumbers their IDs and
 * relinks their alarm rows, then returns a file path and a message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using App.Configuration;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

public sealed class DatabaseStore
{
    #region Variables

    /// <summary>
    /// Used as the connection string by ReadDefaultTable and WriteDefaultTable; the class never
    /// assigns it, so a caller must set it before either is called.
    /// </summary>
    public string DatabasePath;
    /// <summary>
    /// Set only by the path constructor; no method shown reads it.
    /// </summary>
    public string DirectoryPath;

    /// <summary>
    /// These tables live only in memory; the accessor pairs below hand them out and replace them by
    /// reference, and none of them is loaded from or saved to the database.
    /// </summary>
    private DataTable dtSettings;
    private DataTable dtPlan;
    private DataTable dtData;
    private DataTable dtInstrumentInfo;
    private DataTable dtOther;
    private DataTable dtDetailData;
    private DataTable dtRozshAlarm;
    private DataTable dtQuali;
    private DataTable dtVarianty;
    private DataTable dtDownload;
    private DataTable dtExport;

    public string DefaultKey = "SharedDB.db3";

    #endregion Variables

    #region Constructors

    /// <summary>
    /// Leaves DirectoryPath and DatabasePath null.
    /// </summary>
    public DatabaseStore()
    {
    }

    /// <summary>
    /// For "C:\App" this gives "C:\App\Databaze". CreateDirectory also makes any missing parent
    /// folders and does nothing if the folder already exists.
    /// </summary>
    public DatabaseStore(string path)
    {
        DirectoryPath = path + "\\Databaze";
        Directory.CreateDirectory(DirectoryPath);
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Returns null rather than an empty table if the select on Settings fails, for example when
    /// the table is missing.
    /// </summary>
    public DataTable ReadDefaultTable()
    {
        return ReadTable(DatabasePath, "Settings");
    }

    /// <summary>
    /// Replaces the Settings table entirely: drop, create from this table's columns, then insert
    /// all of its rows.
    /// </summary>
    public void WriteDefaultTable(DataTable table)
    {
        SyncTable(DatabasePath, "Settings", table, true);
    }

    #region Properties

    /// <summary>
    /// The accessor names do not match the fields they reach. Config uses dtSettings, Log uses
    /// dtPlan, Archive uses dtData, Reading uses dtInstrumentInfo, Import uses dtOther, Export uses
    /// dtDetailData, Summary uses dtRozshAlarm, History uses dtQuali, Detail uses dtVarianty, Alarm
    /// uses dtDownload and Status uses dtExport.
    /// </summary>
    public DataTable GetConfigTable()
    {
        return dtSettings;
    }

    public void SetConfigTable(DataTable table)
    {
        dtSettings = table;
    }

    public DataTable GetLogTable()
    {
        return dtPlan;
    }

    public void SetLogTable(DataTable table)
    {
        dtPlan = table;
    }

    public DataTable GetArchiveTable()
    {
        return dtData;
    }

    public void SetArchiveTable(DataTable table)
    {
        dtData = table;
    }

    public DataTable GetReadingTable()
    {
        return dtInstrumentInfo;
    }

    public void SetReadingTable(DataTable table)
    {
        dtInstrumentInfo = table;
    }

    public DataTable GetImportTable()
    {
        return dtOther;
    }

    public void SetImportTable(DataTable table)
    {
        dtOther = table;
    }

    public DataTable GetExportTable()
    {
        return dtDetailData;
    }

    public void SetExportTable(DataTable table)
    {
        dtDetailData = table;
    }

    public DataTable GetSummaryTable()
    {
        return dtRozshAlarm;
    }

    public void SetSummaryTable(DataTable table)
    {
        dtRozshAlarm = table;
    }

    public DataTable GetHistoryTable()
    {
        return dtQuali;
    }

    public void SetHistoryTable(DataTable table)
    {
        dtQuali = table;
    }

    public DataTable GetDetailTable()
    {
        return dtVarianty;
    }

    public void SetDetailTable(DataTable table)
    {
        dtVarianty = table;
    }

    public DataTable GetAlarmTable()
    {
        return dtDownload;
    }

    public void SetAlarmTable(DataTable table)
    {
        dtDownload = table;
    }

    public DataTable GetStatusTable()
    {
        return dtExport;
    }

    public void SetStatusTable(DataTable table)
    {
        dtExport = table;
    }

    #endregion Properties

    #region Different methods

    /// <summary>
    /// Because of IF NOT EXISTS, an existing table keeps its old schema and the columns of dt are
    /// ignored. SyncTable and RewriteTable drop the table first when they need the schema replaced.
    /// </summary>
    public void CreateTable(string path, DataTable dt, string tableName)
    {
        string cmd = string.Empty;
        cmd = cmd + "Create Table IF NOT EXISTS " + tableName;
        cmd += "(";
        for (int i = 0; i < dt.Columns.Count; i++)
        {
            // The type is matched by its full name; for example, an Int32 column gives
            // "System.Int32", which maps to INTEGER.
            string type = GetSqliteType(dt.Columns[i].DataType.ToString());

            // Every column except the last ends with ", "; the last one gets different trailing
            // text, so the list has no trailing comma.
            if (i != dt.Columns.Count - 1)
            {
                cmd = cmd + TextLookup.jj(-103268193) + dt.Columns[i].ColumnName + " " + type + ", ";
            }
            else
            {
                cmd = cmd + TextLookup.jj(-103268193) + dt.Columns[i].ColumnName + " " + type + TextLookup.jj(-103250564);
            }
        }
        cmd += TextLookup.jj(-103279167);
        ExecuteCommand(cmd, path);
    }

    /// <summary>
    /// Runs one non-query on a connection of its own and disposes of that connection. Any
    /// affected-row count is discarded, and errors propagate to the caller.
    /// </summary>
    public void ExecuteCommand(string cmd, string path)
    {
        using (SQLiteConnection createDatabase = OpenConnection(path))
        {
            SQLiteCommand commandNQ = new SQLiteCommand();
            commandNQ.Connection = createDatabase;
            createDatabase.Open();
            commandNQ.CommandText = cmd;
            commandNQ.ExecuteNonQuery();
            createDatabase.Close();
        }
    }

    /// <summary>
    /// Copies each row into a schema-only clone, so every copied row is in the Added state.
    /// DataAdapter.Update issues INSERTs only for Added rows, so rows of dt that are Unchanged
    /// after a Fill would otherwise be skipped. The table must already exist with matching column
    /// names.
    /// </summary>
    public void SaveTableRows(string path, DataTable dt, string tableName)
    {
        DataTable dtClone = new DataTable();
        dtClone = dt.Clone();

        foreach (DataRow row in dt.Rows)
        {
            DataRow newRow = dtClone.NewRow();
            newRow.ItemArray = row.ItemArray;
            dtClone.Rows.Add(newRow);
        }
        SQLiteConnection createDatabase = OpenConnection(path);
        createDatabase.Open();
        using (SQLiteTransaction transaction = createDatabase.BeginTransaction())
        {
            using (SQLiteCommand cmd = createDatabase.CreateCommand())
            {
                cmd.Connection = createDatabase;
                // The select gives SQLiteCommandBuilder the table's schema, from which it builds
                // the INSERT command that Update uses.
                cmd.CommandText = @"select * from " + tableName;

                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                SQLiteCommandBuilder builder = new SQLiteCommandBuilder(da);
                // Enlisting the insert command in the transaction means all rows are committed
                // together at Commit below.
                builder.GetInsertCommand().Transaction = transaction;
                da.Update(dtClone);
            }
            transaction.Commit();
        }
        createDatabase.Close();
    }

    /// <summary>
    /// Only the Fill is guarded: a failed select returns null, while a failure to open the
    /// connection still throws. Callers therefore usually check TableExists first.
    /// </summary>
    public DataTable ReadTable(string path, string tableName)
    {
        DataTable dtReturn = new DataTable();
        string query = "select * from " + tableName;
        SQLiteConnection query2 = OpenConnection(path);
        SQLiteCommand cmd = new SQLiteCommand(query, query2);
        query2.Open();
        SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
        try
        {
            da.Fill(dtReturn);
        }
        catch (Exception)
        {
            dtReturn = null;
        }
        query2.Close();
        return dtReturn;
    }

    public void DropTable(string path, string tableName)
    {
        string cmd = string.Empty;
        cmd = cmd + "Drop Table IF EXISTS " + tableName;
        ExecuteCommand(cmd, path);
    }

    /// <summary>
    /// Looks the name up in sqlite_master, passing it as a parameter. The result is true when at
    /// least one row comes back, and false on no row or on any error while reading. With SQLite's
    /// default binary comparison, the name must match the stored name exactly, including case. Only
    /// tables count; views do not.
    /// </summary>
    public bool TableExists(string path, string tableName)
    {
        bool vratit;
        using (SQLiteConnection con = OpenConnection(path))
        using (SQLiteCommand cmd = new SQLiteCommand())
        {
            cmd.CommandType = CommandType.Text;
            cmd.Connection = con;
            cmd.CommandText = "select * from sqlite_master where type = 'table' and name = @name";
            cmd.Parameters.AddWithValue("@name", tableName);
            con.Open();
            try
            {
                using (SQLiteDataReader sqlite_datareader = cmd.ExecuteReader())
                {
                    bool exist = sqlite_datareader.Read();
                    if (exist)
                    {
                        con.Close();
                        vratit = true;
                    }
                    else
                    {
                        con.Close();
                        vratit = false;
                    }
                }
            }
            catch
            {
                vratit = false;
            }
        }

        return vratit;
    }

    /// <summary>
    /// Maps a .NET type name to the declared column type used in CREATE and ALTER statements.
    /// Double and Single both become DECIMAL, and any unlisted type, such as "System.Guid", becomes
    /// NVARCHAR. SQLite derives column affinity from these names, so INT64 and INT16 behave as
    /// INTEGER and NVARCHAR behaves as TEXT.
    /// </summary>
    public string GetSqliteType(string columnType)
    {
        string returnSQLType;
        switch (columnType)
        {
            case "System.Int32":
                returnSQLType = "INTEGER";
                break;

            case "System.Int64":
                returnSQLType = "INT64";
                break;

            case "System.Int16":
                returnSQLType = "INT16";
                break;

            case "System.Byte":
                returnSQLType = "BYTE";
                break;

            case "System.Decimal":
                returnSQLType = "DECIMAL";
                break;

            case "System.DateTime":
                returnSQLType = "DATETIME";
                break;

            case "System.String":
                returnSQLType = "NVARCHAR";
                break;

            case "System.Double":
                returnSQLType = "DECIMAL";
                break;

            case "System.Single":
                returnSQLType = "DECIMAL";
                break;

            case "System.Boolean":
                returnSQLType = "BIT";
                break;

            default:
                returnSQLType = "NVARCHAR";
                break;
        }
        return returnSQLType;
    }

    /// <summary>
    /// A null tree writes nothing. Otherwise ReportData is dropped and rebuilt, so it holds only
    /// this one tree.
    /// </summary>
    public void SaveTreeStructure(string path, TreeStructure tree)
    {
        if (tree != null)
        {
            SQLiteConnection con = OpenConnection(path);
            con.Open();
            string cmd = "DROP TABLE IF EXISTS ReportData";
            SQLiteCommand dbcmd = new SQLiteCommand(cmd, con);
            dbcmd.ExecuteNonQuery();
            // The table is made anew for the one tree it holds; its Date is the time of saving.
            new SQLiteCommand("CREATE TABLE ReportData (Date, StationName, DeviceNumber, ParamKonst, TreeData, CRC)", con).ExecuteNonQuery();
            cmd = "INSERT INTO ReportData (Date, StationName, DeviceNumber, ParamKonst, TreeData, CRC) Values(datetime('now'), @p0, @p1, @p2, @p3, @p4)";
            dbcmd = new SQLiteCommand(cmd, con);
            dbcmd.Parameters.AddWithValue("@p0", Convert.ToString(tree.SystemData.NazevStanice));
            dbcmd.Parameters.AddWithValue("@p1", Convert.ToString(tree.ConstParam.VyrobniCisloPristrojeText));
            // Both serialized objects are stored as Base64 text, so readers must decode with
            // FromBase64String before deserializing.
            dbcmd.Parameters.AddWithValue("@p2", Convert.ToBase64String(((EntityFabric)tree.ConstParam).Serialize().ToArray()));
            dbcmd.Parameters.AddWithValue("@p3", Convert.ToBase64String(tree.Serialize().ToArray()));
            dbcmd.Parameters.AddWithValue("@p4", tree.ConstParam.CRCPARAMETRU.ToString());
            dbcmd.ExecuteNonQuery();
            con.Close();
        }
    }

    public void SaveDeviceParameters(string path, string value1, string value2, string value3, string value4, string value5, string value6, string value7)
    {
        SQLiteConnection con = OpenConnection(path);
        con.Open();
        string cmd = TextLookup.jj(-103249857);
        SQLiteCommand dbcmd = new SQLiteCommand(cmd, con);
        dbcmd.ExecuteNonQuery();
        // The values go as parameters, so the looked-up text loses the quote that opened the first one.
        cmd = TextLookup.jj(-103249466).TrimEnd('\'') + "@p5, @p6, @p7, @p1, @p2, @p3, @p4)";
        dbcmd = new SQLiteCommand(cmd, con);
        dbcmd.Parameters.AddWithValue("@p1", value1);
        dbcmd.Parameters.AddWithValue("@p2", value2);
        dbcmd.Parameters.AddWithValue("@p3", value3);
        dbcmd.Parameters.AddWithValue("@p4", value4);
        dbcmd.Parameters.AddWithValue("@p5", value5);
        dbcmd.Parameters.AddWithValue("@p6", value6);
        dbcmd.Parameters.AddWithValue("@p7", value7);
        dbcmd.ExecuteNonQuery();
        con.Close();
    }

    /// <summary>
    /// kch is false unless the table exists; if it exists but has no rows, kch is true and the
    /// string fields keep their default of null. Each row overwrites every field, so the last row
    /// read wins. Columns are taken by position: 0 gives kco, 1 gives kcm, 2 gives kcn, and 3 to 6
    /// give kci to kcl.
    /// </summary>
    internal ViewModes.ToolbarState ReadStationSettings(string path)
    {
        ViewModes.ToolbarState settings = default(ViewModes.ToolbarState);
        settings.kch = false;
        bool vratit = TableExists(path, TextLookup.jj(-103266656));
        if (vratit)
        {
            DataTable table = ReadTable(path, TextLookup.jj(-103266656));
            settings.kch = true;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                settings.kci = table.Rows[i].ItemArray[3].ToString();
                settings.kcj = table.Rows[i].ItemArray[4].ToString();
                settings.kck = table.Rows[i].ItemArray[5].ToString();
                settings.kcl = table.Rows[i].ItemArray[6].ToString();
                settings.kcm = table.Rows[i].ItemArray[1].ToString();
                settings.kcn = table.Rows[i].ItemArray[2].ToString();
                settings.kco = table.Rows[i].ItemArray[0].ToString();
            }
        }
        return settings;
    }

    /// <summary>
    /// Drops CachedData and the table named after the device serial, then inserts one row. Its
    /// values are the current time in the current culture's format, the type, the serial, the data
    /// as Base64 and the module configuration CRC, each placed inside single quotes.
    /// </summary>
    public void SaveSystemData(string path, SYSTEMDATAKONST param, byte[] data)
    {
        SQLiteConnection con = OpenConnection(path);
        con.Open();
        SQLiteCommand dbcmd = new SQLiteCommand("DROP TABLE IF EXISTS CachedData", con);
        dbcmd.ExecuteNonQuery();
        // The serial is all digits, which SQLite takes as a table name only in quotes.
        string cmd = "DROP TABLE IF EXISTS \"" + param.VyrobniCisloPristrojeText + "\"";
        SQLiteCommand dbcmd2 = new SQLiteCommand(cmd, con);
        dbcmd2.ExecuteNonQuery();
        // Typ is cast to byte, so the type is stored as its number, for example "5", not as its
        // name.
        string insert = TextLookup.jj(-103248262) + DateTime.Now.ToString() + "','" + ((byte)((OBJEKTDATA)param).Typ).ToString() + "','" + param.VyrobniCisloPristrojeText + "','" + Convert.ToBase64String(data) + "','" + param.CRC_KonfiguraceModulu.ToString() + "')";
        SQLiteCommand dbcmd3 = new SQLiteCommand(insert, con);
        dbcmd3.ExecuteNonQuery();
        con.Close();
    }

    /// <summary>
    /// Runs one fixed command, then works only if CachedData exists; otherwise nothing is stored.
    /// The first row whose column 1 equals type is rewritten with its column 2 count plus one. If
    /// no row matches, a new row is inserted with count 1.
    /// </summary>
    public void SaveDownloadRecord(string path, string arg, MemoryStream ms, string type)
    {
        SQLiteConnection con = OpenConnection(path);
        con.Open();
        string cmd = TextLookup.jj(-103247895);
        SQLiteCommand dbcmd = new SQLiteCommand(cmd, con);
        dbcmd.ExecuteNonQuery();
        bool vratit = TableExists(path, "CachedData");
        if (vratit)
        {
            int varPokus = 1;
            DataTable table = new DataTable();
            table = ReadTable(path, "CachedData");
            bool nasel = false;
            if (table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    if (type == table.Rows[i].ItemArray[1].ToString())
                    {
                        // Example: a matching row holding 3 is written back with 4. The unboxing
                        // cast expects the value read from column 2 to be an Int32.
                        varPokus = (int)table.Rows[i].ItemArray[2];
                        varPokus++;
                        // The values go as parameters, so the looked-up texts lose the quotes around them.
                        cmd = TextLookup.jj(-103248018).TrimEnd('\'') + "@p0" + TextLookup.jj(-103248064).Trim('\'') + "@p1" + TextLookup.jj(-103248727).Trim('\'') + "@p2" + TextLookup.jj(-103248717).Trim('\'') + "@p3" + TextLookup.jj(-103248763).Trim('\'') + "@p4" + TextLookup.jj(-103248660).TrimStart('\'');
                        SQLiteCommand dbcmd2 = new SQLiteCommand(cmd, con);
                        // This branch formats the time with CalculatorApp.GetSettingOne(), while
                        // the insert below uses the default ToString, so the two paths can store
                        // dates in different formats.
                        dbcmd2.Parameters.AddWithValue("@p0", DateTime.Now.ToString(CalculatorApp.GetSettingOne()));
                        dbcmd2.Parameters.AddWithValue("@p1", varPokus.ToString());
                        dbcmd2.Parameters.AddWithValue("@p2", arg);
                        dbcmd2.Parameters.AddWithValue("@p3", Convert.ToBase64String(ms.ToArray()));
                        dbcmd2.Parameters.AddWithValue("@p4", type);
                        dbcmd2.ExecuteNonQuery();
                        nasel = true;
                        break;
                    }
                }
            }

            // varPokus is still 1 here, so a new type always starts its count at 1.
            if (!nasel)
            {
                cmd = TextLookup.jj(-103248668).TrimEnd('\'') + "@p0, @p1, @p2, @p3, @p4)";
                SQLiteCommand dbcmd2 = new SQLiteCommand(cmd, con);
                dbcmd2.Parameters.AddWithValue("@p0", DateTime.Now.ToString());
                dbcmd2.Parameters.AddWithValue("@p1", type);
                dbcmd2.Parameters.AddWithValue("@p2", varPokus.ToString());
                dbcmd2.Parameters.AddWithValue("@p3", arg);
                dbcmd2.Parameters.AddWithValue("@p4", Convert.ToBase64String(ms.ToArray()));
                dbcmd2.ExecuteNonQuery();
            }
        }
        con.Close();
    }

    /// <summary>
    /// Returns an unopened connection; each caller opens and closes it. The argument is a full
    /// connection string, not a bare file path.
    /// </summary>
    internal SQLiteConnection OpenConnection(string path)
    {
        return new SQLiteConnection(path, true);
    }

    /// <summary>
    /// Does nothing when replace is false. The drop must come first: CreateTable uses IF NOT
    /// EXISTS, so without the drop the old schema would stay and the new rows would be added to the
    /// old ones.
    /// </summary>
    public void SyncTable(string path, string tableName, DataTable table, bool replace)
    {
        if (replace)
        {
            DropTable(path, tableName);
            CreateTable(path, table, tableName);
            SaveTableRows(path, table, tableName);
        }
    }

    /// <summary>
    /// Builds an update text for an INFORMACEDOWNLOADU or a RecordEntity, with the serial joined
    /// into the text. The text is run once, and only if the Download table has a row whose column 2
    /// equals the serial; otherwise nothing is written.
    /// </summary>
    internal void SaveDownloadState(object entity, string path, string serialNumber)
    {
        string cmd = string.Empty;
        if (entity is INFORMACEDOWNLOADU)
        {
            // A completed download serializes to zero bytes, which is stored as an empty Base64
            // string.
            byte[] data = SerializeDownload((INFORMACEDOWNLOADU)entity);
            cmd = TextLookup.jj(-103248888) + Convert.ToBase64String(data) + TextLookup.jj(-103248769) + serialNumber + TextLookup.jj(-103248660);
        }
        if (entity is RecordEntity)
        {
            cmd = TextLookup.jj(-103248804) + Convert.ToBase64String(((RecordEntity)entity).Serialize().ToArray()) + TextLookup.jj(-103248769) + serialNumber + TextLookup.jj(-103248660);
        }
        SQLiteConnection con = OpenConnection(path);
        con.Open();
        bool vratit = TableExists(path, "Download");
        if (vratit)
        {
            DataTable table = ReadTable(path, "Download");
            if (table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    if (serialNumber == table.Rows[i].ItemArray[2].ToString())
                    {
                        SQLiteCommand dbcmd = new SQLiteCommand(cmd, con);
                        dbcmd.ExecuteNonQuery();
                        break;
                    }
                }
            }
        }
        con.Close();
    }

    /// <summary>
    /// Returns an empty array for a null or completed download. Otherwise it returns the entity's
    /// serialized bytes, which SaveDownloadState stores as Base64 and LoadDownload decodes.
    /// </summary>
    internal byte[] SerializeDownload(INFORMACEDOWNLOADU download)
    {
        if ((EntityFabric)download == null || download.IsDownloadComplete)
        {
            return new byte[0];
        }
        return ((EntityFabric)download).Serialize().ToArray();
    }

    /// <summary>
    /// Always returns an entity: a fresh, unfilled one when nothing matches. Among rows with the
    /// given serial, it uses the first whose column 10 is not empty; matching rows with an empty
    /// column 10 are passed over.
    /// </summary>
    internal INFORMACEDOWNLOADU LoadDownload(string serialNumber, string path)
    {
        INFORMACEDOWNLOADU entity = new INFORMACEDOWNLOADU();
        SQLiteConnection con = OpenConnection(path);
        con.Open();
        bool vratit = TableExists(path, "Download");
        if (vratit)
        {
            DataTable table = ReadTable(path, "Download");
            if (table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    if (serialNumber == table.Rows[i].ItemArray[2].ToString())
                    {
                        if (table.Rows[i].ItemArray[10].ToString() != string.Empty)
                        {
                            ((EntityFabric)entity).Deserialize(new MemoryStream(Convert.FromBase64String((string)table.Rows[i].ItemArray[table.Columns.IndexOf("data")])));
                            break;
                        }
                    }
                }
            }
        }
        con.Close();
        return entity;
    }

    /// <summary>
    /// When CachedData is missing, returns a new table with no columns and no rows, not null.
    /// </summary>
    internal DataTable ReadTableOrEmpty(string path)
    {
        DataTable table = new DataTable();
        SQLiteConnection con = OpenConnection(path);
        con.Open();
        bool vratit = TableExists(path, "CachedData");
        if (vratit)
        {
            table = ReadTable(path, "CachedData");
        }
        con.Close();
        return table;
    }

    /// <summary>
    /// Here the argument is a file path, not a connection string. The result stays MIN_TIME_VALUE
    /// when the file or table is missing, when id is "Other", or when the Datum value read is
    /// empty.
    /// </summary>
    internal DateTime ReadTimestamp(string path, string id)
    {
        DateTime dateTime = Constants.MIN_TIME_VALUE;

        if (File.Exists(path))
        {
            // The prefix turns the file path into the connection string that OpenConnection and
            // TableExists expect.
            path = "Data Source=" + path;
            SQLiteConnection con = OpenConnection(path);
            con.Open();
            bool vratit = TableExists(path, id) && id != "Other";
            if (vratit)
            {
                // With no ORDER BY, the loop keeps the Datum of the last row SQLite returns.
                // DateTime.Parse reads it with the current culture and throws if the text is not a
                // date.
                string commandtext = "SELECT Datum FROM " + id + " ";
                SQLiteCommand dbcmd = new SQLiteCommand(commandtext, con);
                string NameStanice = string.Empty;
                using (SQLiteDataReader sqlite_datareader = dbcmd.ExecuteReader())
                {
                    while (sqlite_datareader.Read())
                    {
                        NameStanice = sqlite_datareader.GetValue(0).ToString();
                    }
                }
                if (NameStanice != string.Empty)
                    dateTime = DateTime.Parse(NameStanice);
            }
            con.Close();
        }
        return dateTime;
    }

    /// <summary>
    /// Copies three whole tables from source to target, creates the target table from originalTable
    /// if it is missing, and adds any missing columns to it. It then appends the originalTable rows
    /// dated after the target's last row, with new IDs; for one table type, their alarm rows are
    /// moved along with them. It returns the file path and a message built from resources.
    /// </summary>
    internal ViewModes.ArchiveResult BuildSyncResult(string idTable, DataTable originalTable, DataTable alarmTable, string sourcePath, string targetPath, string pathPrefix, string fileName)
    {
        // Each RewriteTable replaces the target's copy with the source's, and skips tables that
        // the source lacks.
        RewriteTable(TextLookup.jj(-103282510), sourcePath, targetPath);
        RewriteTable(TextLookup.jj(-103266656), sourcePath, targetPath);
        RewriteTable("Download", sourcePath, targetPath);

        bool created = false;
        DataTable newTable = new DataTable();
        DataTable newAlarmTable = new DataTable();
        DataTable lastAlarmTable = new DataTable();
        int IDalarm = 0;

        // created records that the target table was built from originalTable just now; this picks
        // the first of the three result messages.
        if (!TableExists(targetPath, idTable))
        {
            SyncTable(targetPath, idTable, originalTable, true);
            created = true;
        }
        if (!TableExists(targetPath, "RozshAlarm") && idTable == TextLookup.jj(-103267109) && alarmTable.Rows.Count > 0)
        {
            SyncTable(targetPath, "RozshAlarm", alarmTable, true);
        }

        DataTable table = new DataTable();
        SQLiteConnection con = OpenConnection(targetPath);
        SQLiteCommand cmd1 = new SQLiteCommand("select * from " + idTable, con);
        cmd1.Connection = con;
        con.Open();
        SQLiteDataAdapter da1 = new SQLiteDataAdapter(cmd1);
        da1.Fill(table);
        con.Close();
        con.Dispose();
        da1.Dispose();

        DataTable sourceTable = new DataTable();
        SQLiteConnection con2 = OpenConnection(sourcePath);
        SQLiteCommand cmd2 = new SQLiteCommand("select * from " + idTable, con2);
        cmd2.Connection = con2;
        con2.Open();
        SQLiteDataAdapter da2 = new SQLiteDataAdapter(cmd2);
        da2.Fill(sourceTable);
        con2.Close();
        con2.Dispose();
        da2.Dispose();

        // Holds only the target's column names and types, so the loop below can tell which columns
        // the target lacks.
        DataTable newTableReq = new DataTable();
        foreach (DataColumn column in table.Columns)
        {
            newTableReq.Columns.Add(column.ColumnName, column.DataType);
        }

        DataColumnCollection columns;
        // When source and target are the same database, originalTable decides which columns are
        // added, and its first row's counter columns are rewritten as deltas.
        if (sourcePath == targetPath)
        {
            columns = originalTable.Columns;
            DataRow lastSourceRow = sourceTable.Rows[sourceTable.Rows.Count - 1];
            DataRow previousSourceRow = null;
            if (sourceTable.Rows.Count > 1)
            {
                previousSourceRow = sourceTable.Rows[sourceTable.Rows.Count - 2];
            }
            List<string> counterColumns = new List<string>();
            List<double> counterValues = new List<double>();
            // Each counter column adds exactly one value: the last source row's value, else the
            // previous row's, else 0. This keeps counterValues[i] paired with counterColumns[i].
            foreach (DataColumn column in sourceTable.Columns)
            {
                if (column.ColumnName.StartsWith(TextLookup.jj(-103275121)))
                {
                    counterColumns.Add(column.ColumnName);
                    if (lastSourceRow[column.ColumnName].ToString() != string.Empty)
                    {
                        counterValues.Add(Convert.ToDouble(lastSourceRow[column.ColumnName].ToString()));
                    }
                    else if (previousSourceRow != null)
                    {
                        if (previousSourceRow[column.ColumnName].ToString() == string.Empty)
                        {
                            counterValues.Add(Convert.ToDouble(0));
                        }
                        else
                        {
                            counterValues.Add(Convert.ToDouble(previousSourceRow[column.ColumnName].ToString()));
                        }
                    }
                    else
                    {
                        counterValues.Add(Convert.ToDouble(0));
                    }
                }
            }
            foreach (DataColumn column in originalTable.Columns)
            {
                for (int i = 0; i < counterColumns.Count; i++)
                {
                    if (column.ColumnName == counterColumns[i])
                    {
                        // Example: a stored last value of 100 and a value of 130 in originalTable
                        // row 1 set row 0 to 30. With a single row, row 0 takes the stored value
                        // itself.
                        if (originalTable.Rows.Count > 1 && counterValues.Count > 0)
                        {
                            double difference = Convert.ToDouble(originalTable.Rows[1][column.ColumnName].ToString()) - counterValues[i];
                            originalTable.Rows[0].SetField<double?>(column.ColumnName, difference);
                        }
                        if (originalTable.Rows.Count == 1 && counterValues.Count > 0)
                        {
                            double value = counterValues[i];
                            originalTable.Rows[0].SetField<double?>(column.ColumnName, value);
                        }
                    }
                }
            }
        }
        else
        {
            // For different databases, the source table's columns decide which columns are added
            // to the target.
            columns = sourceTable.Columns;
        }

        // Missing columns are added with ALTER TABLE, using the mapped SQLite type. Existing
        // target columns are never removed or retyped.
        foreach (DataColumn column in columns)
        {
            if (!newTableReq.Columns.Contains(column.ColumnName))
            {
                newTableReq.Columns.Add(column.ColumnName, column.DataType);
                string columnType = column.DataType.ToString();
                string cmd = "ALTER TABLE " + idTable + " ADD COLUMN " + column.ColumnName + " " + GetSqliteType(columnType) + TextLookup.jj(-103250564);
                ExecuteCommand(cmd, targetPath);
            }
        }

        // Filled again so the table also carries any columns added above. lastRow below is taken
        // from the end of this table.
        SQLiteConnection con3 = OpenConnection(targetPath);
        SQLiteCommand cmd3 = new SQLiteCommand("select * from " + idTable, con3);
        cmd3.Connection = con3;
        con3.Open();
        SQLiteDataAdapter da3 = new SQLiteDataAdapter(cmd3);
        da3.Fill(table);
        con3.Close();
        con3.Dispose();
        da3.Dispose();

        newTable = table.Clone();

        // "Other" skips the merge and is replaced wholesale from originalTable.
        if (idTable != "Other")
        {
            // New rows are numbered on from the target's last ID; for example, a last ID of 41
            // gives two new rows the IDs 42 and 43.
            DataRow lastRow = table.Rows[table.Rows.Count - 1];
            int IDroz = lastRow.Field<int>("ID");

            if (idTable == TextLookup.jj(-103267109))
            {
                SQLiteConnection con4 = OpenConnection(targetPath);
                SQLiteCommand cmd4 = new SQLiteCommand(TextLookup.jj(-103248600), con4);
                cmd4.Connection = con4;
                con4.Open();
                SQLiteDataAdapter da4 = new SQLiteDataAdapter(cmd4);
                da4.Fill(lastAlarmTable);
                con4.Close();
                con4.Dispose();
                da4.Dispose();
                DataRow lastAlarmRow = lastAlarmTable.Rows[lastAlarmTable.Rows.Count - 1];
                IDalarm = lastAlarmRow.Field<int>("ID");
                newAlarmTable = lastAlarmTable.Clone();
            }

            foreach (DataRow row in originalTable.Rows)
            {
                // Only rows strictly later than the target's last row are appended; a row with an
                // equal timestamp is treated as already present.
                if (row.Field<DateTime>(TextLookup.jj(-103259646)) > lastRow.Field<DateTime>(TextLookup.jj(-103259646)))
                {
                    DataRow newRow = newTable.NewRow();
                    foreach (DataColumn column in originalTable.Columns)
                    {
                        // Values are copied column by column according to type. A null DateTime is
                        // left unset, and Double is read as nullable, so nulls pass through. The
                        // other value types are read as non-nullable, so a null in such a column
                        // throws.
                        switch (column.DataType.FullName)
                        {
                            case "System.Int32":
                                newRow.SetField(column.ColumnName, row.Field<int>(column.ColumnName));
                                break;

                            case "System.Int64":
                                newRow.SetField(column.ColumnName, row.Field<long>(column.ColumnName));
                                break;

                            case "System.Int16":
                                newRow.SetField(column.ColumnName, row.Field<short>(column.ColumnName));
                                break;

                            case "System.Byte":
                                newRow.SetField(column.ColumnName, row.Field<byte>(column.ColumnName));
                                break;

                            case "System.Decimal":
                                newRow.SetField(column.ColumnName, row.Field<decimal>(column.ColumnName));
                                break;

                            case "System.DateTime":
                                if (row.Field<DateTime?>(column.ColumnName).HasValue)
                                {
                                    newRow.SetField(column.ColumnName, row.Field<DateTime>(column.ColumnName));
                                }
                                break;

                            case "System.String":
                                newRow.SetField(column.ColumnName, row.Field<string>(column.ColumnName));
                                break;

                            case "System.Char":
                                newRow.SetField(column.ColumnName, row.Field<char>(column.ColumnName));
                                break;

                            case "System.Boolean":
                                newRow.SetField(column.ColumnName, row.Field<bool>(column.ColumnName));
                                break;

                            case "System.Object":
                                newRow.SetField(column.ColumnName, row.Field<object>(column.ColumnName));
                                break;

                            case "System.Double":
                                newRow.SetField(column.ColumnName, row.Field<double?>(column.ColumnName));
                                break;

                            case "System.SByte":
                                newRow.SetField(column.ColumnName, row.Field<sbyte>(column.ColumnName));
                                break;

                            case "System.Single":
                                newRow.SetField(column.ColumnName, row.Field<float>(column.ColumnName));
                                break;

                            case "System.UInt16":
                                newRow.SetField(column.ColumnName, row.Field<ushort>(column.ColumnName));
                                break;

                            case "System.UInt32":
                                newRow.SetField(column.ColumnName, row.Field<uint>(column.ColumnName));
                                break;

                            case "System.UInt64":
                                newRow.SetField(column.ColumnName, row.Field<ulong>(column.ColumnName));
                                break;

                            // A column of any unlisted type stops the merge with an exception
                            // before anything is written.
                            default:
                                throw new Exception("Not covered type found when appending local data.");
                        }
                    }
                    IDroz++;
                    newRow.SetField("ID", IDroz);

                    if (idTable == TextLookup.jj(-103267109))
                    {
                        // Alarm rows linked to the original row's ID are changed in place inside
                        // the caller's alarmTable: MainDataID becomes the new IDroz, and each gets
                        // the next ID after the last stored alarm. For example, alarms of row 7
                        // move to row 42.
                        DataRow[] noveData = alarmTable.Select("MainDataID=" + row.Field<int>("ID").ToString());
                        foreach (DataRow rowNovaData in noveData)
                        {
                            IDalarm++;
                            rowNovaData.SetField("MainDataID", IDroz);
                            rowNovaData.SetField("ID", IDalarm);
                            newAlarmTable.ImportRow(rowNovaData);
                        }
                    }
                    newTable.Rows.Add(newRow);
                }
            }

            // CreateTable leaves an existing table as it is, so both writes append the new rows to
            // the target's current rows.
            if (idTable == TextLookup.jj(-103267109) && newAlarmTable.Rows.Count > 0)
            {
                CreateTable(targetPath, newAlarmTable, "RozshAlarm");
                SaveTableRows(targetPath, newAlarmTable, "RozshAlarm");
            }
            CreateTable(targetPath, newTable, idTable);
            SaveTableRows(targetPath, newTable, idTable);
        }
        else
        {
            SyncTable(targetPath, "Other", originalTable, true);
        }

        ViewModes.ArchiveResult result = default(ViewModes.ArchiveResult);
        string file;
        // A merge within one database reports the bare file name; otherwise the prefix is added.
        if (sourcePath == targetPath)
        {
            file = fileName;
        }
        else
        {
            file = pathPrefix + fileName;
        }

        // There are three messages: a new table, reporting the number of originalTable rows; no
        // new rows; or the number of rows appended. Each ends with idTable and the same closing
        // text.
        if (created)
        {
            result.FilePath = file;
            result.Message = string.Concat(new string[]
            {
                CommonCore.Properties.Resources.sDoplneniDB_1,
                originalTable.Rows.Count.ToString(),
                CommonCore.Properties.Resources.sDoplneniDB_2,
                idTable,
                TextLookup.jj(-103266764)
            });
        }
        else if (newTable.Rows.Count == 0)
        {
            result.FilePath = file;
            result.Message = CommonCore.Properties.Resources.sDoplneniDB_3 + "(" + idTable + TextLookup.jj(-103266764);
        }
        else
        {
            result.FilePath = file;
            result.Message = string.Concat(new string[]
            {
                CommonCore.Properties.Resources.sDoplneniDB_4,
                newTable.Rows.Count.ToString(),
                CommonCore.Properties.Resources.sDoplneniDB_5,
                idTable,
                TextLookup.jj(-103266764)
            });
        }
        return result;
    }

    /// <summary>
    /// Does nothing if the source lacks the table. Otherwise the target table is dropped and
    /// rebuilt from the columns read from the source, so the declared types come from GetSqliteType
    /// and may differ from the source's declarations.
    /// </summary>
    internal void RewriteTable(string tableName, string sourcePath, string targetPath)
    {
        if (TableExists(sourcePath, tableName))
        {
            DataTable table = ReadTable(sourcePath, tableName);
            DropTable(targetPath, tableName);
            CreateTable(targetPath, table, tableName);
            SaveTableRows(targetPath, table, tableName);
        }
    }

    #endregion Different methods

    #endregion Methods
}
