/*
 * Values 0 to 7 are implicit; LoginError is 9, so no member has value 8.
 */
namespace MobileFramework.Engine.Analytics;

public enum AnalyticsTraceTypes
{
    Undefined,
    Login,
    Logout,
    AppInactive,
    AppActive,
    ViewIn,
    ViewOut,
    Custom,
    LoginError = 9,
    Error = 10,
    Localization = 11,
    Upgrade = 12
}
