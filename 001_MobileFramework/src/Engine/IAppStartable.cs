/*
 * Two URL-scheme entry points, one that takes a caller string and one that does not.
 */
namespace MobileFramework.Engine
{
    public interface IAppStartable
    {
        void OnUrlSchemeAction(string urlscheme, string caller);

        void AppDelegateOpenUrl(string urlscheme);
    }
}
