using System;
using System.IO;
using Xamarin.Forms;

namespace MobileFramework.Engine.PushMessage
{
    /// <summary>
    /// Data the device adds to a push message, such as an image read from a stream.
    /// </summary>
    public interface ILocalData
    {
        ImageSource ImageSource { get; }

        void ImageSourceFromStream(Func<Stream> stream);
    }
}
