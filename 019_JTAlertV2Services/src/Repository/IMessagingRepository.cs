/*
 * Storage contract for chat messages, contacts and reusable message texts. Messages can be removed
 * by id, by contact callsign, all at once, or those older than a Unix timestamp; reusable texts
 * are saved and deleted by their text.
 */
using System;
using System.Collections.Generic;
using JTAlertV2.Shared;

namespace JTAlertV2.Services.Repository
{
    public interface IMessagingRepository
    {
        void DeleteAllMessages();
        void DeleteAllReusableMessages();
        void DeleteMessage(Guid id);
        void DeleteOldMessages(long unixDateTime);
        void DeleteReusableMessage(string text);
        IEnumerable<MessageModel> GetMessages();
        IEnumerable<ContactModel> GetContacts();
        MessageModel GetLastMessage();
        IEnumerable<string> GetReusableMessages();
        void SaveMessage(MessageModel message);
        void SaveReusableMessage(string text);
        void DeleteContactMessages(string callsign, bool isMyCallsign);
    }
}
