/*
 * Writes base64 blob data to a file through the platform IFile service taken from AppEngine. The
 * given name is reduced to its last path segment, with spaces and hyphens replaced by underscores.
 * On success it returns the name SaveBytes returns. On failure it logs, shows a localized alert,
 * reports to two error trackers and returns null.
 */
using System;
using System.Linq;
using MobileFramework.Engine.Service;
using MobileFramework.Localization;
using MobileFramework.Log;
using MobileFramework.OnPlatform;
using MobileFramework.Utility;

namespace MobileFramework.Engine.Utility
{
    public class FileUtilities : IFileUtilities
    {
        private readonly IFile FileService;
        internal FileUtilities(AppEngine appEngine)
        {
            FileService = appEngine.File;
        }

        public string SaveFileFromBlob(string path, string fileName, string blobData)
        {
            // A null, empty or whitespace path falls back to the platform temp folder.
            if (string.IsNullOrWhiteSpace(path))
            {
                path = FileService.GetTempFolder;
            }
            fileName = GetFileName(fileName);
            fileName = NormalizeFileName(fileName);
            try
            {
                Logger.Instance.Debug(() => $"Save blob data on file '{fileName}'");
                FileService.CreateFolder(path);
                // An invalid base64 string makes FromBase64String throw FormatException, which
                // takes the catch path, so the caller only sees null.
                byte[] dataBytes = Convert.FromBase64String(blobData);
                fileName = FileService.SaveBytes(path, fileName, dataBytes, true);
                return fileName;
            }
            catch (Exception e)
            {
                Logger.Instance.Error(() => $"Error saving file '{fileName}'", e, false);
                DialogService.Instance.Alert(I18n.Translate("TITLE_DOWNLOAD_DOCUMENT"), I18n.Translate("MESSAGE_DOWNLOAD_DOCUMENT_ALERT"));
                Logger.Instance?.Action(log =>
                {
                    log.TrackAzureError(() => "Error saving file", e, new System.Collections.Generic.Dictionary<string, string> { { "path", fileName } });
                    log.TrackAnalyticsError(() => "Error saving file", e, new System.Collections.Generic.Dictionary<string, string> { { "path", fileName } });
                });
                return null;
            }
        }

        public static string GetFileName(string filename)
        {
            // Doubled backslashes are collapsed first and all separators become '/'.
            // "C:\docs\report 1.pdf" ends as "report 1.pdf", and a trailing separator leaves an
            // empty name. A null name throws.
            filename = filename.Replace("\\\\", "\\");
            filename = filename.Replace("\\", "/");
            return filename.Split('/').Last();
        }

        public string NormalizeFileName(string filename)
        {
            // "report 1-final.pdf" becomes "report_1_final.pdf". No other characters are changed.
            filename = filename.Replace(" ", "_");
            filename = filename.Replace("-", "_");
            return filename;
        }
    }
}
