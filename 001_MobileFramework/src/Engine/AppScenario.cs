/*
 * Flags that report whether Config.Platform.Scenario equals the Google, Huawei or Apple scenario,
 * evaluated on each access.
 */
using MobileFramework.Configuration;

namespace MobileFramework.Engine
{
    public static class AppScenario
    {
        public static bool Google => Config.Platform.Scenario == Scenario.Google;

        public static bool Huawei => Config.Platform.Scenario == Scenario.Huawei;

        public static bool Apple => Config.Platform.Scenario == Scenario.Apple;
    }
}
