/*
 * Main menu theme: text and icon colors plus a text size, each converted on assignment through
 * Designer.Support.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Design
{
    // MainMenu
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ThemeDataMainMenu
    {
        [DataMember]
        public string TextColor { set => ConvertedTextColor = Designer.Support.ConvertToValidColor(value, Color.Violet); }
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedTextColor { get; internal set; }
        /// <summary>
        /// The converted size is stored in ConvertedFontSize, declared below. That property starts
        /// at FontSizeDefault on construction, so an omitted key keeps the default.
        /// </summary>
        [DataMember]
        public string TextFontSize { set => ConvertedFontSize = Designer.Support.ConvertToValidFontSize(value, Designer.Support.FontSizeDefault); }
        [DataMember]
        public string IconColor { set => ConvertedIconColor = Designer.Support.ConvertToValidColor(value, Color.BlueViolet); }
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedIconColor { get; internal set; }
        /// <summary>
        /// Has a public setter, unlike the two colors, so code outside the assembly can override
        /// the size.
        /// </summary>
        [JsonIgnore, IgnoreDataMember]
        public double ConvertedFontSize { get; set; } = Designer.Support.FontSizeDefault;
    }
}
