using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using MobileFramework.Utility;
using System;

namespace MobileFramework.Database.Context.SQLite
{
    /// <summary>
    /// Base of every EF Core context on a SQLite file. The controllers create contexts through
    /// Activator with the options they built, so a derived context needs a public constructor
    /// taking DbContextOptions.
    /// </summary>
    public abstract class SQLiteDbContext : DbContext
    {
        protected SQLiteDbContext(DbContextOptions options) : base(options)
        {
        }

        /// <summary>
        /// An entity property of type DateTimeUTC is stored as its UTC DateTime and read back as
        /// UTC; a null DateTimeUTC is stored as null.
        /// </summary>
        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
            configurationBuilder.Properties<DateTimeUTC>().HaveConversion<DateTimeUTCConverter>();
        }

        public class DateTimeUTCConverter : ValueConverter<DateTimeUTC, DateTime>
        {
            public DateTimeUTCConverter()
                : base(value => value.Value, value => new DateTimeUTC(DateTime.SpecifyKind(value, DateTimeKind.Utc)))
            {
            }
        }
    }
}
