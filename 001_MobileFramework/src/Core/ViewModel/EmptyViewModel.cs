/*
 * Minimal concrete view model for a Dummy page that adds nothing to its base.
 */
using MobileFramework.Core.StandardPage;
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel
{
    public class EmptyViewModel : ContentPageViewModelBase<Dummy>
    {
        public EmptyViewModel(Dummy page) : base(page)
        {
        }
    }
}
