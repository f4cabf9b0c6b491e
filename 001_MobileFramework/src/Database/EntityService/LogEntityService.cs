/*
 * Deletes log rows that are older than a given moment, using the entity service base bound to the
 * app database.
 */
using System;
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;

namespace MobileFramework.Database.EntityService
{
    public class LogEntityService : EntityServiceBase<LogEntity, AppDbContext>, ILogEntityService
    {
        public LogEntityService(AppDbContext context)
            : base(context)
        {
        }

        public void DeleteBefore(DateTime dateTime)
        {
            // Insert is filled from DateTimeUTC.Now, so the cutoff is converted to UTC before
            // comparing. A DateTime of Unspecified kind is treated as local time by
            // ToUniversalTime.
            var dateTimeUTC = dateTime.ToUniversalTime();
            DeleteBulk(x => x.Insert < dateTimeUTC);
        }
    }
}
