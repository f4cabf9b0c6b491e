/*
 * Logout module whose BeforeLogout clears the root page of a home module, looked up by name in the
 * engine's module map, and always lets logout go on.
 */
using MobileFramework.Log;
using System.Linq;

namespace MobileFramework.Engine.Module
{
	public class LogoutService : LogoutModuleBase
	{
		public readonly string ModuleHomeName;

		public LogoutService(string moduleHomeName)
		{
			ModuleHomeName = moduleHomeName;
		}
		public override bool BeforeLogout()
		{
			if (!string.IsNullOrWhiteSpace(ModuleHomeName))
			{
				Logger.Instance.Debug(() => "Search module (home) with name '" + ModuleHomeName + "' for dispose");

				// The first match is used; a blank name or no match disposes nothing.
				var hh = AppEngine.Instance.ModuleMapping.ModuleMap.Values.Where(x => x.Name == ModuleHomeName).FirstOrDefault();
				hh?.DisposeRootPage();
			}
			return true;
		}
	}
}
