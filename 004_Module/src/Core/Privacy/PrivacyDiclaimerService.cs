using MobileFramework.Engine.Module;
using System.Reflection;

namespace Module.Core.Privacy
{
    /// <summary>
    /// Privacy disclaimer per il modulo privacy object di MobileFramework.
    /// </summary>
    public class PrivacyDiclaimerService : PrivacyDisclaimerModuleBase
    {
        /// <summary>
        /// Points the module starter at this module's resources, so the notice loads its text from
        /// the Localization strings.
        /// </summary>
        public PrivacyDiclaimerService() : base()
        {
            SetupModuleStarter = new AppModuleStarter(typeof(Module.Resources.Localization), null);
        }  

        /// <summary>
        /// Sorgente informativa.
        /// </summary>
        public override string? SourcerUrl => "https://privacy.vendor.example/Quasania/";

    }
}
