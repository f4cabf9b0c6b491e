/*
 * Represents one key/value row of the AppDictionary table, where every value is stored as text and
 * tagged with a group. The typed constructors turn ints, booleans, decimals and dates into that
 * text, and the getters marked Ignore parse it back, so callers can store and read typed settings
 * through a single string column that sqlite-net maps.
 */
using System;
using MobileFramework.Engine;
using SQLite;
using Xamarin.Forms.Internals;

namespace MobileFramework.Database.Recovery.Entity.v1
{
    [Table("AppDictionary")]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class DictionaryEntity : EntityBase
    {
        [PrimaryKey]
        [Column("Key")]
        public string Key
        {
            get; set;
        }

        [Column("Value")]
        public string Value
        {
            get; set;
        }

        /// <summary>
        /// Defaults to "other" for the parameterless and key-only constructors, and also in the
        /// full constructor when null is passed as the group.
        /// </summary>
        [Column("Group")]
        public string Group
        {
            get; set;
        } = "other";

        public DictionaryEntity()
        {
        }

        public DictionaryEntity(string key)
        {
            Key = key;
        }

        public DictionaryEntity(string key, string value, string group = null)
        {
            Key = key;
            Value = value;
            Group = group == null ? "other" : group;
        }

        public DictionaryEntity(string key, int value, string group = null) : this(key, value.ToString(), group) { }

        /// <summary>
        /// The DateTime is first wrapped in DateTimeUTC, so the stored text is whatever that type's
        /// ToString produces rather than DateTime's own format.
        /// </summary>
        public DictionaryEntity(string key, DateTime value, string group = null) : this(key, new Utility.DateTimeUTC(value).ToString(), group) { }

        public DictionaryEntity(string key, Utility.DateTimeUTC value, string group = null) : this(key, value.ToString(), group) { }

        /// <summary>
        /// bool.ToString gives "True" or "False", which Convert.ToBoolean in BoolValue reads back.
        /// </summary>
        public DictionaryEntity(string key, bool value, string group = null) : this(key, value.ToString(), group)
        { }

        /// <summary>
        /// decimal.ToString and decimal.Parse both use the current culture, so 1.5 written as "1,5"
        /// under a comma-decimal culture parses back only under a matching culture.
        /// </summary>
        public DictionaryEntity(string key, decimal value, string group = null) : this(key, value.ToString(), group)
        { }


        [Ignore]
        public int IntValue
        {
            get
            {
                // A null or empty Value yields 0, and text such as "42" yields 42; non-numeric
                // text makes Convert.ToInt32 throw.
                int result = 0;
                if (!string.IsNullOrEmpty(this.Value))
                    result = Convert.ToInt32(this.Value);
                return result;
            }
        }

        [Ignore]
        public bool BoolValue
        {
            get
            {
                bool result = false;
                if (!string.IsNullOrEmpty(this.Value))
                    result = Convert.ToBoolean(this.Value);
                return result;
            }
        }

        [Ignore]
        public DateTime? DateTimeValue
        {
            get
            {
                // An empty Value gives null rather than a default date, so callers can tell a
                // missing date from a stored one.
                DateTime? result = null;
                if (!string.IsNullOrEmpty(this.Value))
                    result = DateTime.Parse(this.Value);
                return result;
            }
        }

        [Ignore]
        public Utility.DateTimeUTC DateTimeUTCValue
        {
            get
            {
                Utility.DateTimeUTC result = null;
                if (!string.IsNullOrEmpty(this.Value))
                    result = Utility.DateTimeUTC.Parse(this.Value);
                return result;
            }
        }

        [Ignore]
        public decimal DecimalValue
        {
            get
            {
                decimal result = 0;
                if (!string.IsNullOrEmpty(this.Value))
                    result = decimal.Parse(this.Value);
                return result;
            }
        }
    }
}
