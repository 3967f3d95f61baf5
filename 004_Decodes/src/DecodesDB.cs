/*
 * Stores decoded records in a SQLite file and answers counts and lookups over them, with an
 * optional second file attached under the alias lookup. Inserts go through one prepared command
 * built at construction. AddRecord resolves instance, cq and call ids by lookup-or-next-id
 * queries, binds every parameter, executes, and on success adds the record's values to in-memory
 * sorted sets. Those sets load lazily from the database when first read while empty. Reads go
 * through scalar helpers that log failures and return 0 or an empty string. One transaction field
 * is shared: call BeginTransaction before a batch and CommitTransaction or RollbackTransaction
 * after it.
 */
using GALNONIX.Common;
using GALNONIX.Common.DB;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.Ham;
using GALNONIX.Common.Mixed.DB;
using GALNONIX.Core;

using NLog;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;

namespace Decodes
{
  /// <summary>
  /// Holds one connection, one prepared insert command, at most one open transaction and the lookup
  /// caches; Dispose releases the command and the connection.
  /// </summary>
  public class DecodesDB : IDisposable
  {
    /// <summary>
    /// Created once by PrepareInsertCommand and reused for every insert; AddRecord rewrites all its
    /// parameter values before each execution.
    /// </summary>
    private readonly SQLiteCommand insertCmd;
    /// <summary>
    /// Full path of the main database file; it is set before Open, which reads it as the data
    /// source.
    /// </summary>
    private readonly string file;
    /// <summary>
    /// Null when no transaction is open; BeginTransaction fills it and CommitTransaction or
    /// RollbackTransaction clear it again.
    /// </summary>
    private SQLiteTransaction transaction;

    /// <summary>
    /// Set by Dispose(bool) so that a second dispose does nothing.
    /// </summary>
    private bool disposed;

    /// <summary>
    /// Every query here runs on this connection. It has a public setter, so later queries and
    /// Dispose use whatever connection is assigned, while insertCmd stays bound to the connection
    /// it was prepared with.
    /// </summary>
    public SQLiteConnection Connection { get; set; }

    /// <summary>
    /// Caches of distinct values seen in the data, one per property below. Each starts empty, is
    /// filled from the database on first read, and grows as AddRecord inserts rows. A SortedSet
    /// decides duplicates by each type's CompareTo, not by Equals.
    /// </summary>
    private SortedSet<Band> bandSortedSet = new SortedSet<Band>();
    private SortedSet<string> callSortedSet = new SortedSet<string>();
    private SortedSet<Cnty> cntySortedSet = new SortedSet<Cnty>();
    private SortedSet<string> contSortedSet = new SortedSet<string>();
    private SortedSet<CQ> cqSortedSet = new SortedSet<CQ>();
    private SortedSet<int> cqzoneSortedSet = new SortedSet<int>();
    private SortedSet<int> ituzoneSortedSet = new SortedSet<int>();
    private SortedSet<DxccCountry> dxccSortedSet = new SortedSet<DxccCountry>();
    private SortedSet<string> gridSortedSet = new SortedSet<string>();
    private SortedSet<Mode> modeSortedSet = new SortedSet<Mode>();
    private SortedSet<string> prefixSortedSet = new SortedSet<string>();
    private SortedSet<Source> sourceSortedSet = new SortedSet<Source>();
    private SortedSet<State> stateSortedSet = new SortedSet<State>();

    public DecodesDB (FileSystemInfo sqliteFile)
    {
      if (sqliteFile.Exists)
      {
        try
        {
          // file must be set first because Open reads it.
          file = sqliteFile.FullName;
          Connection = Open();
          // Preparing last compiles the command against the connection as it stands after opening.
          insertCmd = PrepareInsertCommand();
        }
        catch (Exception ex)
        {
          Nlog.Error (ex);
          throw;
        }
      }
      else
      {
        var msg = $"Decodes SQLite not found : {sqliteFile.FullName}";
        Nlog.Error (msg);
        throw new FileNotFoundException (msg);
      }
    }

    /// <summary>
    /// Opens dataFile as main and attaches lookupFile under the alias lookup; if either file is
    /// missing, nothing is opened.
    /// </summary>
    public DecodesDB (FileSystemInfo dataFile, FileSystemInfo lookupFile)
    {
      if (dataFile.Exists && lookupFile.Exists)
      {
        try
        {
          file = dataFile.FullName;
          Connection = Open();
          AttachDatabase (lookupFile, "lookup");
          ExecuteNoQuery (Properties.Resources.pragma_sql);
          insertCmd = PrepareInsertCommand();
        }
        catch (Exception ex)
        {
          Nlog.Error (ex);
          throw;
        }
      }
      else
      {
        var msg = $"SQLite file(s) not found : {dataFile.FullName} : {lookupFile.FullName}";
        Nlog.Error (msg);
        throw new FileNotFoundException (msg);
      }
    }

    /// <summary>
    /// Lazy getter: an empty set counts as not loaded, so the getter runs BandSSet and stores the
    /// result. While the data has no matching rows, each read runs the query again. The getters
    /// below follow the same pattern.
    /// </summary>
    public SortedSet<Band> BandSortedSet
    {
      get
      {
        if (bandSortedSet.Count != 0)
          return bandSortedSet;

        bandSortedSet = BandSSet();
        return bandSortedSet;
      }
    }

    /// <summary>
    /// Callsigns come back as plain strings, ordered by the default string comparer.
    /// </summary>
    public SortedSet<string> CallSortedSet
    {
      get
      {
        if (callSortedSet.Count != 0)
          return callSortedSet;

        callSortedSet = CallSSet();
        return callSortedSet;
      }
    }

    /// <summary>
    /// Counties are deduplicated by case-insensitive name, so two ids that share a name keep only
    /// the first one added.
    /// </summary>
    public SortedSet<Cnty> CntySortedSet
    {
      get
      {
        if (cntySortedSet.Count != 0)
          return cntySortedSet;

        cntySortedSet = CntySSet();
        return cntySortedSet;
      }
    }

    /// <summary>
    /// Continent strings as stored in call.cont, with empty strings excluded.
    /// </summary>
    public SortedSet<string> ContSortedSet
    {
      get
      {
        if (contSortedSet.Count != 0)
          return contSortedSet;

        contSortedSet = ContSSet();
        return contSortedSet;
      }
    }

    /// <summary>
    /// Loaded only from data rows whose cq_id is above 1.
    /// </summary>
    public SortedSet<CQ> CQSortedSet
    {
      get
      {
        if (cqSortedSet.Count != 0)
          return cqSortedSet;

        cqSortedSet = CQSSet();
        return cqSortedSet;
      }
    }

    /// <summary>
    /// Zone numbers as ints, with zero excluded; the ITU zone set below works the same way.
    /// </summary>
    public SortedSet<int> CqZoneSortedSet
    {
      get
      {
        if (cqzoneSortedSet.Count != 0)
          return cqzoneSortedSet;

        cqzoneSortedSet = CqZoneSSet();
        return cqzoneSortedSet;
      }
    }

    public SortedSet<int> ItuZoneSortedSet
    {
      get
      {
        if (ituzoneSortedSet.Count != 0)
          return ituzoneSortedSet;

        ituzoneSortedSet = ItuZoneSSet();
        return ituzoneSortedSet;
      }
    }

    /// <summary>
    /// Ordered and deduplicated by case-insensitive name.
    /// </summary>
    public SortedSet<DxccCountry> DxccSortedSet
    {
      get
      {
        if (dxccSortedSet.Count != 0)
          return dxccSortedSet;

        dxccSortedSet = DxccSSet();
        return dxccSortedSet;
      }
    }

    /// <summary>
    /// Distinct non-empty grid strings from the call rows of stored data.
    /// </summary>
    public SortedSet<string> GridSortedSet
    {
      get
      {
        if (gridSortedSet.Count != 0)
          return gridSortedSet;

        gridSortedSet = GridSSet();
        return gridSortedSet;
      }
    }

    /// <summary>
    /// Deduplicated by name, ignoring case.
    /// </summary>
    public SortedSet<Mode> ModeSortedSet
    {
      get
      {
        if (modeSortedSet.Count != 0)
          return modeSortedSet;

        modeSortedSet = ModeSSet();
        return modeSortedSet;
      }
    }

