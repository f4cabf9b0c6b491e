using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MobileFramework.Log;
using MobileFramework.Utility;
using SQLite;
using Xamarin.Forms.Internals;
using ColumnAttribute = System.ComponentModel.DataAnnotations.Schema.ColumnAttribute;
using TableAttribute = System.ComponentModel.DataAnnotations.Schema.TableAttribute;

namespace MobileFramework.Database.Entity.v2
{
    /// <summary>
    /// SQLite database log. Every call of method LogError or LogInfo write data to database
    /// </summary>
    [Table("Log")]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class LogEntity
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [Key]
        [PrimaryKey]
        [Column("Timekey")]
        [NotNull]
        [AutoIncrement]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        /// <value>
        /// The level.
        /// </value>
        [Column("Level")]
        [NotNull]
        public LogLevel Level { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        [Column("Message")]
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>
        /// The tag.
        /// </value>
        [Column("Tag")]
        public string Tag { get; set; }

        /// <summary>
        /// Timestamp
        /// </summary>
        [Column("Insert")]
        [NotNull]
        public DateTime Insert { get; set; } = DateTimeUTC.Now.Value;
    }
}
