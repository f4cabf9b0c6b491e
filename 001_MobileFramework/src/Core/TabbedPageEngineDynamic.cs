/*
 * Defines two abstract tab page bases, one on the carousel engine and one on the content engine,
 * with the same behaviour. On appearing they have an IDynamicTabViewModel binding context run
 * IsFilledOutBefore with a configured index before the base steps. On disappearing they have it
 * save temporary data first.
 */
using MobileFramework.Core.ViewModel;

namespace MobileFramework.Core
{
    public abstract class TabbedPageEngineDynamicTabCarusel : CarouselPageEngine, ITabPage
    {
        protected IDynamicTabViewModel vm;
        protected readonly int IndexCheckFilledOutBefore;

        public TabbedPageEngineDynamicTabCarusel(int index, int? indexFilledOutBefore = null) : base()
        {
            this.TabIndex = index;
            // Defaults to the tab's own index: (2) checks index 2, while (2, 1) checks index 1.
            this.IndexCheckFilledOutBefore = indexFilledOutBefore ?? index;

            EnableBackButtonOverride = false;
        }

        protected override void OnAppearing()
        {
            // Runs before base.OnAppearing, so the check precedes the view model's OnAppearing
            // hooks.
            if (this.BindingContext is IDynamicTabViewModel vm)
            {
                vm.IsFilledOutBefore(this.IndexCheckFilledOutBefore);
            }

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Saved before the base handler runs.
            if (this.BindingContext is IDynamicTabViewModel vm)
            {
                vm.SaveTemporaryData();
            }

            base.OnDisappearing();
        }
    }

    public abstract class TabbedPageEngineDynamicTabPage : ContentPageEngine, ITabPage
    {
        protected IDynamicTabViewModel vm;

        protected readonly int IndexCheckFilledOutBefore;

        public TabbedPageEngineDynamicTabPage(int index, int? indexFilledOutBefore = null) : base()
        {
            this.TabIndex = index;
            // Same defaulting as the carousel variant: without a second argument the check uses
            // the tab's own index.
            this.IndexCheckFilledOutBefore = indexFilledOutBefore ?? index;

            EnableBackButtonOverride = false;
        }

        protected override void OnAppearing()
        {
            if (this.BindingContext is IDynamicTabViewModel vm)
            {
                vm.IsFilledOutBefore(this.IndexCheckFilledOutBefore);
            }

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            if (this.BindingContext is IDynamicTabViewModel vm)
            {
                vm.SaveTemporaryData();
            }

            base.OnDisappearing();
        }
    }
}
