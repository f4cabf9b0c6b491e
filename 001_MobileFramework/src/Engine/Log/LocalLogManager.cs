/*
 * Stores log entries in the local database, and each call opens a new LogEntityService context
 * through the app controller. Track inserts one entry, Flush deletes by age, List reads all
 * entries and Delete removes one.
 */
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Database.EntityService;
using MobileFramework.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileFramework.Engine.Log
{
    public class LocalLogManager : ILogManager
    {
        private readonly AppEngine appEngine;

        public LocalLogManager(AppEngine appEngine)
        {
            Logger.Instance.Debug(() => { return "LocalLogManager costructor"; });
            this.appEngine = appEngine;
        }

        IAppContextController AppController => appEngine?.DatabaseContextCollection.AppController;

        /// <summary>
        /// The message and tag delegates are invoked only here, inside the context, and a null
        /// delegate leaves its field null. The inserted entity is returned to the caller.
        /// </summary>
        public LogEntity Track(LogLevel level, Func<string> message, Func<string?>? tag = null)
        {
            return AppController.NewContext((LogEntityService service) =>
            {
                var lg = new LogEntity
                {
                    Level = level,
                    Message = message?.Invoke(),
                    Tag = tag?.Invoke()
                };

                service.Insert(lg, true);

                return lg;
            });
        }

        /// <summary>
        /// Converts an age in days to a cutoff in local time. With days 7, entries inserted before
        /// now minus 7 × 24 hours are deleted, and days 0 uses the current moment.
        /// </summary>
        public void Flush(int days)
        {
            var limit = DateTime.Now.AddDays(-days);

            Flush(limit);
        }

        public void Flush(DateTime before)
        {
            AppController.NewContext((LogEntityService service) =>
            {
                service.DeleteBefore(before);
            });
        }

        public List<LogEntity> List()
        {
            return AppController.NewContext((LogEntityService service) =>
            {
                // Returns every entry, newest Insert first.
                var where = service.Where(x => true).OrderByDescending(x => x.Insert).ToList();

                return where;
            });
        }

        public void Delete(LogEntity entity)
        {
            AppController.NewContext((LogEntityService service) =>
            {
                service.Delete(entity);
            });
        }
    }
}
