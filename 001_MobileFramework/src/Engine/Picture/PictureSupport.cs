/*
 * Turns any IPicture into a centered Xamarin.Forms Image sized to the requested width and height.
 * Paint reads the ResourceType, casts to the matching class and takes its image source. Font icons
 * are rebuilt here so their size can follow the box, and a type without a case gets a fixed
 * fallback icon. Instance gives a shared object, though the constructor stays public.
 */
using MobileFramework.Configuration;
using Newtonsoft.Json.Serialization;
using Xamarin.Forms;

namespace MobileFramework.Engine.Picture
{
    public class PictureSupport
    {
        public Image Paint(
            IPicture picture, double width, double height,
            Color? color = null, double? iconSize = null,
            double minimumWidthRequest = 20, double minimumHeightRequest = 20)
        {
            ImageSource source;

            // Each cast assumes ResourceType matches the concrete class, and a mismatch throws
            // InvalidCastException. DummyPicture reports FromAppResource and so takes that case.
            switch (picture.ResourceType)
            {
                case ResourceType.FromFont:
                    var p1 = (PictureFont)picture;

                    // Size is iconSize when given, else the smaller side, so the glyph fits the
                    // box. For example, width 32 and height 24 give 24.
                    source = new FontImageSource()
                    {
                        FontFamily = p1.FontFamily,
                        Glyph = p1.FontName,
                        Color = color ?? Color.Black,
                        Size = iconSize ?? (width < height ? width : height)
                    };

                    break;

                case ResourceType.FromFile:
                    var p2 = (PictureFromFile)picture;

                    source = p2.GetImageSource;

                    break;

                case ResourceType.FromLocalResource:
                    var p3 = (PictureFromLocalResource)picture;

                    source = p3.GetImageSource;

                    break;

                case ResourceType.FromAppResource:
                    var p4 = (PictureFromAppResource)picture;

                    source = p4.GetImageSource;

                    break;

                case ResourceType.FromUrl:
                    var p5 = (PictureFromUrl)picture;

                    source = p5.GetImageSource;

                    break;

                case ResourceType.Source:
                    var p6 = (PictureSource)picture;

                    source = p6.GetImageSource;

                    break;

                case ResourceType.Image:
                    var p7 = (PictureImage)picture;

                    source = p7.GetImageSource;

                    break;

                default:

                    // Any other ResourceType draws a fixed MaterialDesignIcons glyph, sized and
                    // coloured like the font case.
                    source = new FontImageSource()
                    {
                        FontFamily = FontFamily.MaterialDesignIcons,
                        Glyph = "\uDB84\uDF62",
                        Color = color ?? Color.Black,
                        Size = iconSize ?? (width < height ? width : height)
                    };

                    break;
            }

            // The minimum sizes default to 20 by 20 and set how far layout may shrink the image.
            var img = new Image
            {
                Source = source,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = width,
                HeightRequest = height,
                IsVisible = true,
                MinimumWidthRequest = minimumWidthRequest,
                MinimumHeightRequest = minimumHeightRequest,
            };

            return img;
        }

        public static PictureSupport Instance { get; } = new PictureSupport();

        public PictureSupport()
        {
        }
    }
}
