/*
 * sqlite-net and data-annotation mapping for the Analytics table: one row per recorded event, with
 * an auto-incremented Id, an event type and subcode, payload text, user, app and OS version, and
 * an error count. Soft deletion comes from the inherited Deleted column.
 */
using MobileFramework.Utility;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Xamarin.Forms.Internals;




namespace MobileFramework.Database.Entity.v2
{
    [Table("Analytics"), Preserve(AllMembers = true)]
    public class AnalyticsEntity : DeletableEntityBase, IDeletableEntity
    {
        [Key, global::SQLite.PrimaryKey, Column("Id"), global::SQLite.NotNull, global::SQLite.AutoIncrement, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long Id { get; set; }

        [Column("EventType"), global::SQLite.NotNull]
        public int EventType { get; set; }

        [Column("SubCodeType")]
        public String SubCodeType { get; set; }

        [Column("Data")]
        public String Data { get; set; }

        [Column("EventUUId")]
        public String EventUUId { get; set; }

        [Column("Username")]
        public String Username { get; set; }

        [Column("AppVersion")]
        public String AppVersion { get; set; }

        [Column("AppVersionNumber")]
        public Int32? AppVersionNumber { get; set; }

        [Column("OSVersion")]
        public String OSVersion { get; set; }

        [Column("ErrorCount")]
        public int ErrorCount { get; set; }

        /// <summary>
        /// Defaults to the current UTC time when the object is constructed, so a row has an insert
        /// time even if no caller sets one.
        /// </summary>
        [Column(nameof(Insert)), global::SQLite.NotNull]
        public DateTime Insert { get; set; } = DateTimeUTC.Now.Value;
    }
}
