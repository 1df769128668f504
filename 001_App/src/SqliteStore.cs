/*
 * Stores device setup data in SQLite databases. Every method passes its dbFile argument to
 * CreateConnection, which builds a fresh connection for each operation. Table helpers build
 * statement text from StringLookup fragments: CreateTable maps each column's .NET type through
 * MapToSqliteType, InsertRows pushes a DataTable through a command-builder adapter inside one
 * transaction, and SaveTable and ReplaceTableData chain drop, create and insert. Record helpers
 * write quoted literals and Base64 blobs and are guarded by RecordExists. MergeTables copies fixed
 * tables, widens the target schema, renumbers newer rows and reports how many it added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using CommonCore;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

public sealed class SqliteStore
{
    /// <summary>
    /// Connection argument used only by ReadDefaultTable and SaveDefaultTable; it must be set
    /// before either is called, because the parameterless constructor leaves it null.
    /// </summary>
    public string DatabaseFile;
    public string DataDirectory;

    /// <summary>
    /// This field and the ten after it are only stored and returned by their Get/Set pairs; no
    /// other method in this class reads or writes them.
    /// </summary>
    private DataTable primaryTable;

    private DataTable secondaryTable;

    private DataTable tertiaryTable;

    private DataTable quaternaryTable;

    private DataTable quinaryTable;

    private DataTable senaryTable;

    private DataTable septenaryTable;

    private DataTable octonaryTable;

    private DataTable nonaryTable;

    private DataTable denaryTable;

    private DataTable undenaryTable;

    public string DefaultName = StringLookup.Get(-434657540);

    /// <summary>
    /// The condition ArchiveWindow3 appends to its accounts query; nothing sets one, so the query
    /// runs as it stands.
    /// </summary>
    public string AccountCondition = string.Empty;

    public SqliteStore() { } 

    /// <summary>
    /// Appends a looked-up suffix directly to basePath, with no separator added, and creates that
    /// directory. Directory.CreateDirectory does nothing when the directory already exists, so
    /// repeated construction is harmless.
    /// </summary>
    public SqliteStore(string basePath)
    {
        DataDirectory = basePath + StringLookup.Get(-434657614);
        Directory.CreateDirectory(DataDirectory);
    }

    public DataTable ReadDefaultTable()
    {
        return QueryTable(this.DatabaseFile, StringLookup.Get(-434669597));
    }

    /// <summary>
    /// Saves the passed table under the looked-up default name with recreate set. The stored table
    /// is therefore dropped, recreated from the passed table's schema and refilled with its rows.
    /// </summary>
    public void SaveDefaultTable(DataTable dt)
    {
        SaveTable(this.DatabaseFile, StringLookup.Get(-434669597), dt, true);
    }

    public DataTable GetPrimaryTable()
    {
        return this.primaryTable;
    }

    public void SetPrimaryTable(DataTable dt)
    {
        this.primaryTable = dt;
    }

    public DataTable GetSecondaryTable()
    {
        return this.secondaryTable;
    }

    public void SetSecondaryTable(DataTable dt)
    {
        this.secondaryTable = dt;
    }

    public DataTable GetTertiaryTable()
    {
        return this.tertiaryTable;
    }

    public void SetTertiaryTable(DataTable dt)
    {
        this.tertiaryTable = dt;
    }

    public DataTable GetQuaternaryTable()
    {
        return this.quaternaryTable;
    }

    public void SetQuaternaryTable(DataTable dt)
    {
        this.quaternaryTable = dt;
    }

    public DataTable GetQuinaryTable()
    {
        return this.quinaryTable;
    }

    public void SetQuinaryTable(DataTable dt)
    {
        this.quinaryTable = dt;
    }

    public DataTable GetSenaryTable()
    {
        return this.senaryTable;
    }

    public void SetSenaryTable(DataTable dt)
    {
        this.senaryTable = dt;
    }

    public DataTable GetSeptenaryTable()
    {
        return this.septenaryTable;
    }

    public void SetSeptenaryTable(DataTable dt)
    {
        this.septenaryTable = dt;
    }

    public DataTable GetOctonaryTable()
    {
        return this.octonaryTable;
    }

    public void SetOctonaryTable(DataTable dt)
    {
        this.octonaryTable = dt;
    }

    public DataTable GetNonaryTable()
    {
        return this.nonaryTable;
    }

    public void SetNonaryTable(DataTable dt)
    {
        this.nonaryTable = dt;
    }

    public DataTable GetDenaryTable()
    {
        return this.denaryTable;
    }

    public void SetDenaryTable(DataTable dt)
    {
        this.denaryTable = dt;
    }

    public DataTable GetUndenaryTable()
    {
        return this.undenaryTable;
    }

    public void SetUndenaryTable(DataTable dt)
    {
        this.undenaryTable = dt;
    }

    /// <summary>
    /// Builds the statement text by appending, for each column, a looked-up prefix, the column
    /// name, a separator fragment and the mapped type. The last column gets a different closing
    /// fragment than the others. A two-column table therefore yields the middle fragment once and
    /// the closing fragment once.
    /// </summary>
    public void CreateTable(string dbFile, DataTable table, string tableName)
    {
        string sql = string.Empty;
        sql = sql + StringLookup.Get(-434657624) + tableName;
        sql += StringLookup.Get(-434635825);
        for (int i = 0; i < table.Columns.Count; i++)
        {
            // DataType.ToString() gives the type's full name, which is the value MapToSqliteType
            // compares against its looked-up names.
            string type = this.MapToSqliteType(table.Columns[i].DataType.ToString());

            if (i != table.Columns.Count - 1)
            {
                sql = sql + StringLookup.Get(-434670766) + table.Columns[i].ColumnName + StringLookup.Get(-434654754) + type + StringLookup.Get(-434657458);
            }
            else
            {
                sql = sql + StringLookup.Get(-434670766) + table.Columns[i].ColumnName + StringLookup.Get(-434654754) + type + StringLookup.Get(-434657413);
            }
        }
        sql += StringLookup.Get(-434695048);
        ExecuteSql(sql, dbFile);
    }

    /// <summary>
    /// Note the argument order here (command text first, connection second), which is the reverse
    /// of the other helpers. Each call opens and closes its own connection.
    /// </summary>
    public void ExecuteSql(string commandText, string dbFile)
    {
        using (SQLiteConnection cnn = CreateConnection(dbFile))
        {
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.Connection = cnn;
            cnn.Open();
            cmd.CommandText = commandText;
            cmd.ExecuteNonQuery();
            cnn.Close();
        }
    }

    /// <summary>
    /// Rows are copied into a clone through NewRow and Rows.Add so every copy is in the Added
    /// state. DataAdapter.Update only generates inserts for Added rows, so rows loaded by Fill
    /// (Unchanged) would otherwise be skipped.
    /// </summary>
    public void InsertRows(string dbFile, DataTable table, string tableName)
    {
        DataTable dt = new DataTable();
        dt = table.Clone();

        foreach (DataRow r in table.Rows)
        {
            DataRow dr = dt.NewRow();
            dr.ItemArray = r.ItemArray;
            dt.Rows.Add(dr);
        }

        SQLiteConnection cnn = CreateConnection(dbFile);
        cnn.Open();
        using (SQLiteTransaction myTrans = cnn.BeginTransaction())
        {
            using (SQLiteCommand cmd = cnn.CreateCommand())
            {
                cmd.Connection = cnn;
                // The command builder derives its insert command from this select over the target
                // table, so the table must already exist with columns that match the DataTable's
                // column names.
                cmd.CommandText = StringLookup.Get(-434657417) + tableName;
                SQLiteDataAdapter adatper = new SQLiteDataAdapter(cmd);
                SQLiteCommandBuilder cb = new SQLiteCommandBuilder(adatper);
                // Enlisting the generated insert command in the transaction means every row is
                // committed together by the Commit below.
                cb.GetInsertCommand().Transaction = myTrans;
                adatper.Update(dt);
            }
            myTrans.Commit();
        }
        cnn.Close();
    }

    /// <summary>
    /// Returns null rather than throwing when Fill fails, so callers that index the result first
    /// confirm the record with RecordExists.
    /// </summary>
    public DataTable QueryTable(string dbFile, string tableName)
    {
        DataTable dt = new DataTable();
        string sql = StringLookup.Get(-434657512) + tableName;
        SQLiteConnection cnn = CreateConnection(dbFile);
        SQLiteCommand cmdSQLite = new SQLiteCommand(sql, cnn);
        cnn.Open();
        SQLiteDataAdapter daSQLite = new SQLiteDataAdapter(cmdSQLite);

        try
        {
            daSQLite.Fill(dt);
        }
        catch (Exception)
        {
            dt = null;
        }

        cnn.Close();

        return dt;
    }

    public void DropTable(string dbFile, string tableName)
    {
        string sql = string.Empty;
        sql = sql + StringLookup.Get(-434657523) + tableName;
        ExecuteSql(sql, dbFile);
    }

    /// <summary>
    /// Runs a looked-up query with tableName bound as a parameter. It returns true when the reader
    /// yields at least one row. It returns false when there are no rows or when executing the query
    /// throws.
    /// </summary>
    public bool RecordExists(string dbFile, string tableName)
    {
        using (SQLiteConnection cnn = CreateConnection(dbFile))
        using (SQLiteCommand cmd = new SQLiteCommand())
        {
            cmd.CommandType = CommandType.Text;
            cmd.Connection = cnn;
            cmd.CommandText = StringLookup.Get(-434657495);
            cmd.Parameters.AddWithValue(StringLookup.Get(-434657311), tableName);
            cnn.Open();

            try
            {
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        cnn.Close();
                        return true;
                    }
                    else
                    {
                        cnn.Close();
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Compares the incoming type name against a chain of looked-up names and returns the matching
    /// looked-up type text, or a fallback text when nothing matches. MergeTables compares
    /// DataType.FullName against the same keys, so a change to one chain should be mirrored in the
    /// other.
    /// </summary>
    public string MapToSqliteType(string netTypeName)
    {
        string type;
        string msType = netTypeName;

        if (msType == StringLookup.Get(-434694024))
        {
            type = StringLookup.Get(-434657168);
        }
        else if (msType == StringLookup.Get(-434657379))
        {
            type = StringLookup.Get(-434657172);
        }
        else if (msType == StringLookup.Get(-434657408))
        {
            type = StringLookup.Get(-434657249);
        }
        else if (msType == StringLookup.Get(-434657353))
        {
            type = StringLookup.Get(-434657268);
        }
        else if (msType == StringLookup.Get(-434657371))
        {
            type = StringLookup.Get(-434657220);
        }
        else if (msType == StringLookup.Get(-434657202))
        {
            type = StringLookup.Get(-434657236);
        }
        else if (msType == StringLookup.Get(-434694033))
        {
            type = StringLookup.Get(-434657059);
        }
        else if (msType == StringLookup.Get(-434638047))
        {
            type = StringLookup.Get(-434657074);
        }
        else if (msType == StringLookup.Get(-434648533))
        {
            type = StringLookup.Get(-434657032);
        }
        else if (msType == StringLookup.Get(-434694125))
        {
            type = StringLookup.Get(-434657035);
        }
        else
        {
            type = StringLookup.Get(-434657055);
        }
        return type;
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example a'b
    /// becomes a''b. A null stays null, and string concatenation then inserts nothing.
    /// </summary>
    private static string EscapeSqlValue(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Does nothing when tree is null. Otherwise it runs a fixed looked-up statement and then one
    /// statement built from the escaped station name and serial text, the Base64 of both serialized
    /// parameter blocks, and the CRC value.
    /// </summary>
    public void SaveDeviceParameters(string dbFile, TreeStructure tree)
    {
        if (tree != null)
        {
            SQLiteConnection cnn = CreateConnection(dbFile);
            cnn.Open();
            string sql = StringLookup.Get(-434657133);
            SQLiteCommand cmd = new SQLiteCommand(sql, cnn);
            cmd.ExecuteNonQuery();
            // The Base64 segments need no escaping because Base64 output never contains a single
            // quote.
            sql = StringLookup.Get(-434657017) + EscapeSqlValue(tree.SystemData.NazevStanice) + StringLookup.Get(-434642333) + EscapeSqlValue(tree.ConstParam.VyrobniCisloPristrojeText) + StringLookup.Get(-434642333) + Convert.ToBase64String(tree.ConstParam.Serialize().ToArray()) + StringLookup.Get(-434642333) + Convert.ToBase64String(tree.Serialize().ToArray()) + StringLookup.Get(-434642333) + tree.ConstParam.CRCPARAMETRU.ToString() + StringLookup.Get(-434656893);
            cmd = new SQLiteCommand(sql, cnn);
            cmd.ExecuteNonQuery();
            cnn.Close();
        }
    }

    /// <summary>
    /// Runs a fixed looked-up statement first, then inserts one row on the same connection. The
    /// values go in the order id, first test date, serial number, the two Anlage values, max rings
    /// and pressure, which ReadDeviceRecord reads back as columns 0 through 6.
    /// </summary>
    public void InsertDeviceRecord(string dbFile, string anlage1To4,
    string anlage5To6, string maxRings, string operatingPressure,
    string id, string firstTestDate, string serialNumber)
    {
        SQLiteConnection cnn = CreateConnection(dbFile);
        cnn.Open();
        string sql = StringLookup.Get(-434656840);
        SQLiteCommand cmd = new SQLiteCommand(sql, cnn);
        cmd.ExecuteNonQuery();
        sql = StringLookup.Get(-434656543) + EscapeSqlValue(id) + StringLookup.Get(-434642333) + EscapeSqlValue(firstTestDate) + 
        StringLookup.Get(-434642333) + EscapeSqlValue(serialNumber) + StringLookup.Get(-434642333) + EscapeSqlValue(anlage1To4) + StringLookup.Get(-434642333) +
        EscapeSqlValue(anlage5To6) + StringLookup.Get(-434642333) + EscapeSqlValue(maxRings) + StringLookup.Get(-434642333) + EscapeSqlValue(operatingPressure) + StringLookup.Get(-434656893);
        cmd = new SQLiteCommand(sql, cnn);
        cmd.ExecuteNonQuery();
        cnn.Close();
    }

    /// <summary>
    /// Nalezen is true whenever RecordExists succeeds, even if the table has no rows, in which case
    /// the string fields stay at their defaults.
    /// </summary>
    public AccessKind.RecordEntry ReadDeviceRecord(string dbFile)
    {
        AccessKind.RecordEntry ret = new AccessKind.RecordEntry();
        ret.Nalezen = false;

        if (RecordExists(dbFile, StringLookup.Get(-434670417)))
        {
            DataTable dt = QueryTable(dbFile, StringLookup.Get(-434670417));

            ret.Nalezen = true;

            // Every row overwrites the same fields, so the returned values come from the last row
            // of the table.
            for(int i=0;i<dt.Rows.Count;i++)
            {
                ret.dbAnlage1_4 = dt.Rows[i].ItemArray[3].ToString();
                ret.dbAnlage5_6 = dt.Rows[i].ItemArray[4].ToString();
                ret.MaximalniPocetKruhu = dt.Rows[i].ItemArray[5].ToString();
                ret.ProvozniTlak = dt.Rows[i].ItemArray[6].ToString();
                ret.DatumPrvniZkoušky = dt.Rows[i].ItemArray[1].ToString();
                ret.VyrobniCislo = dt.Rows[i].ItemArray[2].ToString();
                ret.ID = dt.Rows[i].ItemArray[0].ToString();
            }
        }

        return ret;
    }

    public void SaveSystemData(string dbFile, SYSTEMDATAKONST systemData, byte[] configuration)
    {
        SQLiteConnection cnn = CreateConnection(dbFile);
        cnn.Open();
        SQLiteCommand cmd = new SQLiteCommand(StringLookup.Get(-434656510), cnn);
        cmd.ExecuteNonQuery();
        string sql = StringLookup.Get(-434656334) + "@serial";
        cmd = new SQLiteCommand(sql, cnn);
        cmd.Parameters.AddWithValue("@serial", systemData.VyrobniCisloPristrojeText);
        cmd.ExecuteNonQuery();
        sql = StringLookup.Get(-434656187) + DateTime.Now.ToString() + StringLookup.Get(-434642333) + ((byte)systemData.Typ).ToString() + StringLookup.Get(-434642333) + EscapeSqlValue(systemData.VyrobniCisloPristrojeText) + StringLookup.Get(-434642333) + Convert.ToBase64String(configuration) + StringLookup.Get(-434642333) + systemData.CRC_KonfiguraceModulu.ToString() + StringLookup.Get(-434656893);
        cmd = new SQLiteCommand(sql, cnn);
        cmd.ExecuteNonQuery();
        cnn.Close();
    }

    /// <summary>
    /// Keeps a per-key counter. If a row's column 1 equals key, that row is rewritten with the
    /// current time and the counter from column 2 plus one. For example, a stored count of 3
    /// becomes 4. Otherwise a new row is inserted with a count of 1.
    /// </summary>
    public void SaveDownloadRecord(string dbFile, string label, MemoryStream stream, string key)
    {
        SQLiteConnection cnn = CreateConnection(dbFile);
        cnn.Open();
        string sql = StringLookup.Get(-434656042);
        SQLiteCommand cmd = new SQLiteCommand(sql, cnn);
        cmd.ExecuteNonQuery();

        // The whole counter update is skipped when RecordExists reports no record, so the fixed
        // statement above is then the only thing that runs.
        if (RecordExists(dbFile, StringLookup.Get(-434655906)))
        {
            int count = 1;

            DataTable dt = new DataTable();

            dt = QueryTable(dbFile, StringLookup.Get(-434655906));
            bool insert = false;

            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (key == dt.Rows[i].ItemArray[1].ToString())
                    {
                        // The unboxing cast requires column 2 to come back from the table as an
                        // Int32.
                        count = (int)dt.Rows[i].ItemArray[2];
                        count++;
                        sql = StringLookup.Get(-434655927) + DateTime.Now.ToString(CultureHelper.FormatCasu) + StringLookup.Get(-434655889) + count.ToString() + StringLookup.Get(-434655978) + EscapeSqlValue(label) + StringLookup.Get(-434655940) + Convert.ToBase64String(stream.ToArray()) + StringLookup.Get(-434655966) + EscapeSqlValue(key) + StringLookup.Get(-434655797);
                        cmd = new SQLiteCommand(sql, cnn);
                        cmd.ExecuteNonQuery();
                        insert = true;
                        break;
                    }
                }
            }

            if (insert == false)
            {
                // The post-increment writes the current value of count, which is always 1 on this
                // path, because only a matching row changes count and a match sets insert.
                sql = StringLookup.Get(-434655805) + System.DateTime.Now.ToString() + StringLookup.Get(-434642333) + EscapeSqlValue(key) + StringLookup.Get(-434642333) + (count++).ToString() + StringLookup.Get(-434642333) + EscapeSqlValue(label) + StringLookup.Get(-434642333) + Convert.ToBase64String(stream.ToArray()) + StringLookup.Get(-434656893);
                cmd = new SQLiteCommand(sql, cnn);
                cmd.ExecuteNonQuery();
            }
        }

        cnn.Close();
    }


    /// <summary>
    /// dbFile is passed as the connection-string argument of SQLiteConnection's (string, bool)
    /// constructor. The returned connection is not open, so each caller opens and closes it.
    /// </summary>
    public SQLiteConnection CreateConnection(string dbFile)
    {
        SQLiteConnection cnn = null;
        cnn = new SQLiteConnection(dbFile, true);
        return cnn;
    }

    /// <summary>
    /// Only acts when recreate is true: the table is dropped, recreated from the DataTable's schema
    /// and refilled with all of its rows. When recreate is false, nothing is written.
    /// </summary>
    public void SaveTable(string dbFile, string tableName, DataTable table, bool recreate)
    {
        if (recreate)
        {
            DropTable(dbFile, tableName);
            CreateTable(dbFile, table, tableName);
            InsertRows(dbFile, table, tableName);
        }

    }

    /// <summary>
    /// Builds one of two statements depending on the runtime type of record, both keyed by the
    /// escaped kind. The statement runs once, and only if the download table has a row whose column
    /// 2 equals kind.
    /// </summary>
    public void UpdateDownloadRecord(object record, string dbFile, string kind)
    {
        string type = kind;

        string sql = string.Empty;
        if (record is INFORMACEDOWNLOADU)
        {
            byte[] data = SerializeDownload((INFORMACEDOWNLOADU)record);
            sql = StringLookup.Get(-434655817) + Convert.ToBase64String(data) + StringLookup.Get(-434655624) + EscapeSqlValue(type) + StringLookup.Get(-434655797);
        }
        if (record is CommandResult)
        {
            sql = StringLookup.Get(-434655717) + Convert.ToBase64String(((CommandResult)record).Serialize().ToArray()) + StringLookup.Get(-434655624) + EscapeSqlValue(type) + StringLookup.Get(-434655797);
        }


        SQLiteConnection cnn = CreateConnection(dbFile);
        cnn.Open();
        if (RecordExists(dbFile, StringLookup.Get(-434670080)))
        {
            DataTable dt = QueryTable(dbFile, StringLookup.Get(-434670080));

            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (type == dt.Rows[i].ItemArray[2].ToString())
                    {
                        SQLiteCommand cmd = new SQLiteCommand(sql, cnn);
                        cmd.ExecuteNonQuery();
                        break;
                    }
                }
            }
        }
        cnn.Close();
    }

    /// <summary>
    /// Returns an empty array for a null download or one marked complete, so a finished download is
    /// stored as an empty blob rather than its serialized state.
    /// </summary>
    internal byte[] SerializeDownload(INFORMACEDOWNLOADU download)
    {
        byte[] data;

        if (download == null || download.IsDownloadComplete)
        {
            data = new byte[0];
        }
        else
        {
            data = download.Serialize().ToArray();
        }

        return data;
    }

    /// <summary>
    /// Scans the download table for the first row whose column 2 equals kind and whose column 10 is
    /// not empty, then deserializes the Base64 held in the named column. When nothing matches, it
    /// returns a freshly constructed INFORMACEDOWNLOADU.
    /// </summary>
    public INFORMACEDOWNLOADU LoadDownload(string kind, string dbFile)
    {
        SQLiteConnection cnn = CreateConnection(dbFile);
        cnn.Open();
        INFORMACEDOWNLOADU data = new INFORMACEDOWNLOADU();
        if (RecordExists(dbFile, StringLookup.Get(-434670080)))
        {
            DataTable dt = QueryTable(dbFile, StringLookup.Get(-434670080));

            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (kind == dt.Rows[i].ItemArray[2].ToString() && dt.Rows[i].ItemArray[10].ToString() != string.Empty)
                    {
                        data.Deserialize(new MemoryStream(Convert.FromBase64String((string)dt.Rows[i].ItemArray[dt.Columns.IndexOf(StringLookup.Get(-434655697))])));
                        break;
                    }
                }
            }
        }
        cnn.Close();

        return data;
    }

    /// <summary>
    /// Returns an empty DataTable, not null, when RecordExists reports no record, so callers can
    /// read Rows.Count directly.
    /// </summary>
    internal DataTable ReadTableOrEmpty(string dbFile)
    {
        DataTable dt = new DataTable();
        //Otevři database
        SQLiteConnection cnn = CreateConnection(dbFile);
        cnn.Open();

        if (RecordExists(dbFile, StringLookup.Get(-434655906)))
        {
            dt = QueryTable(dbFile, StringLookup.Get(-434655906));
        }
        cnn.Close();

        return dt;
    }

    /// <summary>
    /// Returns Constants.MIN_TIME_VALUE when the file is missing, when the table check fails or
    /// when tableName is the excluded looked-up name. Otherwise it parses the first column of the
    /// last row the query returns.
    /// </summary>
    public System.DateTime GetLastUpdate(string dbFile, string tableName)
    {
        DateTime datum = Constants.MIN_TIME_VALUE;
        if (File.Exists(dbFile))
        {
            //Připoj se na poslední databázi
            dbFile = StringLookup.Get(-434692032) + dbFile;
            //Otevři database
            SQLiteConnection cnn = CreateConnection(dbFile);
            cnn.Open();

            if (RecordExists(dbFile, tableName) && tableName != StringLookup.Get(-434669788))
            {
                string sql = StringLookup.Get(-434655534) + tableName + StringLookup.Get(-434655797);
                SQLiteCommand comm = new SQLiteCommand(sql, cnn);
                string pomstring = string.Empty;
                using (SQLiteDataReader sqlread = comm.ExecuteReader())
                {
                    while (sqlread.Read())
                        pomstring = sqlread.GetValue(0).ToString();
                }
                if (pomstring != string.Empty)
                    datum = DateTime.Parse(pomstring);
            }
            cnn.Close();
        }
        return datum;
    }

    /// <summary>
    /// Merges tableName from dbFile into targetDbFile. When both are the same file, counter columns
    /// in newRows are first turned into differences against the latest stored values. Rows in
    /// newRows that are newer than the target's last row are then renumbered and inserted, together
    /// with matching linkedRows for one specific table. The returned request carries the return
    /// code and a message with the count.
    /// </summary>
    public AccessKind.PendingRequest MergeTables(string tableName, DataTable newRows, DataTable linkedRows, string dbFile, string targetDbFile, string codePrefix, string returnCode)
    {
        // These three fixed tables are copied wholesale from the source into the target.
        // ReplaceTableData skips any table that the source does not have.
        ReplaceTableData(StringLookup.Get(-434691986), dbFile, targetDbFile);
        ReplaceTableData(StringLookup.Get(-434670417), dbFile, targetDbFile);
        ReplaceTableData(StringLookup.Get(-434670080), dbFile, targetDbFile);
        int hashedValue;
        DataRow drHistory;
        DataTable dtReturn;
        List<double> HistoryValue = new List<double>();
        DataTable dtHistoryMaster;
        int j;
        DataTable dtReturn1;
        SQLiteConnection aSQLiteConnection, cnnMaster, cnn1, cnnReturn;
        DataTable dtReturn2;
        int iterator;
        DataTable dtReturnTemp;
        List<string> ColumnName = null;
        bool insertOK;
        DataColumnCollection dc;
        dtReturn1 = new DataTable();
        dtReturn2 = new DataTable();
        dtReturnTemp = new DataTable();
        iterator = 0;
        insertOK = false;
        AccessKind.PendingRequest insertHelper;
        DataRow insertRow;


        // If the target lacks the table, all of newRows is written there. insertOK then makes the
        // final message report newRows.Rows.Count instead of the rows merged below.
        if (!RecordExists(targetDbFile, tableName))
        {
            SaveTable(targetDbFile, tableName, newRows, true);
            insertOK = true;

        }

        // The linked table is seeded from linkedRows only when the target lacks it, the merged
        // table is the one specific looked-up name, and there are linked rows to write.
        if (!RecordExists(targetDbFile, StringLookup.Get(-434669955)) &&
              tableName == StringLookup.Get(-434669489) &&
              linkedRows.Rows.Count > 0)
        {
            SaveTable(targetDbFile, StringLookup.Get(-434669955), linkedRows, true);
        }




        dtHistoryMaster = new DataTable();

        string sqlMaster = StringLookup.Get(-434657512) + tableName;
        cnnMaster = CreateConnection(targetDbFile);
        SQLiteCommand cmdMaster = new SQLiteCommand(sqlMaster, cnnMaster);
        cmdMaster.Connection = cnnMaster;
        cnnMaster.Open();
        SQLiteDataAdapter dataAdapterMaster = new SQLiteDataAdapter(cmdMaster);
        dataAdapterMaster.Fill(dtHistoryMaster);
        cnnMaster.Close();
        cnnMaster.Dispose();
        dataAdapterMaster.Dispose();

        dtReturn = new DataTable();
        string sql1 = StringLookup.Get(-434657512) + tableName;
        cnn1 = CreateConnection(dbFile);
        SQLiteCommand cmd1 = new SQLiteCommand(sql1, cnn1);
        cmd1.Connection = cnn1;
        cnn1.Open();
        SQLiteDataAdapter dataAdapter1 = new SQLiteDataAdapter(cmd1);
        dataAdapter1.Fill(dtReturn);
        cnn1.Close();
        cnn1.Dispose();
        dataAdapter1.Dispose();

        // Starts as a column copy of the target's schema and is used below to find source columns
        // the target does not have yet.
        DataTable dtReturnDesc = new DataTable();

        foreach (DataColumn column in dtHistoryMaster.Columns)
        {
            dtReturnDesc.Columns.Add(column.ColumnName, column.DataType);
        }


        // When source and target are the same file, newRows supplies the columns to check and its
        // counter columns are rewritten; otherwise the columns of the source table are checked.
        if (dbFile == targetDbFile)
        {


            dc = newRows.Columns;


            DataRow LastRowDescending = dtReturn.Rows[dtReturn.Rows.Count - 1];
            DataRow PenultimateRowDescending = null;

            if (dtReturn.Rows.Count > 1)
            {
                PenultimateRowDescending = dtReturn.Rows[dtReturn.Rows.Count - 2];
            }




            // For each column whose name starts with the looked-up prefix, the value from the last
            // stored row is collected. An empty value falls back to the row before it, and to 0 if
            // that is empty too. For example, a last row of empty and a penultimate row of 12
            // gives 12.
            ColumnName = new List<string>();
            foreach (DataColumn dataColumn in dtReturn.Columns)
            {

                if (dataColumn.ColumnName.StartsWith(StringLookup.Get(-434692677)))
                {
                    ColumnName.Add(dataColumn.ColumnName);

                    if (LastRowDescending[dataColumn.ColumnName].ToString() != string.Empty)
                    {
                        HistoryValue.Add(Convert.ToDouble(LastRowDescending[dataColumn.ColumnName].ToString()));
                    }
                    else
                    {
                        if (PenultimateRowDescending != null)
                        {
                            if (PenultimateRowDescending[dataColumn.ColumnName].ToString() == string.Empty)
                            {
                                HistoryValue.Add(Convert.ToDouble(0));
                            }
                            else
                            {
                                HistoryValue.Add(Convert.ToDouble(PenultimateRowDescending[dataColumn.ColumnName].ToString()));
                            }
                        }
                        else
                        {
                            HistoryValue.Add(Convert.ToDouble(0));
                        }
                    }
                }
            }


            // HistoryValue[j] is indexed by the column's position in ColumnName. With two or more
            // new rows, row 0 becomes row 1 minus the stored value; for example 150 minus 100
            // gives 50. With exactly one row, row 0 is set to the stored value.
            foreach (DataColumn column in newRows.Columns)
            {
                for (j = 0; j < ColumnName.Count; j++)
                {

                    if (column.ColumnName == ColumnName[j])
                    {


                        if (newRows.Rows.Count > 1 && HistoryValue.Count > 0)
                        {
                            double val = Convert.ToDouble(newRows.Rows[1][column.ColumnName].ToString()) - HistoryValue[j];
                            newRows.Rows[0].SetField<double?>(column.ColumnName, val);

                        }

                        if (newRows.Rows.Count == 1 && HistoryValue.Count > 0)
                        {
                            double val = HistoryValue[j];
                            newRows.Rows[0].SetField<double?>(column.ColumnName, val);
                        }
                    }

                }
            }
        }
        else
        {
            dc = dtReturn.Columns;
        }






        // Each missing column is added to the target with its mapped SQLite type. It is also added
        // to dtReturnDesc, so a name that repeats within dc is only added once.
        foreach (DataColumn column in dc)
        {
            if (!dtReturnDesc.Columns.Contains(column.ColumnName))
            {
                dtReturnDesc.Columns.Add(column.ColumnName, column.DataType);

                string type = column.DataType.ToString();
                string sql2 = StringLookup.Get(-434655497) + tableName + StringLookup.Get(-434655590) + column.ColumnName + StringLookup.Get(-434654754) + MapToSqliteType(type) + StringLookup.Get(-434657413);

                ExecuteSql(sql2, targetDbFile);

            }
        }

        // The target is filled again so that dtHistoryMaster reflects any columns just added; its
        // last row is then taken as the reference row.
        string sql = StringLookup.Get(-434657512) + tableName;
        aSQLiteConnection = CreateConnection(targetDbFile);
        SQLiteCommand cmd2 = new SQLiteCommand(sql, aSQLiteConnection);
        cmd2.Connection = aSQLiteConnection;
        aSQLiteConnection.Open();
        SQLiteDataAdapter dataAdapter2 = new SQLiteDataAdapter(cmd2);
        dataAdapter2.Fill(dtHistoryMaster);
        aSQLiteConnection.Close();
        aSQLiteConnection.Dispose();
        dataAdapter2.Dispose();



        // dtReturn1 takes the target's schema and collects only the rows to append; its row count
        // drives the final message.
        dtReturn1 = dtHistoryMaster.Clone();





        // The excluded table name skips the merge and is replaced outright by newRows at the else
        // branch below.
        if (tableName != StringLookup.Get(-434669788))
        {

            // Numbering continues from the key of the last target row. For example, if that key is
            // 41 and two new rows qualify, they get 42 and 43.
            drHistory = dtHistoryMaster.Rows[dtHistoryMaster.Rows.Count - 1];
            hashedValue = drHistory.Field<int>(StringLookup.Get(-434670160));

            // For the linked table, the last stored row's key seeds iterator, so the linked rows
            // that are moved over keep numbering after it.
            if (tableName == StringLookup.Get(-434669489))
            {

                //Je potřeba najit poslední platný paramter pro příslušný hash
                cnnReturn = CreateConnection(targetDbFile);
                string sqlReturn = StringLookup.Get(-434655593);
                SQLiteCommand cmdReturn = new SQLiteCommand(sqlReturn, cnnReturn);
                cmdReturn.Connection = cnnReturn;
                cnnReturn.Open();
                SQLiteDataAdapter dataAdapterReturn = new SQLiteDataAdapter(cmdReturn);
                dataAdapterReturn.Fill(dtReturn2);
                cnnReturn.Close();
                cnnReturn.Dispose();
                dataAdapterReturn.Dispose();

                DataRow pomDr = dtReturn2.Rows[dtReturn2.Rows.Count - 1];
                iterator = pomDr.Field<int>(StringLookup.Get(-434670160));
                dtReturnTemp = dtReturn2.Clone();
            }


            foreach (DataRow item in newRows.Rows)
            {
                // Only rows whose timestamp column is strictly later than the last target row's
                // are taken, so rerunning the merge with the same rows adds nothing.
                if (item.Field<DateTime>(StringLookup.Get(-434668525)) > drHistory.Field<DateTime>(StringLookup.Get(-434668525)))
                {
                    insertRow = dtReturn1.NewRow();

                    foreach (DataColumn col in newRows.Columns)
                    {
                        // Each column is copied with a typed Field/SetField pair chosen by the
                        // column's full type name. A type not in the chain throws, and a null date
                        // is left unset instead of being copied.
                        string ImplDataType = col.DataType.FullName;

                        if (ImplDataType == StringLookup.Get(-434694024))
                        {
                            insertRow.SetField<int>(col.ColumnName, item.Field<int>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434657379))
                        {
                            insertRow.SetField<long>(col.ColumnName, item.Field<long>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434657408))
                        {
                            insertRow.SetField<short>(col.ColumnName, item.Field<short>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434657353))
                        {
                            insertRow.SetField<byte>(col.ColumnName, item.Field<byte>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434657371))
                        {
                            insertRow.SetField<decimal>(col.ColumnName, item.Field<decimal>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434657202))
                        {
                            if (item.Field<DateTime?>(col.ColumnName).HasValue)
                            {
                                insertRow.SetField<DateTime>(col.ColumnName, item.Field<DateTime>(col.ColumnName));
                            }
                        }
                        else if (ImplDataType == StringLookup.Get(-434694033))
                        {
                            insertRow.SetField<string>(col.ColumnName, item.Field<string>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434655575))
                        {
                            insertRow.SetField<char>(col.ColumnName, item.Field<char>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434694125))
                        {
                            insertRow.SetField<bool>(col.ColumnName, item.Field<bool>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434654568))
                        {
                            insertRow.SetField<object>(col.ColumnName, item.Field<object>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434638047))
                        {
                            insertRow.SetField<double?>(col.ColumnName, item.Field<double?>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434655393))
                        {
                            insertRow.SetField<sbyte>(col.ColumnName, item.Field<sbyte>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434648533))
                        {
                            insertRow.SetField<float>(col.ColumnName, item.Field<float>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434655422))
                        {
                            insertRow.SetField<UInt16>(col.ColumnName, item.Field<UInt16>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434655370))
                        {
                            insertRow.SetField<UInt32>(col.ColumnName, item.Field<UInt32>(col.ColumnName));
                        }
                        else if (ImplDataType == StringLookup.Get(-434655462))
                        {
                            insertRow.SetField<UInt64>(col.ColumnName, item.Field<UInt64>(col.ColumnName));
                        }
                        else
                        {
                            throw new Exception(StringLookup.Get(-434655474));
                        }
                    }

                    hashedValue++;
                    insertRow.SetField<int>(StringLookup.Get(-434670160), hashedValue);

                    if (tableName == StringLookup.Get(-434669489))
                    {
                        // Linked rows are selected by the new row's original key, before
                        // renumbering. Each match gets its reference column set to the new key and
                        // its own key set to the next iterator value; for example, an iterator of
                        // 7 gives 8, then 9. These changes are made on the caller's linkedRows
                        // table.
                        var matchingRows = linkedRows.Select(StringLookup.Get(-434670167) + item.Field<int>(StringLookup.Get(-434670160)).ToString());
                        foreach (var linkedRow in matchingRows)
                        {
                            iterator++;

                            linkedRow.SetField<int>(StringLookup.Get(-434655233), hashedValue);
                            linkedRow.SetField<int>(StringLookup.Get(-434670160), iterator);
                            dtReturnTemp.ImportRow(linkedRow);
                        }
                    }

                    dtReturn1.Rows.Add(insertRow);
                }
            }

            // Linked rows are written before the merged rows, and only when at least one matched.
            if (tableName == StringLookup.Get(-434669489) && dtReturnTemp.Rows.Count > 0)
            {
                CreateTable(targetDbFile, dtReturnTemp, StringLookup.Get(-434669955));
                InsertRows(targetDbFile, dtReturnTemp, StringLookup.Get(-434669955));

            }



            CreateTable(targetDbFile, dtReturn1, tableName);
            InsertRows(targetDbFile, dtReturn1, tableName);

        }
        else
        {
            SaveTable(targetDbFile, StringLookup.Get(-434669788), newRows, true);
        }










        // The return code is used as given when source and target are the same file; otherwise
        // codePrefix is put in front of it.
        if (dbFile == targetDbFile)
        {
            insertHelper = new AccessKind.PendingRequest();
            insertHelper.ReturnCode = returnCode;
        }
        else
        {
            insertHelper = new AccessKind.PendingRequest();
            insertHelper.ReturnCode = codePrefix + returnCode;
        }


        // Three outcomes are reported: a newly created table (count of newRows), nothing newer to
        // add, or the number of rows appended through dtReturn1.
        if (insertOK)
        {
            insertHelper.Message = CommonCore.Properties.Resources.sDoplneniDB_1 + newRows.Rows.Count + CommonCore.Properties.Resources.sDoplneniDB_2 + tableName + StringLookup.Get(-434671600);
        }
        else if (dtReturn1.Rows.Count == 0)
        {
            insertHelper.Message = CommonCore.Properties.Resources.sDoplneniDB_3 + StringLookup.Get(-434635825) + tableName + StringLookup.Get(-434671600);
        }
        else
        {
            insertHelper.Message = CommonCore.Properties.Resources.sDoplneniDB_4 + dtReturn1.Rows.Count + CommonCore.Properties.Resources.sDoplneniDB_5 + tableName + StringLookup.Get(-434671600);
        }


        return insertHelper;
    }



    /// <summary>
    /// Does nothing when the source lacks the table. Otherwise the target's copy is dropped and
    /// rebuilt from the source's schema and rows, so any rows only the target had are lost.
    /// </summary>
    internal void ReplaceTableData(string tableName, string dbFile, string targetDbFile)
    {
        if (RecordExists(dbFile, tableName))
        {
            DataTable dt = QueryTable(dbFile, tableName);

            DropTable(targetDbFile, tableName);
            CreateTable(targetDbFile, dt, tableName);
            InsertRows(targetDbFile, dt, tableName);
        }
    }
}
