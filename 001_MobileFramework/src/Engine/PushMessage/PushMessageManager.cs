/*
 * Keeps the device's push token and per-channel registrations, mirrors the logged user's server
 * messages into the local Message table, and reports the unread count to subscribed pages. Each
 * background method runs through AppEngine.AsyncAction, catches and logs its own exceptions, then
 * recounts the badge and hands the caller's callback to the main thread, in that order. A flag
 * under synclock lets only one message pull run at a time. Registrations and badge subscribers are
 * dictionaries shared across threads, each locked on itself. Initialize loads the stored token, so
 * PushToken reads null until it has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileFramework.Configuration;
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Database.EntityService.Dictionary;
using MobileFramework.Engine.TypeEnum;
using MobileFramework.Http.Output.DTO;
using MobileFramework.Log;
using MobileFramework.Utility;
using static MobileFramework.Engine.PushMessage.DTO.GetMessagesDTO;
using static MobileFramework.Engine.PushMessage.DTO.NotificationUpdateRegistrationDTO;
using static MobileFramework.Engine.PushMessage.DTO.UpdateMessagesDTO;

namespace MobileFramework.Engine.PushMessage
{
    /// <summary>
    /// Default push manager. Messages come from WebApi System "Push.Notification.GetMessages" into
    /// the Message table; read and image view go back through "UpdateMessageStatusToRead" and
    /// "UpdateMessageImageToView"; the registrations through "UpdateRegistration". Token
    /// ("push.token") and last load ("push.lastload", the ServerTimestamp sent back as StartFrom)
    /// are kept in the app dictionary. Server calls are made only by a logged user.
    /// </summary>
    public class PushMessageManager : IPushMessageManager
    {
        readonly AppEngine appEngine;
        readonly ILogger logger;
        readonly object synclock = new object();
        /// <summary>
        /// One handler per owner key. RiseOnBadgeUpdate copies the values under the lock, so the
        /// handlers run outside it.
        /// </summary>
        readonly Dictionary<object, Action<BadgeBox>> badgeSubscribers = new Dictionary<object, Action<BadgeBox>>();
        /// <summary>
        /// Holds the latest registration per channel. A second token for the same channel
        /// overwrites the first, so at most one FCM and one HMS entry are sent.
        /// </summary>
        readonly Dictionary<ChannelType, PushRegistrationInfoDTO> registrations = new Dictionary<ChannelType, PushRegistrationInfoDTO>();
        /// <summary>
        /// Read and written only under synclock. It is true while a pull started by
        /// GetMessagesFromServerAsync is running.
        /// </summary>
        bool loadInProgress = false;
        string pushToken;

        public PushMessageManager(AppEngine appEngine)
        {
            this.appEngine = appEngine;
            this.logger = Logger.Instance;
        }

        /// <summary>
        /// Resolved from the engine's database contexts on every access rather than cached.
        /// </summary>
        IAppContextController AppController => appEngine?.DatabaseContextCollection.AppController;

        static string GetMessagesUrl => Config.ConfigData.Server.WebApi.System.NotificationGetMessages;

        /// <summary>
        /// Loads the stored token and drops expired or deleted messages.
        /// </summary>
        public IPushMessageManager Initialize()
        {
            // Stays null when no token row exists, because the null-conditional turns a missing
            // entry into null.
            pushToken = AppController.DictionaryContext(service => service.FindByKey(DictionaryStandardKey.PUSH_TOKEN))?.Value;
            AppController.MessageContext(service => service.DeleteExpired());
            logger.Info(() => "PushMessageManager initialized");
            return this;
        }

        #region Token and registrations
        public string PushToken
        {
            get => pushToken;
            set
            {
                pushToken = value;
                // DeleteAndInsert replaces any earlier token row, so the dictionary keeps a single
                // token entry.
                AppController.DictionaryContext(service =>
                    service.DeleteAndInsert(new DictionaryEntity(DictionaryStandardKey.PUSH_TOKEN, value, DictionaryStandardGroup.PUSH), null));
            }
        }

        public void RegisterFirebase(string token)
        {
            // The tag is the device's Azure tag, so every channel's registration carries the same
            // tag.
            AddRegistration(ChannelType.FCM, token, appEngine.AppDeviceInfo.AzureDeviceUUIdTag);
        }

        /// <summary>
        /// The device registered itself in the hub with its tag (the tag the other registrations
        /// carry already), so only the hub's id is logged.
        /// </summary>
        public void RegisterAzure(string registrationId, string tag)
        {
            logger.Info(() => $"Push registration on Azure hub: {registrationId} (tag {tag})");
        }

        public void RegisterHMS(string token)
        {
            AddRegistration(ChannelType.HMS, token, appEngine.AppDeviceInfo.AzureDeviceUUIdTag);
        }

        void AddRegistration(ChannelType type, string code, string tag)
        {
            logger.Info(() => $"Push registration {type}: {code}");
            // Platform token callbacks and TracePushInformationAsync can run on different threads,
            // so every access to the dictionary takes this lock.
            lock (registrations)
            {
                registrations[type] = new PushRegistrationInfoDTO { Type = type, Code = code, Tag = tag };
            }
        }

        public void TracePushInformationAsync(bool registerAzureHub)
        {
            var url = Config.ConfigData.Server.WebApi.System.NotificationUpdateRegistration;
            // When push is off or no URL is configured, it returns without sending anything and
            // nothing is queued for later.
            if (!Config.ConfigData.Message.PushEnabled || string.IsNullOrWhiteSpace(url))
                return;

            var input = new NotificationUpdateRegistrationInputDTO { RegisterAzureHub = registerAzureHub };
            lock (registrations)
            {
                // ToList snapshots the values under the lock, so the request keeps its own list
                // while new registrations may still arrive.
                input.RegistrationsInfo = registrations.Values.ToList();
            }

            // Held by the analytics manager until the first device trace succeeded.
            appEngine.AnalyticsManager.CheckAndSyncAfterTraceUserInformation(() =>
                appEngine.HttpRequest<EmptyOutputDTO>(url).DoPostAsync(input, result =>
                {
                    // A failed post is not logged. The registrations stay in memory, so a later
                    // call sends them again.
                    if (result.IsValid)
                        logger.Info(() => "Push registration sent to server");
                }));
        }
        #endregion

        #region Messages
        public void GetMessagesFromServerAsync(bool all = false, bool force = false, Action onDone = null, TimeSpan? delay = null)
        {
            var message = Config.ConfigData.Message;
            // Every exit path invokes onDone once on the main thread, so callers can rely on the
            // callback. For example, PullEnabled off with force false skips the pull, while force
            // true goes on.
            if (!message.Active || (!message.PullEnabled && !force) || string.IsNullOrWhiteSpace(GetMessagesUrl) || !appEngine.IsLogged)
            {
                OnMainThread(onDone);
                return;
            }

            lock (synclock)
            {
                // An overlapping call is dropped, not queued. Its callback fires at once, before
                // the running pull ends.
                if (loadInProgress)
                {
                    logger.Warn(() => "GetMessagesFromServerAsync in progress: jump!");
                    OnMainThread(onDone);
                    return;
                }
                loadInProgress = true;
            }

            AppEngine.AsyncAction(() =>
            {
                try
                {
                    var input = new GetMessagesInputDTO();
                    // With all false, the last server timestamp goes out as StartFrom. If none is
                    // stored (first load, or after FlushMessagesAndReset), StartFrom stays null.
                    if (!all)
                        input.StartFrom = AppController.DictionaryContext(service => service.FindByKey(DictionaryStandardKey.PUSH_LAST_LOAD))?.Value;

                    // Result blocks this background thread until the answer arrives. No
                    // continuation is passed because the code below handles the response.
                    var result = appEngine.HttpRequest<GetMessagesOutputDTO>(GetMessagesUrl).DoPostAsync(input, null).Result;
                    if (result.IsValid && result.ResponseData != null)
                    {
                        AppController.MessageContext(service =>
                        {
                            service.MergeReadMessages(result.ResponseData, all);
                            // Expired rows are purged right after the merge, so messages that
                            // arrive already expired do not stay in the table.
                            service.DeleteExpired();
                        });
                        // The timestamp is saved only after the merge succeeded. If the merge
                        // throws, the old StartFrom stays and the next incremental pull asks again
                        // from the same point.
                        if (result.ResponseData.ServerTimestamp != null)
                        {
                            AppController.DictionaryContext(service => service.DeleteAndInsert(new DictionaryEntity(DictionaryStandardKey.PUSH_LAST_LOAD,
                                DateTimeUTC.ToStringISO8601(result.ResponseData.ServerTimestamp), DictionaryStandardGroup.PUSH), null));
                        }
                        logger.Info(() => $"Messages from server: {result.ResponseData.Data.Count}");
                    }
                }
                catch (Exception e)
                {
                    logger.Error(() => "Error in GetMessagesFromServerAsync", e);
                }

                // Cleared after the catch, so the flag resets even when the request or merge
                // threw. Without this, every later pull would be skipped.
                lock (synclock)
                {
                    loadInProgress = false;
                }

                // The badge is recounted whether or not the pull succeeded.
                RiseOnBadgeUpdate();
                OnMainThread(onDone);
            }, delay);
        }

        public List<MessageEntity> GetValidLocalMessages()
        {
            // Expire is compared with >=, so a message expiring exactly at this instant still
            // counts as valid.
            var now = DateTimeUTC.Now.Value;
            return AppController.MessageContext(service => service.Where(x => x.Deleted == null && x.Expire >= now)
                .OrderByDescending(x => x.Delivery).ToList());
        }

        public void LocalMessageMarkDeletedAsync(string uuid, Action<MessageEntity, bool> onDone)
        {
            AppEngine.AsyncAction(() =>
            {
                MessageEntity entity = null;
                bool deleted = false;
                try
                {
                    AppController.MessageContext(service =>
                    {
                        entity = service.FindByKey(uuid);
                        // MarkDelete runs only when the key is found. An unknown uuid reaches the
                        // callback as (null, false).
                        deleted = entity != null && service.MarkDelete(entity);
                    });
                }
                catch (Exception e)
                {
                    logger.Error(() => "Error in LocalMessageMarkDeletedAsync", e);
                }

                RiseOnBadgeUpdate();
                // The callback reads entity and deleted, which the context lambda set above.
                OnMainThread(() => onDone?.Invoke(entity, deleted));
            });
        }

        public void RegisterAsReadAsync(MessageEntity entity, Action onDone = null)
        {
            AppEngine.AsyncAction(() =>
            {
                try
                {
                    InnerRegisterAsRead(entity);
                }
                catch (Exception e)
                {
                    logger.Error(() => "Error in RegisterAsReadAsync", e);
                }

                RiseOnBadgeUpdate();
                OnMainThread(onDone);
            });
        }

        /// <summary>
        /// Viewing the image also reads the message.
        /// </summary>
        public void RegisterImageViewAsync(MessageEntity entity, Action onDone = null)
        {
            AppEngine.AsyncAction(() =>
            {
                try
                {
                    // The message is marked read only if it was not read before, so an earlier
                    // read time and read post are not repeated.
                    if (entity.Read == null)
                        InnerRegisterAsRead(entity);

                    // The caller's entity is changed in place, so the caller's object shows the
                    // new times.
                    entity.ImageView = DateTimeUTC.Now.Value;
                    AppController.MessageContext(service => service.Update(entity));
                    PostIfLogged(Config.ConfigData.Server.WebApi.System.NotificationUpdateMessageImageToView,
                        new UpdateMessageImageToViewInputDTO { MessageUUID = entity.Uuid });
                }
                catch (Exception e)
                {
                    logger.Error(() => "Error in RegisterImageViewAsync", e);
                }

                RiseOnBadgeUpdate();
                OnMainThread(onDone);
            });
        }

        void InnerRegisterAsRead(MessageEntity entity)
        {
            // Read is overwritten on each call, so every call stores a new time and posts again.
            entity.Read = DateTimeUTC.Now.Value;
            AppController.MessageContext(service => service.Update(entity));
            PostIfLogged(Config.ConfigData.Server.WebApi.System.NotificationUpdateMessageStatusToRead,
                new UpdateMessageStatusToReadInputDTO { MessageUUID = entity.Uuid });
        }

        /// <summary>
        /// Waits for the answer, so the caller's callback comes after the server call.
        /// </summary>
        void PostIfLogged(string url, object input)
        {
            if (string.IsNullOrWhiteSpace(url) || !appEngine.IsLogged)
                return;

            // Wait blocks until the post completes. If the task fails, Wait throws an
            // AggregateException, which the calling method's catch logs.
            appEngine.HttpRequest<EmptyOutputDTO>(url).DoPostAsync(input, null).Wait();
        }

        public void FlushMessagesAndReset()
        {
            logger.Info(() => "Flush local messages");
            AppController.MessageContext(service => service.Truncate());
            // Removing the last load as well means the next pull sends no StartFrom and reloads
            // everything the server returns.
            AppController.DictionaryContext(service => service.DeleteByKey(DictionaryStandardKey.PUSH_LAST_LOAD, true));
            RiseOnBadgeUpdate();
        }
        #endregion

        #region Badge
        public void OnBadgeUpdateSubscribe(object owner, Action<BadgeBox> handler)
        {
            lock (badgeSubscribers)
            {
                // The indexer replaces an existing handler of the same owner instead of adding a
                // second one.
                badgeSubscribers[owner] = handler;
            }
        }

        public void OnBadgeUpdateUnsubscribe(object owner)
        {
            lock (badgeSubscribers)
            {
                // Removing an unknown owner does nothing.
                badgeSubscribers.Remove(owner);
            }
        }

        /// <summary>
        /// The icon is the Material Design bell, ringing while unread messages exist.
        /// </summary>
        public void RiseOnBadgeUpdate()
        {
            List<Action<BadgeBox>> handlers;
            lock (badgeSubscribers)
            {
                handlers = badgeSubscribers.Values.ToList();
            }
            // With no subscribers the database is not queried at all.
            if (handlers.Count == 0)
                return;

            var now = DateTimeUTC.Now.Value;
            // Unread means not deleted, not read and not expired. It differs from
            // GetValidLocalMessages only by the Read test. For example, 3 valid messages with 1
            // read give Number 2.
            var unread = AppController.MessageContext(service => service.Count(x => x.Deleted == null && x.Read == null && x.Expire >= now));
            // The icon is one of two strings, chosen by whether the unread count is above zero.
            var badge = new BadgeBox { Number = unread, Icon = unread > 0 ? "\udb80\udc9e" : "\udb80\udc9a" };
            // All handlers get the same BadgeBox instance in a single main-thread call, in the
            // order of the copied list.
            OnMainThread(() => handlers.ForEach(handler => handler(badge)));
        }
        #endregion

        static void OnMainThread(Action action)
        {
            // Null actions are dropped here, so optional callbacks can be passed straight through.
            if (action != null)
                AppEngine.BeginInvokeOnMainThread(action);
        }
    }
}