    /// <summary>
    /// Distinct non-empty prefixes from the call rows of stored data.
    /// </summary>
    public SortedSet<string> PrefixSortedSet
    {
      get
      {
        if (prefixSortedSet.Count != 0)
          return prefixSortedSet;

        prefixSortedSet = PrefixSSet();
        return prefixSortedSet;
      }
    }

    /// <summary>
    /// Backed by InstanceSSet, so each source is an instance, kept once per name.
    /// </summary>
    public SortedSet<Source> SourceSortedSet
    {
      get
      {
        if (sourceSortedSet.Count != 0)
          return sourceSortedSet;

        sourceSortedSet = InstanceSSet();
        return sourceSortedSet;
      }
    }

    /// <summary>
    /// Ordered and deduplicated by Code, so the set lists states by code.
    /// </summary>
    public SortedSet<State> StateSortedSet
    {
      get
      {
        if (stateSortedSet.Count != 0)
          return stateSortedSet;

        stateSortedSet = StateSSet();
        return stateSortedSet;
      }
    }

    /// <summary>
    /// Maps ids 1 to 7 to the two-letter codes in alphabetical order; ContId is its inverse. Any
    /// other id, including 0, gives an empty string.
    /// </summary>
    public static string ContCode (int id)
    {
      // AF AN AS EU NA OC SA

      switch (id)
      {
        case 1:
          return "AF";
        case 2:
          return "AN";
        case 3:
          return "AS";
        case 4:
          return "EU";
        case 5:
          return "NA";
        case 6:
          return "OC";
        case 7:
          return "SA";
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Inverse of ContCode, for example "EU" gives 4. Matching is exact and case-sensitive, so "eu"
    /// or an unknown code gives 0.
    /// </summary>
    public static int ContId (string code)
    {
      // AF AN AS EU NA OC SA

      switch (code)
      {
        case "AF":
          return 1;
        case "AN":
          return 2;
        case "AS":
          return 3;
        case "EU":
          return 4;
        case "NA":
          return 5;
        case "OC":
          return 6;
        case "SA":
          return 7;
        default:
          return 0;
      }
    }

    /// <summary>
    /// Chains through ContId: "OC" gives 6, which gives "Oceania"; an unknown code gives 0 and then
    /// an empty string.
    /// </summary>
    public static string ContName (string code) => ContName (ContId (code));

    /// <summary>
    /// Uses the same id numbering as ContCode, so ContCode(id) and ContName(id) describe the same
    /// continent.
    /// </summary>
    public static string ContName (int id)
    {
      // AF AN AS EU NA OC SA

      switch (id)
      {
        case 1:
          return "Africa";
        case 2:
          return "Antarctica";
        case 3:
          return "Asia";
        case 4:
          return "Europe";
        case 5:
          return "North America";
        case 6:
          return "Oceania";
        case 7:
          return "South America";
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Tab-separated code and name, for example 4 gives "EU\tEurope"; an unknown id gives a lone
    /// tab.
    /// </summary>
    public static string ContText (int id) => $"{ContCode (id)}\t{ContName (id)}";

    /// <summary>
    /// Inserts one record with the shared command and no transaction of its own. It runs inside any
    /// transaction that BeginTransaction left open; otherwise SQLite commits the statement by
    /// itself. Unlike in AddRecords, exceptions reach the caller.
    /// </summary>
    public int AddRecord (DecodeRecord rec, int udpRecLimit) => AddRecord (rec, udpRecLimit, insertCmd);

    /// <summary>
    /// Records are added in list order. A record that fails is logged and the loop goes on with
    /// the next one, and the commit in finally still runs.
    /// </summary>
    public void AddRecords (List<DecodeRecord> buffer, int udpRecLimit)
    {
      // BeginTransaction keeps a transaction that is already open, so the finally also commits
      // whatever the caller had pending in it.
      BeginTransaction();
      try
      {
        foreach (var rec in buffer)
          try
          { AddRecord (rec, udpRecLimit, insertCmd); }
          catch (Exception ex)
          { Nlog.Error (ex); }
      }
      finally
      { CommitTransaction(); }
    }

    /// <summary>
    /// Attaches another SQLite file to this connection under alias, after which its tables are
    /// reachable as alias.table. A missing file is logged and raised before any SQL runs.
    /// </summary>
    public void AttachDatabase (FileSystemInfo sqliteFile, string alias)
    {
      if (!sqliteFile.Exists)
      {
        var msg = $"Decodes SQLite not found : {sqliteFile.FullName}";
        Nlog.Error (msg);
        throw new FileNotFoundException (msg);
      }

      try
      {
        using (var cmd = new SQLiteCommand(Connection))
        {
          // The path is bound as a parameter, but the alias is spliced into the text because
          // SQLite does not accept a bound parameter as a schema name.
          cmd.CommandText = "ATTACH @file AS " + alias;
          cmd.Parameters.AddWithValue ("@file", sqliteFile.FullName);
          cmd.ExecuteNonQuery();
        }
      }
      catch (Exception ex)
      {
        Nlog.Error (ex);
        throw;
      }
    }

    /// <summary>
    /// Reads the cached set and loads it first if it is empty; the timed overload below queries the
    /// database instead.
    /// </summary>
    public int BandCount() => BandSortedSet.Count;

    /// <summary>
    /// Counts distinct non-zero band ids among rows whose tstamp lies in the inclusive range from
    /// startTstamp to endTstamp; the other timed count methods use the same bounds.
    /// </summary>
    public int BandCount (long startTstamp, long endTstamp)
    {
      string query =
        "SELECT COUNT(DISTINCT data.band_id) "
        + "FROM main.data AS data "
        + $"WHERE (data.band_id != 0 AND data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp});";
      return (int)ExecuteScalarLong (query);
    }

    /// <summary>
    /// Looks the name up in the attached lookup database; an unknown name yields 0 because
    /// ExecuteScalarLong maps a missing row to 0.
    /// </summary>
    public int BandId (string name)
    {
      string query =
        "SELECT band.id AS id "
        + "FROM lookup.band "
        + "WHERE (band.name = @name);";
      return (int)ExecuteScalarLong (query, new SQLiteParameter ("@name", name));
    }

    /// <summary>
    /// Starts a transaction only when none is open; a second call reuses the first, so calls do not
    /// nest.
    /// </summary>
    public void BeginTransaction()
    {
      transaction ??= Connection.BeginTransaction();
    }

    /// <summary>
    /// Commits the open transaction, if any, and clears the field so the next BeginTransaction
    /// starts a fresh one; with no transaction open it does nothing.
    /// </summary>
    public void CommitTransaction (bool force = false)
    {
      transaction?.Commit();
      transaction = null;
    }

    /// <summary>
    /// Same shape as CommitTransaction, but discards the pending changes.
    /// </summary>
    public void RollbackTransaction()
    {
      transaction?.Rollback();
      transaction = null;
    }

    public int CallCount() => CallSortedSet.Count;

    /// <summary>
    /// Only data rows whose call_id matches a call row are counted, since the inner join drops the
    /// rest.
    /// </summary>
    public int CallCount (long startTstamp, long endTstamp)
    {
      string query =
        "SELECT COUNT(DISTINCT data.call_id) "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + $"WHERE (data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp});";
      return (int)ExecuteScalarLong (query);
    }

    /// <summary>
    /// Returns the id of an existing call row, or, for an unknown callsign, the next free id from
    /// NextCallsgnId. No call row is written here; the value goes to the insert command together
    /// with the callsign.
    /// </summary>
    public int CallsgnId (string callsign)
    {
      object val;

      using (var cmd = new SQLiteCommand ("SELECT [id] FROM [call] WHERE [callsign]=@callsign LIMIT 1;", Connection))
      {
        cmd.Parameters.AddWithValue ("@callsign", callsign);
        val = cmd.ExecuteScalar();
      }

      if (val == null)
        return NextCallsgnId();

      return NumberLib.ParseIntSafe (val.ToString());
    }

    /// <summary>
    /// Empty string when no call row has that id.
    /// </summary>
    public string CallsignValue (int id)
    {
      object val;

      using (var cmd = new SQLiteCommand (string.Format ("SELECT [callsign] FROM [call] WHERE [id]={0} LIMIT 1;", id), Connection))
      {
        val = cmd.ExecuteScalar();
      }

      if (val == null)
        return string.Empty;

      return val.ToString();
    }

    /// <summary>
    /// Closes the connection but leaves the objects for Dispose to release.
    /// </summary>
    public void Close() => Connection.Close();

    public int CntyCount() => CntySortedSet.Count;

    /// <summary>
    /// Counts distinct non-zero county ids, reached through the call row of each data row in range.
    /// </summary>
    public int CntyCount (long startTstamp, long endTstamp)
    {
      string query =
        "SELECT COUNT(DISTINCT call.cnty_id) "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + $"WHERE (call.cnty_id != 0 AND data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp});";
      return (int)ExecuteScalarLong (query);
    }

    public int ContCount() => ContSortedSet.Count;

    /// <summary>
    /// Empty continent strings are left out of the count.
    /// </summary>
    public int ContCount (long startTstamp, long endTstamp)
    {
      string query =
        "SELECT COUNT(DISTINCT call.cont) "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + $"WHERE (call.cont != '' AND data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp});";
      return (int)ExecuteScalarLong (query);
    }

    public int CQNameCount() => CQSortedSet.Count;

    /// <summary>
    /// Uses the same lookup-or-next-id scheme as CallsgnId, for the cq table.
    /// </summary>
    public int CQTypeId (string name)
    {
      object val;

      using (var cmd = new SQLiteCommand ("SELECT [id] FROM [cq] WHERE [name]=@name LIMIT 1;", Connection))
      {
        cmd.Parameters.AddWithValue ("@name", name);
        val = cmd.ExecuteScalar();
      }

      if (val == null)
        return NextCQTypeId();

      return NumberLib.ParseIntSafe (val.ToString());
    }

    public int CqZoneCount() => CqZoneSortedSet.Count;

    /// <summary>
    /// Zone 0 is excluded, matching the filter in CqZoneSSet.
    /// </summary>
    public int CqZoneCount (long startTstamp, long endTstamp)
    {
      string query =
        "SELECT COUNT(DISTINCT call.cqz) "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + $"WHERE (call.cqz != 0 AND data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp});";
      return (int)ExecuteScalarLong (query);
    }

    public int ItuZoneCount() => ItuZoneSortedSet.Count;

    /// <summary>
    /// Same as CqZoneCount but over the ITU zone column.
    /// </summary>
    public int ItuZoneCount (long startTstamp, long endTstamp)
    {
      string query =
        "SELECT COUNT(DISTINCT call.ituz) "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + $"WHERE (call.ituz != 0 AND data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp});";
      return (int)ExecuteScalarLong (query);
    }

    /// <summary>
    /// Runs the given SQL and hands back its reader; the caller reads it and closes it.
    /// </summary>
    public SQLiteDataReader DecodesDataReader (string sql)
    {
      using (var cmd = new SQLiteCommand (sql, Connection))
      { return cmd.ExecuteReader(); }
    }

    /// <summary>
    /// Binds the parameters to the adapter's select command, then fills a new table from the query
    /// result.
    /// </summary>
    public DataTable DecodesDataTable (string sql, params SQLiteParameter[] parameters)
    {
      using (var cmd = new SQLiteDataAdapter (sql, Connection))
      using (var dt = new DataTable())
      {
        cmd.SelectCommand.Parameters.AddRange (parameters);
        Stopwatch sw = Stopwatch.StartNew();
        cmd.Fill (dt);
        return dt;
      }
    }

    /// <summary>
    /// Standard dispose: releases the managed objects and tells the GC that no finalization is
    /// needed.
    /// </summary>
    public void Dispose()
    {
      Dispose (true);
      GC.SuppressFinalize (this);
    }

    public int DxccCount() => DxccSortedSet.Count;

    /// <summary>
    /// Distinct non-zero dxcc ids of the calls heard in range.
    /// </summary>
    public int DxccCount (long startTstamp, long endTstamp)
    {
      string query =
        "SELECT COUNT(DISTINCT call.dxcc_id) "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + $"WHERE (call.dxcc_id != 0 AND data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp});";
      return (int)ExecuteScalarLong (query);
    }

    /// <summary>
    /// Needs lookup attached; returns 0 when the name is unknown.
    /// </summary>
    public int DxccId (string name)
    {
      string query =
        "SELECT dxcc.id AS id "
        + "FROM lookup.dxcc "
        + "WHERE (dxcc.name = @name);";
      return (int)ExecuteScalarLong (query, new SQLiteParameter ("@name", name));
    }

    /// <summary>
    /// Empty string when the id has no row.
    /// </summary>
    public string DxccName (int id)
    {
      string query =
        "SELECT dxcc.name AS name "
        + "FROM lookup.dxcc "
        + $"WHERE (dxcc.id = {id});";
      return ExecuteScalarString (query);
    }

    /// <summary>
    /// Runs a statement that returns no result. Any exception is logged and swallowed, so the
    /// caller gets no exception on failure.
    /// </summary>
    public void ExecuteNoQuery (string sql)
    {
      try
      {
        using (var cmd = new SQLiteCommand (sql, Connection))
        { cmd.ExecuteNonQuery(); }
      }
      catch (Exception ex)
      { Nlog.Error (ex); }
    }

    /// <summary>
    /// Takes the first row by rowid rather than the smallest tstamp; TimeSpan orders by tstamp
    /// instead. An empty table passes 0 to the conversion.
    /// </summary>
    public DateTime FirstDateTime()
    {
      return UnixTimeLib.UnixDateTime (ExecuteScalarLong ("SELECT [tstamp] FROM [data] ORDER BY [rowid] ASC LIMIT 1"));
    }

    public List<string> GetAllDatabases()
    {
      var dbNames = new List<string>();

      using (SQLiteCommand cmd = new SQLiteCommand ("PRAGMA database_list", Connection))
      using (SQLiteDataReader dr = cmd.ExecuteReader())

      while (dr.Read())
      {
        string dbName = dr.GetValue (1).ToString();
        dbNames.Add (dbName);
      }

      return dbNames;
    }

    /// <summary>
    /// capacity only presizes the list; every row is read regardless. Each row goes to
    /// DecodeRecord's reader constructor, so the SQL must select the columns it reads.
    /// </summary>
    public List<DecodeRecord> GetDecodes (string sql, int capacity)
    {
      var list = new List<DecodeRecord> (capacity);

      using (var cmd = new SQLiteCommand (sql, Connection))
      {
        using (SQLiteDataReader sdr = cmd.ExecuteReader())
        {
          while (sdr.Read())
            list.Add (new DecodeRecord (sdr));

          sdr.Close();
        }

        cmd.Dispose();
      }

      return list;
    }

    /// <summary>
    /// Also reports lastRow, taken from a column named rowid in the final row read; it stays 0 when
    /// the query yields no rows.
    /// </summary>
    public List<DecodeRecord> GetDecodes (string sql, out long lastRow)
    {
      lastRow = 0;
      var list = new List<DecodeRecord>();

      using (var cmd = new SQLiteCommand (sql, Connection))
      {
        using (SQLiteDataReader sdr = cmd.ExecuteReader())
        {
          while (sdr.Read())
          {
            list.Add (new DecodeRecord (sdr));
            lastRow = sdr.GetInt32Safe ("rowid");
          }

          sdr.Close();
        }

        cmd.Dispose();
      }

      return list;
    }

    /// <summary>
    /// The table name is spliced into the SQL text as given.
    /// </summary>
    public long GetTableRecordCount (string table)
    {
      var sql = $"SELECT COUNT(*) FROM {table};";
      return ExecuteScalarLong (sql);
    }

    public int GridCount() => GridSortedSet.Count;

    public int GridCount (long startTstamp, long endTstamp)
    {
      string query =
        "SELECT COUNT(DISTINCT call.grid) "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + $"WHERE (call.grid != '' AND data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp});";
      return (int)ExecuteScalarLong (query);
    }

    /// <summary>
    /// Same scheme as CallsgnId: a known name gives its id, an unknown one gives the next free
    /// instance id.
    /// </summary>
    public int InstanceId (string name)
    {
      object val;

      using (var cmd = new SQLiteCommand ("SELECT [id] FROM [instance] WHERE [name]=@name LIMIT 1;", Connection))
      {
        cmd.Parameters.AddWithValue ("@name", name);
        val = cmd.ExecuteScalar();
      }

      if (val == null)
        return NextInstanceId();

      return NumberLib.ParseIntSafe (val.ToString());
    }

    public int InstanceNameCount() => SourceSortedSet.Count;

    /// <summary>
    /// Unlike InstanceId, an unknown name gives 0 here rather than a new id.
    /// </summary>
    public int InstId (string name)
    {
      string query =
        "SELECT instance.id AS id "
        + "FROM main.instance "
        + "WHERE (instance.name = @name);";
      return (int)ExecuteScalarLong (query, new SQLiteParameter ("@name", name));
    }

    public string InstName (int id)
    {
      return ExecuteScalarString ($"SELECT [name] FROM [instance] WHERE [id] ={id};");
    }

    /// <summary>
    /// Last row by rowid, the counterpart of FirstDateTime.
    /// </summary>
    public DateTime LastDateTime()
    {
      return UnixTimeLib.UnixDateTime (ExecuteScalarLong ("SELECT [tstamp] FROM [data] ORDER BY [rowid] DESC LIMIT 1"));
    }

    /// <summary>
    /// IFNULL makes an empty table give 0 instead of NULL; MeanDT and MinDT do the same.
    /// </summary>
    public double MaxDT() => ExecuteScalarDouble ("SELECT IFNULL(MAX(dt), 0) FROM [data];");

    public double MeanDT() => ExecuteScalarDouble ("SELECT IFNULL(AVG(dt), 0) FROM [data];");

    public double MinDT() => ExecuteScalarDouble ("SELECT IFNULL(MIN(dt), 0) FROM [data];");

    public int ModeCount() => ModeSortedSet.Count;

    public int ModeCount (long startTstamp, long endTstamp)
    {
      string query =
        "SELECT COUNT(DISTINCT data.mode_id) "
        + "FROM main.data AS data "
        + $"WHERE (data.mode_id != 0 AND data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp});";
      return (int)ExecuteScalarLong (query);
    }

    public int ModeId (string name)
    {
      string query =
        "SELECT mode.id AS id "
        + "FROM lookup.mode "
        + "WHERE (mode.name = @name);";
      return (int)ExecuteScalarLong (query, new SQLiteParameter ("@name", name));
    }

    /// <summary>
    /// An aggregate with no GROUP BY always yields one row, and IFNULL turns an empty table into 0
    /// + 1. For example, ids up to 41 give 42, and no rows give 1.
    /// </summary>
    public int NextCallsgnId()
    {
      object val;

      using (var cmd = new SQLiteCommand ("SELECT IFNULL(MAX(id), 0) + 1 FROM [call] LIMIT 1;", Connection))
      {
        val = cmd.ExecuteScalar();
      }

      if (val == null)
      {
        var msg = "[call] id returned null";
        Nlog.Error (msg);
        throw new Exception (msg);
      }

      return NumberLib.ParseIntSafe (val.ToString());
    }

    /// <summary>
    /// Same MAX(id) + 1 rule, for the cq table.
    /// </summary>
    public int NextCQTypeId()
    {
      object val;

      using (var cmd = new SQLiteCommand ("SELECT IFNULL(MAX(id), 0) + 1 FROM [cq] LIMIT 1;", Connection))
      {
        val = cmd.ExecuteScalar();
      }

      if (val == null)
      {
        var msg = "[cq] id returned null";
        Nlog.Error (msg);
        throw new Exception (msg);
      }

      return NumberLib.ParseIntSafe (val.ToString());
    }

    /// <summary>
    /// AddRecord calls this once per insert. Within one connection each written row is visible to
    /// the next call, so after a table ending at 41 a batch gets 42, 43, 44.
    /// </summary>
    public int NextDataRecId()
    {
      object val;

      using (var cmd = new SQLiteCommand ("SELECT IFNULL(MAX(id), 0) + 1 FROM [data] LIMIT 1;", Connection))
      {
        val = cmd.ExecuteScalar();
      }

      if (val == null)
      {
        var msg = "[data] id returned null";
        Nlog.Error (msg);
        throw new Exception (msg);
      }

      return NumberLib.ParseIntSafe (val.ToString());
    }

    /// <summary>
    /// Same MAX(id) + 1 rule, for the instance table.
    /// </summary>
    public int NextInstanceId()
    {
      object val;

      using (var cmd = new SQLiteCommand ("SELECT IFNULL(MAX(id), 0) + 1 FROM [instance] LIMIT 1;", Connection))
      {
        val = cmd.ExecuteScalar();
      }

      if (val == null)
      {
        var msg = "[instance] id returned null";
        Nlog.Error (msg);
        throw new Exception (msg);
      }

      return NumberLib.ParseIntSafe (val.ToString());
    }

    public int PrefixCount() => PrefixSortedSet.Count;

    /// <summary>
    /// Distinct non-empty prefixes of the calls in range.
    /// </summary>
    public int PrefixCount (long startTstamp, long endTstamp)
    {
      string query =
        "SELECT COUNT(DISTINCT call.prefix) "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + $"WHERE (call.prefix != '' AND data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp});";
      return (int)ExecuteScalarLong (query);
    }

    /// <summary>
    /// Counts the [data] table; the overload that takes a table name splices it into the SQL as
    /// given.
    /// </summary>
    public long RecordCount() => RecordCount ("[data]");

    public long RecordCount (string table)
    {
      var sql = $"SELECT COUNT(*) FROM {table};";
      return ExecuteScalarLong (sql);
    }

    public long RecordCount (long startTstamp, long endTstamp) => RecordCount ("[data]", startTstamp, endTstamp);

    /// <summary>
    /// The table is aliased as data, so the tstamp filter works for any table that has that column;
    /// both bounds are inclusive.
    /// </summary>
    public long RecordCount (string table, long startTstamp, long endTstamp)
    {
      var sql =
        $"SELECT COUNT(*) FROM {table} AS data WHERE (data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp});";
      return ExecuteScalarLong (sql);
    }

    /// <summary>
    /// Returns how long REINDEX took; a failure is logged by ExecuteNoQuery, and the elapsed time
    /// still comes back.
    /// </summary>
    public TimeSpan Reindex()
    {
      Stopwatch sw = Stopwatch.StartNew();
      ExecuteNoQuery ("REINDEX;");
      return sw.Elapsed;
    }

    /// <summary>
    /// Both StateCode overloads read lookup.state and return an empty string when nothing matches.
    /// </summary>
    public string StateCode (string name)
    {
      string query =
        "SELECT state.code AS code "
        + "FROM lookup.state "
        + "WHERE (state.name = @name);";
      return ExecuteScalarString (query, new SQLiteParameter ("@name", name));
    }

    public string StateCode (int id)
    {
      string query =
        "SELECT state.code AS code "
        + "FROM lookup.state "
        + $"WHERE (state.id = {id});";
      return ExecuteScalarString (query);
    }

    /// <summary>
    /// Queries the database directly rather than a cached set. Together with ProvinceCount it
    /// splits the non-zero state ids by whether call.dxcc_id equals 1.
    /// </summary>
    public int StateCount()
    {
      string query =
        "SELECT COUNT(DISTINCT call.state_id) "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + "WHERE (call.state_id != 0 AND call.dxcc_id != 1);";
      return (int)ExecuteScalarLong (query);
    }

    public int StateCount (long startTstamp, long endTstamp)
    {
      string query =
        "SELECT COUNT(DISTINCT call.state_id) "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + $"WHERE (call.state_id != 0 AND call.dxcc_id != 1 AND data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp});";
      return (int)ExecuteScalarLong (query);
    }

    /// <summary>
    /// Returns 0 when no state has that code.
    /// </summary>
    public int StateIdFromCode (string code)
    {
      string query =
        "SELECT state.id AS id "
        + "FROM lookup.state "
        + "WHERE (state.code = @code);";
      return (int)ExecuteScalarLong (query, new SQLiteParameter ("@code", code));
    }

    public int StateIdFromName (string name)
    {
      string query =
        "SELECT state.id AS id "
        + "FROM lookup.state "
        + "WHERE (state.name = @name);";
      return (int)ExecuteScalarLong (query, new SQLiteParameter ("@name", name));
    }

    /// <summary>
    /// Both StateName overloads read lookup.state and return an empty string when nothing matches.
    /// </summary>
    public string StateName (string code)
    {
      string query =
        "SELECT state.name AS name "
        + "FROM lookup.state "
        + "WHERE (state.code = @code);";
      return ExecuteScalarString (query, new SQLiteParameter ("@code", code));
    }

    public string StateName (int id)
    {
      string query =
        "SELECT state.name AS name "
        + "FROM lookup.state "
        + $"WHERE (state.id = {id});";
      return ExecuteScalarString (query);
    }

    /// <summary>
    /// The dxcc_id = 1 counterpart of StateCount.
    /// </summary>
    public int ProvinceCount()
    {
      string query =
        "SELECT COUNT(DISTINCT call.state_id) "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + "WHERE (call.state_id != 0 AND call.dxcc_id = 1);";
      return (int)ExecuteScalarLong (query);
    }

    public int ProvinceCount (long startTstamp, long endTstamp)
    {
      string query =
        "SELECT COUNT(DISTINCT call.state_id) "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + $"WHERE (call.state_id != 0 AND call.dxcc_id = 1 AND data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp});";
      return (int)ExecuteScalarLong (query);
    }

    /// <summary>
    /// Spans from the smallest to the largest tstamp, using two ordered single-row queries. An
    /// empty table makes both queries return no row, so both values are 0 and the result is zero.
    /// </summary>
    public TimeSpan TimeSpan()
    {
      var sql = $"SELECT data.tstamp FROM main.data AS data ORDER BY data.tstamp ASC LIMIT 1;";
      long ts1 = ExecuteScalarLong (sql);

      sql = $"SELECT data.tstamp FROM main.data AS data ORDER BY data.tstamp DESC LIMIT 1;";
      long ts2 = ExecuteScalarLong (sql);

      return UnixTimeLib.UnixDateTime (ts2) - UnixTimeLib.UnixDateTime (ts1);
    }

    /// <summary>
    /// Same, limited to rows inside the inclusive range; a range with no rows gives zero.
    /// </summary>
    public TimeSpan TimeSpan (long startTstamp, long endTstamp)
    {
      var sql1 = $"SELECT data.tstamp FROM main.data AS data WHERE (data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp}) "
        + "ORDER BY data.tstamp ASC LIMIT 1;";

      var sql2 = $"SELECT data.tstamp FROM main.data AS data WHERE (data.tstamp >= {startTstamp} AND data.tstamp <= {endTstamp}) "
        + "ORDER BY data.tstamp DESC LIMIT 1;";

      var ts1 = ExecuteScalarLong (sql1);
      var ts2 = ExecuteScalarLong (sql2);

      return UnixTimeLib.UnixDateTime (ts2) - UnixTimeLib.UnixDateTime (ts1);
    }

    /// <summary>
    /// Result of TrimDbTable: the row counts before and after, and the time spent on the DELETE
    /// alone.
    /// </summary>
    public struct TrimDbTableResults
    {
      public TimeSpan Elapsed { get; set; }
      public long NewCount { get; set; }
      public long OldCount { get; set; }
    }

    /// <summary>
    /// Deletes rows whose tstamp is strictly below the cutoff. For example, 500 rows with 120 older
    /// than tstamp give OldCount 500 and NewCount 380. The stopwatch covers only the delete, not
    /// the two counts. A failed delete is logged and shows up as equal counts.
    /// </summary>
    public TrimDbTableResults TrimDbTable (string table, long tstamp)
    {
      var oldcnt = GetTableRecordCount (table);

      var sql = $"DELETE FROM {table} WHERE (tstamp < {tstamp});";

      Stopwatch sw = Stopwatch.StartNew();
      ExecuteNoQuery (sql);
      var elapsedTime = sw.Elapsed;

      var newcnt = GetTableRecordCount (table);

      return new TrimDbTableResults { Elapsed = elapsedTime, OldCount = oldcnt, NewCount = newcnt };
    }

    /// <summary>
    /// Returns the stored UDP data for id, or null when no row matches; because of LIMIT 1 the loop
    /// runs at most once.
    /// </summary>
    public UdpRecord UdpData (int id)
    {
      var sql = $"SELECT [data],[ip],[port] FROM [udp] WHERE [id]='{id}' LIMIT 1;";

      UdpRecord rec = null;

      using (var cmd = new SQLiteCommand (sql, Connection))
      using (SQLiteDataReader sdr = cmd.ExecuteReader())
      {
        while (sdr.Read())
          rec = new UdpRecord (sdr);

        sdr.Close();
      }

      return rec;
    }

    /// <summary>
    /// Returns how long VACUUM took; errors are logged by ExecuteNoQuery.
    /// </summary>
    public TimeSpan Vacuum()
    {
      Stopwatch sw = Stopwatch.StartNew();
      ExecuteNoQuery ("VACUUM;");

      return sw.Elapsed;
    }

    /// <summary>
    /// Reads the version row of the settings table; returns an empty string when that row is
    /// absent.
    /// </summary>
    public string Version()
    {
      object val;

      using (var cmd = new SQLiteCommand ("SELECT [value] FROM [settings] WHERE [name]='version' LIMIT 1;", Connection))
      {
        val = cmd.ExecuteScalar();
      }

      if (val == null)
        return string.Empty;

      return val.ToString();
    }

    /// <summary>
    /// Builds the connection string: WAL journal, synchronous mode off, read-write access, and
    /// FailIfMissing, so a missing file raises an error instead of creating an empty database.
    /// SQLite errors are logged and rethrown; the constructors also log anything else that escapes.
    /// </summary>
    internal SQLiteConnection Open()
    {
      var scsb = new SQLiteConnectionStringBuilder
      {
        DataSource = file,
        DefaultTimeout = 5000,
        SyncMode = SynchronizationModes.Off,
        JournalMode = SQLiteJournalModeEnum.Wal,
        ReadOnly = false,
        FailIfMissing = true,
        PageSize = 65536,
        CacheSize = 16777216
      };

      try
      {
        var con = new SQLiteConnection (scsb.ToString());
        con.Open();
        return con;
      }
      catch (SQLiteException ex)
      {
        Nlog.Error (ex);
        throw;
      }
    }

    /// <summary>
    /// Managed objects are released only when disposing is true, and the flag makes repeated calls
    /// no-ops. The insert command is released before the connection it runs on.
    /// </summary>
    protected virtual void Dispose (bool disposing)
    {
      if (disposed)
        return;
      if (disposing)
      {
        insertCmd?.Dispose();
        Connection?.Dispose();
      }
      disposed = true;
    }

    /// <summary>
    /// Resolves ids, binds every parameter of the shared command, inserts, then updates the caches.
    /// The instance, cq and call ids come from lookup-or-next-id queries and the data id from
    /// NextDataRecId, so each record costs several queries before the insert itself.
    /// </summary>
    private int AddRecord (DecodeRecord rec, int udpRecLimit, SQLiteCommand cmd)
    {
      // Stored back on rec so that the Source cache entry below uses the same id.
      rec.Instance_id = InstanceId (rec.InstanceName);

      cmd.Parameters["@id"].Value = NextDataRecId();
      cmd.Parameters["@status"].Value = rec.Status;
      cmd.Parameters["@triggered"].Value = rec.Triggered;
      rec.Cq_id = CQTypeId (rec.CQVal);
      cmd.Parameters["@cq_id"].Value = rec.Cq_id;
      cmd.Parameters["@cqName"].Value = rec.CQVal;

      cmd.Parameters["@call_id"].Value = CallsgnId (rec.Callsign);
      cmd.Parameters["@callsign"].Value = rec.Callsign;
      cmd.Parameters["@tstamp"].Value = rec.TimeStamp;
      cmd.Parameters["@mode_id"].Value = rec.Mode_id;
      cmd.Parameters["@band_id"].Value = rec.Band_id;
      cmd.Parameters["@db"].Value = rec.DB;
      cmd.Parameters["@dt"].Value = rec.DT;
      cmd.Parameters["@df"].Value = rec.DF;
      cmd.Parameters["@qrg"].Value = rec.QRG;
      cmd.Parameters["@exchange"].Value = rec.Exchange;
      cmd.Parameters["@dxcc_id"].Value = rec.Dxcc_id;
      cmd.Parameters["@cont"].Value = rec.Cont;
      cmd.Parameters["@state_id"].Value = rec.State_id;
      cmd.Parameters["@cnty_id"].Value = rec.Cnty_id;
      cmd.Parameters["@grid"].Value = rec.Grid;
      cmd.Parameters["@cqz"].Value = rec.CQZ;
      cmd.Parameters["@ituz"].Value = rec.ITUZ;
      cmd.Parameters["@prefix"].Value = rec.Prefix;
      cmd.Parameters["@distance"].Value = rec.Distance;
      cmd.Parameters["@bearing"].Value = rec.Bearing;
      cmd.Parameters["@udpdata"].Value = rec.UdpData;
      cmd.Parameters["@udpip"].Value = rec.UdpIp;
      cmd.Parameters["@udpport"].Value = rec.UdpPort;
      cmd.Parameters["@udpreclimit"].Value = udpRecLimit;
      cmd.Parameters["@instance_id"].Value = rec.Instance_id;
      cmd.Parameters["@instanceName"].Value = rec.InstanceName;
      cmd.Parameters["@b4date"].Value = rec.B4Date;
      cmd.Parameters["@b4mode_id"].Value = rec.B4Mode_id;
      cmd.Parameters["@b4band_id"].Value = rec.B4Band_id;

      // The command is shared by every record. In a batch, an insert that failed leaves its
      // statements unreset, which would refuse the next record too. The reset repeats that
      // failure's error, which was already reported when it happened.
      try { cmd.Reset (false, true); } catch (SQLiteException) { }

      // A positive count means at least one row was written; a count of 0 skips the caches and is
      // logged below.
      var rowCount = cmd.ExecuteNonQuery();
      if (rowCount > 0)
      {
        // Reading BandSortedSet while it is empty loads it from the database first, which can
        // already include this row. Add then ignores any entry that compares equal, which for Band
        // means the same Id.
        if (rec.Band_id > 0)
        {
          var band = new Band { Id = rec.Band_id, Name = HamMisc.BandName (rec.Band_id) };
          BandSortedSet.Add (band);
        }

        if (rec.Mode_id > 0)
        {
          var mode = new Mode { Id = rec.Mode_id, Name = HamMisc.ModeName (rec.Mode_id) };
          ModeSortedSet.Add (mode);
        }

        // Callsigns go in without an emptiness check, unlike grid and prefix.
        CallSortedSet.Add (rec.Callsign);

        if (rec.Cq_id > 0)
        {
          var cq = new CQ { Id = rec.Cq_id, Name = rec.CQVal };
          CQSortedSet.Add (cq);
        }

        // Empty grid, prefix and continent strings stay out of the caches, matching the != ''
        // filters in the loading queries.
        if (!string.IsNullOrEmpty (rec.Grid))
          GridSortedSet.Add (rec.Grid);

        if (!string.IsNullOrEmpty (rec.Prefix))
          PrefixSortedSet.Add (rec.Prefix);

        if (!string.IsNullOrEmpty (rec.Cont))
          ContSortedSet.Add (rec.Cont);

        if (rec.CQZ > 0)
          CqZoneSortedSet.Add (rec.CQZ);

        if (rec.ITUZ > 0)
          ItuZoneSortedSet.Add (rec.ITUZ);

        // Code and name come from HamMisc, not from the database; since State compares by Code, a
        // state whose code is already present is not added again.
        if (rec.State_id > 0)
        {
          var state = new State
          {
            Id = rec.State_id,
            Code = HamMisc.USStateVEProvCode (rec.State_id),
            Name = HamMisc.USStateVEProvName (rec.State_id)
          };

          StateSortedSet.Add (state);
        }

        if (rec.Dxcc_id > 0)
        {
          var dxcc = new DxccCountry { Id = rec.Dxcc_id, Name = HamMisc.DxccName (rec.Dxcc_id) };
          DxccSortedSet.Add (dxcc);
        }

        if (rec.Cnty_id > 0)
        {
          var cnty = new Cnty { Id = rec.Cnty_id, Name = HamMisc.CntyName (rec.Cnty_id) };
          CntySortedSet.Add (cnty);
        }

        // Added for every written row; Source compares by name, so there is one entry per instance
        // name.
        var src = new Source { Id = rec.Instance_id, Name = rec.InstanceName };
        SourceSortedSet.Add (src);

        return rowCount;
      }

      // Reached only when no row was written; the log line holds the callsign and the command
      // text.
      Nlog.Error ("AddRecord fail : " + rec.Callsign + " : " + cmd.CommandText);
      return rowCount;
    }

    /// <summary>
    /// SQLite finds the unqualified [band] by searching main and the attached databases, so it
    /// resolves to lookup.band when main has no band table.
    /// </summary>
    private SortedSet<Band> BandSSet()
    {
      var sql =
        "SELECT DISTINCT data.band_id AS id, band.name AS name "
        + "FROM main.data AS data "
        + "INNER JOIN [band] AS band ON (band.id = data.band_id) "
        + "WHERE (data.band_id != 0);";

      return GetSortedSet<Band> (sql);
    }

    /// <summary>
    /// Distinct callsigns of the data rows that join to a call row.
    /// </summary>
    private SortedSet<string> CallSSet()
    {
      var sql =
        "SELECT DISTINCT call.callsign FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id);";

      return GetStringSortedSet (sql);
    }

    private SortedSet<Cnty> CntySSet()
    {
      var sql =
        "SELECT DISTINCT cnty.id AS id, cnty.name AS name FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + "INNER JOIN [cnty] AS cnty ON (cnty.id = call.cnty_id) "
        + "WHERE (call.cnty_id != 0);";

      return GetSortedSet<Cnty> (sql);
    }

    private SortedSet<string> ContSSet()
    {
      var sql =
        "SELECT DISTINCT call.cont FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + "WHERE (call.cont != '');";

      return GetStringSortedSet (sql);
    }

    /// <summary>
    /// Only cq ids above 1 are loaded.
    /// </summary>
    private SortedSet<CQ> CQSSet()
    {
      var sql =
        "SELECT DISTINCT data.cq_id AS id, cq.name AS name FROM main.data AS data "
        + "INNER JOIN [cq] AS cq ON (cq.id = data.cq_id) WHERE data.cq_id > 1;";

      return GetSortedSet<CQ> (sql);
    }

    private SortedSet<int> CqZoneSSet()
    {
      var sql = "SELECT DISTINCT call.cqz FROM main.data AS data INNER JOIN main.call AS call ON (call.id = data.call_id) WHERE (call.cqz != 0);";
      return GetIntSortedSet (sql);
    }

    private SortedSet<int> ItuZoneSSet()
    {
      var sql = "SELECT DISTINCT call.ituz FROM main.data AS data INNER JOIN main.call AS call ON (call.id = data.call_id) WHERE (call.ituz != 0);";
      return GetIntSortedSet (sql);
    }

    private SortedSet<DxccCountry> DxccSSet()
    {
      var sql =
        "SELECT DISTINCT dxcc.id AS id, dxcc.name AS name FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + "INNER JOIN [dxcc] AS dxcc ON (dxcc.id = call.dxcc_id) "
        + "WHERE (call.dxcc_id != 0);";

      return GetSortedSet<DxccCountry> (sql);
    }

    /// <summary>
    /// Returns 0 when the connection is null, when the query yields no row, or when anything
    /// throws; the exception is logged.
    /// </summary>
    private double ExecuteScalarDouble (string sql)
    {
      try
      {
        if (Connection != null)
        {
          using (var cmd = new SQLiteCommand (sql, Connection))
          {
            Stopwatch sw = Stopwatch.StartNew();
            var val = cmd.ExecuteScalar();
            return val == null ? 0 : Convert.ToDouble (val);
          }
        }
      }
      catch (Exception ex)
      { Nlog.Error (ex); }

      return 0;
    }

    /// <summary>
    /// Used by the counts and id lookups: binds the optional parameters and converts the single
    /// value to long. No row gives 0, and a value that Convert cannot turn into a long throws
    /// inside the try, is logged and also gives 0, so callers see 0 both for not found and for
    /// failure.
    /// </summary>
    private long ExecuteScalarLong (string sql, params SQLiteParameter[] parameters)
    {
      try
      {
        if (Connection != null)
        {
          using (var cmd = new SQLiteCommand (sql, Connection))
          {
            cmd.Parameters.AddRange (parameters);
            var val = cmd.ExecuteScalar();
            return val == null ? 0 : Convert.ToInt64 (val);
          }
        }
      }
      catch (Exception ex)
      { Nlog.Error (ex); }

      return 0;
    }

    /// <summary>
    /// String counterpart of ExecuteScalarLong: no row, a null connection or an exception all give
    /// an empty string.
    /// </summary>
    private string ExecuteScalarString (string sql, params SQLiteParameter[] parameters)
    {
      try
      {
        if (Connection != null)
        {
          using (var cmd = new SQLiteCommand (sql, Connection))
          {
            cmd.Parameters.AddRange (parameters);
            var val = cmd.ExecuteScalar();
            return val == null ? string.Empty : val.ToString();
          }
        }
      }
      catch (Exception ex)
      { Nlog.Error (ex); }

      return string.Empty;
    }

    /// <summary>
    /// Reads column 0 of each row as an int, keeping query order and duplicates; on an exception
    /// the rows read so far are returned.
    /// </summary>
    private List<int> GetIntList (string sql)
    {
      var list = new List<int>();

      try
      {
        if (Connection != null)
        {
          using (var cmd = new SQLiteCommand (sql, Connection))
          {
            Stopwatch sw = Stopwatch.StartNew();
            using (SQLiteDataReader r = cmd.ExecuteReader())

            while (r.Read())
              list.Add (Convert.ToInt32 (r[0]));
          }
        }
      }
      catch (Exception ex)
      { Nlog.Error (ex); }

      return list;
    }

    /// <summary>
    /// Like GetIntList but collects into a SortedSet, so duplicates collapse and values come out
    /// ascending.
    /// </summary>
    private SortedSet<int> GetIntSortedSet (string sql)
    {
      var list = new SortedSet<int>();

      try
      {
        if (Connection != null)
        {
          using (var cmd = new SQLiteCommand (sql, Connection))
          {
            Stopwatch sw = Stopwatch.StartNew();
            using (SQLiteDataReader r = cmd.ExecuteReader())

            while (r.Read())
              list.Add (Convert.ToInt32 (r[0]));
          }
        }
      }
      catch (Exception ex)
      { Nlog.Error (ex); }

      return list;
    }

    /// <summary>
    /// Contract for the lookup row types. GetSortedSet requires it, together with a parameterless
    /// constructor, to build items from rows.
    /// </summary>
    public interface ILookup
    {
      int Id { get; set; }
      string Code { get; set; }
      string Name { get; set; }

      void Clear();
    }

    /// <summary>
    /// Builds one T per row from the columns id and name, plus code only when the query has that
    /// column; otherwise Code is empty. Items that compare equal to one already present are
    /// dropped. An exception is logged, and the items read so far are returned.
    /// </summary>
    private SortedSet<T> GetSortedSet<T> (string sql) where T : ILookup, new()
    {
      var list = new SortedSet<T>();

      try
      {
        if (Connection != null)
        {
          using (var cmd = new SQLiteCommand (sql, Connection))
          {
            Stopwatch sw = Stopwatch.StartNew();
            using (SQLiteDataReader r = cmd.ExecuteReader())

            while (r.Read())
            {
              var item = new T
              {
                Id = r.GetInt32Safe ("id"),
                Code = r.HasColumn ("code") ? r.GetStringSafe ("code") : string.Empty,
                Name = r.GetStringSafe ("name")
              };
              list.Add (item);
            }
          }
        }
      }
      catch (Exception ex)
      { Nlog.Error (ex); }

      return list;
    }

    /// <summary>
    /// String version of GetIntList, keeping query order and duplicates.
    /// </summary>
    private List<string> GetStringList (string sql)
    {
      var list = new List<string>();

      try
      {
        if (Connection != null)
        {
          using (var cmd = new SQLiteCommand (sql, Connection))
          {
            Stopwatch sw = Stopwatch.StartNew();
            using (SQLiteDataReader r = cmd.ExecuteReader())

            while (r.Read())
              list.Add (Convert.ToString (r[0]));
          }
        }
      }
      catch (Exception ex)
      { Nlog.Error (ex); }

      return list;
    }

    /// <summary>
    /// String version of GetIntSortedSet, so duplicates collapse.
    /// </summary>
    private SortedSet<string> GetStringSortedSet (string sql)
    {
      var list = new SortedSet<string>();

      try
      {
        if (Connection != null)
        {
          using (var cmd = new SQLiteCommand (sql, Connection))
          {
            Stopwatch sw = Stopwatch.StartNew();
            using (SQLiteDataReader r = cmd.ExecuteReader())

            while (r.Read())
              list.Add (Convert.ToString (r[0]));
          }
        }
      }
      catch (Exception ex)
      { Nlog.Error (ex); }

      return list;
    }

    private SortedSet<string> GridSSet()
    {
      var sql =
        "SELECT DISTINCT call.grid FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + "WHERE (call.grid != '');";

      return GetStringSortedSet (sql);
    }

    /// <summary>
    /// Unlike the band and mode loaders, this query has no filter on id 0.
    /// </summary>
    private SortedSet<Source> InstanceSSet()
    {
      var sql =
        "SELECT DISTINCT data.instance_id AS id, instance.name AS name "
        + "FROM main.data AS data "
        + "INNER JOIN [instance] AS instance ON (instance.id = data.instance_id);";

      return GetSortedSet<Source> (sql);
    }

    private SortedSet<Mode> ModeSSet()
    {
      var sql =
        "SELECT DISTINCT data.mode_id AS id, mode.name AS name "
        + "FROM main.data AS data "
        + "INNER JOIN [mode] AS mode ON (mode.id = data.mode_id) "
        + "WHERE (data.mode_id != 0);";

      return GetSortedSet<Mode> (sql);
    }

    private SortedSet<string> PrefixSSet()
    {
      var sql =
        "SELECT DISTINCT call.prefix "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + "WHERE (call.prefix != '');";

      return GetStringSortedSet (sql);
    }

    /// <summary>
    /// Builds and prepares the single insert command from the insert_sql resource. Each parameter
    /// name must match a placeholder there, and AddRecord assigns every one of them by name, so
    /// adding a column means changing the resource, this list and AddRecord together.
    /// </summary>
    private SQLiteCommand PrepareInsertCommand()
    {
      var cmd = new SQLiteCommand
      {
        Connection = Connection,
        CommandText = Properties.Resources.insert_sql
      };
      cmd.Parameters.Add (new SQLiteParameter ("@id", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@status", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@triggered", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@cq_id", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@cqName", DbType.String));

      cmd.Parameters.Add (new SQLiteParameter ("@call_id", DbType.Int32));

      cmd.Parameters.Add (new SQLiteParameter ("@callsign", DbType.String));
      cmd.Parameters.Add (new SQLiteParameter ("@tstamp", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@mode_id", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@band_id", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@db", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@dt", DbType.Double));
      cmd.Parameters.Add (new SQLiteParameter ("@df", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@qrg", DbType.Double));
      cmd.Parameters.Add (new SQLiteParameter ("@exchange", DbType.String));
      cmd.Parameters.Add (new SQLiteParameter ("@dxcc_id", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@cont", DbType.String));
      cmd.Parameters.Add (new SQLiteParameter ("@state_id", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@cnty_id", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@grid", DbType.String));
      cmd.Parameters.Add (new SQLiteParameter ("@cqz", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@ituz", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@prefix", DbType.String));
      cmd.Parameters.Add (new SQLiteParameter ("@distance", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@bearing", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@udpdata", DbType.String));
      cmd.Parameters.Add (new SQLiteParameter ("@udpip", DbType.String));
      cmd.Parameters.Add (new SQLiteParameter ("@udpport", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@udpreclimit", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@instance_id", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@instanceName", DbType.String));
      cmd.Parameters.Add (new SQLiteParameter ("@b4date", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@b4mode_id", DbType.Int32));
      cmd.Parameters.Add (new SQLiteParameter ("@b4band_id", DbType.Int32));

      // Compiled once here and reused for every insert.
      cmd.Prepare();

      return cmd;
    }

    /// <summary>
    /// The only loader that selects code, which GetSortedSet copies into State.Code.
    /// </summary>
    private SortedSet<State> StateSSet()
    {
      var sql =
        "SELECT DISTINCT state.id AS id, state.code AS code, state.name AS name "
        + "FROM main.data AS data "
        + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
        + "INNER JOIN [state] AS state ON (state.id = call.state_id) "
        + "WHERE (call.state_id != 0);";

      return GetSortedSet<State> (sql);
    }

    #region IComparable

    /// <summary>
    /// Lookup row for a band. Equality uses all three fields, but ordering, and therefore SortedSet
    /// membership, uses Id only.
    /// </summary>
    [Serializable]
    public class Band : ILookup, IComparable<Band>, IEquatable<Band>
    {
      public int Id { get; set; }
      public string Code { get; set; } = string.Empty;
      public string Name { get; set; } = string.Empty;

      public override bool Equals (object obj) => Equals (obj as Band);

      public bool Equals (Band other) => (other != null) && (Id == other.Id) && (Code == other.Code) && (Name == other.Name);

      /// <summary>
      /// The hash combines Id, Code and Name, consistent with Equals.
      /// </summary>
      public override int GetHashCode() => (((unchecked(-603225030 * -1521134295) + Id.GetHashCode()) * -1521134295) + EqualityComparer<string>.Default.GetHashCode (Code)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode (Name);

      public int CompareTo (Band other) => Id.CompareTo (other.Id);

      public override string ToString() => Name ?? "";

      /// <summary>
      /// Resets all three fields to the values a new instance has.
      /// </summary>
      public void Clear()
      {
        Id = 0;
        Code = string.Empty;
        Name = string.Empty;
      }
    }

    /// <summary>
    /// Orders by Name, ignoring case, so a SortedSet keeps one Cnty per name whatever its Id.
    /// </summary>
    [Serializable]
    public class Cnty : ILookup, IComparable<Cnty>, IEquatable<Cnty>
    {
      public int Id { get; set; }
      public string Code { get; set; } = string.Empty;
      public string Name { get; set; } = string.Empty;

      public override bool Equals (object obj) => Equals (obj as Cnty);

      public bool Equals (Cnty other) => (other != null) && (Id == other.Id) && (Code == other.Code) && (Name == other.Name);

      public override int GetHashCode() => (((unchecked(-603225030 * -1521134295) + Id.GetHashCode()) * -1521134295) + EqualityComparer<string>.Default.GetHashCode (Code)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode (Name);

      public int CompareTo (Cnty other) => string.Compare (Name, other.Name, StringComparison.OrdinalIgnoreCase);

      public override string ToString() => Name ?? "";

      public void Clear()
      {
        Id = 0;
        Code = string.Empty;
        Name = string.Empty;
      }
    }

    /// <summary>
    /// Orders by Name, ignoring case, like Cnty.
    /// </summary>
    [Serializable]
    public class CQ : ILookup, IComparable<CQ>, IEquatable<CQ>
    {
      public int Id { get; set; }
      public string Name { get; set; } = string.Empty;
      public string Code { get; set; } = string.Empty;

      public override bool Equals (object obj) => Equals (obj as CQ);

      public bool Equals (CQ other) => (other != null) && (Id == other.Id) && (Code == other.Code) && (Name == other.Name);

      public override int GetHashCode() => (((unchecked(-603225030 * -1521134295) + Id.GetHashCode()) * -1521134295) + EqualityComparer<string>.Default.GetHashCode (Code)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode (Name);

      public int CompareTo (CQ other) => string.Compare (Name, other.Name, StringComparison.OrdinalIgnoreCase);

      public override string ToString() => Name ?? "";

      public void Clear()
      {
        Id = 0;
        Code = string.Empty;
        Name = string.Empty;
      }
    }

    /// <summary>
    /// Orders by Name, ignoring case. ToString returns Name without the null fallback the other
    /// types have.
    /// </summary>
    [Serializable]
    public class DxccCountry : ILookup, IComparable<DxccCountry>, IEquatable<DxccCountry>
    {
      public int Id { get; set; }
      public string Code { get; set; } = string.Empty;
      public string Name { get; set; } = string.Empty;

      public override bool Equals (object obj) => Equals (obj as DxccCountry);

      public bool Equals (DxccCountry other) => (other != null) && (Id == other.Id) && (Code == other.Code) && (Name == other.Name);

      public override int GetHashCode() => (((unchecked(-603225030 * -1521134295) + Id.GetHashCode()) * -1521134295) + EqualityComparer<string>.Default.GetHashCode (Code)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode (Name);

      public int CompareTo (DxccCountry other) => string.Compare (Name, other.Name, StringComparison.OrdinalIgnoreCase);

      public override string ToString() => Name;

      public void Clear()
      {
        Id = 0;
        Code = string.Empty;
        Name = string.Empty;
      }
    }

    /// <summary>
    /// Orders by Name, ignoring case, so each instance name appears once in a set.
    /// </summary>
    [Serializable]
    public class Source : ILookup, IComparable<Source>, IEquatable<Source>
    {
      public int Id { get; set; }
      public string Name { get; set; } = string.Empty;
      public string Code { get; set; } = string.Empty;

      public override bool Equals (object obj) => Equals (obj as Source);

      public bool Equals (Source other) => (other != null) && (Id == other.Id) && (Code == other.Code) && (Name == other.Name);

      public override int GetHashCode() => (((unchecked(-603225030 * -1521134295) + Id.GetHashCode()) * -1521134295) + EqualityComparer<string>.Default.GetHashCode (Code)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode (Name);

      public int CompareTo (Source other) => string.Compare (Name, other.Name, StringComparison.OrdinalIgnoreCase);

      public override string ToString() => Name ?? "";

      public void Clear()
      {
        Id = 0;
        Code = string.Empty;
        Name = string.Empty;
      }
    }

    /// <summary>
    /// Orders by Name, ignoring case, so a set keeps one Mode per name.
    /// </summary>
    [Serializable]
    public class Mode : ILookup, IComparable<Mode>, IEquatable<Mode>
    {
      public int Id { get; set; }
      public string Code { get; set; } = string.Empty;
      public string Name { get; set; } = string.Empty;

      public override bool Equals (object obj) => Equals (obj as Mode);

      public bool Equals (Mode other) => (other != null) && (Id == other.Id) && (Code == other.Code) && (Name == other.Name);

      public override int GetHashCode() => (((unchecked(-603225030 * -1521134295) + Id.GetHashCode()) * -1521134295) + EqualityComparer<string>.Default.GetHashCode (Code)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode (Name);

      public int CompareTo (Mode other) => string.Compare (Name, other.Name, StringComparison.OrdinalIgnoreCase);

      public override string ToString() => Name ?? "";

      public void Clear()
      {
        Id = 0;
        Code = string.Empty;
        Name = string.Empty;
      }
    }

    /// <summary>
    /// Orders by Code, ignoring case. ToString joins code and name, so Code "AB" and Name "Sample"
    /// give "AB - Sample".
    /// </summary>
    [Serializable]
    public class State : ILookup, IComparable<State>, IEquatable<State>
    {
      public int Id { get; set; }
      public string Code { get; set; } = string.Empty;
      public string Name { get; set; } = string.Empty;

      public override bool Equals (object obj) => Equals (obj as State);

      public bool Equals (State other) => (other != null) && (Id == other.Id) && (Code == other.Code) && (Name == other.Name);

      public override int GetHashCode() => (((unchecked(-603225030 * -1521134295) + Id.GetHashCode()) * -1521134295) + EqualityComparer<string>.Default.GetHashCode (Code)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode (Name);

      public int CompareTo (State other) => string.Compare (Code, other.Code, System.StringComparison.OrdinalIgnoreCase);

      public override string ToString() => Code + " - " + Name;

      public void Clear()
      {
        Id = 0;
        Code = string.Empty;
        Name = string.Empty;
      }
    }

    #endregion IComparable

    /// <summary>
    /// One logger shared by all instances, named after the class's full name.
    /// </summary>
    private static readonly Logger Nlog = MyNLogger.LogManager (typeof (DecodesDB).FullName);
  }
}
