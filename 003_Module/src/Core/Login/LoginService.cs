/*
 * Defines the login module, which opens LoginPage under the name "app-login", and a descriptor
 * that exposes it. Both read the shared NAME constant, so the descriptor's name always matches the
 * module's own. The descriptor's factory builds a new LoginService on each call.
 */
using MobileFramework.Configuration;
using MobileFramework.Engine.Module;
using MobileFramework.Localization;
using Xamarin.Forms;
using MobileFramework.Engine.Service;

namespace Module.Core.Login
{
    public class LoginService : AppModuleBase
    {
        public static readonly string NAME = "app-login";

        public LoginService() : base(typeof(LoginPage), LoginService.NAME)
        {
            // The starter gets the module's resource type for localization, and its Initialize
            // step is an empty lambda.
            this.SetupModuleStarter = new AppModuleStarter(typeof(Module.Resources.Localization))
            {
                Initialize = chain => {}
            };
        }
    }

    public class LoginServiceDescriptor : ServiceDescriptorBase
    {
        public LoginServiceDescriptor() : base()
        {
            this.Service = () => { return new LoginService(); };
            this.Name = LoginService.NAME;
        }
    }
}
