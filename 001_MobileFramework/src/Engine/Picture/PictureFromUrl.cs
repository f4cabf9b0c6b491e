/*
 * Describes a remote picture and loads it through ImageSource.FromUri.
 */
using System;
using Xamarin.Forms;

namespace MobileFramework.Engine.Picture
{
    public class PictureFromUrl : PictureBase, IImageSource
    {
        public readonly string Url;

        public PictureFromUrl(string url) : base(ResourceType.FromUrl)
        {
            this.Url = url;
        }

        // IImageSource
        public ImageSource GetImageSource
        {
            get
            {
                // new Uri runs on every read and throws UriFormatException when Url is not a valid
                // absolute URI.
                return ImageSource.FromUri(new Uri(Url));
            }
        }
    }
}
