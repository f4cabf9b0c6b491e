using System.Threading.Tasks;

namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// Shares one file through the system share sheet (DependencyService, used by UIHelper).
    /// </summary>
    public interface IShare
    {
        Task DoShare(string filePath);
    }
}
