/*
 * Keeps chat messages and reusable message texts in a SQLite file. The constructor opens one
 * connection and runs the table-creation script before any other call can use it. Each operation
 * runs a SQL statement taken from ResourceMessaging against that connection. Writes bind values
 * through named parameters. Reads walk a data reader into a list that is returned whole. Dispose
 * closes the connection once.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.Mixed.DB;
using JTAlertV2.Manager.Resources;
using JTAlertV2.Manager.Windows.Messaging;

namespace JTAlertV2.Manager.Repository;

public sealed class MessagingSqliteRepository : IDisposable, IMessagingRepository
{
    /// <summary>
    /// Shared database wrapper; every command borrows its Connection, so it has to stay open until
    /// Dispose runs.
    /// </summary>
    private readonly SQLite db;
    private readonly FileInfo dbFile;
    /// <summary>
    /// Set on the first Dispose so later calls skip closing the connection again.
    /// </summary>
    private bool disposedValue;
    
    public MessagingSqliteRepository(FileInfo dbFile)
    {
        this.dbFile = dbFile;
        db = new(this.dbFile, true);

        // Runs on every construction, so the tables exist before any query or insert is issued.
        CreateSqliteTables();
    }

    #region Interfaces
    public void DeleteAllMessages()
    {
        var sql = ResourceMessaging.DeleteMessages;
        db.ExecuteNonQuery(sql);
    }

    public void DeleteAllReusableMessages()
    {
        var sql = ResourceMessaging.DeleteTexts;
        db.ExecuteNonQuery(sql);
    }

    public void DeleteMessage(Guid id)
    {
        var sql = ResourceMessaging.DeleteMessage;

        var cmd = new SQLiteCommand
        {
            CommandText = sql,
            Connection = db.Connection,
        };

        cmd.Parameters.Add(new SQLiteParameter("@id"));

        // The id is stored as its Guid string form, so a row is matched only if it was written the
        // same way, as SaveMessage does.
        cmd.Parameters["@id"].Value = id.ToString();

        var res = cmd.ExecuteNonQuery();
    }

    public void DeleteOldMessages(long unixDateTime)
    {
        var sql = ResourceMessaging.DeleteOldMessages;

        var cmd = new SQLiteCommand
        {
            CommandText = sql,
            Connection = db.Connection,
        };

        cmd.Parameters.Add(new SQLiteParameter("@datetime"));

        // Compared against the value SaveMessage writes from UnixSeconds, so the caller has to
        // pass the threshold in that same unit.
        cmd.Parameters["@datetime"].Value = unixDateTime;

        var res = cmd.ExecuteNonQuery();
    }

    public void DeleteReusableMessage(string text)
    {
        var sql = ResourceMessaging.DeleteText;

        var cmd = new SQLiteCommand
        {
            CommandText = sql,
            Connection = db.Connection,
        };

        cmd.Parameters.Add(new SQLiteParameter("@text"));

        cmd.Parameters["@text"].Value = text;

        var res = cmd.ExecuteNonQuery();
    }

    public IEnumerable<MessageModel> GetMessages()
    {
        var results = new List<MessageModel>();
        var sql = ResourceMessaging.GetMessages;

        using (var dr = db.GetRows(sql))
        {
            while (dr.Read())
            {
                var sender      = dr.GetStringSafe("sender");
                var receiver    = dr.GetStringSafe("receiver");
                var text        = dr.GetStringSafe("text");
                // The flag is stored as an integer; only 1 maps to true below, so any other value
                // reads as not sent by me.
                var isSentByMe  = dr.GetInt32Safe("issentbyme");
                var id          = dr.GetStringSafe("id");
                var datetime    = dr.GetLongSafe("datetime");

                results.Add(new()
                {
                    Sender    = sender,
                    Receiver  = receiver,
                    Text      = text,
                    IsSentByMe = isSentByMe == 1,
                    DateTime  = UnixTimeLib.SetDateTimeKind(UnixTimeLib.UnixDateTime(datetime), DateTimeKind.Utc),
                    Id        = Guid.Parse(id),
                });
            }
        }

        return results;
    }

    public IEnumerable<string> GetReusableMessages()
    {
        var results = new List<string>();
        var sql     = ResourceMessaging.GetTexts;

        using (var dr = db.GetRows(sql))
        {
            while (dr.Read())
            {
                // Texts come back in whatever order the GetTexts statement defines.
                var text        = dr.GetStringSafe("text");

                results.Add(text);
            }
        }

        return results;
    }

    public void SaveMessage(MessageModel message)
    {
        var sql = ResourceMessaging.InsertMessage;

        var cmd = new SQLiteCommand
        {
            CommandText = sql,
            Connection = db.Connection,
        };

        cmd.Parameters.Add(new SQLiteParameter("@id"));
        cmd.Parameters.Add(new SQLiteParameter("@sender"));
        cmd.Parameters.Add(new SQLiteParameter("@receiver"));
        cmd.Parameters.Add(new SQLiteParameter("@issentbyme"));
        cmd.Parameters.Add(new SQLiteParameter("@datetime"));
        cmd.Parameters.Add(new SQLiteParameter("@text"));

        cmd.Parameters["@id"].Value = message.Id.ToString();
        cmd.Parameters["@sender"].Value = message.Sender;
        cmd.Parameters["@receiver"].Value = message.Receiver;
        // Stored as 1 or 0, the form GetMessages reads back.
        cmd.Parameters["@issentbyme"].Value = message.IsSentByMe ? 1 : 0;
        // DateTime is written as Unix seconds, the unit DeleteOldMessages compares against.
        cmd.Parameters["@datetime"].Value = message.DateTime.UnixSeconds();
        cmd.Parameters["@text"].Value = message.Text;

        cmd.ExecuteNonQuery();
    }

    public void SaveReusableMessage(string text)
    {
        var sql = ResourceMessaging.InsertText;

        var cmd = new SQLiteCommand
        {
            CommandText = sql,
            Connection = db.Connection,
        };

        cmd.Parameters.Add(new SQLiteParameter("@text"));

        cmd.Parameters["@text"].Value = text;

        cmd.ExecuteNonQuery();
    }

    #endregion

    #region Private method
    private void CreateSqliteTables()
    {
        var sql = ResourceMessaging.CreateTables;
        db.ExecuteNonQuery(sql);
    }

    private void InitDbFile(FileInfo file)
    {
    }

    /// <summary>
    /// When disposing is false, nothing is closed and only the flag is set.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                db.Close();
                db.Dispose();
            }

            disposedValue = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // The connection has already been released, so finalization is suppressed for this object.
        GC.SuppressFinalize(this);
    }
    #endregion
}
