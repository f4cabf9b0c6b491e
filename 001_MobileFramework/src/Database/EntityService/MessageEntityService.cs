using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;
using static MobileFramework.Engine.PushMessage.DTO.GetMessagesDTO;
using MobileFramework.Utility;

namespace MobileFramework.Database.EntityService
{
    public class MessageEntityService : EntityServiceBase<MessageEntity, AppDbContext>, IMessageEntityService
    {
        public MessageEntityService(AppDbContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Repairs an older Message table schema by matching the text of the database error. A
        /// missing ImageUrl column gets both image columns added. A missing ImageView column alone
        /// gets just that column. The method returns true when it ran a statement and false
        /// otherwise.
        /// </summary>
        public override bool WorkaroundAndMigration(MethodBase method, string message, Exception e, DatabaseFacade database)
        {
            // Migration v20191120
            if (message.Contains("no such column: m.ImageUrl"))
            {
                // Both statements run together because a table that lacks ImageUrl also lacks
                // ImageView. Adding only one would fail on the next query.
                var executeString =
                    "ALTER TABLE Message ADD COLUMN ImageUrl VARCHAR;" +
                    "ALTER TABLE Message ADD COLUMN ImageView DATETIME;";

                database.ExecuteSqlRaw(executeString);

                return true;
            }

            // Migration v20191205
            if (message.Contains("no such column: m.ImageView"))
            {
                var executeString =
                    "ALTER TABLE Message ADD COLUMN ImageView DATETIME;";

                database.ExecuteSqlRaw(executeString);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false only for null or empty input. Otherwise it returns true, whatever happened
        /// to each message, because every exception is logged and swallowed.
        /// </summary>
        public bool MergeReadMessages(GetMessagesOutputDTO newmessages, bool all = false)
        {
            if (newmessages == null || newmessages.Data == null || newmessages.Data.Count <= 0)
                return false;

            try
            {
                var errorCount = 0;

                if (all)
                {
                    this.logger.Info(() => "Truncate table on local database");
                    // In full mode the local table is emptied first. Messages that were only
                    // marked deleted are then lost and come back if the server still sends them.
                    this.Truncate();

                    this.logger.Info(() => "Insert all read messages with in database");
                    foreach (var msg in newmessages.Data)
                    {
                        try
                        {
                            var ret = this.MessageAdd(msg);
                            if (!ret) errorCount++;
                        }
                        catch (Exception ex)
                        {
                            this.logger?.Error(() => "Error in insert/replace new message (double?)", ex, false);
                        }
                    }
                }
                else
                {
                    this.logger.Info(() => "Merge read message with local database");

                    // Read message one by one
                    foreach (var newm in newmessages.Data)
                    {
                        try
                        {
                            // Merge mode looks each message up by Uuid. New ones are inserted,
                            // live ones are updated in place, and rows already marked deleted are
                            // left unchanged with a warning.
                            var record = this.FindByKey(newm.Uuid);
                            if (record == null)
                            {
                                // New record - add message to database
                                var ret = this.MessageAdd(newm);
                                if (!ret) errorCount++;
                            }
                            else
                            {
                                // Existing record - if not deleted, update message, else error
                                if (record.Deleted == null)
                                {
                                    this.MessageUpdate(record, newm);
                                }
                                else
                                {
                                    this.logger.Warn(() => "Found deleted message: " + record.Uuid);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            this.logger?.Error(() => "Error in insert/replace new message (double?)", ex, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(() => "Error loading messages", ex, false);
            }

            return true;
        }

        /// <summary>
        /// Add message from server to database
        /// </summary>
        /// <param name="message">Message</param>
        /// <returns>Return true if message was added successfully</returns>
        public bool MessageAdd(MessageDTO message)
        {
            // Inserts or replaces the row keyed by Uuid. The entity is built inside the factory,
            // and UpdateOrInsert's result is returned as the success flag.
            return this.UpdateOrInsert(message.Uuid, () =>
            {
                var data = new MessageEntity
                {
                    Uuid = message.Uuid,
                    Title = message.Title,
                    ShortText = message.ShortText,
                    LongText = message.Text,
                    ImageUrl = message.ImageUrl,
                    Deleted = null
                };

                // Status 3 marks the message as read at the time of the merge, not at a time sent
                // by the server.
                if (message.IdStatus == 3)
                {
                    data.Read = DateTimeUTC.Now.Value;
                }

                // A missing insert date becomes "now". Otherwise the server's text is parsed
                // through DateTimeUTC.
                data.Delivery = string.IsNullOrEmpty(message.DateInsert) ? DateTimeUTC.Now.Value : DateTimeUTC.Parse(message.DateInsert).Value;
                // A message without ValidTo gets a fixed fallback expiry parsed from a constant,
                // so Expire, which is NotNull, always has a value.
                data.Expire = message.ValidTo != null ? message.ValidTo.Value : DateTimeUTC.Parse("2101-01-01T00:00:00Z").Value;

                return data;
            });
        }

        /// <summary>
        /// Update message from server
        /// </summary>
        /// <param name="record">Record from database</param>
        /// <param name="message">Message</param>
        public void MessageUpdate(MessageEntity record, MessageDTO message)
        {
            // Only the content, read state and expiry are refreshed. Delivery, Timestamp and
            // Deleted keep their stored values.
            record.Title = message.Title;
            record.ShortText = message.ShortText;
            record.LongText = message.Text;
            record.ImageUrl = message.ImageUrl;

            if (message.IdStatus == 3)
            {
                record.Read = DateTimeUTC.Now.Value;
            }

            record.Expire = message.ValidTo != null ? message.ValidTo.Value : DateTimeUTC.Parse("2101-01-01T00:00:00Z").Value;

            this.Update(record);
        }

        /// <summary>
        /// Delete expired messages
        /// </summary>
        public void DeleteExpired(DateTimeUTC expiration = null)
        {
            if (expiration == null) {
                expiration = DateTimeUTC.Now;
            }
            // Removes rows whose expiry has passed and any row carrying a Deleted stamp, so
            // records from MarkDelete are purged on the next call.
            DeleteBulk(x => x.Expire < expiration.Value || x.Deleted != null);
        }

        /// <summary>
        /// Mark message as deleted
        /// </summary>
        /// <param name="entity">Message record</param>
        /// <returns>Return true if successfull</returns>
        public bool MarkDelete(MessageEntity entity)
        {
            try
            {
                // Timestamp and Deleted get the same instant, and the row stays in the table until
                // DeleteExpired runs.
                entity.Timestamp = DateTimeUTC.Now.Value;
                entity.Deleted = entity.Timestamp;

                this.Update(entity);

                return true;
            }
            catch (Exception ex)
            {
                this.LogError(() => "Error mark record as deleted in database", ex);
                return false;
            }
        }
    }
}
