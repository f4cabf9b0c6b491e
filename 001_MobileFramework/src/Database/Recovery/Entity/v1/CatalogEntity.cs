/*
 * Maps a row of the DatabaseCatalog table that pairs a username, which is its primary key, with a
 * database name; the timestamp and deletion columns come from EntityBase.
 */
using SQLite;
using Xamarin.Forms.Internals;

namespace MobileFramework.Database.Recovery.Entity.v1
{
    [Table("DatabaseCatalog")]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class CatalogEntity : EntityBase
    {
        [PrimaryKey]
        [Column("Username")]
        public string Username
        {
            get; set;
        }

        [Column("DatabaseName")]
        public string DatabaseName
        {
            get; set;
        }

        public CatalogEntity()
        {
        }
    }
}
