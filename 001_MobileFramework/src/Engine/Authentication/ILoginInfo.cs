using MobileFramework.Utility;
using System.Collections.Generic;

namespace MobileFramework.Engine.Authentication
{
    /// <summary>
    /// The credentials of the current and of the last login (LoginInfo).
    /// </summary>
    public interface ILoginInfo
    {
        string Username { get; }
        string Password { get; }
        Dictionary<string, object> Custom { get; }
        string LastUsername { get; }
        DateTimeUTC LastLogin { get; }
        Dictionary<string, object> LastCustom { get; }
    }

    /// <summary>
    /// Marker of the app's own user data kept beside UserInfoStandard.
    /// </summary>
    public interface IUserInfoCustom
    {
    }

    /// <summary>
    /// A login form: what AuthService.DoLogin reads.
    /// </summary>
    public interface IWithCredentialViewModel
    {
        string Username { get; }
        string Password { get; }
        bool Autologin { get; }
        Dictionary<string, object> Custom { get; }
    }

    /// <summary>
    /// A change-password form: what AuthService.DoChangePassword reads.
    /// </summary>
    public interface IWithChangePasswordViewModel
    {
        int IdentityKey { get; }
        string Username { get; }
        string OldPassword { get; }
        string NewPassword { get; }
    }
}
