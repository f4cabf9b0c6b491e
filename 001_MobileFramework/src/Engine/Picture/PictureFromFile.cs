/*
 * Describes a picture stored as a file on the device and resolves it with ImageSource.FromFile on
 * each read.
 */
using Xamarin.Forms;

namespace MobileFramework.Engine.Picture
{
    public class PictureFromFile : PictureBase, IImageSource
    {
        public readonly string Filename;

        public PictureFromFile(string filename) : base(ResourceType.FromFile)
        {
            this.Filename = filename;
        }

        // IImageSource
        public ImageSource GetImageSource
        {
            get
            {
                return ImageSource.FromFile(Filename);
            }
        }
    }
}
