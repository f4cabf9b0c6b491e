/*
 * Holds the layout and styling settings for a grid menu as one mutable property bag: page and
 * container padding, cell spacing and padding, picture, label and box appearance. It only stores
 * values with their defaults; nothing here reads, checks or clamps them, so a setter accepts any
 * value.
 */
using MobileFramework.Configuration;
using Xamarin.Forms;

namespace MobileFramework.Core.StandardPage.GridLayoutMenu
{
    public class GridLayoutOptions
    {
        public string Title { get; set; } = null;
        /// <summary>
        /// The defaults give a 3-column, 1-row grid; zero or negative counts are not rejected here.
        /// </summary>
        public int GridColumns { get; set; } = 3;
        public int GridRows { get; set; } = 1;
        public string EmptyMenuMessage { get; set; } = null;
        public Color BackgroundColor { get; set; } = Color.Transparent;
        public bool GridColumnsAutoAdjust { get; set; } = false;
        /// <summary>
        /// Nullable and null by default, so a caller can tell an unset width from any given number.
        /// </summary>
        public int? RequestGridWith { get; set; } = null;

        /// <summary>
        /// Each apply flag defaults to true, while the four padding values after it default to 0.
        /// </summary>
        public bool ContentPagePaddingApply { get; set; } = true;
        public double ContentPagePaddingTop { get; set; }
        public double ContentPagePaddingBottom { get; set; }
        public double ContentPagePaddingLeft { get; set; }
        public double ContentPagePaddingRight { get; set; }

        public bool MenuContainerPaddingApply { get; set; } = true;
        public double MenuContainerPaddingTop { get; set; }
        public double MenuContainerPaddingBottom { get; set; }
        public double MenuContainerPaddingLeft { get; set; }
        public double MenuContainerPaddingRight { get; set; }

        public double CellRowSpacing { get; set; }
        public double CellColumnSpacing { get; set; }

        public double CellPaddingTop { get; set; }
        public double CellPaddingBottom { get; set; }
        public double CellPaddingLeft { get; set; }
        public double CellPaddingRight { get; set; }
        /// <summary>
        /// Nullable with no initializer, so it starts as null, unlike the other colors, which
        /// always hold a value.
        /// </summary>
        public Color? CellBackgroundColor { get; set; }

        public double PicturePaddingLeft { get; set; } = 5;
        public double PicturePaddingRight { get; set; } = 5;
        public Color IconColor { get; set; } = Color.Aquamarine;

        public LayoutAlignment PictureVerticalAlignment { get; set; }
        public bool UseLayoutPictureContainer { get; set; }

        /// <summary>
        /// The default is read from Designer.TextFontSizeFirst each time an instance is created.
        /// </summary>
        public double LabelFontSize { get; set; } = Designer.TextFontSizeFirst;
        public FontAttributes LabelFontAttributes { get; set; }
        public bool LabelShow { get; set; } = true;
        public double LabelMarginLeft { get; set; } = 1;
        public double LabelMarginRight { get; set; } = 1;
        public Color LabelTextColor { get; set; } = Color.Brown;
        public bool LabelToUpper { get; set; }
        public LayoutAlignment LabelVerticalAlignment { get; set; } = LayoutAlignment.End;

        /// <summary>
        /// Box drawing is off by default, and its radius, border width and paddings start at 0.
        /// </summary>
        public bool BoxShow { get; set; }
        public float BoxCornerRadius { get; set; }
        public float BoxBorderWidth { get; set; }
        public Color BoxBorderColor { get; set; } = Color.Red;
        public double BoxPaddingTop { get; set; }
        public double BoxPaddingBottom { get; set; }
        public double BoxPaddingLeft { get; set; }
        public double BoxPaddingRight { get; set; }
        public Color BoxOuterBackgroundColor { get; set; } = Color.Transparent;
    }
}
