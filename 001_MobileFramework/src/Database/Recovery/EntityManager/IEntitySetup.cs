/*
 * A single method that receives a SQLiteManager for setup and creation.
 */
using MobileFramework.Database.SQLite;

namespace MobileFramework.Database.Recovery.EntityManager;

public interface IEntitySetup
{
    void SetupAndCreate(SQLiteManager sqlLite);
}
