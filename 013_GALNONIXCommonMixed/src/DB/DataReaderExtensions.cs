/*
 * Extension methods that read typed column values from an ADO.NET data reader and return a
 * fallback when the column holds DBNull. Each type has four overloads: by ordinal with or without
 * a default, and by column name with or without a default. Name overloads resolve the ordinal with
 * GetOrdinal and pass it to the ordinal overloads. Overloads without a default pass a fixed one.
 * GetOrdinal throws for an unknown name, so HasColumn lets callers check for a column first.
 */
using System;
using System.Data;

namespace GALNONIX.Common.Mixed.DB;
public static class DataReaderExtensions
{
    /// <summary>
    /// Looks the value up by name through the indexer and compares it with the DBNull.Value
    /// singleton. The string parameter keeps this separate from the interface's own IsDBNull(int).
    /// </summary>
    public static bool IsDBNull(this IDataReader dataReader, string columnName)
    {
        return dataReader[columnName] == DBNull.Value;
    }

    /// <summary>
    /// Does a linear scan of the current field names with an invariant, case-insensitive match, so
    /// "userid" finds "UserId". A reader with zero fields returns false, and duplicate names stop
    /// at the first match. It extends IDataRecord, so single records can use it as well as readers.
    /// </summary>
    public static bool HasColumn(this IDataRecord dataReader, string columnName)
    {
        for (int i = 0; i < dataReader.FieldCount; i++)
        {
            if (dataReader.GetName(i).Equals(columnName, StringComparison.InvariantCultureIgnoreCase))
                return true;
        }

        return false;
    }

    public static bool GetBooleanSafe(this IDataReader dataReader, int colIndex)
    {
        return dataReader.GetBooleanSafe(colIndex, false);
    }

    /// <summary>
    /// The null check runs first, so the typed getter is only called on non-null values; a null
    /// column returns defaultValue.
    /// </summary>
    public static bool GetBooleanSafe(this IDataReader dataReader, int colIndex, bool defaultValue)
    {
        return dataReader.IsDBNull(colIndex) ? defaultValue : dataReader.GetBoolean(colIndex);
    }

    public static bool GetBooleanSafe(this IDataReader dataReader, string indexName)
    {
        return dataReader.GetBooleanSafe(dataReader.GetOrdinal(indexName));
    }

    public static bool GetBooleanSafe(this IDataReader dataReader, string indexName, bool defaultValue)
    {
        return dataReader.GetBooleanSafe(dataReader.GetOrdinal(indexName), defaultValue);
    }

    /// <summary>
    /// A null column returns 0, which callers cannot tell apart from a stored zero.
    /// </summary>
    public static int GetInt32Safe(this IDataReader dataReader, int colIndex)
    {
        return dataReader.GetInt32Safe(colIndex, 0);
    }

    public static int GetInt32Safe(this IDataReader dataReader, int colIndex, int defaultValue)
    {
        return dataReader.IsDBNull(colIndex) ? defaultValue : dataReader.GetInt32(colIndex);
    }

    public static int GetInt32Safe(this IDataReader dataReader, string indexName)
    {
        return dataReader.GetInt32Safe(dataReader.GetOrdinal(indexName));
    }

    public static int GetInt32Safe(this IDataReader dataReader, string indexName, int defaultValue)
    {
        return dataReader.GetInt32Safe(dataReader.GetOrdinal(indexName), defaultValue);
    }

    public static long GetLongSafe(this IDataReader dataReader, int colIndex)
    {
        return dataReader.GetLongSafe(colIndex, 0);
    }

    /// <summary>
    /// The name says Long but the value is read with GetInt64, so a column that isn't a 64-bit
    /// integer fails in the provider's getter.
    /// </summary>
    public static long GetLongSafe(this IDataReader dataReader, int colIndex, long defaultValue)
    {
        return dataReader.IsDBNull(colIndex) ? defaultValue : dataReader.GetInt64(colIndex);
    }

    public static long GetLongSafe(this IDataReader dataReader, string indexName)
    {
        return dataReader.GetLongSafe(dataReader.GetOrdinal(indexName));
    }

