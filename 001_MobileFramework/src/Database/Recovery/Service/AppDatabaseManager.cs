/*
 * Recovery database manager that mounts the dictionary and catalog entity managers when it is
 * built and synchronises their table structure when opened.
 */
using MobileFramework.Database.Recovery.EntityManager;
using MobileFramework.Database.Recovery.Entity.v1;
using MobileFramework.Database.SQLite;

namespace MobileFramework.Database.Recovery.Service
{
    /// <inheritdoc />
    public class AppDatabaseManager : DatabaseManagerBase
    {
        /// <inheritdoc />
        public AppDatabaseManager(SQLiteManager database) : base(database)
        {
            // With a non-null connection, Mount can already run table setup here; Open then runs
            // setup again for every mounted manager.
            DictionaryTable = new DictionaryEntityManager();
            Mount<DictionaryEntity>(DictionaryTable);
            CatalogTable = new CatalogEntityManager();
            Mount<CatalogEntity>(CatalogTable);
        }

        /// <summary>
        /// Open connection to database
        /// </summary>
        public void Open()
        {
            StructureSynchronization();
        }
    }
}
