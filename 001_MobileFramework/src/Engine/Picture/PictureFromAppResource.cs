/*
 * Describes a picture embedded in the app's resources and resolves it through Designer's Support
 * helper. DummyPicture is the placeholder that Parse returns for a blank name.
 */
using static MobileFramework.Configuration.Designer;
using Xamarin.Forms;

namespace MobileFramework.Engine.Picture
{
    public class DummyPicture : PictureFromAppResource
    {
        /// <summary>
        /// Points at the resource name fake whatever the caller wanted.
        /// </summary>
        public DummyPicture() : base("fake")
        {
        }
    }

    public class PictureFromAppResource : PictureBase, IImageSource
    {
        public readonly string ResourceName;

        public PictureFromAppResource(string resourceName) : base(ResourceType.FromAppResource)
        {
            this.ResourceName = resourceName;
        }

        /// <summary>
        /// Joins path and name with a dot, so Images and logo.png give Images.logo.png.
        /// </summary>
        public PictureFromAppResource(string path, string resourceName) : base(ResourceType.FromAppResource)
        {
            this.ResourceName = path + "." + resourceName;
        }

        // IImageSource
        public ImageSource GetImageSource
        {
            get
            {
                // Resolved anew on every read; nothing is cached.
                return Support.GetImageFromAppResource(this.ResourceName);
            }
        }
    }
}
