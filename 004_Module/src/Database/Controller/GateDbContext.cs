/*
 * SQLite context for the gate module. Its model maps only the AccessRequestHistory entity, and it
 * logs before and after building the model.
 */
using Microsoft.EntityFrameworkCore;
using Module.Database.Entity.v1;
using MobileFramework.Database.Context.SQLite;
using MobileFramework.Log;
using MobileFramework.Utility;
using SQLite;

namespace Module.Database.Controller
{
    public class GateDbContext : SQLiteDbContext
    {
        public GateDbContext(DbContextOptions options) : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            Logger.Instance.Info(() => $"Context model builder");

            modelBuilder.Entity<AccessRequestHistory>();

            Logger.Instance.Info(() => $"Context model builder completed");
        }

    }
}
