/*
 * Base view model for a panel hosted in a ContentView. Each time ShowPanel is set to true it calls
 * OnPanelShow, and subclasses also provide the appearing and disappearing actions.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel
{
    public abstract class SetupViewModelBase<T> : ViewModelBase, ISetup where T: ContentView
    {
        protected readonly T Content;
        public SetupViewModelBase(T content)
        {
            Content = content;
        }
        public virtual bool ShowPanel { get => this.BindingGet<bool>(); set { this.BindingSet(value); if (value is true) { OnPanelShow(); } } }
        public abstract  void OnPanelShow();

        public abstract void OnAppearingAction();
        public abstract void OnDisappearingAction();
    }

}
