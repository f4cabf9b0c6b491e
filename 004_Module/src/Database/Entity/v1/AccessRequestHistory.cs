/*
 * Row of the local access request history. Each verification result is stored as a row or merged
 * into the newest row with the same user, trip number, trailer plate and warehouse code. Every
 * column is declared through data annotation attributes, and some are also declared through SQLite
 * attributes. When a key or constraint is changed, check both sets.
 */
using MobileFramework.Utility;
using SQLite;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using Xamarin.Forms.Internals;
using ColumnAttribute = System.ComponentModel.DataAnnotations.Schema.ColumnAttribute;
using TableAttribute = System.ComponentModel.DataAnnotations.Schema.TableAttribute;

namespace Module.Database.Entity.v1
{
    [Table("AccessRequestHistory")]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class AccessRequestHistory
    {

        /// <summary>
        /// The database generates the Id on insert. AccessRequestHistoryService picks the highest
        /// matching Id as the newest row and also sorts lists by it.
        /// </summary>
        [Key]
        [PrimaryKey]
        [NotNull]
        [Column("Id")]
        [AutoIncrement]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Int64 Id { get; set; } = default;

        [NotNull]
        [Column("UserName")]
        public string UserName { get; set; } = default;
            
        [NotNull]
        [Column("TripNumber")]
        public string TripNumber { get; set; } = default;
            
        [NotNull]
        [Column("WarehouseCode")]
        public string WarehouseCode { get; set; } = default;
            
        [Column("TripDate")]
        public DateTime? TripDate { get; set; } = default;
            
        /// <summary>
        /// Status holds TripState codes. Rows with TripState.UNDEFINED are the ones the service
        /// deletes during cleanup.
        /// </summary>
        [NotNull]
        [Column("Status")]
        public string Status { get; set; } = default;
            
        [NotNull]
        [Column("Message")]
        public string Message { get; set; } = default;
            
        [Column("ExpectedLoadTime")]
        public DateTime? ExpectedLoadTime { get; set; } = default;
            
        [Column("WarehouseDescription")]
        public string WarehouseDescription { get; set; } = default;
            
        [Column("TruckPlate")]
        public string? TruckPlate { get; set; } = default;
            
        [Column("TrailerPlate")]
        public string? TrailerPlate { get; set; } = default;
            
        /// <summary>
        /// This is set from DateTimeUTC.Now when the object is constructed. InsertOrUpdate never
        /// reassigns it, so an updated row keeps the time of its first insert.
        /// </summary>
        [NotNull]
        [Column("Insert")]
        public DateTime Insert { get; set; } = DateTimeUTC.Now.Value;
            
    }
}
