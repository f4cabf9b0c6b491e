/*
 * Shares one file through the system chooser, started from the application context. The MIME type
 * comes from the lowercased text after the last dot: pdf, png and xml get specific types, and
 * anything else gets a generic binary type.
 */
using Android.Content;
using MobileFramework.OnPlatform;
using System.Threading.Tasks;

namespace MobileFramework.Droid.OnPlatform
{
    public class Share : IShare
    {
        private readonly Context Context;

        public Share()
        {
            Context = global::Android.App.Application.Context;
        }

        public Task DoShare(string filePath)
        {
            // With no dot, LastIndexOf returns -1 and the whole path becomes the "extension", so a
            // path such as /data/report falls to the default type.
            string extention = filePath.Substring(filePath.LastIndexOf(".") + 1).ToLower();

            string mimeType = string.Empty;
            switch (extention)
            {
                case "pdf":
                    mimeType = "application/pdf";
                    break;
                case "png":
                    mimeType = "image/png";
                    break;
                case "xml":
                    mimeType = "application/xml";
                    break;
                default:
                    mimeType = "application/octetstream";
                    break;
            }
            var intent = new Intent(Intent.ActionSend);
            intent.SetType(mimeType);
            intent.PutExtra(Intent.ExtraStream, global::Android.Net.Uri.Parse("file://" + filePath));
            intent.PutExtra(Intent.ExtraText, string.Empty);
            intent.PutExtra(Intent.ExtraSubject, string.Empty);

            var intent2 = Intent.CreateChooser(intent, string.Empty);
            intent2.SetFlags(ActivityFlags.ClearTop);
            intent2.SetFlags(ActivityFlags.NewTask);

            Context.StartActivity(intent2);
            // Returns a completed task at once; it does not wait for the chooser or for the share
            // to finish.
            return Task.FromResult(true);
        }
    }
}
