/*
 * Theme styles for buttons and entry fields read from configuration. Each styling value arrives
 * through a write-only string property whose setter converts it at once through Designer.Support
 * into a typed Converted property. The raw string is not kept. Converted properties carry
 * JsonIgnore and IgnoreDataMember, so both serializers skip them. Nullable converted values stay
 * null when a key is omitted, letting consumers tell "not themed" from a set value. Clone copies a
 * style so it can be altered without touching the source.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Design
{
    // Button
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ThemeDataButton : ICloneable
    {
        /// <summary>
        /// Setter only: reading the color must go through ConvertedBackgroundColor, which stays
        /// null if the key never arrives.
        /// </summary>
        [DataMember]
        public string BackgroundColor { set => ConvertedBackgroundColor = Designer.Support.ConvertToValidColor(value); }
        [JsonIgnore, IgnoreDataMember]
        public Color? ConvertedBackgroundColor { get; set; }

        [DataMember]
        public string BorderColor { set => ConvertedBorderColor = Designer.Support.ConvertToValidColor(value); }
        [JsonIgnore, IgnoreDataMember]
        public Color? ConvertedBorderColor { get; set; }
        [DataMember]
        public int? BorderRadius { get; set; }
        [DataMember]
        public double? BorderWidth { get; set; }

        /// <summary>
        /// Converted to a Font on its own. TextFontFamily, TextFontAttributes and TextFontSize are
        /// stored or converted separately and not merged into it.
        /// </summary>
        [DataMember]
        public string TextFont { set => ConvertedTextFont = Designer.Support.ConvertToValidFontType(value); }
        [JsonIgnore, IgnoreDataMember]
        public Font? ConvertedTextFont { get; set; }
        [DataMember]
        public string TextFontFamily { get; set; }
        [DataMember]
        public FontAttributes? TextFontAttributes { get; set; }
        /// <summary>
        /// The size text goes through ConvertToValidFontSize with FontSizeDefault passed as the
        /// fallback argument.
        /// </summary>
        [DataMember]
        public string TextFontSize { set => ConvertedTextFontSize = Designer.Support.ConvertToValidFontSize(value, Designer.Support.FontSizeDefault); }
        [JsonIgnore, IgnoreDataMember]
        public double? ConvertedTextFontSize { get; set; }
        [DataMember]
        public string TextColor { set => ConvertedTextColor = Designer.Support.ConvertToValidColor(value); }
        [JsonIgnore, IgnoreDataMember]
        public Color? ConvertedTextColor { get; set; }

        /// <summary>
        /// Color.White is handed to the converter as its fallback. The initializer below already
        /// holds White on construction, so an omitted key also yields White.
        /// </summary>
        [DataMember]
        public string DisabledTextColor { set => ConvertedDisabledTextColor = Designer.Support.ConvertToValidColor(value, Color.White); }
        [JsonIgnore, IgnoreDataMember]
        public Color? ConvertedDisabledTextColor { get; set; } = Color.White;
        /// <summary>
        /// Same pattern as the disabled text color, with Gray as both fallback and initial value.
        /// </summary>
        [DataMember]
        public string DisabledBackgroundColor { set => ConvertedDisabledBackgroundColor = Designer.Support.ConvertToValidColor(value, Color.Gray); }
        [JsonIgnore, IgnoreDataMember]
        public Color? ConvertedDisabledBackgroundColor { get; set; } = Color.Gray;
        
        [DataMember]
        public double? MarginLeft { get; set; }
        [DataMember]
        public double? MarginTop { get; set; }
        [DataMember]
        public double? MarginRight { get; set; }
        [DataMember]
        public double? MarginBottom { get; set; }
        /// <summary>
        /// Null only when all four sides are null. Otherwise missing sides become 0, e.g. only
        /// MarginTop = 8 gives Thickness(0, 8, 0, 0). It is recomputed on every read.
        /// </summary>
        [JsonIgnore, IgnoreDataMember]
        public Thickness? ConvertedMargin => 
            (MarginLeft == null && MarginTop == null && MarginRight == null && MarginBottom == null) ? null
                : new Thickness(MarginLeft ?? 0, MarginTop ?? 0, MarginRight ?? 0, MarginBottom ?? 0);

        [DataMember]
        public double? WidthRequest { get; set; }
        [DataMember]
        public double? HeightRequest { get; set; }

        /// <summary>
        /// Shallow copy. Every field here is a value type or a string, so changing the clone's
        /// colors or sizes leaves the original unchanged.
        /// </summary>
        public object Clone() => MemberwiseClone();
    }

    // Entry
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ThemeDataEntry : ICloneable
    {
        /// <summary>
        /// Entry style using the same setter-to-converted pattern as the button. It has no margins
        /// or size requests, but adds placeholder, disabled and tint colors.
        /// </summary>
        [DataMember]
        public string BackgroundColor { set => ConvertedBackgroundColor = Designer.Support.ConvertToValidColor(value); }
        [JsonIgnore, IgnoreDataMember]
        public Color? ConvertedBackgroundColor { get; set; }

        [DataMember]
        public string BorderColor { set => ConvertedBorderColor = Designer.Support.ConvertToValidColor(value); }
        [JsonIgnore, IgnoreDataMember]
        public Color? ConvertedBorderColor { get; set; }
        [DataMember]
        public int? BorderRadius { get; set; }
        [DataMember]
        public double? BorderWidth { get; set; }

        [DataMember]
        public string TextFont { set => ConvertedTextFont = Designer.Support.ConvertToValidFontType(value); }
        [JsonIgnore, IgnoreDataMember]
        public Font? ConvertedTextFont { get; set; }
        [DataMember]
        public string TextFontFamily { get; set; }
        [DataMember]
        public FontAttributes? TextFontAttributes { get; set; }
        [DataMember]
        public string TextFontSize { set => ConvertedTextFontSize = Designer.Support.ConvertToValidFontSize(value, Designer.Support.FontSizeDefault); }
        [JsonIgnore, IgnoreDataMember]
        public double? ConvertedTextFontSize { get; set; }
        [DataMember]
        public string TextColor { set => ConvertedTextColor = Designer.Support.ConvertToValidColor(value); }
        [JsonIgnore, IgnoreDataMember]
        public Color? ConvertedTextColor { get; set; }

        /// <summary>
        /// Unlike the button, these converted colors are non-nullable with no initializer, so an
        /// omitted key leaves default(Color). Color.Aquamarine is only the converter's fallback
        /// argument.
        /// </summary>
        [DataMember]
        public string PlaceholderTextColor { set => ConvertedPlaceholderTextColor = Designer.Support.ConvertToValidColor(value, Color.Aquamarine); }
        /// <summary>
        /// internal set: besides the string setter, only code in this assembly can assign it.
        /// </summary>
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedPlaceholderTextColor { get; internal set; }

        [DataMember]
        public string DisabledTextColor { set => ConvertedDisabledTextColor = Designer.Support.ConvertToValidColor(value, Color.Salmon); }
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedDisabledTextColor { get; internal set; }

        [DataMember]
        public string TintColor { set => ConvertedTintColor = Designer.Support.ConvertToValidColor(value); }
        [JsonIgnore, IgnoreDataMember]
        public Color? ConvertedTintColor { get; set; }

        [DataMember]
        public string TintFocusColor { set => ConvertedTintFocusColor = Designer.Support.ConvertToValidColor(value); }
        [JsonIgnore, IgnoreDataMember]
        public Color? ConvertedTintFocusColor { get; set; }

        /// <summary>
        /// Shallow copy as for the button; all fields are value types, so the copy is independent.
        /// </summary>
        public object Clone() => MemberwiseClone();
    }

}
