/*
 * Stores one key-value setting as a row in the AppDictionary table. The value is held as a string,
 * and a Type tag records which kind of value it was. Each SetValue overload writes the string and
 * the matching tag together, and the typed constructors pass their value to the right overload.
 * Each typed getter reads the value back only when the tag matches. Otherwise it returns a
 * fallback instead of converting, so the tag and the string must stay in step. Group defaults to
 * "other" when it is not given.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MobileFramework.Utility;
using SQLite;
using Xamarin.Forms.Internals;
using ColumnAttribute = System.ComponentModel.DataAnnotations.Schema.ColumnAttribute;
using TableAttribute = System.ComponentModel.DataAnnotations.Schema.TableAttribute;

namespace MobileFramework.Database.Entity.v2
{
    [Table("AppDictionary")]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class DictionaryEntity
    {
        /// <summary>
        /// The initializer gives "other" to instances made with the parameterless constructor, so
        /// Group is not null unless it is set to null later.
        /// </summary>
        [Column("Group")] 
        public string Group { get; set; } = "other";

        public DictionaryEntity()
        { }

        /// <summary>
        /// Sets only the key: Value stays null and Type keeps the enum's default value until a
        /// SetValue call.
        /// </summary>
        public DictionaryEntity(string key)
        {
            this.Key = key;
            this.Group = "other";
        }
        
        /// <summary>
        /// Shared by every typed constructor, which chains here and then calls SetValue. A null
        /// group falls back to "other", the same as the property initializer.
        /// </summary>
        private DictionaryEntity(string key, string group = null)
        {
            this.Key = key;
            this.Group = group ?? "other";
        }

        public DictionaryEntity(string key, string value, string group = null)
            : this(key, group)
        {
            this.SetValue(value);
        }

        public DictionaryEntity(string key, int value, string group = null)
            : this(key, group)
        {
            this.SetValue(value);
        }

        public DictionaryEntity(string key, decimal value, string group = null)
            : this(key, group)
        {
            this.SetValue(value);
        }

        public DictionaryEntity(string key, DateTime value, string group = null)
            : this(key, group)
        {
            this.SetValue(value);
        }

        public DictionaryEntity(string key, DateTimeUTC value, string group = null)
            : this(key, group)
        {
            this.SetValue(value);
        }

        public DictionaryEntity(string key, bool value, string group = null)
            : this(key, group)
        {
            this.SetValue(value);
        }

        /// <summary>
        /// An unique key for this data
        /// </summary>        
        [Key]
        [PrimaryKey]
        [Column("Key")]
        [NotNull]
        public string Key { get; set; }

        /// <summary>
        /// Data got withouth conversion
        /// </summary>        
        [Column("Value")]
        public string Value { get; set; }

        /// <summary>
        /// Type of stored data
        /// </summary>        
        [Column("Type")]
        [NotNull]
        public DictionaryEnum Type { get; set; }

        /// <summary>
        /// Null is accepted, and StringValue will then return null even though the tag is String.
        /// </summary>
        public void SetValue(string value)
        {
            this.Value = value;
            this.Type = DictionaryEnum.String;
        }

        public void SetValue(int value)
        {
            this.Value = value.ToString();
            this.Type = DictionaryEnum.Int;
        }

        /// <summary>
        /// The decimal is stored with the current culture's formatting, and DecimalValue parses it
        /// with Convert.ToDecimal under the current culture. A value therefore reads back as
        /// written only while the culture is the same.
        /// </summary>
        public void SetValue(decimal value)
        {
            this.Value = value.ToString();
            this.Type = DictionaryEnum.Decimal;
        }

        /// <summary>
        /// A plain DateTime is wrapped in DateTimeUTC before it is turned into text, but it is
        /// tagged DateTime. Only DateTimeValue reads it back, not DateTimeUTCValue.
        /// </summary>
        public void SetValue(DateTime value)
        {
            this.Value = new DateTimeUTC(value).ToString();
            this.Type = DictionaryEnum.DateTime;
        }

        /// <summary>
        /// This overload uses the DateTimeUTC tag, so only DateTimeUTCValue returns it.
        /// DateTimeValue returns its fallback for such a row.
        /// </summary>
        public void SetValue(DateTimeUTC value)
        {
            this.Value = value.ToString();
            this.Type = DictionaryEnum.DateTimeUTC;
        }

        /// <summary>
        /// bool.ToString gives "True" or "False", which Convert.ToBoolean in BoolValue parses back.
        /// </summary>
        public void SetValue(bool value)
        {
            this.Value = value.ToString();
            this.Type = DictionaryEnum.Bool;
        }


        [Ignore]
        [NotMapped]
        public string StringValue
        {
            get
            {
                // Returns null for any other tag, so a number stored with SetValue(int) is not
                // visible as a string here.
                if (this.Type != DictionaryEnum.String) return null;
                return this.Value;
            }
        }

        [Ignore]
        [NotMapped]
        public int? IntValue
        {
            get
            {
                // The result is never null, despite the nullable type. A tag mismatch or an empty
                // value yields 0. For example, a row tagged Decimal with "2.5" gives 0, not 2.
                return this.Type == DictionaryEnum.Int
                       && !string.IsNullOrEmpty(this.Value)
                    ? Convert.ToInt32(this.Value)
                    : 0;
            }
        }

        [Ignore]
        [NotMapped]
        public bool BoolValue
        {
            get
            {
                // Both a tag mismatch and an empty value give false, so false cannot tell a stored
                // false from a missing one.
                if (this.Type != DictionaryEnum.Bool) return false;
                if (string.IsNullOrEmpty(this.Value)) return false;
                return Convert.ToBoolean(this.Value);
            }
        }

        [Ignore]
        [NotMapped]
        public DateTime? DateTimeValue
        {
            get
            {
                // A mismatch or an empty value returns default(DateTime), which is
                // DateTime.MinValue, not null. GetLastUpdate in the dictionary service passes this
                // through.
                if (this.Type != DictionaryEnum.DateTime) return default(DateTime);
                if (string.IsNullOrEmpty(this.Value)) return default(DateTime);
                return DateTime.Parse(this.Value);
            }
        }

        [Ignore]
        [NotMapped]
        public decimal? DecimalValue
        {
            get
            {
                // Accepts Int as well as Decimal tags. For example, SetValue(7) stores "7" tagged
                // Int, and this getter reads it as 7m. Any other tag, or an empty value, gives
                // 0.0m.
                return (this.Type == DictionaryEnum.Decimal || this.Type == DictionaryEnum.Int)
                       && !string.IsNullOrEmpty(this.Value)
                    ? Convert.ToDecimal(this.Value)
                    : 0.0m;
            }
        }

        [Ignore]
        [NotMapped]
        public DateTimeUTC DateTimeUTCValue
        {
            get
            {
                // Unlike the other getters, this one returns null on a tag mismatch or an empty
                // value.
                if (this.Type != DictionaryEnum.DateTimeUTC) return null;
                if (string.IsNullOrEmpty(this.Value)) return null;
                return DateTimeUTC.Parse(this.Value);
            }
        }
    }
}
