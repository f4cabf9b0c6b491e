/*
 * Log entity service on the app context that adds deletion of entries before a DateTime.
 */
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;
using System;

namespace MobileFramework.Database.EntityService;

public interface ILogEntityService : IEntityService<LogEntity, AppDbContext>
{
    void DeleteBefore(DateTime dateTime);
}
