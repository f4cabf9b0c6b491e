/*
 * Holds an image source given as a string.
 */
using Xamarin.Forms;

namespace MobileFramework.Engine.Picture
{
    public class PictureSource : PictureBase, IImageSource
    {
        public readonly string Source;

        public PictureSource(string source) : base(ResourceType.Source)
        {
            this.Source = source;
        }

        // IImageSource
        public ImageSource GetImageSource
        {
            get
            {
                // Relies on the implicit conversion from string to ImageSource in Xamarin.Forms.
                return Source;
            }
        }
    }
}
