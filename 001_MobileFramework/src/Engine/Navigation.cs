/*
 * Drives page navigation for the app. Modules are resolved by name from the engine's module
 * mapping and may be prepared by a starter action sequence. The root page is then made the main
 * page, pushed onto the current navigation stack, swapped into a flyout detail, or presented
 * modally. Shared state ties the methods together: OpenInProgress blocks overlapping module opens,
 * ModalPagesPipe tracks open modals, BackClickCounter drives the double-press exit, and
 * GoBackPermitted keeps the last back decision. UI changes are dispatched through
 * AppEngine.BeginInvokeOnMainThread, and each branch picks its target by the runtime type of
 * MainPage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MobileFramework.Configuration;
using MobileFramework.Configuration.Module;
using MobileFramework.Core;
using MobileFramework.Core.StandardPage;
using MobileFramework.Engine.Analytics;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.PageNavigation;
using MobileFramework.Engine.Service;
using MobileFramework.Engine.Utility;
using MobileFramework.Localization;
using MobileFramework.Log;
using MobileFramework.OnPlatform;
using Xamarin.Forms;

namespace MobileFramework.Engine
{
    public class Navigation
    {
        /// <summary>
        /// Source of the module mapping, login state, services and the running application whose
        /// MainPage this class reads and replaces.
        /// </summary>
        private readonly AppEngine appEngine;
        private readonly ILogger logger;

        /// <summary>
        /// Stack of modal pages opened through GoToModal. Each new page is inserted at index 0 and
        /// ModalCloseAsync removes index 0, so the first element is the topmost modal. A non-empty
        /// list makes IsOnRoot false and makes CurrentPage report a modal page.
        /// </summary>
        public List<Page> ModalPagesPipe { get; private set; } = new List<Page>();

        internal Navigation(AppEngine appEngine)
        {
            this.appEngine = appEngine;
            logger = Logger.Instance;
        }

        /// <summary>
        /// Uses the fixed key "Module" as the config namespace; the overload below lets the caller
        /// pass its own.
        /// </summary>
        public AppModuleConfig GetModuleConfig(string appModuleName)
        {
            return appEngine.ModuleMapping
                .GetModule(appModuleName)
                .GetModuleConfig("Module");
        }

        public AppModuleConfig GetModuleConfig(string defaultNamespace, string appModuleName)
        {
            return appEngine.ModuleMapping
                .GetModule(appModuleName)
                .GetModuleConfig(defaultNamespace);
        }

        /// <summary>
        /// Chooses the root module by login state. Logged users get RootLoggedModule, after their
        /// user info and server messages are scheduled; anonymous users get RootAnonymousModule.
        /// The module is opened as the main page, replacing the whole page tree.
        /// </summary>
        public void GoToRoot(bool registerActivity = true)
        {
            var mapping = appEngine.ModuleMapping;

            // A fresh root starts the double-back-to-exit count from zero.
            ResetBackClickCounter();

            IAppModule module = null;

            if (appEngine.IsLogged)
            {
                InnerCompleteApplicationSetupLoadingRemoteData();

                module = mapping.GetModule(mapping.RootLoggedModule.Name);
            }
            else
            {
                module = mapping.GetModule(mapping.RootAnonymousModule.Name);
            }

            GoTo(module, mainPage: true, registerActivity: registerActivity);

            // Runs as soon as GoTo returns, and GoTo may hand the page opening to a starter
            // sequence or a main-thread dispatch, so this call need not wait for the page to
            // appear.
            module.DisposeRootPage();

            // Called last, after the message action may have been added to the same manager above.
            appEngine.AsyncActionManager.StartDelayed();
        }

        /// <summary>
        /// Reloads user info only when the auth service reports it invalid. When messaging is
        /// active in the configuration, it queues a server message fetch named "Messages" instead
        /// of running it now.
        /// </summary>
        private void InnerCompleteApplicationSetupLoadingRemoteData()
        {
            if (!appEngine.AuthService.IsValidUserInfo)
            {
                appEngine.AuthService.LoadUserInfo();
            }

            if (Config.ConfigData.Message.Active)
            {
                // Stays null, so the same null delay goes both to the fetch call and to the queued
                // action.
                TimeSpan? delay = null;

                appEngine.AsyncActionManager.Add(() =>
                {
                    appEngine.PushMessageManager.GetMessagesFromServerAsync(delay: delay);
                }, "Messages", delay);
            }
        }

        /// <summary>
        /// The name-based overloads resolve the module from the mapping and forward to the
        /// IAppModule overload, leaving mainPage, openAsModal and registerActivity at their
        /// defaults.
        /// </summary>
        public void GoTo(string appModuleName,
            bool master,
            DinamicRunModuleOptions runOptions = null)
        {
            GoTo(appEngine.ModuleMapping.GetModule(appModuleName),
                master: master,
                runOptions: runOptions);
        }

        public void GoTo(string appModuleName,
            DinamicRunModuleOptions runOptions)
        {
            GoTo(appEngine.ModuleMapping.GetModule(appModuleName),
                runOptions: runOptions);
        }

        public void GoTo(string appModuleName)
        {
            GoTo(appEngine.ModuleMapping.GetModule(appModuleName));
        }

        /// <summary>
        /// True from the moment a module open starts until its page has been shown or pushed; while
        /// true, further module GoTo calls are dropped with a warning. The overloads that take a
        /// Func&lt;Page&gt; neither check nor set it.
        /// </summary>
        public bool OpenInProgress { get; private set; }
        /// <summary>
        /// Opens a module: claims OpenInProgress, attaches fresh run options, then either runs the
        /// module starter's action sequence first or goes straight to GoToDirect. GoToDirect is
        /// told not to re-check the flag because this method has already set it.
        /// </summary>
        public void GoTo(IAppModule appModule,
            bool master = false,
            DinamicRunModuleOptions runOptions = null,
        bool mainPage = false,
        bool openAsModal = false,
        bool registerActivity = true)
        {
            try
            {
                if (OpenInProgress)
                {
                    logger.Warn(() => "GoTo in progress, stop this!");
                    return;
                }
                else
                {
                    OpenInProgress = true;
                }

                // Options are created lazily, but RunOptions are overwritten on every call, so
                // options from an earlier open do not carry over; a null runOptions becomes an
                // empty DinamicRunModuleOptions.
                if (appModule.ModuleOptions == null)
                    appModule.ModuleOptions = new AppModuleOptions();

                appModule.ModuleOptions.RunOptions = runOptions ?? new DinamicRunModuleOptions();

                if (appModule.ModuleStarter != null)
                {
                    var starter = appModule.ModuleStarter;
                    // The starter gets the same option objects as the module, so changes its
                    // actions make are visible when the module opens its root page.
                    starter.Options = appModule.ModuleOptions;
                    starter.RunOptions = appModule.ModuleOptions.RunOptions;

                    starter.ChangeLocalLocalizationCoordinate();

                    // Navigation happens in the sequence's completion callback, using the
                    // starter's own launch mode; the result passed to the callback is not
                    // inspected.
                    starter.StartActionSequence(starter.ChainLaunchMode, (result) =>
                    {
                        GoToDirect(appModule,
                            master,
                            checkOpenInProgress: false,
                            useAsMainPage: mainPage,
                            openAsModal: openAsModal,
                            registerActivity: registerActivity);
                    });
                }
                else
                {
                    GoToDirect(appModule,
                        master,
                        checkOpenInProgress: false,
                        useAsMainPage: mainPage,
                        openAsModal: openAsModal,
                        registerActivity: registerActivity);
                }
            }
            catch (Exception e)
            {
                // The error is logged and sent to both tracking channels, then the flag is
                // released so later navigation is not blocked.
                Logger.Instance?.Action((log) =>
                {
                    log.Error(() => "Error in AppEngine.Navigation.GoTo(...) with AppModule", e, true);
                    log.TrackAzureError(() => "Error in AppEngine.Navigation.GoTo(...) with AppModule", e);
                    log.TrackAnalyticsError(() => "Error in AppEngine.Navigation.GoTo(...) with AppModule", e);
                });

                OpenInProgress = false;
            }
        }

        /// <summary>
        /// Shows the module's root page. openAsModal presents it modally and useAsMainPage replaces
        /// MainPage. Otherwise the target depends on MainPage: push onto a navigation page, swap or
        /// push in a flyout detail, or replace MainPage when it is neither. The non-modal branches
        /// clear OpenInProgress when their work ends, also when OpenRootPage returns null.
        /// </summary>
        protected void GoToDirect(IAppModule appModule,
            bool master,
            bool checkOpenInProgress,
            bool useAsMainPage,
            bool openAsModal,
            bool registerActivity)
        {
            try
            {
                // checkOpenInProgress is false when called from GoTo, which has already set the
                // flag.
                if (checkOpenInProgress && OpenInProgress)
                {
                    logger.Warn(() => "GoTo in progress, stop this!");
                    return;
                }
                else
                {
                    OpenInProgress = true;
                }

                if (registerActivity)
                {
                    // The analytics view event is recorded with the module name before the page is
                    // opened.
                    appEngine.AnalyticsManager.RegisterActivity(AnalyticsTraceTypes.ViewIn, appModule.Name);
                }

                if (openAsModal)
                {
                    // The root page is built on the calling thread; only the modal presentation
                    // and the flag release are dispatched. GoToModal queues its own push, so the
                    // flag can be cleared before the modal actually appears.
                    var _page = appModule.OpenRootPage();

                    AppEngine.BeginInvokeOnMainThread(() =>
                    {
                        GoToModal(() => _page);

                        OpenInProgress = false;
                    });

                    return;
                }

                AppEngine.BeginInvokeOnMainThread(async () =>
                {
                    ResetBackClickCounter();

                    if (useAsMainPage)
                    {
                        var page = appModule.OpenRootPage();

                        if (page != null)
                        {
                            // The page is wrapped only when the module asks for it and the page is
                            // not already a navigation or flyout container, so later pushes from
                            // GoTo(Func<Page>) have a navigation stack to land on.
                            if (appModule.ForceNavigationIfMainPage
                            && page is not CustomNavigationPage && page is not NavigationPage && page is not FlyoutPage)
                            {
                                logger.Info(() => "Main page is not IconNavigationPage: trasformation");

                                var nav = new CustomNavigationPage(page);
                                Designer.OnPlatform.Designer.SetupStatusBar(nav);
                                MainPage = nav;
                            }
                            else
                            {
                                MainPage = page;
                            }
                        }

                        // A null root page leaves MainPage unchanged; the flag is still released.
                        OpenInProgress = false;
                    }
                    else
                    {
                        if (MainPage is CustomNavigationPage nav && nav != null)
                        {
                            var page = appModule.OpenRootPage();

                            if (page != null)
                            {
                                // The flag is released in a continuation after the push task
                                // completes, whether the push succeeded or failed.
                                await nav.PushAsync(page)
                                    .ContinueWith((x) =>
                                    {
                                        OpenInProgress = false;
                                    });
                            }
                            else
                            {
                                OpenInProgress = false;
                            }
                        }
                        else if (MainPage is NavigationPage nnav && nnav != null)
                        {
                            var page = appModule.OpenRootPage();

                            if (page != null)
                            {
                                await nnav.PushAsync(page)
                                    .ContinueWith((x) =>
                                    {
                                        OpenInProgress = false;
                                    });
                            }
                            else
                            {
                                OpenInProgress = false;
                            }
                        }
                        else if (MainPage is FlyoutPage flyoutPage && flyoutPage != null)
                        {
                            // Inside a flyout, a logout module performs its logout with false
                            // instead of showing a page.
                            if (appModule is ILogoutModule)
                            {
                                var logoutModule = appModule as ILogoutModule;
                                logoutModule.DoLogout(false);

                                OpenInProgress = false;
                            }
                            else
                            {
                                // master replaces the whole detail with a new navigation page;
                                // otherwise the page is pushed onto the current detail stack.
                                if (master)
                                {
                                    var page = appModule.OpenRootPage();

                                    if (page != null)
                                    {
                                        // A page that becomes the new detail root gets its
                                        // back-button override turned off.
                                        if (page is IEnableBackButtonOverride enableBackButtonOverride)
                                        {
                                            enableBackButtonOverride.EnableBackButtonOverride = false;
                                        }

                                        AppEngine.BeginInvokeOnMainThread(() =>
                                        {
                                            // The old detail is captured before replacement so
                                            // that its pages can be cleaned up after the switch.
                                            var oldPage = flyoutPage.Detail;

                                            var newNav = new CustomNavigationPage(page);
                                            Designer.OnPlatform.Designer.SetupStatusBar(newNav);
                                            flyoutPage.Detail = newNav;

                                            // Cleanup waits 500 ms after the new detail is set.
                                            // ToList takes a snapshot because RemovePage changes
                                            // NavigationStack during the loop. Disposal and
                                            // removal each have their own catch, so a failing page
                                            // is logged and the loop moves on to the next one.
                                            AppEngine.AsyncAction(TimeSpan.FromMilliseconds(500), () =>
                                            {
                                                foreach (var p in oldPage.Navigation.NavigationStack.ToList())
                                                {
                                                    try
                                                    {
                                                        if (p is IDisposable)
                                                        {
                                                            try
                                                            {
                                                                ((IDisposable)p).Dispose();
                                                            }
                                                            catch (Exception)
                                                            {
                                                                logger.Warn(() => $"Error in Dispose page {p.GetType().Name}");
                                                            }
                                                        }

                                                        oldPage.Navigation.RemovePage(p);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        logger.Warn(() => $"Error in Navigation.RemovePage {p.GetType().Name}");
                                                    }
                                                }
                                            });
                                        });
                                    }

                                    // This branch releases the flag without waiting for the queued
                                    // detail swap or the delayed cleanup.
                                    OpenInProgress = false;
                                }
                                else
                                {
                                    var page = appModule.OpenRootPage();

                                    if (page != null)
                                    {
                                        // The detail is cast to CustomNavigationPage, so a detail
                                        // of any other type makes the cast throw.
                                        await ((CustomNavigationPage)flyoutPage.Detail).PushAsync(page)
                                            .ContinueWith((x) =>
                                            {
                                                OpenInProgress = false;
                                            });
                                    }
                                    else
                                    {
                                        OpenInProgress = false;
                                    }
                                }

                                // Runs after either the master or the push branch, closing the
                                // flyout menu.
                                flyoutPage.IsPresented = false;
                            }
                        }
                        else
                        {
                            // Any other MainPage has no stack to push onto, so the root page
                            // simply replaces it.
                            var page = appModule.OpenRootPage();

                            if (page != null)
                            {
                                MainPage = page;
                            }

                            OpenInProgress = false;
                        }
                    }
                });
            }
            catch (Exception e)
            {
                Logger.Instance?.Action((log) =>
                {
                    log.Error(() => "Error in GoToDirect with AppModule", e, true);
                    log.TrackAzureError(() => "Error in GoToDirect with AppModule", e);
                    log.TrackAnalyticsError(() => "Error in GoToDirect with AppModule", e);
                });

                OpenInProgress = false;
            }
        }

        #region Page
        /// <summary>
        /// With a starter, the page factory runs only after the starter's sequence completes in
        /// Async mode; without one, navigation happens at once.
        /// </summary>
        public void GoTo(Func<Page> fpage, PageStarter starter)
        {
            if (starter == null)
            {
                GoTo(fpage);
                return;
            }

            starter.StartActionSequence(ActionChainLaunchMode.Async, (result) =>
            {
                GoTo(fpage);
            });
        }

        /// <summary>
        /// Pushes a page built by the factory onto whatever stack MainPage offers. The factory
        /// itself is invoked inside the main-thread dispatch, and a null factory or null page only
        /// logs a warning.
        /// </summary>
        public void GoTo(Func<Page> fpage)
        {
            // Pushes onto a navigation page are not animated; the flyout detail push below passes
            // true instead.
            var animated = false;

            AppEngine.BeginInvokeOnMainThread(async () =>
            {
                ResetBackClickCounter();

                var page = fpage?.Invoke();

                if (page is null)
                {
                    logger.Warn(() => "Goto to null page!!!");
                    return;
                }

                // Tells pages that track how they were presented that this is a normal push, the
                // counterpart of GoToModal setting true.
                if (page is ICheckModal modalPage)
                {
                    modalPage.IsOpenedAsModal = false;
                }

                // Sets the back-button text that points back to this page to empty.
                NavigationPage.SetBackButtonTitle(page, string.Empty);

                if (MainPage is CustomNavigationPage nav)
                {
                    await nav.PushAsync(page, animated);
                }
                else if (MainPage is NavigationPage nnav)
                {
                    await nnav.PushAsync(page, animated);
                }
                else if (MainPage is FlyoutPage flyoutPage)
                {
                    // The flyout detail is expected to be a NavigationPage; any other detail type
                    // makes the cast throw.
                    await ((NavigationPage)flyoutPage.Detail).Navigation.PushAsync(page, true);

                    flyoutPage.IsPresented = false;
                }
                else
                {
                    MainPage = page;
                }

                // OnOpenAsync runs on a separate Task started after the push; the task is neither
                // awaited nor observed, so the dispatched work finishes without waiting for it.
                if (page is IWithOpenAsyncPage openAsyncPage)
                {
                    logger.Info(() => "Execute OnOpenAsync method of CHILD page");

                    var task = new Task(() =>
                    {
                        openAsyncPage.OnOpenAsync();
                    });

                    task.Start();
                }
            });
        }
        #endregion

        #region Modal
        /// <summary>
        /// The response callback is attached only when the module implements IWithResponseService
        /// for the same Result type; otherwise it is dropped. The module then opens through GoTo
        /// with openAsModal, so it is subject to the OpenInProgress guard.
        /// </summary>
        public void GoToModal<Result>(string appModuleName,
            Action<Result> actionOnResponse = null,
            bool master = false,
            DinamicRunModuleOptions runOptions = null)
        {
            var module = appEngine.ModuleMapping.GetModule(appModuleName);

            if (module is IWithResponseService<Result> responsableModule)
            {
                responsableModule.ServiceResponse = actionOnResponse;
            }

            GoTo(module,
                master: master,
                runOptions: runOptions,
                openAsModal: true);
        }

        /// <summary>
        /// As with GoTo, a starter defers presentation until its Async sequence completes.
        /// </summary>
        public void GoToModal(Func<Page> fpage,
            PageStarter starter = null,
            bool animated = true)
        {
            if (starter == null)
            {
                GoToModal(fpage, animated);
                return;
            }

            starter.StartActionSequence(ActionChainLaunchMode.Async, (result) =>
            {
                GoToModal(fpage, animated);
            });
        }

        public void GoToModal(Func<Page> fpage)
        {
            GoToModal(fpage, true);
        }

        /// <summary>
        /// The factory runs on the caller's thread, before any dispatch. The back-button override
        /// is turned off and the page is marked as modal before the duplicate check.
        /// </summary>
        public void GoToModal(Func<Page> fpage, bool animated)
        {
            var page = fpage();

            if (page is IEnableBackButtonOverride enableBackButtonOverride)
            {
                enableBackButtonOverride.EnableBackButtonOverride = false;
            }

            if (page is ICheckModal modalPage)
            {
                modalPage.IsOpenedAsModal = true;
            }

            // Blocks stacking two modals of the same type name. For example, with a page of type X
            // at index 0, opening another X only logs a warning, while a page of type Y is pushed
            // above it. Only the topmost entry is compared.
            if (ModalPagesPipe.Any() && ModalPagesPipe.First().GetType().Name == page.GetType().Name)
            {
                logger.Warn(() => $"Page '{page.GetType().Name}' just in modal pipe");

                return;
            }

            AppEngine.BeginInvokeOnMainThread(async () =>
            {
                // The pipe entry is added on the main thread just before the push, so CurrentPage
                // and IsOnRoot see the modal while it is still animating in.
                ModalPagesPipe.Insert(0, page);

                // Every modal is wrapped in a new CustomNavigationPage, which is pushed through
                // the navigation of MainPage or, for a flyout, of its detail.
                var standardPage = new CustomNavigationPage(page);
                Designer.OnPlatform.Designer.SetupStatusBar(standardPage);

                if (MainPage is CustomNavigationPage nav)
                {
                    await nav.Navigation.PushModalAsync(standardPage, animated);
                }
                else if (MainPage is NavigationPage nnav)
                {
                    await nnav.Navigation.PushModalAsync(standardPage, animated);
                }
                else if (MainPage is FlyoutPage flyoutPage)
                {
                    await ((NavigationPage)flyoutPage.Detail).Navigation.PushModalAsync(standardPage, animated);
                }
                else
                {
                    await MainPage.Navigation.PushModalAsync(standardPage, animated);
                }
            });
        }
        #endregion

        /// <summary>
        /// Reports the topmost modal first: while ModalPagesPipe has entries, index 0 is returned
        /// with IsModal true. Otherwise, for a navigation page Page is its current page but Type is
        /// the navigation page's own type. For a flyout, the detail's current page is used and Type
        /// matches that page.
        /// </summary>
        public CurrentPageInfo CurrentPage
        {
            get
            {
                if (ModalPagesPipe.LastOrDefault() != null)
                {
                    var page = ModalPagesPipe.FirstOrDefault();

                    return new CurrentPageInfo(page, true, page.GetType());
                }

                if (MainPage is CustomNavigationPage nav) return new CurrentPageInfo(nav.CurrentPage, false, nav.GetType());
                if (MainPage is NavigationPage nnav) return new CurrentPageInfo(nnav.CurrentPage, false, nnav.GetType());
                if (MainPage is FlyoutPage flyout)
                {
                    var detail = flyout.Detail;
                    var pg = detail;

                    if (detail is NavigationPage npg)
                    {
                        pg = npg.CurrentPage;
                    }

                    return new CurrentPageInfo(pg, false, pg.GetType());
                }

                return new CurrentPageInfo(MainPage, false, MainPage.GetType());
            }
        }

        /// <summary>
        /// Reads and writes the running application's MainPage, so every assignment here swaps the
        /// app's whole page tree.
        /// </summary>
        public Page MainPage
        {
            get
            {
                return appEngine.CurrentApp.MainPage;
            }
            set
            {
                appEngine.CurrentApp.MainPage = value;
            }
        }

        /// <summary>
        /// Any open modal means not on root. A navigation stack, or a flyout detail's stack, counts
        /// as root when it holds at most one page: Count 1 gives true and Count 2 gives false. Any
        /// other MainPage is treated as root.
        /// </summary>
        public bool IsOnRoot()
        {
            if (ModalPagesPipe.Any())
            {
                return false;
            }

            if (MainPage is NavigationPage nav)
            {
                return (nav.Navigation.NavigationStack.Count > 1) ? false : true;
            }
            else if (MainPage is FlyoutPage flyoutPage)
            {
                return (flyoutPage.Detail.Navigation.NavigationStack.Count > 1) ? false : true;
            }

            return true;
        }

        /// <summary>
        /// Counts consecutive back presses on an exitable root page; navigation resets it to zero.
        /// </summary>
        public int BackClickCounter { get; private set; }

        /// <summary>
        /// Increments first, then compares. With value 2, the first press gives 1 and returns
        /// false, and the second gives 2 and returns true.
        /// </summary>
        public bool ClickOnExitWithoutNavigate(int value)
        {
            BackClickCounter++;

            if (BackClickCounter >= value)
            {
                return true;
            }

            return false;
        }

        internal void ResetBackClickCounter()
        {
            BackClickCounter = 0;
        }

        /// <summary>
        /// Returns true whatever branch runs, including on platforms other than Android.
        /// </summary>
        public bool BackButtonAction()
        {
            // The hardware back button is handled only on Android
            if (AppPlatform.Android)
            {
                if (!IsOnRoot())
                {
                    // Engine pages decide for themselves through their GoBackIf or
                    // ModalCloseAsyncIf; carousel pages only have GoBackIf. Other pages are popped
                    // directly with GoBack.
                    if (CurrentPage.Page is ContentPageEngine contentPageEngine)
                    {
                        if (CurrentPage.IsModal)
                        {
                            contentPageEngine.ModalCloseAsyncIf();
                        }
                        else
                        {
                            contentPageEngine.GoBackIf();
                        }

                        return true;
                    }
                    else if (CurrentPage.Page is CarouselPageEngine carouselPageEngine)
                    {
                        carouselPageEngine.GoBackIf();
                        return true;
                    }
                    else if (CurrentPage.Page is TabbedPageEngine tabbedPageEngine)
                    {
                        if (CurrentPage.IsModal)
                        {
                            tabbedPageEngine.ModalCloseAsyncIf();
                        }
                        else
                        {
                            tabbedPageEngine.GoBackIf();
                        }

                        return true;
                    }

                    GoBack();

                    return true;
                }
                else if (CurrentPage.CanExit)
                {
                    bool value = ClickOnExitWithoutNavigate(2);

                    if (value)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            PlatformHelper.Instance.CloseApplication();
                        });
                    }

                    if (BackClickCounter == 1)
                    {
                        // A toast failure is logged and tracked but does not change the press
                        // count.
                        try
                        {
                            DialogService.Instance.Toast.Show(I18n.Translate("TOAST_KILL_APP"), TimeSpan.FromSeconds(3));
                        }
                        catch (Exception e)
                        {
                            logger.Action(log =>
                            {
                                log.Error(() => "Error in open toast", e, true);
                                log.TrackAzureError(() => "Error in open toast", e);
                                log.TrackAnalyticsError(() => "Error in open toast", e);
                            });
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs through AppEngine.AsyncAction and then the main thread, so it returns before the
        /// modal is closed. The pop goes through the navigation of MainPage, or of the flyout
        /// detail, matching where GoToModal pushed.
        /// </summary>
        public void ModalCloseAsync(Action<object> afterClose = null, object vm = null)
        {
            AppEngine.AsyncAction(() =>
            {
                AppEngine.BeginInvokeOnMainThread(async () =>
                {
                    if (MainPage is CustomNavigationPage navPage)
                    {
                        await navPage.Navigation.PopModalAsync();
                    }
                    else if (MainPage is NavigationPage nnavPage)
                    {
                        await nnavPage.Navigation.PopModalAsync();
                    }
                    else if (MainPage is FlyoutPage flyPage)
                    {
                        await ((NavigationPage)flyPage.Detail).Navigation.PopModalAsync();
                    }
                    else
                    {
                        await MainPage.Navigation.PopModalAsync();
                    }

                    // The top pipe entry is removed only after the pop completes; afterClose then
                    // receives vm, which may be null.
                    ModalPagesPipe.RemoveAt(0);

                    if (afterClose != null)
                    {
                        afterClose(vm);
                    }
                });
            });
        }

        /// <summary>
        /// A null predicate means close; a false result leaves the modal open.
        /// </summary>
        public void ModalCloseAsyncIf(Func<bool> funcCanClose, Action<object> afterClose = null, object vm = null)
        {
            logger.Debug(() => $"Invoke ModalCloseAsyncIf method on page {GetType().Name}");

            var close = funcCanClose != null ? funcCanClose.Invoke() : true;

            logger.Debug(() => $"CanClose = {close}");

            if (close)
            {
                ModalCloseAsync(afterClose, vm);
            }
        }

        /// <summary>
        /// A null predicate permits going back. The result stays in GoBackPermitted until
        /// GoBackPermit, GoBackPermitReset or another call changes it, and the pop goes through the
        /// engine's Navigation instance.
        /// </summary>
        public void GoBackIf(Func<bool> funcCanGoBack)
        {
            logger.Debug(() => $"Invoke GoBackIf method on page {GetType().Name}");

            GoBackPermitted = funcCanGoBack != null ? funcCanGoBack.Invoke() : true;

            logger.Debug(() => $"CanGoBack = {GoBackPermitted}");

            if (GoBackPermitted)
            {
                appEngine.Navigation.GoBack();
            }
        }

        /// <summary>
        /// Last back-permission decision. It starts false, can be set to true by GoBackIf,
        /// GoBackPermit or GoBack with always, and is reset by GoBackPermitReset or a false
        /// GoBackIf result.
        /// </summary>
        public bool GoBackPermitted { get; private set; } = false;

        public void GoBackPermitReset()
        {
            GoBackPermitted = false;
        }

        public void GoBackPermit()
        {
            GoBackPermitted = true;
        }

        /// <summary>
        /// A modal is closed instead of popped, and toRoot is not used in that case.
        /// </summary>
        public void GoBackAlways(bool toRoot = false)
        {
            if (CurrentPage.IsModal)
            {
                ModalCloseAsync();
            }
            else
            {
                GoBack(toRoot, always: true);
            }
        }

        /// <summary>
        /// always sets GoBackPermitted to true first. With toRoot, the pop-to-root is queued on the
        /// main thread before the single pop queued below, and neither pop is awaited.
        /// </summary>
        public void GoBack(bool toRoot = false, bool always = false)
        {
            if (always)
            {
                GoBackPermit();
            }

            if (toRoot)
            {
                GoBackToRoot();
            }

            AppEngine.BeginInvokeOnMainThread(() =>
            {
                ResetBackClickCounter();

                // Only a NavigationPage main page or a flyout detail is popped here; the detail
                // must be a NavigationPage for the cast.
                if (MainPage is NavigationPage nav)
                {
                    nav.PopAsync();
                }
                else if (MainPage is FlyoutPage fly)
                {
                    ((NavigationPage)fly.Detail).PopAsync();
                }
                else
                {
                    logger.Warn(() => "No page to GoBack!");
                }
            });
        }

        /// <summary>
        /// Permits going back and returns to the root in one call.
        /// </summary>
        public void GoBackToRootAlways()
        {
            GoBack(toRoot: true, always: true);
        }

        /// <summary>
        /// Pops to the root of MainPage's stack or of the flyout detail's stack; modal pages are
        /// not touched.
        /// </summary>
        public void GoBackToRoot()
        {
            AppEngine.BeginInvokeOnMainThread(async () =>
            {
                ResetBackClickCounter();

                if (MainPage is NavigationPage nav)
                {
                    await nav.PopToRootAsync();
                }
                else if (MainPage is FlyoutPage fly)
                {
                    await ((NavigationPage)fly.Detail).PopToRootAsync();
                }
                else
                {
                    logger.Warn(() => "No page to GoBack!");
                }
            });
        }
    }
}
