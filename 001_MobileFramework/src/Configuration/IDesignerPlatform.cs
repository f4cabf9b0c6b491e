/*
 * Declares the platform-specific hooks that shared Xamarin.Forms code calls to style the status
 * bar, the loading and status dialogs, and the app's light or dark theme.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobileFramework.Configuration
{
    public interface IDesignerPlatform
    {
        void CompleteAction();
        void SetupStatusBar(NavigationPage page);
        void SetupLoadingDialog(Color? backgroundcolor = null, Color? foregroundColor = null);
        void SetupStatusDialog(Color? statusShadowColor = null);
        [Obsolete("Usare Xamarin.Forms.Internals.AppInfo.RequestedTheme")]
        Task<Design.Apparence> GetOperatingSystemTheme();
        void SetTheme(Design.Apparence theme);
    }
}
