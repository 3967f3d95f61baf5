/*
 * Exercises MessagingSqliteRepository on a fresh file in a temporary folder: saving, listing, the
 * last message, contacts and the delete calls, then reopening the same file to show that reusable
 * texts and messages persist.
 */
using JTAlertV2.Services.Repository;
using JTAlertV2.Shared;

namespace JTAlertV2.Services.Tests;

public class RepositoryTests
{
    /// <summary>
    /// W1AW is treated as the own callsign, so IsSentByMe is true only for messages sent from it.
    /// </summary>
    private static MessageModel Message(string from, string to, string text, int day, string name = null) => new()
    {
        Id = Guid.NewGuid(), Sender = from, SenderName = name, Receiver = to, Text = text, IsSentByMe = from == "W1AW",
        DateTime = new DateTime(2024, 1, day, 12, 0, 0, DateTimeKind.Utc)
    };

    [Fact]
    public void SavesListsAndDeletesMessagesAndContacts()
    {
        var file = new FileInfo(Path.Combine(Local.TempDir(), "messaging.sqlite"));
        using var repository = new MessagingSqliteRepository(file);
        var hello = Message("K1ABC", "W1AW", "hello", 1, "Al");
        // Saved out of date order (days 3, 1, 2) so that the listing below shows ordering by date,
        // not by insertion.
        repository.SaveMessage(Message("W1AW", "W1AW", "note", 3));
        repository.SaveMessage(hello);
        repository.SaveMessage(Message("W1AW", "K1ABC", "hi", 2));

        Assert.Equal(new[] { "hello", "hi", "note" }, repository.GetMessages().Select(m => m.Text));
        var first = repository.GetMessages().First();
        // Also checks that a UTC time comes back with its Kind still Utc.
        Assert.Equal((hello.Id, "Al", false, hello.DateTime, DateTimeKind.Utc), (first.Id, first.SenderName, first.IsSentByMe, first.DateTime, first.DateTime.Kind));
        Assert.Equal("note", repository.GetLastMessage().Text);
        // Three messages yield four contacts with callsigns repeated, so the list is not one entry
        // per callsign.
        Assert.Equal(new[] { "K1ABC : Al", "W1AW : ", "K1ABC : ", "W1AW : " }, repository.GetContacts().Select(c => c.ToString()));

        // Only the W1AW-to-W1AW note goes, though hello and hi also involve W1AW.
        repository.DeleteContactMessages("W1AW", isMyCallsign: true);
        Assert.Equal(new[] { "hello", "hi" }, repository.GetMessages().Select(m => m.Text));
        repository.DeleteContactMessages("K1ABC", isMyCallsign: false);
        Assert.Empty(repository.GetMessages());
        Assert.Null(repository.GetLastMessage());

        foreach (var day in new[] { 1, 2, 3 }) repository.SaveMessage(Message("K1ABC", "W1AW", "day" + day, day));
        // The cutoff is day 2 at 12:00, exactly the time of the day-2 message, and that message is
        // removed too, so a message at the cutoff counts as old.
        repository.DeleteOldMessages(new DateTimeOffset(2024, 1, 2, 12, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds());
        Assert.Equal(new[] { "day3" }, repository.GetMessages().Select(m => m.Text));
        repository.DeleteMessage(repository.GetLastMessage().Id);
        Assert.Empty(repository.GetMessages());
    }

    [Fact]
    public void KeepsReusableTextsAcrossReopening()
    {
        var file = new FileInfo(Path.Combine(Local.TempDir(), "messaging.sqlite"));
        // The using block disposes the first repository before the second opens the same file.
        using (var repository = new MessagingSqliteRepository(file))
        {
            repository.SaveReusableMessage("TNX 73");
            repository.SaveReusableMessage("QSL?");
            repository.SaveMessage(Message("K1ABC", "W1AW", "hello", 1));
        }

        using (var repository = new MessagingSqliteRepository(file))
        {
            // Reusable texts come back in the order they were saved.
            Assert.Equal(new[] { "TNX 73", "QSL?" }, repository.GetReusableMessages());
            Assert.Equal("hello", repository.GetLastMessage().Text);
            repository.DeleteReusableMessage("TNX 73");
            Assert.Equal(new[] { "QSL?" }, repository.GetReusableMessages());
            repository.DeleteAllReusableMessages();
            repository.DeleteAllMessages();
            Assert.Empty(repository.GetReusableMessages());
            Assert.Empty(repository.GetMessages());
        }
    }
}
