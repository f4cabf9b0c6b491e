/*
 * Password-change module whose root page is ChangePasswordPage, which receives the button design
 * and icon color as ModuleOptions map entries. The starter's Initialize reads from the logged-in
 * user whether changes are locked. That flag drives LockRootPageOpen, so OpenRootPage runs the
 * before-open hook, which shows the alert and loads user info, and then returns no page. Callers
 * can set an action for a successful change and name the module to land on.
 */
using MobileFramework.Configuration;
using MobileFramework.Configuration.Design;
using MobileFramework.Core.StandardPage;
using MobileFramework.Core.StandardPage.Password;
using MobileFramework.Engine.Service;
using MobileFramework.Engine.Utility;
using MobileFramework.Localization;
using System;
using Xamarin.Forms;

namespace MobileFramework.Engine.Module
{
	public class PasswordChangeService : AppModuleBase, IPasswordChangeModule, ILockRootPageOpen
	{
		public static readonly string NAME = "sys-passwordChange";
		public bool ChangeNotPossible { get; private set; }
		private Action action;

		public PasswordChangeService(string landingAppModuleName, ThemeDataButton buttonDesign, Color actionIconColor) : base(typeof(ChangePasswordPage), NAME)
		{
			this.ModuleOptions.AddMapValue("buttonDesign", buttonDesign);
			this.ModuleOptions.AddMapValue("actionIconColor", actionIconColor);
			LandingAppModuleName = landingAppModuleName;
			this.SetupModuleStarter = new Engine.Module.AppModuleStarter(null)
			{
				Initialize = list =>
				{
					// If no user info is loaded, ChangeNotPossible keeps its previous value, which
					// starts as false.
					if (appEngine.AuthService.UserInfo != null)
					{
						ChangeNotPossible = appEngine.AuthService.UserInfo.LockChangePassword;
					}

				}}
				;
			this.OnBeforeOpenRootPage = options =>
			{
				if (ChangeNotPossible)
				{
					DialogService.Instance.Alert(I18n.Translate("TITLE_CHANGE_PASSWORD"), I18n.Translate("MESSAGE_PASSWORD_CHANGE_NOT_POSSIBLE"));
				}

				// Runs whether or not a change is possible.
				if (!appEngine.AuthService.UserInfoLoaded)
				{
					appEngine.AuthService.LoadUserInfo();
				}

			};
		}

		/// <summary>
		/// The setter ignores values; the lock always follows ChangeNotPossible.
		/// </summary>
		public bool LockRootPageOpen { get => ChangeNotPossible; set { } }

		public string LandingAppModuleName { get; private set; }
		public Action CompleteWithSuccessAction => action;
		public void SetCompleteWithSuccessAction(Action action)
		{
			this.action = action;
		}
	}
}
