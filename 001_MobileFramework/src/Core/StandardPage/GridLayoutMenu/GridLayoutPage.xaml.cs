/*
 * Shows a grid menu built from the root level of the user's menu nodes, and runs startup work on
 * first display. The constructor casts the supplied module to IGridLayoutConfigurator and keeps
 * both that configurator and its Configurator delegate. DrawInterface calls the delegate with the
 * node code and node count on each width change, then passes the options to GridMenuDesigner. On
 * first appearance the page queues a version check and, after the configured delay, may navigate
 * to an autorun service or run a custom action. The paired view model drives the toolbar icons and
 * turns cell taps into navigation.
 */
using MobileFramework.App.Version;
using MobileFramework.Configuration;
using MobileFramework.Core.Utility.Designer;
using MobileFramework.Core.ViewModel;
using MobileFramework.Engine;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Log;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.PushMessage;
using MobileFramework.Engine.Service;
using MobileFramework.Engine.TypeEnum;
using MobileFramework.Localization;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage.GridLayoutMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GridLayoutPage : ContentPageEngine
    {
        private readonly AppVersionHelper appVersionHelper;
        private readonly IAuthService authService;
        private readonly GridLayoutViewModel vm;
        private readonly GridMenuDesigner<GridLayoutPage> menuDesigner;
        private readonly Func<int, int, GridLayoutOptions> gridLayoutOptions;
        private readonly IGridLayoutConfigurator config;

        public GridLayoutPage(IAppModule service)
        {
            this.authService = appEngine.AuthService;
            this.appVersionHelper = new AppVersionHelper(this);

            NavigationPage.SetBackButtonTitle(this, "");

            InitializeComponent();

            // The view model is created before menuDesigner because the designer receives it as an
            // argument.
            this.BindingContext = vm = new GridLayoutViewModel(this);

            try
            {
                // If the module does not implement the interface, the as-cast yields null and
                // reading Configurator throws. The exception is logged, and config and
                // gridLayoutOptions stay null.
                this.config = service as IGridLayoutConfigurator;
                this.gridLayoutOptions = config.Configurator;
            }
            catch (Exception exc)
            {
                logger.Error(() => "Check service for GridLayoutPage: not implement IGridLayoutConfigurator", exc, true);
            }

            this.menuDesigner = new GridMenuDesigner<GridLayoutPage>(this, this.menuContainer, this.mainContainer, vm);
        }

        protected override void OnBadgeUpdate(BadgeBox badge)
        {
            // Copies the badge icon into the bound property so the notification toolbar icon
            // refreshes.
            this.vm.IconNotificationAlert = badge.Icon;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();


            // Hides the loading dialog through AppEngine.AsyncAction each time the page appears,
            // not only the first time.
            AppEngine.AsyncAction(() =>
            {
                DialogService.Instance.Loading.Hide();
            });
        }

        protected override void OnAppearingFirstTime()
        {
            base.OnAppearingFirstTime();

            // Queued under the name "CheckNewVersion" with a zero delay passed to the check
            // itself.
            appEngine.AsyncActionManager.AddAndStartDealyed(() =>
            {
                appVersionHelper.CheckNewVersion4Main(TimeSpan.FromSeconds(0));
            },
            "CheckNewVersion");

            AutorunService();
        }

        protected override void DrawInterface(double width, double height, DisplayOrientation orientation, SizeAllocatedChangeFlag sizeAllocatedChangeFlag)
        {
            // Only width changes rebuild the grid. For example, WidthChanged|HeightChanged
            // rebuilds, while a height-only change does nothing.
            if ((sizeAllocatedChangeFlag & SizeAllocatedChangeFlag.WidthChanged) == SizeAllocatedChangeFlag.WidthChanged)
            {
                // Code 0 asks MenuLevel for the top level of the menu tree.
                int menuPahtNodeCode = 0;
                List<MobileMenuNode> pathNodeListSource = this.authService.MenuLevel(menuPahtNodeCode);
                GridLayoutOptions options = this.gridLayoutOptions(menuPahtNodeCode, pathNodeListSource.Count);
                this.menuDesigner.BuildGridMenu(width, height, orientation, pathNodeListSource, options);

                // The page title is replaced only when the options supply one; otherwise the
                // current title is kept.
                if (options.Title != null)
                {
                    Title = options.Title;
                }
            }
        }

        private void AutorunService()
        {
            // After AutorunDelay, the service check and the custom action run independently: the
            // action runs even when no service is launched.
            AppEngine.AsyncAction(this.config.AutorunDelay, () =>
            {
                string name = this.config.AutorunServiceName;
                if (CheckService(name))
                {
                    logger.Info(() => $"[AUTORUN] service with name '{name}'");
                    // The counter rises before navigation and lives on the configurator. With
                    // AutorunLaunchOnlyOne set, the first run goes from 0 to 1, and every later
                    // CheckService call returns false.
                    this.config.AutorunCounter++;
                    appEngine.Navigation.GoTo(name);
                }

                if (this.config.AutorunAction != null)
                {
                    logger.Info(() => $"[AUTORUN] custom action");
                    this.config.AutorunAction();
                }
            });
        }

        /// <summary>
        /// The checks run in order: a blank name, the launch-once limit, presence in ModuleMapping,
        /// then the user's permission. Only the last two write a warning.
        /// </summary>
        private bool CheckService(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }

            if (this.config.AutorunLaunchOnlyOne && this.config.AutorunCounter > 0)
            {
                return false;
            }

            if (!appEngine.ModuleMapping.Contains(name))
            {
                logger.Warn(() => $"[AUTORUN] service with name '{name}', not found in mapping");
                return false;
            }

            if (!appEngine.AuthService.IsPermitted(name))
            {
                logger.Warn(() => $"[AUTORUN] service with name '{name}', not permitted for logger user");
                return false;
            }

            return true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }


    public class GridLayoutViewModel : GridMenuViewModelBase<GridLayoutPage>
    {
        public GridLayoutViewModel(GridLayoutPage page) : base(page)
        {
            // The refresh icon is shown exactly when the notification icon is hidden, so one
            // toolbar slot holds one of the two.
            IsNotificationAlertVisible = Config.ConfigData.Message.Active;
            IsRefreshVisible = !IsNotificationAlertVisible;
        }

        public bool IsRefreshVisible
        {
            get => BindingGet<bool>();
            set => BindingSet<bool>(value);
        }

        public bool IsNotificationAlertVisible
        {
            get => BindingGet<bool>();
            set => BindingSet<bool>(value);
        }

        public string IconNotificationAlert
        {
            get => BindingGet<string>();
            set => BindingSet<string>(value);
        }

        public Command MessagesCommand => BindedCommand(() => AppEngine.Instance.Navigation.GoTo(MessageListService.NAME));

        /// <summary>
        /// Cells bound to a module navigate to it; any other cell shows an alert with its row and
        /// column.
        /// </summary>
        public override void GridCellTapEvent(GridCellInfo cellInfo)
        {
            if (cellInfo.AppModule != null)
                appEngine.Navigation.GoTo(cellInfo.AppModule);
            else
                DialogService.Instance.Alert("Developer alert", $"Tap gesture recognized: row={cellInfo.Row}, col={cellInfo.Column}");
        }
    }
}
