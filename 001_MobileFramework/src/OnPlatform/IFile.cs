using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// Platform folders and file operations (DependencyService, through FileService).
    /// </summary>
    public interface IFile
    {
        string GetAppFolder { get; }
        string GetDocumentFolder { get; }
        string GetDownloadFolder { get; }
        string GetDatabaseFolder { get; }
        string GetLibFolder { get; }
        string GetLibPreferencesFolder { get; }
        string GetLibCachesFolder { get; }
        string GetSafeResourcesFolder { get; }
        string GetTempFolder { get; }

        void CreateFolder(string path);
        bool Exists(string path);

        /// <summary>
        /// The save methods return the full path of the written file.
        /// </summary>
        string SaveText(string path, string filename, string body, bool overwrite = true);
        string LoadText(string path, string filename);
        string SaveBytes(string path, string filename, byte[] bytes, bool overwrite = true);
        string SaveBytes(string path, string filename, string body, bool overwrite = true);

        Task<bool> OpenDocumentWithDefaultApp(string filePath, bool chooser = false, bool showErrorDialog = true);

        bool CheckPermission();
        void ActionWithGrantedPermission(Action action);

        Size GetImageSizeFromPath(string path);
    }
}
