/*
 * Binds catalog rows to the app database context, and all behaviour comes from the generic entity
 * service base.
 */
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;

namespace MobileFramework.Database.EntityService
{
    public class CatalogEntityService : EntityServiceBase<CatalogEntity, AppDbContext>, ICatalogEntityService
    {
        public CatalogEntityService(AppDbContext context)
            : base(context)
        {
        }
    }
}
