/*
 * Moves selected settings from an old SQLite database into the current app dictionary once, then
 * deletes the old file. Do runs three steps in order: CheckAdOpen decides whether recovery already
 * happened and, if not, opens the old database into AppDatabaseManager; DictionaryRecovery copies
 * the auth entries and writes a "recovery" marker; FlushDatabase closes and removes the old file.
 * The later steps return at once when AppDatabaseManager is null, and this is how an already
 * finished or impossible recovery skips them.
 */
using MobileFramework.Database.Controller;
using MobileFramework.Database.SQLite;
using MobileFramework.Engine;
using MobileFramework.Engine.Service;
using MobileFramework.Log;
using System;

namespace MobileFramework.Database.Recovery.Service
{
    public class DatabaseManagerRecovery
    {
        protected readonly ILogger logger;

        /// <summary>
        /// Private, so instances exist only inside Do, which drives the required call order.
        /// </summary>
        private DatabaseManagerRecovery()
        {
            this.logger = Log.Logger.Instance;
        }


        #region Recovery
        /// <summary>
        /// Set only by CheckAdOpen when the old database connects; it stays null otherwise, which
        /// disables the copy and delete steps.
        /// </summary>
        public AppDatabaseManager AppDatabaseManager { get; private set; }

        private void CheckAdOpen()
        {
            var dbManager = new SQLiteManager();
            // A non-null result from the lookup of the "recovery" marker means an earlier run
            // completed the copy, so only cleanup of the leftover file remains.
            if (MobileFramework.Engine.AppEngine.Instance.DatabaseContextCollection.AppController.DictionaryContext(
                    service => service.FindByKey("recovery")) != null)
            {
                // Il database è già stato correttamente recuperato
                // Eseguo solo la cancellazione del database vecchio se ancora esiste
                this.logger.Info(() => "Old database just recovered");
                var ePath = dbManager.DatabasePath;
                if (FileService.Instance.Exists(ePath))
                {
                    this.logger.Info(() => "Old database file found: deleted!");
                    // The delete has to happen here rather than in FlushDatabase, because
                    // AppDatabaseManager stays null on this path and FlushDatabase would return
                    // without doing anything.
                    System.IO.File.Delete(ePath);
                }
                return;
            }
            this.logger.Info(() => "Try recovery of old databse action");
            // When Connect leaves CurrentDatabase null, AppDatabaseManager stays unset and nothing
            // further happens.
            dbManager.Connect();
            if (dbManager.CurrentDatabase != null)
            {
                this.AppDatabaseManager = new AppDatabaseManager(dbManager);
                this.AppDatabaseManager.Open();
            }
        }

        private void DictionaryRecovery()
        {
            if (this.AppDatabaseManager == null)
                return;
            var dictTableManager = this.AppDatabaseManager.DictionaryTable;
            this.logger.Info(() => "Dictionary recovery");
            AppEngine.Instance.DatabaseContextCollection.AppController.DictionaryContext(service =>
            {
                // The marker is written after the entries, so a later run treats the move as done
                // only if every copy below succeeded.
                dictTableManager.FindByKey("auth.token", (record) =>
                {
                    // Each key is looked up separately, and a v1 record found for it is rebuilt as
                    // a v2 entity that keeps its key, text value and group.
                    service.UpdateOrInsert(new MobileFramework.Database.Entity.v2.DictionaryEntity(record.Key, record.Value, record.Group), true);
                });
                dictTableManager.FindByKey("auth.token.type", (record) =>
                {
                    service.UpdateOrInsert(new MobileFramework.Database.Entity.v2.DictionaryEntity(record.Key, record.Value, record.Group), true);
                });
                dictTableManager.FindByKey("auth.settings", (record) =>
                {
                    service.UpdateOrInsert(new MobileFramework.Database.Entity.v2.DictionaryEntity(record.Key, record.Value, record.Group), true);
                });
                // This key is read a second time and its value parsed as a DateTimeUTC, replacing
                // the string copy written above; a value that does not parse keeps the string copy.
                dictTableManager.FindByKey("auth.token.type", (record) =>
                {
                    try
                    {
                        service.UpdateOrInsert(new MobileFramework.Database.Entity.v2.DictionaryEntity(record.Key, Utility.DateTimeUTC.Parse(record.Value), record.Group), true);
                    }
                    catch (Exception)
                    {
                    }
                });
                dictTableManager.FindByKey("auth.last.custom", (record) =>
                {
                    service.UpdateOrInsert(new MobileFramework.Database.Entity.v2.DictionaryEntity(record.Key, record.Value, record.Group), true);
                });
                dictTableManager.FindByKey("auth.save.username", (record) =>
                {
                    // bool.Parse accepts the "True" or "False" text written by the v1 bool
                    // constructor, ignoring case and surrounding spaces; other text throws, and
                    // unlike the date parse above it is not caught here.
                    service.UpdateOrInsert(new MobileFramework.Database.Entity.v2.DictionaryEntity(record.Key, bool.Parse(record.Value), record.Group), true);
                });
                dictTableManager.FindByKey("auth.save.password", (record) =>
                {
                    service.UpdateOrInsert(new MobileFramework.Database.Entity.v2.DictionaryEntity(record.Key, bool.Parse(record.Value), record.Group), true);
                });
                dictTableManager.FindByKey("auth.change.pwd.mandatory", (record) =>
                {
                    service.UpdateOrInsert(new MobileFramework.Database.Entity.v2.DictionaryEntity(record.Key, bool.Parse(record.Value), record.Group), true);
                });
                dictTableManager.FindByKey("auth.autologin", (record) =>
                {
                    service.UpdateOrInsert(new MobileFramework.Database.Entity.v2.DictionaryEntity(record.Key, bool.Parse(record.Value), record.Group), true);
                });
                dictTableManager.FindByKey("auth.last.username", (record) =>
                {
                    service.UpdateOrInsert(new MobileFramework.Database.Entity.v2.DictionaryEntity(record.Key, record.Value, record.Group), true);
                });
                // The marker is stored as a bool entity under the key "recovery", and its presence
                // is what CheckAdOpen tests on the next run.
                service.UpdateOrInsert(new MobileFramework.Database.Entity.v2.DictionaryEntity("recovery", true), true);
            });
        }

        private void FlushDatabase()
        {
            if (this.AppDatabaseManager == null)
                return;
            // The connection is closed, and the wait completes, before the file is deleted, so the
            // delete does not target a file the connection still holds open.
            this.AppDatabaseManager.Connection.CurrentDatabase.CloseAsync().Wait();
            System.IO.File.Delete(this.AppDatabaseManager.Connection.DatabasePath);
        }
        #endregion


        public static void Do()
        {
            try
            {
                var recovery = new DatabaseManagerRecovery();
                recovery.CheckAdOpen();
                recovery.DictionaryRecovery();
                recovery.FlushDatabase();
            }
            catch(Exception ex)
            {
                // Errors are logged and swallowed, so a failed recovery does not propagate to the
                // caller; a failure before the marker is written leaves it missing, so the next
                // call tries again.
                Log.Logger.Instance.Error(() => "Error in recovery database", ex);
            }
        }
    }
}
