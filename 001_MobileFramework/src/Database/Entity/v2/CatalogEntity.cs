/*
 * Maps the DatabaseCatalog table: each Username, as the primary key, is stored with one non-null
 * DatabaseName, so a user appears at most once.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Xamarin.Forms.Internals;




namespace MobileFramework.Database.Entity.v2
{
    [Table("DatabaseCatalog"), Preserve(AllMembers = true)]
    public class CatalogEntity
    {
        [Key]
        [global::SQLite.PrimaryKey, Column("Username"), global::SQLite.NotNull]
        public string Username { get; set; }

        [Column("DatabaseName"), global::SQLite.NotNull]
        public string DatabaseName { get; set; }
    }
}
