/*
 * Provides a content page base that coordinates layout redraws, localization, push badge updates,
 * modal closing and back navigation for the pages built on it. Layout is funnelled into the
 * virtual DrawInterface. OnSizeAllocated calls it with flags describing what changed. OnAppearing
 * calls it with the device's drawable grid size unless a size allocation has drawn since the last
 * appearance; a shared private flag keeps the two paths from drawing twice. Badge updates are
 * subscribed on appearing, raised at the end of OnAppearing and unsubscribed on disappearing, but
 * only when the constructor obtained a badge manager. First-appearance hooks on the page and its
 * view model run once, after drawing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using MobileFramework.Configuration;
using MobileFramework.Engine;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.PushMessage;
using MobileFramework.Engine.TypeEnum;
using MobileFramework.Engine.Service;
using MobileFramework.Extension;
using MobileFramework.Localization;
using MobileFramework.Log;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using MobileFramework.Core.ViewModel;
using MobileFramework.Engine.Utility;

namespace MobileFramework.Core
{
    public class ContentPageEngine : ContentPage, IDisposable, ICheckGoBack, ICheckModal, IGoBack, IEnableBackButtonOverride
    {
        protected readonly AppEngine appEngine;
        protected readonly ILogger logger;

        protected bool UseSafeAreaInsets { get; private set; } = true;

        private readonly bool registerOnBadgeUpdate = true;
        public readonly List<ToolbarItemEvo> ToolbarItemList = new List<ToolbarItemEvo>();

        public bool InternalAutomaticAddModalCloseButton { get; set; } = true;
       
        public string BackIcon { get; set; } = "backios.png";

        /// <summary>
        /// Callback handed to the navigation service by ModalCloseAsync and ModalCloseAsyncIf
        /// together with the binding context; set by the constructor and replaceable later.
        /// </summary>
        public Action<object> AfterModalClose { get; set; }

        public bool IsOpenedAsModal { get; set; }

        public readonly IAppModule Module;
        private readonly IPushBadgeManager pushBadgeManager;

        public ContentPageEngine() : this(null, null)
        { }

        /// <param name="afterModalClose">
        /// Is the method called after the modal is closed
        /// </param>
        public ContentPageEngine(Action<object> afterModalClose)
            :this(null, afterModalClose)
        { }

        /// <summary>
        /// Both other constructors chain here, passing null for whatever they omit.
        /// </summary>
        public ContentPageEngine(IAppModule appmodule = null, Action<object> afterModalClose = null)
        {
            Module = appmodule;

            this.logger = Logger.Instance;
            this.appEngine = AppEngine.Instance;
            AfterModalClose = afterModalClose;

            // The badge manager is fetched only when IsVirtual reports false for OnBadgeUpdate;
            // otherwise it stays null and every badge call below is skipped through the
            // null-conditional operator.
            if (!this.IsVirtual(nameof(OnBadgeUpdate)))
            {
                pushBadgeManager = appEngine.PushMessageManager;
            }
            // The system version check decides the initial safe-area value, applied through
            // SetUseSafeAreaInsets inside the AppPlatform.Switch action.
            AppPlatform.Switch(() => {
                SetUseSafeAreaInsets(DeviceService.Instance.Check.CheckSystemVersion(11, 0));
            });
        }

        /// <summary>
        /// Because the property's setter is private, subclasses change UseSafeAreaInsets only here.
        /// The value is stored first and then applied to the iOS-specific safe-area setting inside
        /// the AppPlatform.Switch action, so both stay in step.
        /// </summary>
        protected void SetUseSafeAreaInsets(bool useSafeAreaInsets)
        {
            this.UseSafeAreaInsets = useSafeAreaInsets;
            AppPlatform.Switch(() => {
                this.On<iOS>().SetUseSafeArea(this.UseSafeAreaInsets);
                this.logger.Debug(() => $"SafeAreaInsets is {this.UseSafeAreaInsets}");
            });
        }

        public string TitleHidden { get; set; }

        /// <summary>
        /// Falls back to TitleHidden when Title is null, empty or whitespace; e.g. Title "  " with
        /// TitleHidden "Orders" returns "Orders".
        /// </summary>
        public string GetTitle()
        {
            if (!string.IsNullOrWhiteSpace(this.Title))
            {
                return this.Title;
            }
            return this.TitleHidden;
        }

        protected ILocalizationCoordinate PageLocalizationCoordinate { get; set; }

        protected int OnAppearingCount { get; private set; }

        bool OnAppearingFirstTimeCheck { get; set; }

        protected override void OnAppearing()
        {
            if (OnAppearingFirstTimeCheck == false)
            {
                this.logger.Debug(() => $"First OnAppearing for page {this.GetType().Name}");
            }
            OnAppearingCount++;
            // Only the first time the coordinate is null is the current TranslateExtension
            // coordinate captured and sent to I18n.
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
            // Subscribing on every appearance pairs with the unsubscribe in OnDisappearing, so
            // badge callbacks are registered only between appearing and disappearing.
            this.pushBadgeManager?.OnBadgeUpdateSubscribe(this, OnBadgeUpdate);

            // If OnSizeAllocated already drew, this draw is skipped and the flag cleared, so the
            // next appearance without a new allocation draws again.
            if(this.DrawInterfaceExecutedBeforeFromOnSizeAllocated)
            {
                this.logger.Debug(() => $"Jump DrawInterface action on page {this.GetType().Name}: executed from OnSizeAllocated before");

                this.DrawInterfaceExecutedBeforeFromOnSizeAllocated = false;
            }
            else
            {
                // This path uses the device's drawable grid size and orientation rather than the
                // page's allocated size. It passes OnAppearingFirst and Debug on every appearance,
                // not just the first.
                var width = DeviceService.Instance.DrawableGridWidth;
                var height = DeviceService.Instance.DrawableGridHeight;
                var orientation = DeviceService.Instance.Orientation;
                var flags = SizeAllocatedChangeFlag.OnAppearingFirst | SizeAllocatedChangeFlag.Debug;

                this.logger.Debug(() => $"Execute DrawInterface action on page {this.GetType().Name}");

                this.DrawInterface(width, height, orientation, flags);
            }
            // Runs after the drawing step above, so OnAppearingFirstTime and the view model's
            // first-time hook follow the first DrawInterface call.
            if (OnAppearingFirstTimeCheck == false)
            {
                OnAppearingFirstTimeCheck = true;

                OnAppearingFirstTime();

                this.logger.Debug(() => $"Execute OnAppearingFirstTime action on page {this.GetType().Name}");

                if(this.BindingContext is IModalPermitted vmModalPermitted)
                {
                    vmModalPermitted.AddModalCloseButton();
                }

                if (this.BindingContext is IOnAppearingFirstTime vmAppearingFirstTime)
                {
                    this.logger.Debug(() => $"Launch OnAppearingFirstTime action on view model");

                    vmAppearingFirstTime.OnAppearingFirstTime();
                }
            }
            // Raised after every other appearing step, including the subscription above; skipped
            // when no badge manager was obtained.
            pushBadgeManager?.RiseOnBadgeUpdate();
        }

        protected virtual void OnAppearingFirstTime()
        {
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            this.logger.Trace(() => $"OnSizeAllocated({width}x{height}):**** for page {this.GetType().Name}");

            base.OnSizeAllocated(width, height);
            // A zero width or height is ignored entirely: nothing is stored and DrawInterface is
            // not called, so AllocatedWidth and AllocatedHeight never take a zero value here.
            if (width == 0 || height == 0)
            {
                return;
            }
            // A repeated allocation with the same size also returns early, so DrawInterface runs
            // here only when the size actually changes.
            if(this.AllocatedWidth == width && this.AllocatedHeight == height)
            {
                return;
            }

            var flags = SizeAllocatedChangeFlag.None;
            // Both stored sizes are zero only before the first accepted allocation; e.g. a first
            // call with 375x667 yields OnAppearingFirst, InitialLoad and Debug.
            if (this.AllocatedWidth == 0 && this.AllocatedHeight == 0)
            {
                this.logger.Trace(() => $"OnSizeAllocated({width}x{height}):FIRST for page {this.GetType().Name}");

                flags = SizeAllocatedChangeFlag.OnAppearingFirst 
                    | SizeAllocatedChangeFlag.InitialLoad
                    | SizeAllocatedChangeFlag.Debug; //**first time!
            }
            else if (width != this.AllocatedWidth && height != this.AllocatedHeight)
            {
                // Both dimensions differ, e.g. 375x667 to 667x375, giving BothChanged.
                this.logger.Trace(() => $"OnSizeAllocated({width}x{height}):BOTH for page {this.GetType().Name}");

                flags = SizeAllocatedChangeFlag.BothChanged;
            }
            else if (width != this.AllocatedWidth)
            {
                // Only the width differs, e.g. 375x667 to 414x667, giving WidthChanged; a
                // height-only change gives HeightChanged below.
                this.logger.Trace(() => $"OnSizeAllocated({width}x{height}):WIDTH for page {this.GetType().Name}");

                flags = SizeAllocatedChangeFlag.WidthChanged;
            }
            else if (height != this.AllocatedHeight)
            {
                this.logger.Trace(() => $"OnSizeAllocated({width}x{height}):HEIGHT for page {this.GetType().Name}");

                flags = SizeAllocatedChangeFlag.HeightChanged;
            }
            else
            {
                this.logger.Trace(() => $"OnSizeAllocated({width}x{height}):NONE for page {this.GetType().Name}");
            }

            // Stored before DrawInterface runs, so an override reading AllocatedWidth and
            // AllocatedHeight sees the new size, and the next call compares against it.
            this.AllocatedWidth = width;
            this.AllocatedHeight = height;

            // Tells the next OnAppearing that drawing already happened, so it skips its own
            // DrawInterface call once.
            this.DrawInterfaceExecutedBeforeFromOnSizeAllocated = true;

            this.logger.Debug(() => $"Execute DrawInterface action on page {this.GetType().Name}");

            this.DrawInterface(width, height, this.Orientation, flags);
            // Called after DrawInterface with the same size and the orientation read at this
            // moment.
            this.OnSizeAllocatedOriented(width, height, this.Orientation);
        }

        protected virtual void OnSizeAllocatedOriented(double width, double height, DisplayOrientation orientation)
        { }

        /// <summary>
        /// Set by OnSizeAllocated and cleared by the next OnAppearing; the only link between the
        /// two drawing paths.
        /// </summary>
        private bool DrawInterfaceExecutedBeforeFromOnSizeAllocated;
        /// <summary>
        /// Layout override point. OnSizeAllocated calls it with the page's allocated size, and
        /// OnAppearing calls it with the device's drawable grid size; the flags tell the two cases
        /// apart.
        /// </summary>
        protected virtual void DrawInterface(double width, double height, DisplayOrientation orientation, SizeAllocatedChangeFlag sizeAllocatedChangeFlags)
        {
        }

        /// <summary>
        /// Read from Xamarin.Essentials on each access, so it gives the main display's orientation
        /// at that moment, not at construction.
        /// </summary>
        public DisplayOrientation Orientation { get => DeviceDisplay.MainDisplayInfo.Orientation; }

        protected double AllocatedWidth { get; private set; }
        protected double AllocatedHeight { get; private set; }

        protected virtual void OnBadgeUpdate(BadgeBox badge)
        {
        }

        protected override void OnDisappearing()
        {
            // Stops badge callbacks while the page is hidden; the next OnAppearing subscribes
            // again.
            pushBadgeManager?.OnBadgeUpdateUnsubscribe(this);

            base.OnDisappearing();
        }

        /// <summary>
        /// OnDispose runs before the binding context is disposed, so an override can still use the
        /// view model.
        /// </summary>
        public void Dispose()
        {
            OnDispose();
            if(this.BindingContext is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        protected virtual void OnDispose()
        { }

        /// <summary>
        /// The binding context is read at call time and passed with the callback to the navigation
        /// service.
        /// </summary>
        public void ModalCloseAsync()
        {
            appEngine.Navigation.ModalCloseAsync(AfterModalClose, this.BindingContext);
        }

        /// <summary>
        /// Same as ModalCloseAsync but also passes CanClose, which is null unless overridden or
        /// assigned.
        /// </summary>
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

        public virtual Func<bool> CanClose { get; set; }

        public static readonly BindableProperty EnableBackButtonOverrideProperty = BindableProperty.Create(nameof(EnableBackButtonOverride), typeof(bool), typeof(ContentPageEngine), true, BindingMode.OneWayToSource);
        /// <summary>
        /// Defaults to true through the bindable property's default value.
        /// </summary>
        public bool EnableBackButtonOverride { get { return (bool)GetValue(EnableBackButtonOverrideProperty); } set { SetValue(EnableBackButtonOverrideProperty, value); } }
    }
}
