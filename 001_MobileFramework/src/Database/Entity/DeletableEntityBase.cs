/*
 * Base for soft-deletable entities: the nullable Deleted column marks removal, and the unmapped
 * Valid is true only while Deleted is null.
 */
using MobileFramework.Database.Recovery.Entity.v1;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Xamarin.Forms.Internals;

namespace MobileFramework.Database.Entity
{
    [Preserve(AllMembers = true)]
    public class DeletableEntityBase: IDeletableEntity
    {
        [Column(nameof(Deleted))]
        public DateTime? Deleted { get; set; }

        [NotMapped]
        public bool Valid => !Deleted.HasValue;
    }
}
