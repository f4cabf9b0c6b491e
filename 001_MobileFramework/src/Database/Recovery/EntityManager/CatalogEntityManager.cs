/*
 * Binds the generic EntityManager to CatalogEntity and adds no behaviour beyond the base
 * constructor.
 */
using MobileFramework.Database.Recovery.Entity.v1;

namespace MobileFramework.Database.Recovery.EntityManager
{
    public class CatalogEntityManager : EntityManager<MobileFramework.Database.Recovery.Entity.v1.CatalogEntity>
    {
        public CatalogEntityManager() : base()
        {

        }
    }
}
