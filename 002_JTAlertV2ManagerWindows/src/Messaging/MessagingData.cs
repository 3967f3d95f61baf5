/*
 * Holds messaging state in four observable collections (messages, receiver names, contacts and
 * saved message texts), each created empty and paired by name with its own lock object.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using GALNONIX.Common.Collections;
using JTAlertV2.Shared;
using System.Collections.ObjectModel;

namespace JTAlertV2.Manager.Windows.Messaging
{
    public class MessagingData
    {
        /// <summary>
        /// Only Messages uses the extended collection type from the common library; the other three
        /// use the standard ObservableCollection.
        /// </summary>
        public ObservableCollectionEx<MessageModel> Messages { get; set; } = new ObservableCollectionEx<MessageModel>();

        public ObservableCollection<string> Receivers { get; set; } = new ObservableCollection<string>();

        public ObservableCollection<ContactModel> Contacts { get; set; } = new ObservableCollection<ContactModel>();

        public ObservableCollection<string> SavedMessages { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Each lock is a separate object, and each has a public setter, so it can be replaced.
        /// </summary>
        public object MessagesLockObject { get; set; } = new object();

        public object ReceiversLockObject { get; set; } = new object();

        public object ContactsLockObject { get; set; } = new object();

        public object SavedMessagesLockObject { get; set; } = new object();
    }
}
