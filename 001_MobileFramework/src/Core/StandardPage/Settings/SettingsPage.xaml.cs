/*
 * Builds the settings screen from the engine's settings composition on its first appearance, one
 * panel per entry. Each entry's view type is created, and the panel is kept only when its binding
 * context is an ISetup whose ShowPanel is true. Kept panels are added to the container in
 * composition order and recorded in contentList, so the page can notify them when it disappears.
 * An entry that throws is replaced by an ErrorSetupView, so one broken panel does not stop the
 * rest.
 */
using MobileFramework.Configuration;
using MobileFramework.Core.ViewModel;
using MobileFramework.Engine;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Service;
using MobileFramework.Localization;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPageEngine, IAppExitDisabled
    {
        private readonly SettingsViewModel vm;
        private readonly SettingsComposition settingsComposition;
        /// <summary>
        /// Holds only the contexts of panels that were actually added, so OnDisappearing notifies
        /// exactly the visible panels.
        /// </summary>
        private readonly List<ISetup> contentList;

        public SettingsPage(ISettingsService service) : base(service)
        {
            InitializeComponent();
            BindingContext = vm = new SettingsViewModel(this);

            settingsComposition = appEngine.SettingsComposition;

            contentList = new List<ISetup>();

            vm.InitOpenAppSettings();
        }

        protected override void OnAppearingFirstTime()
        {
            base.OnAppearingFirstTime();
            // When the module allows only anonymous use, entries without AllowAnonymous are
            // skipped; the return below ends just that entry's lambda, not the whole loop.
            bool onlyAnonymous = ((ISettingsService)Module).OnlyAnonymous;
            logger.Debug(() => $"Building settings page");

            settingsComposition.Composition.ForEach(bean =>
            {
                try
                {
                    if (onlyAnonymous && !bean.AllowAnonymous)
                    {
                        return;
                    }

                    // Needs a parameterless constructor on the view type; a failing constructor or
                    // a type that is not a ContentView throws and lands in the catch.
                    ContentView panel = (ContentView)Activator.CreateInstance(bean.SettingViewType);
                    if (panel != null)
                    {
                        object context = panel.BindingContext;
                        // Panels whose context is not ISetup are neither shown nor tracked.
                        if (context is ISetup vm)
                        {
                            logger.Debug(() => $"Settings panel '{vm.GetType().Name}' is {(vm.ShowPanel ? "ACTIVE" : "OFF")}");
                            if (vm.ShowPanel)
                            {
                                myContentContainer.Children.Add(panel);
                                contentList.Add(vm);

                                vm.OnAppearingAction();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    logger.Error(() => $"Exception in open content view '{bean.SettingViewType.Name}'", e);
                    // The placeholder takes the failed panel's place in the container's order.
                    ErrorSetupView content = new ErrorSetupView(bean.SettingViewType.Name, "has an error!");
                    myContentContainer.Children.Add(content);
                }
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            foreach (ISetup vm in contentList)
            {
                vm.OnDisappearingAction();
            }
        }
    }
}
