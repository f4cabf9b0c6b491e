/*
 * Logout module that fills the IAppModule contract without any page: OpenRootPage returns null,
 * IsRootPageCreated always reports true and DisposeRootPage does nothing. Its real work is
 * DoLogout. DoLogout asks the subclass hook BeforeLogout and, if the hook agrees or force is set,
 * disposes every mapped module and then starts the authentication service's logout. The name is
 * fixed, and the configuration is cached after the first lookup.
 */
using MobileFramework.Configuration.Module;
using MobileFramework.Core.StandardPage;
using MobileFramework.Engine.Picture;
using MobileFramework.Log;
using System;
using System.Reflection;
using Xamarin.Forms;

namespace MobileFramework.Engine.Module
{
	public abstract class LogoutModuleBase : ILogoutModule, IAppModule
	{
		public static readonly string NAME = "sys-logout";

		private AppModuleConfig _moduleConfig;

		/// <summary>
		/// Metodo chiamato prima di effettuare il completamento del logout.
		/// </summary>
		/// <returns>TRUE procede altrimenti esce</returns>
		public abstract bool BeforeLogout();

		public AppModuleOptions ModuleOptions { get; set; }

		/// <summary>
		/// Get model configuration
		/// </summary>
		/// <param name="dafaultNamespace"></param>
		/// <returns></returns>
		public AppModuleConfig GetModuleConfig(string dafaultNamespace)
		{
			if (this._moduleConfig == null)
			{
				this._moduleConfig = AppModuleConfig.GetInstance(GetType().GetTypeInfo().Assembly, dafaultNamespace, this.Name);
			}
			return this._moduleConfig;
		}

		public bool IsRootPageCreated => true;

		public string Name => NAME;

		public IPicture Picture { get; set; }

		public void DisposeRootPage()
		{
		}

		/// <summary>
		/// Defaults to false here, while AppModuleBase defaults it to true.
		/// </summary>
		public bool ForceNavigationIfMainPage { get; set; }

		public Action<object> BeforeOpenRootPage { get; set; }
		public AppModuleStarter SetupModuleStarter { private get; set; }

		public AppModuleStarter ModuleStarter => SetupModuleStarter;

		/// <summary>
		/// Do effectife application Logout.
		/// </summary>
		/// <param name="force"></param>
		public void DoLogout(bool force = false)
		{
			Logger.Instance.Info(() => "Do logout");
			// BeforeLogout is evaluated first even when force is true, so its side effects always
			// happen; force only overrides a false result.
			if (this.BeforeLogout() || force)
			{
				// Modules are disposed before logout starts.
				AppEngine.Instance.ModuleMapping.DisposeAll();
				AppEngine.Instance.AuthService.ExecuteLogoutAsync();

			}
			else
			{
				Logger.Instance.Info(() => "Application logout aborted by application code");
			}
		}

		public Page OpenRootPage() => null;
	}
}
