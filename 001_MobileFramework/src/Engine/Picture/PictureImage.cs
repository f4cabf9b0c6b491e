/*
 * Wraps an existing ImageSource so it can be passed around as an IPicture, and returns it
 * unchanged.
 */
using Xamarin.Forms;

namespace MobileFramework.Engine.Picture
{
    public class PictureImage : PictureBase, IImageSource
    {
        public readonly ImageSource Source;

        public PictureImage(ImageSource source) : base(ResourceType.Image)
        {
            this.Source = source;
        }

        // IImageSource
        public ImageSource GetImageSource
        {
            get
            {
                return this.Source;
            }
        }
    }
}
