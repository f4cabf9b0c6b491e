/*
 * Reads and updates analytics rows through the shared entity service base, on the app database
 * context. One query returns the rows inserted before a cutoff, and the other bumps a row's error
 * counter.
 */
using System.Collections.Generic;
using System.Linq;
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Utility;

namespace MobileFramework.Database.EntityService
{
    public class AnalyticsEntityService : EntityServiceBase<Entity.v2.AnalyticsEntity, AppDbContext>, IAnalyticsEntityService
    {
        public AnalyticsEntityService(AppDbContext context)
            : base(context)
        {
        }

        public List<AnalyticsEntity> GetBufferDataBeforeTimestampAsync(DateTimeUTC before = null)
        {
            // A null cutoff means "now", so by default every row inserted before the call is
            // returned.
            if (before == null)
                before = DateTimeUTC.Now;

            return this.Find(x => x.Insert < before.Value).ToList();
        }

        public void IncrementErrorCount(long timekey, bool saveChanges = true)
        {
            var row = this.FindByKey(timekey);
            // An unknown timekey is ignored silently, and nothing is written.
            if (row == null) return;

            row.ErrorCount++;
            // saveChanges is passed through, so callers can batch several increments and save
            // once.
            this.Update(row, saveChanges);
        }
    }
}
