/*
 * An empty IUserInfoCustom that UserInfoStandard.Flush installs as the reset value.
 */
namespace MobileFramework.Engine.Authentication
{
    public class UserInfoCustomEmpty : IUserInfoCustom
    {
    }
}
