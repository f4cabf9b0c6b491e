/*
 * List and grid colors. Each is read as a string and converted on assignment through
 * Designer.Support into a non-nullable Color, with its own fallback color passed to the converter.
 */
using Xamarin.Forms.Internals;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace MobileFramework.Configuration.Design
{
    // List
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ThemeDataGrid
    {
        [DataMember]
        public string SeparatorColor { set => ConvertedSeparatorColor = Designer.Support.ConvertToValidColor(value, Color.Magenta); }
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedSeparatorColor { get; internal set; }
        [DataMember]
        public string CellBackgroundColor { set => ConvertedCellBackgroundColor = Designer.Support.ConvertToValidColor(value, Color.Yellow); }
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedCellBackgroundColor { get; internal set; }
        /// <summary>
        /// The three list-view state colors have public setters, unlike the separator and cell
        /// background colors, which use internal set. Any caller can therefore reassign them after
        /// loading.
        /// </summary>
        [DataMember]
        public string ListViewHighlightedColor { set => ConvertedListViewHighlightedColor = Designer.Support.ConvertToValidColor(value, Color.YellowGreen); }
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedListViewHighlightedColor { get; set; }
        [DataMember]
        public string ListViewSelectedColor { set => ConvertedListViewSelectedColor = Designer.Support.ConvertToValidColor(value, Color.LightGoldenrodYellow); }
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedListViewSelectedColor { get; set; }
        /// <summary>
        /// Long-press uses the same fallback as the selected color, LightGoldenrodYellow.
        /// </summary>
        [DataMember]
        public string ListViewLongPressedColor { set => ConvertedListViewLongPressedColor = Designer.Support.ConvertToValidColor(value, Color.LightGoldenrodYellow); }
        [JsonIgnore, IgnoreDataMember]
        public Color ConvertedListViewLongPressedColor { get; set; }
    }
}
