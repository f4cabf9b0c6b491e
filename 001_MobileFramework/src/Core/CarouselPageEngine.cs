/*
 * Provides a carousel page base that ties each appearance to the app's localization state and the
 * bound view model, and sends back navigation to the shared navigation service. The AppEngine and
 * Logger singletons are taken once at construction. Every appearance counts itself and captures
 * the localization coordinate if it is unset. It then runs the base handler and the view model's
 * OnAppearing. First-appearance work runs once afterwards, guarded by a private flag.
 */
using System;
using System.Diagnostics;
using MobileFramework.Configuration;
using MobileFramework.Core.ViewModel;
using MobileFramework.Engine;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Service;
using MobileFramework.Extension;
using MobileFramework.Localization;
using MobileFramework.Log;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileFramework.Core
{
    public class CarouselPageEngine : CarouselPage, IDisposable, ICheckGoBack, IGoBack, IEnableBackButtonOverride
    {
        protected readonly AppEngine appEngine;
        protected readonly ILogger logger;

        protected bool UseSafeAreaInsets { get; set; } = true;
       
        public string BackIcon { get; set; } = "backios.png";

        public readonly IAppModule Module;

        public CarouselPageEngine(IAppModule appmodule = null)
        {
            Module = appmodule;

            this.logger = Logger.Instance;
            this.appEngine = AppEngine.Instance;
        }

        protected ILocalizationCoordinate PageLocalizationCoordinate { get; set; }

        /// <summary>
        /// Incremented before any hook runs, so OnAppearingFirstTime and the view model hooks see 1
        /// on the first appearance.
        /// </summary>
        protected int OnAppearingCount { get; private set; }

        bool OnAppearingFirstTimeCheck { get; set; }

        protected override void OnAppearing()
        {
            if (OnAppearingFirstTimeCheck == false)
            {
                this.logger.Debug(() => $"First OnAppearing for page {this.GetType().Name}");
            }
            OnAppearingCount++;
            // Only while the coordinate is null is the current TranslateExtension coordinate
            // captured and sent to I18n; later appearances leave both untouched.
            if (PageLocalizationCoordinate == null)
            {
                PageLocalizationCoordinate = TranslateExtension.LocalLocalizationCoordinate;
                I18n.UpdateLocalLocalizationCoordinateOnAppearing(TranslateExtension.LocalLocalizationCoordinate, true);

                this.logger.Info(() => $"Changed local localization coordinate to {{{TranslateExtension.LocalLocalizationCoordinate}}} (OnAppearing first)");
            }
            base.OnAppearing();
            if (this.BindingContext is IOnAppearing vm)
            {
                this.logger.Debug(() => $"Launch OnAppearing action on view model");

                vm.OnAppearing();
            }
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

        /// <summary>
        /// Appends the page to Children; only when current is true is it also made the visible
        /// page, otherwise the selection stays where it was.
        /// </summary>
        public void CarouselAdd(ContentPage page, bool current = false)
        {
            this.Children.Add(page);
            if (current)
            {
                this.CurrentPage = page;
            }
        }

        public int CarouselCount { get => this.Children.Count; }

        /// <summary>
        /// Invokes the action once per child in Children order with a zero-based index, e.g. three
        /// pages give indexes 0, 1 and 2.
        /// </summary>
        public void CarouselForEach(Action<ContentPage, int> action)
        {
            int i = 0;
            foreach (ContentPage page in this.Children)
            {
                action(page, i++);
            }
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

        /// <summary>
        /// OnDispose runs before the binding context is disposed, so an override can still use the
        /// view model.
        /// </summary>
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

        public static readonly BindableProperty EnableBackButtonOverrideProperty = BindableProperty.Create(nameof(EnableBackButtonOverride), typeof(bool), typeof(ContentPageEngine), true, BindingMode.OneWayToSource);
        public bool EnableBackButtonOverride { get { return (bool)GetValue(EnableBackButtonOverrideProperty); } set { SetValue(EnableBackButtonOverrideProperty, value); } }

        /// <summary>
        /// The back button result comes entirely from the navigation service's BackButtonAction;
        /// the base handler is not called.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return appEngine.Navigation.BackButtonAction();
        }

        public void GoBackIf()
        {
            appEngine.Navigation.GoBackIf(CanClose);
        }

        /// <summary>
        /// Passed as-is to GoBackIf; it stays null unless an override supplies it or a caller
        /// assigns it.
        /// </summary>
        public virtual Func<bool> CanClose { get; set; }
    }
}
