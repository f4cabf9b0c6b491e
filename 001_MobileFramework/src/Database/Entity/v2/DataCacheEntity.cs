/*
 * Maps the DataCache table of serialized entries keyed by a string, each with a read counter, a
 * read limit, an expiry time and an insert time.
 */
using MobileFramework.Utility;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Xamarin.Forms.Internals;




namespace MobileFramework.Database.Entity.v2
{
    [Table("DataCache"), Preserve(AllMembers = true)]
    public class DataCacheEntity
    {
        [Key, global::SQLite.PrimaryKey, Column(nameof(Key)), global::SQLite.NotNull]
        public string Key { get; set; }

        [Column("SerializedData")]
        public string SerializedData { get; set; }

        [Column("ReadCounter"), global::SQLite.NotNull]
        public int ReadCounter { get; set; } = 0;
        [Column("ReadLimit")]
        public int ReadLimit { get; set; }

        [Column("Expire"), global::SQLite.NotNull]
        public DateTime Expire { get; set; }

        [Column("Insert"), global::SQLite.NotNull]
        public DateTime Insert { get; set; }

        /// <summary>
        /// Not stored. True when Expire is before local DateTime.Now or ReadCounter exceeds
        /// ReadLimit; with ReadLimit 3, a count of 3 is still valid and a count of 4 is expired.
        /// </summary>
        [global::SQLite.Ignore, NotMapped]
        public bool IsExpired => Expire < DateTime.Now ? true : ReadCounter > ReadLimit ? true : false;
    }
}
