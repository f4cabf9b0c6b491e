using System.Threading.Tasks;

namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// Platform folders and file operations (DependencyService, through FileService).
    /// </summary>
    public interface IFile
    {
        string GetDatabaseFolder { get; }
        string GetTempFolder { get; }

        void CreateFolder(string path);
        bool Exists(string path);

        /// <summary>
        /// Returns the full path of the written file.
        /// </summary>
        string SaveBytes(string path, string filename, byte[] bytes, bool overwrite = true);

        Task<bool> OpenDocumentWithDefaultApp(string filePath, bool chooser = false, bool showErrorDialog = true);
    }
}
