using Microsoft.EntityFrameworkCore;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Log;

namespace MobileFramework.Database.Controller
{
    /// <summary>
    /// The database of one user: the user's dictionary (preferences included) and data cache.
    /// </summary>
    public class UserDbContext : Context.SQLite.SQLiteDbContext
    {
        public UserDbContext(DbContextOptions options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            Logger.Instance.Info(() => $"User context model builder");

            modelBuilder.Entity<DictionaryEntity>();
            modelBuilder.Entity<DataCacheEntity>();

            Logger.Instance.Info(() => $"User context model builder completed");
        }
    }
}
