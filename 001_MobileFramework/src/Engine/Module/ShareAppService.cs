/*
 * Registers a module named system-share whose root-page hook opens the system share sheet. Its
 * request carries a translated title and subject and the URL returned by the supplied function.
 * Its module starter's Initialize does nothing.
 */
using System;
using MobileFramework.Core;
using MobileFramework.Core.StandardPage;
using MobileFramework.Core.ViewModel;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Utility;
using MobileFramework.Localization;
using Xamarin.Essentials;

namespace MobileFramework.Engine.Module
{
    public class ShareAppService : AppModuleBase, ILockRootPageOpen
    {
        public ShareAppService(Func<string> url) : base(typeof(Dummy), NAME)
        {
            this.SetupModuleStarter = new AppModuleStarter(null, null)
            {
                Initialize = list =>
                {
                    return;
                }
            };
            this.OnBeforeOpenRootPage = options =>
            {
                var request = new ShareTextRequest();
                request.Title = I18n.Translate("SHARE_REQUEST_TITLE");
                request.Subject = I18n.Translate("SHARE_REQUEST_SUBJECT");
                // url is invoked each time the hook runs, so the shared link reflects its value at
                // that moment, not at construction.
                request.Uri = url();
                Share.RequestAsync(request);
            };
        }

        /// <summary>
        /// Always reports true; assignments have no effect.
        /// </summary>
        public bool LockRootPageOpen { get => true; set {} }

        public static readonly string NAME = "system-share";
    }
}
