/*
 * Authentication contract covering login, logout, token validation, password change, permissions,
 * menu and user info. Before hooks receive a CancelToken together with a string or ILoginInfo, and
 * After hooks receive ILoginInfo or nothing; all six are set-only. DoLogin and DoChangePassword
 * take view models, while ExecuteChangePasswordAsync takes the user id, names and passwords
 * directly.
 */
using static MobileFramework.Engine.Authentication.DTO.LoginDTO;
using MobileFramework.Engine.Utility;
using MobileFramework.Http.Authenticator;
using System;
using System.Collections.Generic;

namespace MobileFramework.Engine.Authentication;

public interface IAuthService
{
    bool DisableAutoChangePassword { get; set; }

    string AccessToken { get; }
    string TokenType { get; }

    IAuthenticator Authenticator { get; }

    ILoginInfo LoginInfo { get; }

    MobileMenuRoot Menu { get; set; }

    /// <summary>
    /// GetStaticMenu maps an ILoginOutputDTO to a MobileMenuRoot.
    /// </summary>
    Func<ILoginOutputDTO, MobileMenuRoot> GetStaticMenu { get; }

    bool IsPermitted(string moduleName);
    bool AddPermission(string permission);
    bool RemovePermission(string permission);

    bool IsAuthenticated { get; }
    /// <summary>
    /// MenuLevel defaults to level 0.
    /// </summary>
    List<MobileMenuNode> MenuLevel(int level = 0);
    bool IsMenuChanged { get; }

    void OnChangeUsernameActions(string username);

    void DoLogin(IWithCredentialViewModel vm, Action<string> onError, bool useDialog = true);
    void ExecuteLoginAsync();

    Action<string, CancelToken> BeforeLogin { set; }
    Action<ILoginInfo> AfterLogin { set; }

    Action<string, CancelToken> BeforeValidateToken { set; }
    Action<ILoginInfo> AfterValidateToken { set; }

    Action<ILoginInfo, CancelToken> BeforeLogout { set; }
    Action AfterLogout { set; }

    void DoLogout(bool force);
    void ExecuteLogoutAsync();

    /// <summary>
    /// In both password-change methods, master defaults to false and onError to null.
    /// </summary>
    void DoChangePassword(IWithChangePasswordViewModel vm, string landingAppModuleName, Action<string> onError = null, bool master = false);
    void ExecuteChangePasswordAsync(int userId, string userName, string oldPassword, string newPassword, string landingAppModuleName, Action<string> onError = null, bool master = false);
    void RegisterChangedPassword(string username, string password);

    bool IsValidUserInfo { get; }

    bool UserInfoLoaded { get; }
    UserInfoStandard UserInfo { get; }

    void LoadUserInfo(bool useProgress = false);

    /// <summary>
    /// onValid is required, and onError defaults to null.
    /// </summary>
    void ExecuteValidateTokenAsync(Action onValid, Action onError = null);

    void ValidateCachedDataAndStartNavigation();

    /// <summary>
    /// Registered actions take an ActionChainController, the same parameter type as the loader
    /// delegate in IDataController.
    /// </summary>
    void RegisterActionOnChangeUser(Action<ActionChainController> action);
}
