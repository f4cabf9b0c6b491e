/*
 * Finds the app's storage folders on Android and wraps basic file operations on them, along with
 * opening files in other apps and handling storage permission. The constructor sets the private
 * root and the download root once, and every Get*Folder path is built from those two. The save and
 * load methods join an optional folder to the file name. OpenDocumentWithDefaultApp hands a file
 * to another app through a FileProvider URI: a missing file makes the awaited task throw, while a
 * failed launch returns false.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using AndroidX.Core.Content;
using MobileFramework.Design.Xamarin;
using MobileFramework.Droid;
using MobileFramework.Engine.Service;
using MobileFramework.Localization;
using MobileFramework.Log;
using MobileFramework.OnPlatform;
using MobileFramework.Security;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Environment = Android.OS.Environment;
using Path = System.IO.Path;

namespace MobileFramework.Droid.OnPlatform
{
    public class File : IFile
    {
        private readonly string PrivateFolder;
        private readonly string PublicDownloadFolder;

        private readonly Context Context;

        public File()
        {
            // The application context lives as long as the process, so keeping it in a field does
            // not tie this object to any activity.
            Context = global::Android.App.Application.Context;

            PrivateFolder = Context.FilesDir.AbsolutePath;
            Logger.Instance.Info(() => $"Use private folder '{PrivateFolder}'");

            Java.IO.File publicFolder = Context.GetExternalFilesDir("");
            // If the external directory is not mounted writable, downloads go to a Documents
            // subfolder of the private root instead, e.g. <FilesDir>/Documents.
            if (IsExternalStorageWritable(publicFolder))
            {
                PublicDownloadFolder = publicFolder.AbsolutePath;
            }
            else
            {
                //Esterna storage non raggiungibile.
                PublicDownloadFolder = Path.Combine(PrivateFolder, Environment.DirectoryDocuments);
            }
            Logger.Instance.Info(() => $"Use download folder '{PublicDownloadFolder}'");
        }

        /* Checks if external storage is available for read and write */
        private bool IsExternalStorageWritable(Java.IO.File path)
        {
            // Both branches accept only MediaMounted, so a read-only mount counts as not writable
            // and triggers the private-folder fallback.
            if (OperatingSystemChecker.CheckSystemVersion(BuildVersion.L5))
            {
                return Environment.GetExternalStorageState(path) == Android.OS.Environment.MediaMounted;
            }
            return Environment.GetStorageState(path) == Android.OS.Environment.MediaMounted;
        }

        /* Checks if external storage is available to at least read */
        private bool IsExternalStorageReadable(Java.IO.File path)
        {
            // Unlike the writable check, this also accepts a read-only mount.
            if (OperatingSystemChecker.CheckSystemVersion(BuildVersion.L5))
            {
                return Environment.GetExternalStorageState(path) == Android.OS.Environment.MediaMounted ||
                    Environment.GetExternalStorageState(path) == Android.OS.Environment.MediaMountedReadOnly;
            }
            return Environment.GetStorageState(path) == Android.OS.Environment.MediaMounted ||
                Environment.GetStorageState(path) == Android.OS.Environment.MediaMountedReadOnly;
        }

        public string GetAppFolder => PrivateFolder;

        /// <summary>
        /// Documents and downloads resolve to the same folder.
        /// </summary>
        public string GetDocumentFolder => PublicDownloadFolder;

        public string GetDownloadFolder => PublicDownloadFolder;

        /// <summary>
        /// These getters only compute paths under the private root and create nothing, so
        /// CreateFolder must run before writing into a folder that may not exist yet.
        /// </summary>
        public string GetDatabaseFolder => Path.Combine(PrivateFolder, $"databases");

        public string GetLibFolder => Path.Combine(PrivateFolder, "library");

        public string GetLibPreferencesFolder => Path.Combine(PrivateFolder, "library", "preferences");

        public string GetLibCachesFolder => Path.Combine(PrivateFolder, "library", "caches");

        public string GetSafeResourcesFolder => Path.Combine(PrivateFolder, "library", "safeResources");

        public string GetTempFolder => Path.Combine(PrivateFolder, $"tmp");

        /// <summary>
        /// CreateDirectory builds every missing level of the path; a folder that already exists is
        /// left untouched.
        /// </summary>
        public void CreateFolder(string path)
        {
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
        }

        public bool Exists(string path)
        {
            return System.IO.File.Exists(path);
        }

        /// <summary>
        /// When path is null or blank, filename is used as given; otherwise the two are combined.
        /// An existing file is deleted first if overwrite is true; if not, "File duplicated" is
        /// thrown before anything is written. The method returns the full path it wrote.
        /// </summary>
        public string SaveText(string path, string filename, string body, bool overwrite = true)
        {
            if (!string.IsNullOrWhiteSpace(path))
            {
                filename = Path.Combine(path, filename);
            }
            if (System.IO.File.Exists(filename))
            {
                if (overwrite)
                {
                    System.IO.File.Delete(filename);
                }
                else
                {
                    throw new Exception("File duplicated");
                }
            }
            System.IO.File.WriteAllText(filename, body);

            return filename;
        }

        /// <summary>
        /// Uses the same path joining as SaveText, so a text saved with a given path and name loads
        /// back with the same arguments.
        /// </summary>
        public string LoadText(string path, string filename)
        {
            if (!string.IsNullOrWhiteSpace(path))
            {
                filename = Path.Combine(path, filename);
            }
            return System.IO.File.ReadAllText(filename);
        }

        public string SaveBytes(string path, string filename, byte[] bytes, bool overwrite = true)
        {
            if (!string.IsNullOrWhiteSpace(path))
            {
                filename = Path.Combine(path, filename);
            }
            if (System.IO.File.Exists(filename))
            {
                if (overwrite)
                {
                    System.IO.File.Delete(filename);
                }
                else
                {
                    throw new Exception("File duplicated");
                }
            }
            System.IO.File.WriteAllBytes(filename, bytes);

            return filename;
        }

        /// <summary>
        /// GetBytes adds no byte-order mark, so the file holds exactly the UTF-8 bytes of body.
        /// </summary>
        public string SaveBytes(string path, string filename, string body, bool overwrite = true)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
            return SaveBytes(path, filename, bytes, overwrite);
        }

        public async Task<bool> OpenDocumentWithDefaultApp(string filePath, bool chooser = false, bool showErrorDialog = true)
        {
            TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();

            //Controllo esistenza file
            if (!System.IO.File.Exists(filePath))
            {
                FileNotFoundException e = new FileNotFoundException("File not found", filePath);
                taskCompletionSource.SetException(e);
                return await taskCompletionSource.Task;
            }

            try
            {
                Android.App.Activity mContext = CrossCurrentActivity.Current.Activity;

                string extension = Path.GetExtension(filePath);
                string mimeType = "application/*";
                switch (extension)
                {
                    case ".doc":
                    case ".docx":
                        mimeType = "application/msword";
                        break;

                    case ".pdf":
                        mimeType = "application/pdf";
                        break;

                    case ".xls":
                    case ".xlsx":
                        mimeType = "application/vnd.ms-excel";
                        break;

                    case ".jpg":
                    case ".jpeg":
                    case ".png":
                        mimeType = "image/jpeg";
                        break;

                    default:
                        mimeType = "*/*";
                        break;
                }

                Java.IO.File file = new Java.IO.File(filePath);

                file.SetReadable(true);

                // The authority is the package name plus ".fileprovider" and must match a provider
                // the app declares; if it doesn't, GetUriForFile throws and the method returns
                // false.
                var photoURI = FileProvider.GetUriForFile(mContext, mContext.ApplicationContext.PackageName + ".fileprovider", file);

                //Aprilo con chooser di scelta
                if (chooser)
                {
                    // Chooser branch: the user always picks the target app from a list with a
                    // translated title, and read access to the content URI is granted to the
                    // chosen app.
                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetDataAndType(photoURI, mimeType);

                    intent.SetFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.NewTask);

                    mContext.StartActivity(Intent.CreateChooser(intent, I18n.Translate(nameof(AppUIResource.TITLE_SHOW_APPLICATION))));
                }
                else //Apri applicazione specifica
                {
                    // Direct branch: the system's default handler opens the file, and NoHistory
                    // keeps that viewer out of the back stack once the user leaves it.
                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetDataAndType(photoURI, mimeType);
                    intent.AddCategory(Intent.CategoryDefault);
                    intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                    intent.AddFlags(ActivityFlags.NoHistory);
                    intent.AddFlags(ActivityFlags.ClearWhenTaskReset | ActivityFlags.NewTask);

                    mContext.StartActivity(intent);
                }

                // True means only that the intent was started, not that any app displayed the
                // file.
                taskCompletionSource.SetResult(true);
            }
            catch (Exception e)
            {
                taskCompletionSource.SetResult(false);

                if (showErrorDialog)
                {
                    DialogService.Instance.Alert(I18n.Translate(nameof(AppUIResource.TITLE_OPEN_DOCUMENT)),
                                                 I18n.Translate(nameof(AppUIResource.MESSAGE_ERROR_OPEN_DOCUMENT)),
                                                 I18n.Translate(nameof(AppUIResource.BUTTON_CLOSE)));
                }

                // If Logger.Instance is null, the failure is neither logged nor tracked; the false
                // result and the optional alert still happen.
                Logger.Instance?.Action((log) =>
                {
                    log.Error(() => $"Error open default application form file '{filePath}'", e, false);

                    Dictionary<string, string> additionalData = new Dictionary<string, string>
                    {
                        { "path", filePath }
                    };

                    log.TrackAzureError(() => "Error open document", e, additionalData);
                    log.TrackAnalyticsError(() => "Error open document", e, additionalData);
                });
            }

            return await taskCompletionSource.Task;
        }

        [Obsolete("Change with bool ActionWithPermission(Action action)")]
        public bool CheckPermission()
        {
            if (PermissionButler.Instance.CheckPermission(new ReadWriteStoragePermission(), false))
            {
                return true;
            }
            PermissionButler.Instance.CheckPermissionAndRequestIfAsync(new ReadWriteStoragePermission(), true);

            return false;
        }

        public void ActionWithGrantedPermission(Action action)
        {
            // The action runs through the permission helper once read and write storage permission
            // is granted; the returned task is not awaited.
            PermissionButler.Instance.ActionWithGrantedPermissionAsync(new ReadWriteStoragePermission(), action);
        }

        /// <summary>
        /// A missing file gives Size.Zero. InJustDecodeBounds makes DecodeFile read only the header
        /// into OutWidth and OutHeight, without loading the pixels.
        /// </summary>
        public Size GetImageSizeFromPath(string path)
        {
            if (!System.IO.File.Exists(path))
            {
                return Size.Zero;
            }
            using (var options = new BitmapFactory.Options { InJustDecodeBounds = true })
            {
                using (var image = BitmapFactory.DecodeFile(path, options))
                {
                    return new Size(options.OutWidth, options.OutHeight);
                }
            }
        }
    }
}
