/*
 * Runs UI actions for the engine on the main thread: opening a PDF by the platform's own route,
 * sharing a file through the IShare dependency service, and showing alert popups. OpenDocumentPdf
 * reaches the file service and navigation through the AppEngine passed in at construction.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

using MobileFramework.Core.Renderer;
using MobileFramework.Engine.Service;
using MobileFramework.Core.StandardPage;
using MobileFramework.OnPlatform;
using MobileFramework.Localization;
using MobileFramework.Log;

namespace MobileFramework.Engine.Helper
{
    public class UIHelper
    {
        private readonly AppEngine appEngine;

        internal UIHelper(AppEngine appEngine)
        {
            this.appEngine = appEngine;
        }

        #region Apertura file e documenti

        /// <summary>
        /// On Android the file opens in the default app, and afterClose runs when that task
        /// finishes, whatever its result. On iOS a ShowPdfModal is pushed, and afterClose runs when
        /// it closes. Errors raised while starting either path are logged and tracked, not
        /// rethrown.
        /// </summary>
        public void OpenDocumentPdf(string fileName, string title, Action? afterClose = null)
        {
            AppEngine.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    bool share = false;

                    if (AppPlatform.Android)
                    {
                        var openWithAndroid = appEngine.File.OpenDocumentWithDefaultApp(fileName, share);

                        openWithAndroid.ContinueWith((Task<bool> result) =>
                        {
                            afterClose?.Invoke();
                        });
                    }

                    if (AppPlatform.iOS)
                    {
                        var modal = new ShowPdfModal(fileName)
                        {
                            Title = title,
                            AfterModalClose = (vm) =>
                            {
                                afterClose?.Invoke();
                            }
                        };

                        appEngine.Navigation.GoToModal(() => { return modal; });
                    }
                }
                catch (Exception e)
                {
                    Logger.Instance.Action(log =>
                    {
                        log.Error(() => { return "Error in UIHelper.OpenDocumentPdf"; }, e);
                        log.TrackAzureError(() => { return "Error in UIHelper.OpenDocumentPdf"; }, e);
                    });
                }
            });
        }

        public void Share(string fileName)
        {
            AppEngine.BeginInvokeOnMainThread(() =>
            {
                // Resolved on each call, so the platform implementation registered for IShare is
                // looked up every time.
                var doShare = DependencyService.Get<IShare>();

                doShare.DoShare(fileName);
            });
        }

        #endregion

        #region Popup messaggi

        /// <summary>
        /// Shows an alert whose back button navigates back through the engine singleton.
        /// </summary>
        [Obsolete]
        public void PopupMessageErrorGoBack(string title, string message)
        {
            DialogService.Instance.Alert(
                title, message,
                I18n.Translate("BUTTON_BACK"),
                () => { AppEngine.Instance.Navigation.GoBack(); });
        }

        #endregion

        #region Popup errori gravi

        /// <summary>
        /// Shows the configuration error under the app name and ends the process once the alert is
        /// dismissed.
        /// </summary>
        [Obsolete]
        internal void ConfigMessageError(string message)
        {
            DialogService.Instance.Alert(
                AppInfo.Name,
                "Configuration error: " + message,
                () => { PlatformHelper.Instance.KillApplication(); });
        }

        #endregion
    }
}
