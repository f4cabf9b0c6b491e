/*
 * Registers the gate module, whose root page is AccessListPage, and a descriptor that builds a new
 * GateService each time its Service factory is invoked. Before the root page opens, the access
 * request history context is trimmed inside the loading dialog's task. The static
 * AlertExpectedLoadTime helper turns an optional expected load time into one of several localized
 * alerts depending on how far ahead it lies. GateViewModel calls that helper after a successful
 * access verification.
 */
using MobileFramework.Engine.Module;
using social = Xamarin.Forms;
using Module.Core.Gate;
using MobileFramework.Configuration;
using MobileFramework.Engine.Picture;
using MobileFramework.Engine.Service;
using MobileFramework.Localization;
using Module.Resources;
using MobileFramework.Http.Authenticator;
using System.Net.Http;
using MobileFramework.Database.Controller;
using Module.Database.Entity.v1;
using Module.Database.Controller;
using System;

namespace Module.Core.Gate
{
    public class GateService : AppModuleBase
    {
        public static readonly string NAME = "app-gate";

        public GateService() : base(typeof(AccessListPage), NAME)
        {
            // The starter only declares Localization as its type; its Initialize callback
            // deliberately does nothing with the list it receives.
            this.SetupModuleStarter = new AppModuleStarter(typeof(Localization), null)
            {
                Initialize = (list) =>
                {
                    return;
                }
            };

            this.OnBeforeOpenRootPage = (o) => {
                

                // The history cleanup runs as the loading dialog's task rather than directly on
                // the calling thread.
                DialogService.Instance.Loading.StartTaskWithWaiting(() =>
                {
                    GateContextController.Instance.AccessRequestHistoryContext(context =>
                    {
                        // EmptyBefore is called with 15 and true; what those bound is decided
                        // inside the history context.
                        context.EmptyBefore(15, true);
                    });
                });

            };

            
        }

        /// <summary>
        /// A null time, or one at or before now, shows nothing. Examples: 90 seconds ahead gives
        /// the zero message, 45 minutes gives the minute message with "45", and 3 h 10 min gives
        /// the hours message with "3" and "10".
        /// </summary>
        public static void AlertExpectedLoadTime(DateTime? expectedLoadTime, string title)
        {
            if (expectedLoadTime.HasValue)
            {
                // The difference is taken against the local clock, and DateTime subtraction
                // ignores Kind, so the input is compared as local time.
                var time = expectedLoadTime.Value - DateTime.Now;
                if (time.TotalMilliseconds > 0)
                {
                    if (time.TotalSeconds <= 120)
                    {
                        DialogService.Instance.Alert(title, I18n.Translate("MESSAGE_DRIVER_EXPECTED_LOAD_TIME_ZERO"));
                        return;
                    }
                    if (time.TotalMinutes < 60)
                    {
                        // "%m" yields the minutes component (0–59), which for spans under an hour
                        // is the whole minutes, e.g. 5 min 59 s gives "5".
                        var m = time.ToString(@"%m");
                        DialogService.Instance.Alert(title, I18n.TranslateFormat("MESSAGE_DRIVER_EXPECTED_LOAD_TIME_MINUTE", m));
                        return;
                    }
                    if (time.TotalMinutes < 120)
                    {
                        var h = time.ToString(@"%m");
                        DialogService.Instance.Alert(title, I18n.TranslateFormat("MESSAGE_DRIVER_EXPECTED_LOAD_TIME_HOUR", h));
                        return;
                    }
                    {
                        // Hours are truncated, not rounded, and minutes come from the component,
                        // so 2 h 59 min gives "2" and "59".
                        var h = ((int)time.TotalHours).ToString();
                        var m = time.ToString(@"%m");
                        DialogService.Instance.Alert(title, I18n.TranslateFormat("MESSAGE_DRIVER_EXPECTED_LOAD_TIME_HOURS", h, m));
                    }
                }
            }

        }
    }

    public class GateServiceDescriptor : ServiceDescriptorBase
    {
        public GateServiceDescriptor()
        {
            this.Service = () => new GateService();
            this.Name = GateService.NAME;
            // The icon is a single glyph from the MaterialDesignIcons font.
            this.Picture = () => new PictureFont(FontFamily.MaterialDesignIcons, "\uDB83\uDE86");
        }
    }
}