    public static long GetLongSafe(this IDataReader dataReader, string indexName, long defaultValue)
    {
        return dataReader.GetLongSafe(dataReader.GetOrdinal(indexName), defaultValue);
    }

    public static double GetDoubleSafe(this IDataReader dataReader, int colIndex)
    {
        return dataReader.GetDoubleSafe(colIndex, 0);
    }

    public static double GetDoubleSafe(this IDataReader dataReader, int colIndex, double defaultValue)
    {
        return dataReader.IsDBNull(colIndex) ? defaultValue : dataReader.GetDouble(colIndex);
    }

    public static double GetDoubleSafe(this IDataReader dataReader, string indexName)
    {
        return dataReader.GetDoubleSafe(dataReader.GetOrdinal(indexName));
    }

    public static double GetDoubleSafe(this IDataReader dataReader, string indexName, double defaultValue)
    {
        return dataReader.GetDoubleSafe(dataReader.GetOrdinal(indexName), defaultValue);
    }

    /// <summary>
    /// The default here is default(DateTime), which is DateTime.MinValue, so a null column can be
    /// detected by comparing with MinValue.
    /// </summary>
    public static DateTime GetDateTimeSafe(this IDataReader dataReader, int colIndex)
    {
        return dataReader.GetDateTimeSafe(colIndex, default);
    }

    public static DateTime GetDateTimeSafe(this IDataReader dataReader, int colIndex, DateTime defaultValue)
    {
        return dataReader.IsDBNull(colIndex) ? defaultValue : dataReader.GetDateTime(colIndex);
    }

    public static DateTime GetDateTimeSafe(this IDataReader dataReader, string indexName)
    {
        return dataReader.GetDateTimeSafe(dataReader.GetOrdinal(indexName));
    }

    public static DateTime GetDateTimeSafe(this IDataReader dataReader, string indexName, DateTime defaultValue)
    {
        return dataReader.GetDateTimeSafe(dataReader.GetOrdinal(indexName), defaultValue);
    }

    /// <summary>
    /// A null column returns string.Empty, so callers get null only when they pass null as
    /// defaultValue.
    /// </summary>
    public static string GetStringSafe(this IDataReader dataReader, int colIndex)
    {
        return dataReader.GetStringSafe(colIndex, string.Empty);
    }

    public static string GetStringSafe(this IDataReader dataReader, int colIndex, string defaultValue)
    {
        return dataReader.IsDBNull(colIndex) ? defaultValue : dataReader.GetString(colIndex);
    }

    public static string GetStringSafe(this IDataReader dataReader, string indexName)
    {
        return dataReader.GetStringSafe(dataReader.GetOrdinal(indexName));
    }

    public static string GetStringSafe(this IDataReader dataReader, string indexName, string defaultValue)
    {
        return dataReader.GetStringSafe(dataReader.GetOrdinal(indexName), defaultValue);
    }

    /// <summary>
    /// Unlike the other types, the implicit default here is null, so callers must null-check the
    /// result.
    /// </summary>
    public static byte[] GetBlobSafe(this IDataReader dataReader, int colIndex)
    {
        return dataReader.GetBlobSafe(colIndex, null);
    }

    public static byte[] GetBlobSafe(this IDataReader dataReader, int colIndex, byte[] defaultValue)
    {
        // There is no typed blob getter on the interface, so the raw indexer value is cast. The
        // cast throws InvalidCastException if the provider returns anything other than byte[].
        return dataReader.IsDBNull(colIndex) ? defaultValue : (byte[])dataReader[colIndex];
    }

    public static byte[] GetBlobSafe(this IDataReader dataReader, string indexName)
    {
        return dataReader.GetBlobSafe(dataReader.GetOrdinal(indexName));
    }

    /// <summary>
    /// Resolves the name once with GetOrdinal, then reuses the ordinal for both the null check and
    /// the read.
    /// </summary>
    public static byte[] GetBlobSafe(this IDataReader dataReader, string indexName, byte[] defaultValue)
    {
        return dataReader.GetBlobSafe(dataReader.GetOrdinal(indexName), defaultValue);
    }
}
