/*
 * Values start at 1, so default(Scenario) is 0, which matches no named member.
 */
namespace MobileFramework.Configuration;

public enum Scenario
{
    Apple = 1,
    Google = 2,
    Huawei = 3
}
