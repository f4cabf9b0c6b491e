using System;
using System.Collections.Generic;
using MobileFramework.Database.Entity.v2;

namespace MobileFramework.Engine.PushMessage
{
    /// <summary>
    /// Push token and registrations, and the local copy (Message table) of the user's messages
    /// pulled from the server. Callbacks run on the main thread.
    /// </summary>
    public interface IPushMessageManager : IPushBadgeManager
    {
        /// <summary>
        /// Token of the push service, kept across restarts; null until the platform gets one.
        /// </summary>
        string PushToken { get; set; }

        void RegisterFirebase(string token);
        void RegisterAzure(string registrationId, string tag);
        void RegisterHMS(string token);

        /// <summary>
        /// Sends the registrations to the server once the first device trace succeeded.
        /// </summary>
        void TracePushInformationAsync(bool registerAzureHub);

        /// <summary>
        /// Pulls the messages into the local table: all reloads the whole table, otherwise only
        /// what came after the last load is merged; force pulls even when Message.PullEnabled is
        /// off (a push arrived or the user opened the list).
        /// </summary>
        void GetMessagesFromServerAsync(bool all = false, bool force = false, Action onDone = null, TimeSpan? delay = null);

        void LocalMessageMarkDeletedAsync(string uuid, Action<MessageEntity, bool> onDone);
        void RegisterAsReadAsync(MessageEntity entity, Action onDone = null);
        void RegisterImageViewAsync(MessageEntity entity, Action onDone = null);

        /// <summary>
        /// Messages not deleted and not expired, newest first.
        /// </summary>
        List<MessageEntity> GetValidLocalMessages();

        /// <summary>
        /// Empties the local messages and the last load (user change).
        /// </summary>
        void FlushMessagesAndReset();
    }
}
