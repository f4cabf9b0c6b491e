/*
 * Defines the EF Core model of the application database on top of the SQLite context base.
 * OnModelCreating registers six entity types with default conventions (dictionary, data cache,
 * analytics, message, log and catalog) and logs before and after.
 */
using Microsoft.EntityFrameworkCore;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Extension;
using MobileFramework.Log;


namespace MobileFramework.Database.Controller
{
    public class AppDbContext : Context.SQLite.SQLiteDbContext
    {
        public AppDbContext(DbContextOptions options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            Logger.Instance.Info(() => $"Context model builder");

            modelBuilder.Entity<DictionaryEntity>();
            modelBuilder.Entity<DataCacheEntity>();
            modelBuilder.Entity<AnalyticsEntity>();
            modelBuilder.Entity<MessageEntity>();
            modelBuilder.Entity<LogEntity>();
            modelBuilder.Entity<CatalogEntity>();

            Logger.Instance.Info(() => $"Context model builder completed");
        }
    }
}
