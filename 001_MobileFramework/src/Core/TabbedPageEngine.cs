/*
 * Provides a tabbed page base that applies theme colours at construction, keeps its own
 * localization coordinate across appearances and pads itself for the iOS safe area. It forwards
 * modal closing and back navigation to the shared navigation service. On the first OnAppearing it
 * records the original padding and the safe-area insets. Each appearance then sets the padding to
 * their sum, so the insets are never added twice. First-appearance hooks on the page and its view
 * model run once, after the padding step.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using TabbedPage = Xamarin.Forms.TabbedPage;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Essentials;
using MobileFramework.Engine;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Utility;
using MobileFramework.Configuration;
using MobileFramework.Log;
using MobileFramework.Localization;
using MobileFramework.Extension;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using MobileFramework.Core.ViewModel;

namespace MobileFramework.Core
{
    public class TabbedPageEngine : TabbedPage, IDisposable, ICheckGoBack, ICheckModal, IGoBack
    {
        protected readonly AppEngine appEngine;
        protected readonly ILogger logger;

        protected bool UseSafeAreaInsets { get; set; } = true;

        public bool InternalAutomaticAddModalCloseButton { get; set; } = true;

        public readonly IAppModule Module;

        public TabbedPageEngine(IAppModule appmodule = null)
        {
            Module = appmodule;
            this.logger = Logger.Instance;
            this.appEngine = AppEngine.Instance;

            // Colour values are copied from Designer at construction, so later changes there do
            // not reach an already created page.
            BackgroundColor = Designer.WindowsBackgroundColor;
            BarBackgroundColor = Designer.PrimaryColor;
            BarTextColor = Designer.PrimaryTextColor;
            SelectedTabColor = Designer.PrimaryTextColor;
            UnselectedTabColor = Designer.PrimaryDisabledTextColor;
        }

        /// <summary>
        /// Padding as it was at the first appearance; the base for every safe-area adjustment.
        /// </summary>
        protected Thickness OriginalPadding { get; private set; }
        /// <summary>
        /// Captured once at the first appearance, so later inset changes are not picked up.
        /// </summary>
        protected Thickness SafeAreaInsets { get; private set; }

        protected ILocalizationCoordinate PageLocalizationCoordinate { get; set; }

        protected int OnAppearingCount { get; private set; }

        bool OnAppearingFirstTimeCheck { get; set; }

        protected override void OnAppearing()
        {
            if (OnAppearingFirstTimeCheck == false)
            {
                this.logger.Debug(() => $"First OnAppearing for page {this.GetType().Name}");

                // Captured before any adjustment, so the sum below always starts from the unpadded
                // value.
                OriginalPadding = this.Padding;
                SafeAreaInsets = On<iOS>().SafeAreaInsets();
            }
            OnAppearingCount++;
            // The first time, the current TranslateExtension coordinate becomes this page's
            // coordinate. On later appearances the page's own coordinate is sent back to I18n, so
            // returning to this page restores it.
            if (PageLocalizationCoordinate == null)
            {
                PageLocalizationCoordinate = TranslateExtension.LocalLocalizationCoordinate;
                I18n.UpdateLocalLocalizationCoordinateOnAppearing(TranslateExtension.LocalLocalizationCoordinate, true);

                this.logger.Info(() => $"Changed local localization coordinate to {{{TranslateExtension.LocalLocalizationCoordinate}}} (OnAppearing first)");
            }
            else
            {
                I18n.UpdateLocalLocalizationCoordinateOnAppearing(PageLocalizationCoordinate, true);

                this.logger.Info(() => $"Changed local localization coordinate to {{{TranslateExtension.LocalLocalizationCoordinate}}} (OnAppearing)");
            }

            base.OnAppearing();

            AppPlatform.Switch(() => {
                if (this.UseSafeAreaInsets)
                {
                    // Example: original top 10 and inset top 44 give top 54 on every appearance,
                    // rather than 98 on the second.
                    var padding = new Thickness(OriginalPadding.Left + SafeAreaInsets.Left, OriginalPadding.Top + SafeAreaInsets.Top, OriginalPadding.Right + SafeAreaInsets.Right, OriginalPadding.Bottom + SafeAreaInsets.Bottom);
                    this.Padding = padding;
                }
            });
            // The flag is set before any hook runs. The page hook, the view model's modal close
            // button and its first-time hook then follow in that order.
            if (OnAppearingFirstTimeCheck == false)
            {
                OnAppearingFirstTimeCheck = true;

                OnAppearingFirstTime();

                this.logger.Debug(() => $"Execute OnAppearingFirstTime action on page {this.GetType().Name}");

                if (this.BindingContext is IModalPermitted vmModalPermitted)
                {
                    vmModalPermitted.AddModalCloseButton();
                }

                if (this.BindingContext is IOnAppearingFirstTime vmAppearingFirstTime)
                {
                    this.logger.Debug(() => $"Launch OnAppearingFirstTime action on view model");

                    vmAppearingFirstTime.OnAppearingFirstTime();
                }
            }
        }

        protected virtual void OnAppearingFirstTime()
        {
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        public void Dispose()
        {
            OnDispose();
            if (this.BindingContext is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        protected virtual void OnDispose()
        { }

        public Action<object> AfterModalClose { get; set; }

        public bool IsOpenedAsModal { get; set; }

        /// <summary>
        /// The binding context is read at call time and passed with the callback to the navigation
        /// service.
        /// </summary>
        public void ModalCloseAsync()
        {
            appEngine.Navigation.ModalCloseAsync(AfterModalClose, this.BindingContext);
        }

        public void ModalCloseAsyncIf()
        {
            appEngine.Navigation.ModalCloseAsyncIf(CanClose, AfterModalClose, this.BindingContext);
        }

        public void GoBack()
        {
            appEngine.Navigation.GoBack(false, false);
        }

        public void GoBackToRoot()
        {
            appEngine.Navigation.GoBackToRoot();
        }

        public void GoBackAlways()
        {
            appEngine.Navigation.GoBackAlways(false);
        }
        public void GoBackToRootAlways()
        {
            appEngine.Navigation.GoBackToRootAlways();
        }

        protected override bool OnBackButtonPressed()
        {
            return appEngine.Navigation.BackButtonAction();
        }

        public void GoBackIf()
        {
            appEngine.Navigation.GoBackIf(CanClose);
        }

        /// <summary>
        /// Passed as-is to GoBackIf and ModalCloseAsyncIf; null unless overridden or assigned.
        /// </summary>
        public virtual Func<bool> CanClose { get; set; }
    }
}
