/*
 * Built-in module with the fixed name sys-log-history whose root page is LogHistoryPage, using
 * default options.
 */
using MobileFramework.Core.StandardPage;
using MobileFramework.Core.StandardPage.Log;

namespace MobileFramework.Engine.Module
{
	public class LogHistoryService : AppModuleBase
	{
		public static readonly string NAME = "sys-log-history";

		public LogHistoryService() : base(typeof(LogHistoryPage), NAME)
		{
		}
	}
}
