using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MobileFramework.Database.Entity.v2;
using SQLite;
using Xamarin.Forms.Internals;
using ColumnAttribute = System.ComponentModel.DataAnnotations.Schema.ColumnAttribute;
using TableAttribute = System.ComponentModel.DataAnnotations.Schema.TableAttribute;

namespace MobileFramework.Database.Entity.v2
{
    /// <summary>
    /// Local push notification message from server
    /// </summary>
    [Table("Message")]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class MessageEntity : DeletableEntityBase
    {
        /// <summary>
        /// Message UUID
        /// </summary>
        [Key]
        [PrimaryKey]
        [Column("Uuid")]
        [NotNull]
        public string Uuid { get; set; }
        
        /// <summary>
        /// Message title
        /// </summary>
        [Column("Title")]
        public string Title { get; set; }
	    
        /// <summary>
        /// Message short text
        /// </summary>
        [Column("ShortText")]
        public string ShortText { get; set; }
	    
        /// <summary>
        /// Message long text
        /// </summary>
        [Column("LongText")]
        public string LongText { get; set; }
	    
        /// <summary>
        /// Date when was the message read
        /// </summary>
        [Column("Read")]
        public DateTime? Read { get; set; }
	    
        /// <summary>
        /// Delivery date - date and time when was message deliverd
        /// </summary>
        [Column("Delivery")]
        [NotNull]
        public DateTime Delivery { get; set; }
	    
        /// <summary>
        /// Expiration date - last time for deleting message
        /// </summary>
        [Column("Expire")]
        [NotNull]
        public DateTime Expire { get; set; }
        
        /// <summary>
        /// Timestamp
        /// </summary>
        [Column("Timestamp")]
        [NotNull]
        public DateTime Timestamp { get; set; } = DateTime.Now;
	    
        /// <summary>
        /// Message image url
        /// </summary>
        [Column("ImageUrl")]
        public string ImageUrl { get; set; }
	    
        /// <summary>
        /// Image view time - date and time when was image displayed
        /// </summary>
        [Column("ImageView")]
        public DateTime? ImageView { get; set; }
    }
}
