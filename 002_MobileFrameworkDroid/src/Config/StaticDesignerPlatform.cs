/*
 * Android implementation of the static designer platform contract; both members have empty bodies,
 * so calling them has no effect.
 */
using FormsPlugin.Iconize;
using MobileFramework.Config;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Application = Android.App.Application;

namespace MobileFramework.Droid.Config {
	[Preserve(AllMembers = true)]
	public class StaticDesignerPlatform : IStaticDesignerPlatform {
		public void CompleteAction() {
			
		}

        public void SetupStatusBar(NavigationPage page) {
            
        }
	}
}
