/*
 * Analytics entity service on the app context: it reads buffered entities before an optional
 * DateTimeUTC cutoff that defaults to null, and increments an error count by time key.
 */
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Utility;
using System.Collections.Generic;

namespace MobileFramework.Database.EntityService;

public interface IAnalyticsEntityService : IEntityService<AnalyticsEntity, AppDbContext>
{
    List<AnalyticsEntity> GetBufferDataBeforeTimestampAsync(DateTimeUTC before = null);
    void IncrementErrorCount(long timekey, bool saveChanges = true);
}
