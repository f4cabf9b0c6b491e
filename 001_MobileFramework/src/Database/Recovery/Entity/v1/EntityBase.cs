/*
 * Supplies the bookkeeping columns shared by the v1 recovery entities: a required timestamp, an
 * optional deletion time that marks a row as soft-deleted and turns Valid false, and an insert
 * time set when the object is constructed.
 */
using System;
using MobileFramework.Utility;
using SQLite;
using Xamarin.Forms.Internals;

namespace MobileFramework.Database.Recovery.Entity.v1
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class EntityBase : IEntity
    {
        [Column("Timestamp")]
        [NotNull]
        public DateTime Timestamp
        {
            get; set;
        }

        [Column("Deleted")]
        public DateTime? Deleted
        {
            get; set;
        }

        [Ignore]
        public bool Valid
        {
            get
            {
                return !this.Deleted.HasValue;
            }
        }

        [Column("Insert")]
        [NotNull]
        public DateTime Insert { get; set; } = DateTimeUTC.Now.Value;
    }
}
