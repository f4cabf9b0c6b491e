/*
 * Manages the app's login session. It logs a user in against a token endpoint and keeps the access
 * token, token type, login info and menu in local storage. It also builds the HTTP authenticator
 * that later requests use. At start-up, LoadFromStorage fills these values and
 * ValidateCachedDataAndStartNavigation asks the server whether the stored token is still valid;
 * the result is either opening the user's data context, retrying with auto-login, or a local
 * logout. Login, logout and token checks offer Before hooks that can stop the operation through a
 * CancelToken, and After hooks that run on success. UI steps are moved to the main thread with
 * AppEngine.BeginInvokeOnMainThread, while server replies arrive in HttpRestRequest callbacks.
 */
using MobileFramework.Configuration;
using MobileFramework.Database.EntityService;
using MobileFramework.DataController;
using MobileFramework.Engine.Analytics;
using static MobileFramework.Engine.Authentication.DTO.ChangePasswordDTO;
using static MobileFramework.Engine.Authentication.DTO.LoginDTO;
using static MobileFramework.Engine.Authentication.DTO.VerifyTokenDTO;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Service;
using MobileFramework.Engine.Utility;
using MobileFramework.Http;
using MobileFramework.Http.Authenticator;
using MobileFramework.Http.Output.DTO;
using MobileFramework.Localization;
using MobileFramework.Log;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobileFramework.Engine.Authentication
{
    public class AuthService : IAuthService
    {
        #region Fields

        /// <summary>
        /// Group name written with both stored token records, auth.token and auth.token.type.
        /// </summary>
        private const string GROUP_AUTH = "auth";

        protected readonly AppEngine appEngine;

        /// <summary>
        /// Built lazily by the Authenticator getter and cleared by ResetAuthenticator whenever the
        /// token or password changes, so the next read rebuilds it from current values.
        /// </summary>
        protected IAuthenticator httpAuthenticator;

        /// <summary>
        /// Starts true so the first menu read counts as a change; set true whenever the menu is
        /// replaced or dropped, and cleared by MenuLevel.
        /// </summary>
        public bool IsMenuChanged { get; protected set; } = true;

        protected readonly AddressHelper AddressHelper;

        protected readonly LoginInfo loginInfo;

        /// <summary>
        /// Actions added through RegisterActionOnChangeUser, run in sequence when a login switches
        /// to a different user.
        /// </summary>
        private readonly ActionChain onChangeUserChain;

        #endregion

        #region Constructor

        public AuthService(AppEngine appEngine,
            Func<ILoginOutputDTO, MobileMenuRoot> getStaticMenu)
        {
            Logger.Instance.Debug(() => $"AuthService costructor");

            this.appEngine = appEngine;
            this.AddressHelper = appEngine.AddressHelper;
            // The login info is created over the same engine and later gets the same storage map
            // as the token in LoadFromStorage.
            loginInfo = new LoginInfo(appEngine);
            onChangeUserChain = new ActionChain();
            if (getStaticMenu != null)
            {
                GetStaticMenu = getStaticMenu;
            }
        }

        #endregion

        public string AccessToken { get; private set; }

        public string TokenType { get; private set; }

        /// <summary>
        /// Null when appEngine is null; the storage methods below dereference it without a check,
        /// so they need an engine.
        /// </summary>
        protected Database.Controller.IAppContextController AppController => appEngine?.DatabaseContextCollection.AppController;

        /// <summary>
        /// Sets or clears the token pair in memory and in the dictionary store. The cached
        /// authenticator is dropped first so the next Authenticator read uses the new values. A
        /// null, empty or whitespace token clears both properties and deletes both keys, then
        /// saves. Otherwise each key is replaced through DeleteAndInsert; for example ("abc",
        /// "bearer") stores auth.token=abc and auth.token.type=bearer.
        /// </summary>
        protected void AccessTokenUpdate(string accessToken, string tokenType)
        {
            Database.Entity.v2.DictionaryEntity record;
            ResetAuthenticator();
            if (string.IsNullOrWhiteSpace(accessToken))
            {
                AccessToken = null;
                TokenType = null;
                AppController.DictionaryContext((service) =>
                {
                    service.DeleteByKey("auth.token", false);
                    service.DeleteByKey("auth.token.type", false);
                    service.SaveChanges(true, true);
                });
                return;
            }
            AppController.DictionaryContext((service) =>
            {
                // The properties are assigned inside the storage callback, next to the writes of
                // the same values.
                AccessToken = accessToken;
                record = new Database.Entity.v2.DictionaryEntity("auth.token", accessToken, GROUP_AUTH);
                service.DeleteAndInsert(record, null);
                TokenType = tokenType;
                record = new Database.Entity.v2.DictionaryEntity("auth.token.type", tokenType, GROUP_AUTH);
                service.DeleteAndInsert(record, null);
            });
        }

        public ILoginInfo LoginInfo => loginInfo;

        private MobileMenuRoot _menu;

        /// <summary>
        /// Every assignment, including null at logout, is written to the menu cache;
        /// LoadFromStorage sets the backing field directly so loading the cache does not write it
        /// back.
        /// </summary>
        public MobileMenuRoot Menu
        {
            get => _menu;
            set
            {
                _menu = value;
                MobileMenuRoot.CacheSave(_menu);
            }
        }

        /// <summary>
        /// Matching ignores case: with "Orders.View" in the list, IsPermitted("orders.view") is
        /// true. With no menu there are no permissions.
        /// </summary>
        public bool IsPermitted(string permission)
        {
            if (Menu == null)
                return false;
            return Menu.PermissionList.Contains(permission, StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Creates an empty menu when none exists, then adds the permission once and saves the
        /// cache. Returns true only when the permission was added. No comparer is passed to
        /// Contains here, unlike IsPermitted.
        /// </summary>
        public bool AddPermission(string permission)
        {
            if (Menu == null) Menu = new MobileMenuRoot();
            if (!Menu.PermissionList.Contains(permission))
            {
                Menu.PermissionList.Add(permission);
                Menu.CacheSave();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the permission was found and removed, saving the cache
        /// afterwards; returns false when there is no menu or no match.
        /// </summary>
        public bool RemovePermission(string permission)
        {
            if (Menu == null)
                return false;
            if (Menu.PermissionList.Contains(permission))
            {
                Menu.PermissionList.Remove(permission);
                Menu.CacheSave();
                return true;
            }
            return false;
        }

        public UserInfoStandard UserInfo { get; protected set; }

        /// <summary>
        /// Uses an exact type comparison: a UserInfoCustomEmpty instance counts as not loaded, but
        /// a type derived from it would count as loaded.
        /// </summary>
        public bool UserInfoLoaded => (UserInfo != null) && (UserInfo.GetType() != typeof(UserInfoCustomEmpty));

        public bool DisableAutoChangePassword { get; set; }

        /// <summary>
        /// Only checks that a token is held; whether the server still accepts it is checked by the
        /// validate methods.
        /// </summary>
        public bool IsAuthenticated => !string.IsNullOrEmpty(AccessToken);

        public void RegisterActionOnChangeUser(Action<ActionChainController> action)
        {
            onChangeUserChain.AddAction(action);
        }

        public Func<ILoginOutputDTO, MobileMenuRoot> GetStaticMenu { get; private set; }

        /// <summary>
        /// Returns null when not authenticated. Otherwise it builds and caches an authenticator
        /// chosen by TokenType, matched without regard to case. "bearer" and "querystring" wrap the
        /// access token. "basic" uses the stored username and password and yields null when either
        /// is empty. A null or unknown token type leaves the cache null, so null is returned and
        /// the next read tries again.
        /// </summary>
        public IAuthenticator Authenticator
        {
            get
            {
                if (IsAuthenticated)
                {
                    if (httpAuthenticator == null)
                    {
                        if (TokenType != null)
                        {
                            if (TokenType.Equals("bearer", StringComparison.OrdinalIgnoreCase))
                            {
                                if (string.IsNullOrEmpty(AccessToken)) return null;
                                httpAuthenticator = new BearerAuthenticator(AccessToken);
                            }
                            else if (TokenType.Equals("basic", StringComparison.OrdinalIgnoreCase))
                            {
                                if (string.IsNullOrEmpty(loginInfo.Username) || string.IsNullOrEmpty(loginInfo.Password)) return null;
                                httpAuthenticator = new BasicAuthenticator(loginInfo.Username, loginInfo.Password);
                            }
                            else if (TokenType.Equals("querystring", StringComparison.OrdinalIgnoreCase))
                            {
                                httpAuthenticator = new QueryStringAuthenticator(AccessToken);
                            }
                        }
                    }
                    return httpAuthenticator;
                }
                return null;
            }
        }

        protected void ResetAuthenticator()
        {
            httpAuthenticator = null;
        }

        /// <summary>
        /// Reads the auth dictionary entries into a map. A missing key leaves the token or type
        /// null, because TryGetValue outputs null for a string on a miss. ToDictionary throws if a
        /// key appears twice. Login info loads its own fields from the same map, and the menu comes
        /// from its cache.
        /// </summary>
        public IAuthService LoadFromStorage()
        {
            Logger.Instance.Info(() => "AuthService load data from storage");
            var dictionary = AppController.DictionaryContext(
                (service) => service.GetAuthenticationList())
                .ToDictionary((i) => i.Key, (i) => i.Value);
            dictionary.TryGetValue("auth.token", out var authToken);
            AccessToken = authToken;
            dictionary.TryGetValue("auth.token.type", out var authTokenType);
            TokenType = authTokenType;
            loginInfo.LoadFromStorage(dictionary);
            _menu = MobileMenuRoot.CacheLoad();
            return this;
        }

        /// <summary>
        /// Runs on the main thread. With a stored token, validation and navigation run behind the
        /// loading dialog; without one, the app goes straight to root and traces device
        /// information.
        /// </summary>
        public void ValidateCachedDataAndStartNavigation()
        {
            AppEngine.BeginInvokeOnMainThread(() =>
            {
                if (IsAuthenticated)
                {
                    DialogService.Instance.Loading.StartTaskWithWaiting(InnerValidateAccessTokenAndNavigateAsync());
                }
                else
                {
                    appEngine.Navigation.GoToRoot(true);
                    appEngine.AnalyticsManager.TraceDeviceAndUserInformationAsync();
                }
            });
        }

        /// <summary>
        /// True only when user info exists for the username that login info currently holds; the
        /// names are compared with ==, so case matters.
        /// </summary>
        public bool IsValidUserInfo => (UserInfo != null) && (UserInfo.UserName == loginInfo.Username);

        /// <summary>
        /// Called from login when the username differs from the last one. Pending push messages are
        /// flushed first. The registered chain then runs in Pipe mode with an empty completion
        /// callback, so its result is not used.
        /// </summary>
        public void OnChangeUsernameActions(string username)
        {
            Logger.Instance.Info(() => "Execute custom action on username change");
            appEngine.PushMessageManager.FlushMessagesAndReset();
            onChangeUserChain.StartActionSequence.Invoke(ActionChainLaunchMode.Pipe, (result) => { });
        }

        /// <summary>
        /// Clears IsMenuChanged on every call, even without a menu. The loop returns an empty list
        /// only when Root is null. Otherwise it breaks once actualLevel passes level, and the whole
        /// Root list is returned for any level. For example, level 2 with a non-null Root counts
        /// actualLevel up to 3, breaks and returns Root.
        /// </summary>
        public List<MobileMenuNode> MenuLevel(int level = 0)
        {
            IsMenuChanged = false;
            if (Menu == null) return new List<MobileMenuNode>();
            var madeList = Menu.Root;
            var actualLevel = 0;
            while (true)
            {
                if (madeList == null) return new List<MobileMenuNode>();
                if (level < actualLevel) break;
                actualLevel++;
            }
            return Menu.Root;
        }

        /// <summary>
        /// Interactive login: the view model's credentials are copied into login info and stored
        /// after a successful reply.
        /// </summary>
        public void DoLogin(IWithCredentialViewModel vm, Action<string> onError, bool useDialog = true)
        {
            ExecuteLoginAwaited(vm, onError, useDialog);
        }

        /// <summary>
        /// Login with the credentials already held in login info, without dialog or error callback;
        /// used for auto-login when a stored token is rejected.
        /// </summary>
        public void ExecuteLoginAsync()
        {
            ExecuteLoginAwaited(null, null, false);
        }

        /// <summary>
        /// Hooks set by the app. The Before hooks get a CancelToken and stop the operation when
        /// they set Cancel.
        /// </summary>
        public Action<string, CancelToken> BeforeLogin { protected get; set; }

        public Action<ILoginInfo> AfterLogin { protected get; set; }

        public Action<string, CancelToken> BeforeValidateToken { protected get; set; }

        public Action<ILoginInfo> AfterValidateToken { protected get; set; }

        public Action<ILoginInfo, CancelToken> BeforeLogout { protected get; set; }

        public Action AfterLogout { protected get; set; }

        protected void InnerUpdateLoginInfoAndUpdateStorage(ServerSettings serverSettings)
        {
            loginInfo.UpdateLoginInfoAndUpdateStorage(serverSettings);
        }

        protected void InnerUpdateCredentialOnStorage()
        {
            loginInfo.UpdateCredentialOnStorage();
        }

        /// <summary>
        /// Changes only the in-memory username; nothing is written to storage.
        /// </summary>
        [Obsolete("Utilizzato soltanto per necessità di @Ralridex")]
        protected void UnnerUpdateUsername(string username)
        {
            loginInfo.Username = username;
        }

        /// <summary>
        /// Copies credentials, the auto-login choice and custom fields from the view model into
        /// login info, in memory only.
        /// </summary>
        protected void UpdateLoginInfo(IWithCredentialViewModel vm)
        {
            loginInfo.Username = vm.Username;
            loginInfo.Password = vm.Password;
            loginInfo.AutoLogin = vm.Autologin;
            loginInfo.Custom = vm.Custom;
        }

        protected async virtual void ExecuteLoginAwaited(IWithCredentialViewModel vm, Action<string> onError, bool useDialog = false)
        {
            // Interactive when a view model is given. The flag decides whether credentials are
            // stored, whether failures go to onError or back to root, and whether the forced
            // password change may open.
            bool withGUID = vm != null;

            if (withGUID)
            {
                UpdateLoginInfo(vm);
            }

            var lang = TranslateExtension.Culture.Name;

            var environment = "mobile";

            // BeforeLogin gets the username; cancelling returns before the dialog is shown, so no
            // Hide is needed.
            if (BeforeLogin != null)
            {
                var cancelEvent = new CancelToken();
                BeforeLogin.Invoke(loginInfo.Username, cancelEvent);
                if (cancelEvent.Cancel)
                {
                    Logger.Instance.Warn(() => $"Exit from LOGIN from OnBeforeLogin event!");
                    return;
                }
            }

            if (useDialog)
            {
                DialogService.Instance.Loading.Show();
            }

            // Device id, app version, debug flag and simulator flag are sent as request headers
            // along with the form body.
            var request = new HttpRestRequest<LoginOutputDTO>(AddressHelper.RequestAuthUrl)
            { CheckAuthorizedFailed = false };
            request.AddRequestHeader("X-DeviceUUID", appEngine.AppDeviceInfo.DeviceUUId);
            request.AddRequestHeader("X-VersionNumber", appEngine.VersionManager.AppVersionNumber.ToString());
            request.AddRequestHeader("X-DevelopMode", Config.IsDebug.ToString());
            request.AddRequestHeader("X-Simulator", DeviceService.Instance.Simulator.ToString());

            // Form-encoded password grant. Username and password are URL-encoded, so "a b&c" is
            // sent as "a+b%26c"; language and environment are sent as they are.
            var data =
                "grant_type=password" +
                "&username=" + WebUtility.UrlEncode(loginInfo.Username) +
                "&password=" + WebUtility.UrlEncode(loginInfo.Password) +
                "&lng=" + lang +
                "&environment=" + environment;

            // Each custom entry is appended as key=value. Only the value is encoded, and a null
            // value is sent empty, for example "&pin=".
            if (loginInfo.Custom != null)
            {
                loginInfo.Custom.ForEach((x) =>
                {
                    data = $"{data}&{x.Key}={WebUtility.UrlEncode(x.Value?.ToString())}";
                });
            }

            // ResponseData can be present even when the result is not valid. The token, settings
            // and menu are therefore handled here, before validity is checked on the main thread.
            await request.DoPostAsync(data, Encoding.UTF8, "application/x-www-form-urlencoded", (result) =>
            {
                if (result.ResponseData != null)
                {
                    AccessTokenUpdate(result.ResponseData.Access_Token, result.ResponseData.Token_Type);
                    var settings = new ServerSettings(result.ResponseData.Settings);

                    // Compared before InnerUpdateLoginInfoAndUpdateStorage runs. A different user
                    // starts the change-user chain and drops the old user info.
                    if (loginInfo.Username != loginInfo.LastUsername)
                    {
                        OnChangeUsernameActions(loginInfo.LastUsername);
                        UserInfo = null;
                    }

                    InnerUpdateLoginInfoAndUpdateStorage(settings);
                    // Credentials are written to storage only for interactive logins.
                    if (withGUID)
                    {
                        InnerUpdateCredentialOnStorage();
                    }

                    // A menu that fails to parse is logged, and the previous menu, if any, is
                    // kept.
                    if (!string.IsNullOrWhiteSpace(result.ResponseData.Menus))
                    {
                        try
                        {
                            Menu = new MobileMenuRoot(result.ResponseData.Menus);
                            IsMenuChanged = true;
                            Logger.Instance.Debug(() => $"Menu parsed and saved on local storage!");
                        }
                        catch (Exception e)
                        {
                            Logger.Instance.Error(() => $"Error parsing menu json", e, false);
                        }
                    }

                    // Falls back to the menu built by the app when the server sent none or an
                    // empty one.
                    if ((Menu == null || Menu.IsEmpty) && GetStaticMenu != null)
                    {
                        // This is skipped when GetStaticMenu is null. The constructor leaves the
                        // property unset when no delegate is passed.
                        Menu = GetStaticMenu.Invoke(result.ResponseData);
                        Logger.Instance.Debug(() => $"Get static menu build in app!");
                        IsMenuChanged = true;
                    }
                }

                // Both the success and failure paths touch navigation and dialogs, so they run on
                // the main thread.
                AppEngine.BeginInvokeOnMainThread(() =>
                {
                    if (result.IsValid)
                    {
                        // Clears the mandatory password-change flag left by an earlier session
                        // before the user's data context opens.
                        FlushPreviousSessionData();
                        Logger.Instance.Info(() => $"Login success!");

                        appEngine.DatabaseContextCollection.OpenUserContext(loginInfo.Username);
                        AfterLogin?.Invoke(this.LoginInfo);
                        appEngine.Navigation.GoToRoot(false);
                        appEngine.AnalyticsManager.RegisterActivity(AnalyticsTraceTypes.Login, loginInfo.Username);
                        appEngine.AnalyticsManager.TraceDeviceAndUserInformationAsync();
                    }
                    else
                    {
                        Logger.Instance.Warn(() => $"Login not valid, exit with code {result.Code}");

                        // The forced password change opens only for code "4:7", only for
                        // interactive logins, and only when DisableAutoChangePassword is false.
                        // Other failures are traced as LoginError.
                        if ((result.Code == "4:7") && !DisableAutoChangePassword && withGUID)
                        {
                            appEngine.AnalyticsManager.TraceDeviceAndUserInformationAsync();
                            OpenChangePasswordMandatory();
                        }
                        else
                        {
                            // Analytics properties. Custom entries get a "custom-" prefix, so they
                            // cannot collide with the three fixed keys.
                            var properties = new Dictionary<string, string> {
                                {"username", loginInfo.Username},
                                {"code", result.Code},
                                {"message", result.Message }
                            };
                            if (loginInfo.Custom != null && loginInfo.Custom.Any())
                            {
                                loginInfo.Custom.ForEach((x) =>
                                {
                                    properties.Add($"custom-{x.Key}", x.Value?.ToString());
                                });
                            }
                            appEngine.AnalyticsManager.RegisterActivity(AnalyticsTraceTypes.LoginError, loginInfo.Username, properties);
                            // Interactive failures pass the server message to onError through
                            // AppEngine.AsyncAction; auto-login failures return to root as logged
                            // out.
                            if (withGUID)
                            {
                                if (onError != null)
                                {
                                    AppEngine.AsyncAction(() =>
                                    {
                                        onError.Invoke(result.Message);
                                    });
                                }
                            }
                            else
                            {
                                appEngine.Navigation.GoToRoot(true);
                            }
                        }
                    }

                    // Hidden after every outcome, matching the Show before the request.
                    if (useDialog)
                    {
                        DialogService.Instance.Loading.Hide();
                    }
                });
            });
        }

        /// <summary>
        /// Acts only when a change-password module is mapped. The flag is stored first, so a later
        /// start with a valid token reopens this module through the response manager. On success
        /// the module runs AfterLogin and returns to root.
        /// </summary>
        protected void OpenChangePasswordMandatory()
        {
            var moduleMapping = appEngine.ModuleMapping;
            if (moduleMapping.ChangePasswordModule != null)
            {
                loginInfo.SetChangePasswordMandatoryFlag(true);
                var vm = appEngine.ModuleMapping.GetModule(moduleMapping?.ChangePasswordModule.Name) as IPasswordChangeModule;
                vm.SetCompleteWithSuccessAction(() =>
                {
                    AfterLogin?.Invoke(LoginInfo);
                    appEngine.Navigation.GoToRoot(true);
                });
                appEngine.Navigation.GoTo(vm, true);
            }
        }

        /// <summary>
        /// Delegates to the mapped logout module and passes force on; does nothing when no module
        /// is mapped or it is not an ILogoutModule.
        /// </summary>
        public void DoLogout(bool force = true)
        {
            var logoutModuleDescriptor = AppEngine.Instance.ModuleMapping.LogoutModule;
            if (logoutModuleDescriptor != null)
            {
                var logoutModule = appEngine.ModuleMapping.GetModule(logoutModuleDescriptor.Name) as ILogoutModule;
                if (logoutModule != null)
                {
                    logoutModule.DoLogout(force);
                }
            }
        }

        /// <summary>
        /// Order matters: the hook may cancel, then the user's data context is swapped for one with
        /// no user, and the logout is traced. Server notice, local flush, AfterLogout and
        /// navigation then run through AppEngine.AsyncAction.
        /// </summary>
        public virtual void ExecuteLogoutAsync()
        {
            if (BeforeLogout != null)
            {
                var cancelEvent = new CancelToken();
                BeforeLogout.Invoke(this.LoginInfo, cancelEvent);
                if (cancelEvent.Cancel)
                {
                    Logger.Instance.Warn(() => $"Exit from LOGOUT from OnBeforeLogout event!");
                    return;
                }
            }

            // Closes the user's data context and reopens it with no user.
            appEngine.DatabaseContextCollection.CloseUserContext();
            appEngine.DatabaseContextCollection.OpenUserContext(null);

            // Traced here, before local user data is flushed.
            appEngine.AnalyticsManager.RegisterActivity(AnalyticsTraceTypes.Logout, loginInfo.Username);

            AppEngine.AsyncAction(() =>
            {
                var request = appEngine.HttpRequest<EmptyOutputDTO>(Config.ConfigData.Server.WebApi.System.SessionLogOff);
                request.CheckAuthorizedFailed = false;
                // The logoff callback only logs. Its task is not awaited, so the local logout
                // below goes ahead without waiting for the server.
                request.DoGetAsync((result) =>
                {
                    Logger.Instance.Info(() => $"Comunication logoff to remote server; response: {result.Status}");
                });

                Logger.Instance.Info(() => $"Explicit logout");
                LocalLogoutAndFlushUserData();
                AfterLogout?.Invoke();

                AppEngine.BeginInvokeOnMainThread(() =>
                {
                    appEngine.Navigation.GoToRoot(true);
                });
            });
        }

        /// <summary>
        /// onValid is invoked without a null check, so callers must pass it. Cancelling in the hook
        /// calls onError but does not log out. A rejected token calls onError at once, then after
        /// 100 ms logs out locally and returns to root on the main thread.
        /// </summary>
        public virtual void ExecuteValidateTokenAsync(Action onValid, Action onError = null)
        {
            if (BeforeValidateToken != null)
            {
                var cancelEvent = new CancelToken();
                BeforeValidateToken.Invoke(AccessToken, cancelEvent);
                if (cancelEvent.Cancel)
                {
                    Logger.Instance.Warn(() => $"Exit from VALIDATE TOKEN from OnBeforeValidateToken event!");
                    onError?.Invoke();
                    return;
                }
            }

            var request = appEngine.HttpRequest<VerifyTokenOutputDTO>(Config.ConfigData.Server.WebApi.System.SessionVerify);
            request.CheckAuthorizedFailed = false;
            DialogService.Instance.Loading.StartTaskWithWaiting(request.DoGetAsync((result) =>
            {
                if (result.IsValid)
                {
                    AfterValidateToken?.Invoke(LoginInfo);
                    onValid.Invoke();
                }
                else
                {
                    onError?.Invoke();
                    AppEngine.AsyncAction(TimeSpan.FromMilliseconds(100), () =>
                    {
                        AppEngine.BeginInvokeOnMainThread(() =>
                        {
                            Logger.Instance.Warn(() => $"Not found valid token; implicit logout");
                            LocalLogoutAndFlushUserData();
                            appEngine.Navigation.GoToRoot(true);
                        });
                    });
                }
            }));
        }

        /// <summary>
        /// Start-up path for a stored token. Without a cached menu, or when the hook cancels, it
        /// logs out locally without asking the server. Otherwise the response manager decides the
        /// outcome, and auto-login starts only after the request has completed.
        /// </summary>
        protected virtual async Task InnerValidateAccessTokenAndNavigateAsync()
        {
            if (Menu == null)
            {
                Logger.Instance.Warn(() => $"Not found valid menu; implicit logout");
                LocalLogoutAndFlushUserData();
                appEngine.Navigation.GoToRoot(true);
                return;
            }

            if (BeforeValidateToken != null)
            {
                var cancelEvent = new CancelToken();
                BeforeValidateToken.Invoke(AccessToken, cancelEvent);
                if (cancelEvent.Cancel)
                {
                    Logger.Instance.Warn(() => $"Exit from VALIDATE TOKEN from OnBeforeValidateToken event!");
                    LocalLogoutAndFlushUserData();
                    appEngine.Navigation.GoToRoot(true);
                    return;
                }
            }

            var request = appEngine.HttpRequest<VerifyTokenOutputDTO>(Config.ConfigData.Server.WebApi.System.SessionVerify);
            request.CheckAuthorizedFailed = false;
            // Set through ref by the response manager; the login runs after DoGetAsync finishes,
            // outside the callback.
            var continueWithAutologin = false;
            await request.DoGetAsync((result) =>
            {
                var isValid = result.IsValid;
                InnerValidateAccessTokenAndNavigateAsync_ResponseManager(ref isValid, ref continueWithAutologin);
            });
            if (continueWithAutologin)
            {
                ExecuteLoginAsync();
            };
        }

        /// <summary>
        /// Takes its flags by ref so the caller sees continueWithAutologin. isValid may be turned
        /// to false here.
        /// </summary>
        protected void InnerValidateAccessTokenAndNavigateAsync_ResponseManager(ref bool isValid, ref bool continueWithAutologin)
        {
            // VersionTracking.IsFirstLaunchForCurrentBuild is true on the first run after install
            // or update, so a token the server accepted is still dropped then.
            if (isValid && VersionTracking.IsFirstLaunchForCurrentBuild)
            {
                Logger.Instance.Warn(() => $"First launch of this build, ivalidate token");
                isValid = false;
            }
            if (isValid)
            {
                // Restores the username from the last stored one, so the user data context opens
                // for that user.
                loginInfo.Username = loginInfo.LastUsername;
                Logger.Instance.Info(() => $"Last access token is valid; it's the same user: '{loginInfo.Username}'");
                AfterValidateToken?.Invoke(LoginInfo);
                appEngine.DatabaseContextCollection.OpenUserContext(loginInfo.Username);
            }
            else
            {
                Logger.Instance.Warn(() => $"Previous access token not more valid; implicit logout");
                // With auto-login on, the stored credentials are retried after the local logout
                // instead of navigating.
                if (loginInfo.AutoLogin)
                {
                    continueWithAutologin = true;
                }
                LocalLogoutAndFlushUserData();
            }
            // When auto-login follows, navigation and tracing are left to that login's result.
            if (!continueWithAutologin)
            {
                AppEngine.BeginInvokeOnMainThread(() =>
                {
                    // A password change that was forced and not completed in an earlier session
                    // reopens here instead of the root page.
                    if (loginInfo.ChangePasswordMandatoryFlag)
                    {
                        OpenChangePasswordMandatory();
                    }
                    else
                    {
                        appEngine.Navigation.GoToRoot(true);
                    }
                });
                appEngine.AnalyticsManager.TraceDeviceAndUserInformationAsync();
            }
        }

        /// <summary>
        /// Clears the token and its stored keys, registers the logout in login info, and sets the
        /// menu to null. The menu setter caches the null. IsMenuChanged is set so menu readers
        /// rebuild. User info is dropped and the authenticator is reset.
        /// </summary>
        protected void LocalLogoutAndFlushUserData()
        {
            AccessTokenUpdate(null, null);
            loginInfo.RegisterLogout();

            Menu = null;
            IsMenuChanged = true;

            UserInfo = null;

            ResetAuthenticator();
        }

        /// <summary>
        /// Forwards the view model's identity key, username and both passwords.
        /// </summary>
        public void DoChangePassword(IWithChangePasswordViewModel vm, string landingAppModuleName, Action<string> onError = null, bool master = false)
        {
            ExecuteChangePasswordAsync(vm.IdentityKey, vm.Username, vm.OldPassword, vm.NewPassword, landingAppModuleName, onError, master);
        }

        /// <summary>
        /// The loading dialog waits on the POST. Errors go to onError; success stores the new
        /// password and then picks the next page on the main thread.
        /// </summary>
        public void ExecuteChangePasswordAsync(int userId, string userName, string oldPassword, string newPassword, string landingAppModuleName, Action<string> onError = null, bool master = false)
        {
            var data = new ChangePasswordInputDTO
            {
                Id = userId,
                UserName = userName,
                OldPassword = oldPassword,
                NewPassword = newPassword
            };

            var request = appEngine.HttpRequest<ChangePasswordOutputDTO>(Config.ConfigData.Server.WebApi.System.UpdatePassword);
            request.CheckAuthorizedFailed = false;
            DialogService.Instance.Loading.StartTaskWithWaiting(request.DoPostAsync(data, (result) =>

            {
                // A failed request or missing data reports the server message.
                if (!result.IsValid || result.ResponseData == null)
                {
                    onError?.Invoke(result.Message);
                    return;
                }
                var responseUpdatePasswordResponse = result.ResponseData.UpdatePasswordResponse;
                // A null UpdatePasswordResponse counts as success; only an explicit Success of
                // false reports its ErrorMessage.
                if (responseUpdatePasswordResponse != null && !responseUpdatePasswordResponse.Success)
                {
                    onError?.Invoke(responseUpdatePasswordResponse.ErrorMessage);
                    return;
                }

                // Done before navigation so a basic authenticator is rebuilt with the new
                // password.
                RegisterChangedPassword(data.UserName, data.NewPassword);
                AppEngine.BeginInvokeOnMainThread(() =>
                {
                    var moduleMapping = appEngine.ModuleMapping;
                    // A pending success action, such as the one set by
                    // OpenChangePasswordMandatory, is cleared before it is invoked, so it runs
                    // once.
                    if (appEngine.ModuleMapping.GetModule(moduleMapping?.ChangePasswordModule.Name) is IPasswordChangeModule vm && vm.CompleteWithSuccessAction != null)
                    {
                        Logger.Instance.Info(() => $"Change password success, execute custom action");
                        var action = vm.CompleteWithSuccessAction;
                        vm.SetCompleteWithSuccessAction(null);
                        action?.Invoke();
                    }
                    else
                    {
                        // Logged-in users go to the landing module; anonymous users go back to the
                        // previous page.
                        if (appEngine.IsLogged)
                        {
                            Logger.Instance.Info(() => $"Change password success, navigate to '{landingAppModuleName}'");
                            appEngine.Navigation.GoTo(landingAppModuleName, master);
                        }
                        else
                        {
                            Logger.Instance.Info(() => $"Anonymous, go back");
                            appEngine.Navigation.GoBack(false, false);
                        }
                    }
                });
            }));
        }

        /// <summary>
        /// The authenticator is reset because a basic authenticator holds the old password.
        /// </summary>
        public void RegisterChangedPassword(string username, string password)
        {
            loginInfo.RegisterChangedPassword(username, password);
            ResetAuthenticator();
        }

        /// <summary>
        /// Called at each successful login, so a mandatory change from an earlier session does not
        /// reopen.
        /// </summary>
        public void FlushPreviousSessionData()
        {
            loginInfo.SetChangePasswordMandatoryFlag(false);
        }

        /// <summary>
        /// Each read returns a new delegate that sets standard user info from the current username.
        /// It then calls ActionCompleted so the chain moves to the next action.
        /// </summary>
        private Action<ActionChainController> InnerLoadStandardUserInfo
        {
            get
            {
                return (controller) =>
                {
                    Logger.Instance.Info(() => $"Create new user standard information");
                    UserInfo = new UserInfoStandard()
                    {
                        UserName = loginInfo.Username
                    };
                    controller.ActionCompleted();
                };
            }
        }

        /// <summary>
        /// The standard info is set first, and the app's data controller loader, when present, runs
        /// after it in Pipe mode.
        /// </summary>
        public void LoadUserInfo(bool useProgress = false)
        {
            Logger.Instance.Info(() => $"Load user info (progress={useProgress})");
            var userInfoDataController = appEngine.UserInfoDataController;
            var chain = new ActionChain()
            {
                UseProgress = useProgress
            };
            chain.AddAction(InnerLoadStandardUserInfo);
            if (userInfoDataController != null) chain.AddAction(userInfoDataController.LoaderAction);
            Action<ActionChainResult> onCompleted = (result) =>
            {
                if (result.ErrorFound)
                {
                    // Only the first error is shown, in an alert titled with the app name.
                    var error = result.ErrorList[0];
                    DialogService.Instance.Alert(AppInfo.Name, error.Message);
                }
            };
            chain.StartActionSequence.Invoke(ActionChainLaunchMode.Pipe, onCompleted);
        }
    }
}
