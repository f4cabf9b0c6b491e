/*
 * Module base whose root page is always FlyoutLayoutRootPage; it keeps the FlyoutLayoutOptions it
 * was built with as its Configurator.
 */
using MobileFramework.Core.StandardPage.FlyoutLayout;

namespace MobileFramework.Engine.Module
{
	public abstract class FlyoutLayoutModuleBase : AppModuleBase, IFlyoutLayoutConfigurator
	{
		public FlyoutLayoutModuleBase(FlyoutLayoutOptions options, string name) : base(typeof(FlyoutLayoutRootPage), name)
		{
			this.Configurator = options;
		}

		public FlyoutLayoutOptions Configurator { get; internal set; }
	}
}
