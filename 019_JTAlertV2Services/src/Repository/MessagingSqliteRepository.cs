/*
 * Stores chat messages and reusable text snippets in one SQLite file, with SQL text taken from a
 * resource class and values bound as parameters. The constructor opens the database and creates
 * the tables when the messages table is absent. It then adds the name column when an older file
 * lacks it, so later queries can rely on that column. Reads copy rows into lists and close the
 * reader before returning. Message times are kept as Unix seconds and turned back into UTC
 * DateTime values. The connection stays open until Dispose closes it.
 */
using System.Data.SQLite;
using System.IO;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.DB;
using GALNONIX.Common.Mixed.DB;
using JTAlertV2.Services.Resources;
using JTAlertV2.Shared;

namespace JTAlertV2.Services.Repository;

public sealed class MessagingSqliteRepository : IDisposable, IMessagingRepository
{
    private readonly SQLite db;
    private readonly FileInfo dbFile;

    public MessagingSqliteRepository(FileInfo dbFile)
    {
        this.dbFile = dbFile;
        db = new SQLite(this.dbFile, true, 65536);

        // Table creation must come before AddNewColumns, since the column check reads the messages
        // table.
        CreateSqliteTables();

        AddNewColumns();
    }


    private void AddNewColumns()
    {
        // Checked first because SQLite rejects ADD COLUMN for a column that already exists; NOCASE
        // makes comparisons on name ignore ASCII case.
        if (!db.ColumnExists("messages", "name"))
        {
            var sql = "ALTER TABLE [messages] ADD COLUMN [name] CHAR COLLATE NOCASE;";
            db.ExecuteNonQuery(sql);
        }
    }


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
        using var cmd = new SQLiteCommand { CommandText = sql, Connection = db.Connection };
        // Ids are stored as Guid strings, so the delete binds the same string form that
        // SaveMessage writes.
        cmd.Parameters.AddWithValue("@id", id.ToString());
        cmd.ExecuteNonQuery();
    }

    public void DeleteContactMessages(string callsign, bool isMyCallsign)
    {
        var sql = ResourceMessaging.DeleteContactMessages;

        // For one's own callsign, only messages where sender and receiver both match are removed;
        // for any other callsign, every message in either direction goes.
        if (isMyCallsign)
            sql = "DELETE FROM [messages] WHERE ([sender] = @contact AND [receiver] = @contact);\r\n";
        else
            sql = "DELETE FROM [messages] WHERE ([sender] = @contact OR [receiver] = @contact);\r\n";

        using var cmd = new SQLiteCommand { CommandText = sql, Connection = db.Connection };
        cmd.Parameters.AddWithValue("@contact", callsign);
        cmd.ExecuteNonQuery();
    }

    public void DeleteOldMessages(long unixDateTime)
    {
        var sql = ResourceMessaging.DeleteOldMessages;
        using var cmd = new SQLiteCommand { CommandText = sql, Connection = db.Connection };
        // The cutoff is in Unix seconds, the same unit SaveMessage stores.
        cmd.Parameters.AddWithValue("@datetime", unixDateTime);
        cmd.ExecuteNonQuery();
    }

    public void DeleteReusableMessage(string text)
    {
        var sql = ResourceMessaging.DeleteText;
        using var cmd = new SQLiteCommand { CommandText = sql, Connection = db.Connection };
        cmd.Parameters.AddWithValue("@text", text);
        cmd.ExecuteNonQuery();
    }

    public IEnumerable<MessageModel> GetMessages()
    {
        var messages = new List<MessageModel>();

        var sql = ResourceMessaging.GetMessages;


        using var sqLiteDataReader = db.GetRows(sql);
        while (sqLiteDataReader.Read())
        {
            var sender = sqLiteDataReader.GetStringSafe("sender");
            var name = sqLiteDataReader.GetStringSafe("name");
            var receiver = sqLiteDataReader.GetStringSafe("receiver");
            var text = sqLiteDataReader.GetStringSafe("text");
            // issentbyme is written as 1 or 0; any stored value other than 1 reads as false.
            var isSentByMe = sqLiteDataReader.GetInt32Safe("issentbyme") == 1;
            var id = sqLiteDataReader.GetStringSafe("id");
            var datetime = sqLiteDataReader.GetLongSafe("datetime");


            // Guid.Parse throws on a malformed id, which stops the whole read. Times come back
            // marked UTC, so a stored 60 becomes one minute past the Unix epoch.
            messages.Add(new MessageModel
                         {
                             Sender = sender,
                             SenderName = name,
                             Receiver = receiver,
                             Text = text,
                             IsSentByMe = isSentByMe,
                             DateTime = UnixTimeLib.UnixDateTime(datetime).SetDateTimeKind(DateTimeKind.Utc),
                             Id = Guid.Parse(id)
                         }
                        );
        }

        sqLiteDataReader.Close();

        return messages;
    }

    public IEnumerable<ContactModel> GetContacts()
    {
        // Sender rows carry their stored name, while receiver rows from the second query get a
        // null name. Both sets are appended to one list without merging.
        var messages = new List<ContactModel>();

        using (var sqLiteDataReader = db.GetRows(ResourceMessaging.GetSenders))
        {
            while (sqLiteDataReader.Read())
            {
                var sender = sqLiteDataReader.GetStringSafe("sender");
                var name = sqLiteDataReader.GetStringSafe("name");

                messages.Add(new ContactModel(sender, name));
            }

            sqLiteDataReader.Close();
        }

        using (var sqLiteDataReader = db.GetRows(ResourceMessaging.GetReceivers))
        {
            while (sqLiteDataReader.Read())
            {
                var receiver = sqLiteDataReader.GetStringSafe("receiver");
                messages.Add(new ContactModel(receiver, null));
            }

            sqLiteDataReader.Close();
        }

        return messages;
    }

    public IEnumerable<string> GetReusableMessages()
    {
        var textList = new List<string>();

        var sql = ResourceMessaging.GetTexts;

        using var sqLiteDataReader = db.GetRows(sql);
        while (sqLiteDataReader.Read())
        {
            var text = sqLiteDataReader.GetStringSafe("text");
            textList.Add(text);
        }

        sqLiteDataReader.Close();

        return textList;
    }

    public MessageModel GetLastMessage()
    {
        MessageModel message = null;

        // Only the first row is read, so the query's ordering decides which message counts as
        // last. With no rows, null is returned.
        using (var sqLiteDataReader = db.GetRows(ResourceMessaging.GetLastMessage))
        {
            while (sqLiteDataReader.Read())
            {
                var sender = sqLiteDataReader.GetStringSafe("sender");
                var name = sqLiteDataReader.GetStringSafe("name");
                var receiver = sqLiteDataReader.GetStringSafe("receiver");
                var text = sqLiteDataReader.GetStringSafe("text");
                var isSentByMe = sqLiteDataReader.GetInt32Safe("issentbyme") == 1;
                var id = sqLiteDataReader.GetStringSafe("id");
                var datetime = sqLiteDataReader.GetLongSafe("datetime");


                message = new MessageModel
                          {
                              Sender = sender,
                              SenderName = name,
                              Receiver = receiver,
                              Text = text,
                              IsSentByMe = isSentByMe,
                              DateTime = UnixTimeLib.UnixDateTime(datetime).SetDateTimeKind(DateTimeKind.Utc),
                              Id = Guid.Parse(id)
                          };
                break;
            }


            return message;
        }
    }


    public void SaveMessage(MessageModel message)
    {
        var sql = ResourceMessaging.InsertMessage;


        using var cmd = new SQLiteCommand { CommandText = sql, Connection = db.Connection };
        cmd.Parameters.AddWithValue("@id", message.Id.ToString());
        cmd.Parameters.AddWithValue("@sender", message.Sender);
        cmd.Parameters.AddWithValue("@name", message.SenderName);
        cmd.Parameters.AddWithValue("@receiver", message.Receiver);
        cmd.Parameters.AddWithValue("@issentbyme", message.IsSentByMe ? 1 : 0);
        // The time goes in as Unix seconds, the unit GetMessages and DeleteOldMessages expect.
        cmd.Parameters.AddWithValue("@datetime", message.DateTime.UnixSeconds());
        cmd.Parameters.AddWithValue("@text", message.Text);
        cmd.ExecuteNonQuery();
    }

    public void SaveReusableMessage(string text)
    {
        var sql = ResourceMessaging.InsertText;
        using var cmd = new SQLiteCommand { CommandText = sql, Connection = db.Connection };
        cmd.Parameters.AddWithValue("@text", text);
        cmd.ExecuteNonQuery();
    }


    private void CreateSqliteTables()
    {
        // The table script runs only when messages is missing, so it is skipped entirely on an
        // existing file.
        if (db.TableExists("messages")) return;

        var sql = ResourceMessaging.CreateTables;
        db.ExecuteNonQuery(sql);
    }

    private void InitDbFile(FileInfo file)
    {
    }

    #region dispose

    private bool disposedValue;

    private void Dispose(bool disposing)
    {
        // disposedValue makes later Dispose calls do nothing once the first has closed and
        // disposed the connection.
        if (!disposedValue)
        {
            if (disposing)
            {
                // Dispose managed state (managed objects).
                db.Close();
                db.Dispose();
            }


            disposedValue = true;
        }
    }

    // This code added to correctly implement the disposable pattern.
    public void Dispose()
    {
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
