/*
 * Flyout menu theme. Each color string is converted on assignment into a non-nullable Color, and
 * the sizes into doubles. The colors have no initializer, so an omitted key leaves default(Color)
 * rather than the fallback handed to the converter. The two sizes start at FontSizeDefault and 20.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Design
{
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ThemeDataFlyoutMenu
    {
        [DataMember]
        public string HeadBackgroundColor { set => ConvertedHeadBackgroundColor = Designer.Support.ConvertToValidColor(value, Color.White); }
        /// <summary>
        /// internal set allows code in this assembly to replace the converted color directly after
        /// loading.
        /// </summary>
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedHeadBackgroundColor { get; internal set; }

        [DataMember]
        public string HeadTextColor { set => ConvertedHeadTextColor = Designer.Support.ConvertToValidColor(value, Color.Black); }
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedHeadTextColor { get; internal set; }

        [DataMember]
        public string AvatarColor { set => ConvertedAvatarColor = Designer.Support.ConvertToValidColor(value, Color.Black); }
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedAvatarColor { get; internal set; }


        [DataMember]
        public string BackgroundColor { set => ConvertedBackgroundColor = Designer.Support.ConvertToValidColor(value, Color.Cyan); }
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedBackgroundColor { get; internal set; }

        [DataMember]
        public string TextColor { set => ConvertedTextColor = Designer.Support.ConvertToValidColor(value, Color.Crimson); }
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedTextColor { get; internal set; }
        
        [DataMember]
        public string IconColor { set => ConvertedIconColor = Designer.Support.ConvertToValidColor(value, Color.Crimson); }
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedIconColor { get; internal set; }

        /// <summary>
        /// Bad text is handled by ConvertToValidFontSize with FontSizeDefault as fallback; the
        /// initializer below covers an omitted key.
        /// </summary>
        [DataMember]
        public string TextFontSize { set => ConvertedTextFontSize = Designer.Support.ConvertToValidFontSize(value, Designer.Support.FontSizeDefault); }
        [JsonIgnore, IgnoreDataMember]
        public double ConvertedTextFontSize { get; internal set; } = Designer.Support.FontSizeDefault;

        /// <summary>
        /// IconSize is numeric, not a string, so it is copied with no conversion, e.g. IconSize 24
        /// gives ConvertedIconSize 24. Omitting it keeps 20.
        /// </summary>
        [DataMember]
        public double IconSize { set => ConvertedIconSize = value; }
        [JsonIgnore, IgnoreDataMember]
        public double ConvertedIconSize { get; internal set; } = 20;
    }
}
