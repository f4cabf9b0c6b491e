using Android.Content.Res;
using Android.OS;
using Android.Views;
using MobileFramework.Configuration;
using MobileFramework.Configuration.Design;
using MobileFramework.Design.Xamarin;
using MobileFramework.Log;
using Plugin.CurrentActivity;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using AwesomeColors = MobileFramework.Core.Utility.AwesomeColors;

namespace MobileFramework.Droid.Configuration
{
    /// <summary>
    /// Configure all the features to adapt for android plate
    /// </summary>
    [Preserve(AllMembers = true)]
    public class DesignerPlatform : IDesignerPlatform
    {
        /// <summary>
        /// Restore to normal status bar on designater complete action.
        /// </summary>
        public void CompleteAction()
        {
        }

        /// <summary>
        /// Setup Loading dialog
        /// </summary>
        /// <param name="backgroundcolor"></param>
        /// <param name="foregroundColor"></param>
        public void SetupLoadingDialog(Color? backgroundcolor = null, Color? foregroundColor = null)
        {
            // Not available anymore
        }

        /// <summary>
        /// Setup status dialog
        /// </summary>
        public void SetupStatusDialog(Color? statusShadowColor = null)
        {
            // Not available anymore
        }

        /// <summary>
        /// Setup status bar
        /// </summary>
        /// <param name="page">Current page</param>
        public void SetupStatusBar(NavigationPage page)
        {
            // set navigation bar colors
            page.BarTextColor = Designer.PrimaryTextColor;
#pragma warning disable CS0618 // El tipo o el miembro están obsoletos
            // BarBackgroundColor is marked obsolete, so the warning is switched off only around
            // this assignment.
            page.BarBackgroundColor = Designer.PrimaryColor;
#pragma warning restore CS0618 // El tipo o el miembro están obsoletos
        }

        /// <summary>
        /// Gets the operating system theme.
        /// </summary>
        /// <returns></returns>
        /// <inheritdoc/>
        public Task<Apparence> GetOperatingSystemTheme()
        {
            // Below the version checked here the configuration is never read and Light is always
            // reported.
            if(OperatingSystemChecker.CheckSystemVersion(BuildVersion.O8))
            {
                try
                {
                    // NightMask keeps only the night bits of UiMode, so other mode flags set on
                    // the configuration do not affect the match.
                    var mode = (CrossCurrentActivity.Current.AppContext.Resources.Configuration.UiMode & UiMode.NightMask);
                    switch (mode)
                    {
                        case UiMode.NightNo:
                            return Task.FromResult(Apparence.Light);
                        case UiMode.NightYes:
                            return Task.FromResult(Apparence.Dark);
                        default:
                            // Any other night value, such as an undefined one, is thrown here and
                            // caught below, which turns it into Light.
                            throw new NotSupportedException($"UiMode {mode} not supported");
                    }
                }
                catch(Exception e)
                {
                    // Errors are logged rather than propagated; every path returns an already
                    // completed task, so callers never see a fault from this method.
                    Logger.Instance.Error(() => "Error in GetOperatingSystemTheme", e);
                    return Task.FromResult(Apparence.Light);
                }
            }
            else
            {
                return Task.FromResult(Apparence.Light);
            }
        }

        /// <summary>
        /// Sets the theme.
        /// </summary>
        /// <param name="theme">The theme.</param>
        public void SetTheme(Apparence theme)
        {
            
        }

        /// <summary>
        /// Gets the current window.
        /// </summary>
        /// <returns></returns>
        private Android.Views.Window GetCurrentWindow()
        {
            // Get window context
            var window = Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.Window;

            // Clear
            window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            return window;
        }
    }
}
