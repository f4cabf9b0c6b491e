/*
 * Describes an icon as a glyph in a font family and builds a FontImageSource for it.
 */
using Xamarin.Forms;

namespace MobileFramework.Engine.Picture
{
    public class PictureFont : PictureBase
    {
        public readonly string FontFamily;
        public readonly string FontName;

        public PictureFont(string fontFamily, string fontName) : base(ResourceType.FromFont)
        {
            this.FontFamily = fontFamily;
            this.FontName = fontName;
        }

        /// <summary>
        /// FontName is used as the glyph, and the colour falls back to black when none is given.
        /// </summary>
        public FontImageSource FontImageSource(double size, Color? color = null)
        {
            return new FontImageSource()
            {
                FontFamily = this.FontFamily,
                Glyph = this.FontName,
                Size = size,
                Color = color ?? Color.Black
            };
        }
    }
}
