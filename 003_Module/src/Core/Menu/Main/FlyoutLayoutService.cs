/*
 * Declares the root flyout layout module under the name "sys-root", plus a descriptor whose
 * factory passes the options captured by its constructor to each new FlyoutLayoutService it
 * builds.
 */
using MobileFramework.Core.StandardPage.FlyoutLayout;
using MobileFramework.Engine.Module;

namespace Module.Core.Menu.Main
{
    public class FlyoutLayoutService : FlyoutLayoutModuleBase
    {
        public static readonly string NAME = "sys-root";

        public FlyoutLayoutService(FlyoutLayoutOptions options) : base(options, FlyoutLayoutService.NAME)
        {
        }
    }

    public class FlyoutLayoutServiceDescriptor : ServiceDescriptorBase
    {
        public FlyoutLayoutServiceDescriptor(FlyoutLayoutOptions options) : base()
        {
            // Each call of this lambda creates a new module from the same captured options.
            this.Service = () => { return new FlyoutLayoutService(options); };
            this.Name = FlyoutLayoutService.NAME;
        }
    }
}
