/*
 * Password-recovery module with a fixed name whose root page is RecoveryPasswordPage; the button
 * design is passed in the options map under "buttonDesign", and the starter's Initialize step does
 * nothing.
 */
using MobileFramework.Configuration;
using MobileFramework.Configuration.Design;
using MobileFramework.Core.StandardPage;
using MobileFramework.Core.StandardPage.Password;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Utility;
using Xamarin.Forms;

namespace MobileFramework.Engine.Module
{
	public class PasswordRecoveryService : AppModuleBase
	{
		public static readonly string NAME = "app-recoveryPassword";
		public PasswordRecoveryService(ThemeDataButton buttonDesign) : base(typeof(RecoveryPasswordPage), NAME)
		{
			this.ModuleOptions.AddMapValue("buttonDesign", buttonDesign);
			this.SetupModuleStarter = new Engine.Module.AppModuleStarter(null)
			{
				Initialize = list =>
				{
				}
			};
		}



	}
}
