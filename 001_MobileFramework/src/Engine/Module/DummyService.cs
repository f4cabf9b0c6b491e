/*
 * Placeholder module whose root page is NotImplemented; the parameterless and options-only
 * constructors use the fixed NAME, and the others take a name from the caller.
 */
using MobileFramework.Core.StandardPage;

namespace MobileFramework.Engine.Module
{
	public class DummyService : AppModuleBase
	{
		public static readonly string NAME = "sys-dummy";

		public DummyService() : this((AppModuleOptions)null) { }
		public DummyService(AppModuleOptions option) : base(typeof(NotImplemented), NAME, option) { }
		public DummyService(string name, AppModuleOptions option) : base(typeof(Core.StandardPage.NotImplemented), name, option)
		{
		}
		public DummyService(string name) : base(typeof(Core.StandardPage.NotImplemented), name)
		{
		}

	}
}
