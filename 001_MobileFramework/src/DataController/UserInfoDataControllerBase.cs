/*
 * Connects the auth service's current user info to a subclass loader and copies a user-info DTO
 * into a UserInfoStandard. LoaderAction reads the user info from the auth service only when the
 * action runs. It then passes that info and the controller to the subclass's LoaderActionAwaited.
 * OnChangeUserAction completes its step at once. SynchronizeStandardUserInfo flushes the target
 * and refills it from the DTO, preferences and custom info.
 */
using System;
using MobileFramework.Engine;
using MobileFramework.Engine.Authentication;
using static MobileFramework.Engine.Authentication.DTO.LoginDTO;
using MobileFramework.Engine.Utility;

namespace MobileFramework.DataController
{
    public abstract class UserInfoDataControllerBase : IUserInfoDataController
    {
        public Action<ActionChainController> LoaderAction =>
            controller =>
            {
                UserInfoStandard progress = AppEngine.Instance.AuthService.UserInfo;
                LoaderActionAwaited.Invoke(controller, progress);
            };

        public Action<ActionChainController> OnChangeUserAction => controller =>
        {
            controller.ActionCompleted();
        };

        public void SynchronizeStandardUserInfo(UserInfoStandard userInfo, IUserInfoOutputDTO data, IUserInfoCustom custom)
        {
            // A null target falls back to the auth service's current user info; if that is also
            // null, nothing is changed.
            userInfo = userInfo ?? AppEngine.Instance.AuthService.UserInfo;
            if (userInfo == null) return;
            userInfo.Flush();
            userInfo.IdentityKey = data.Id;
            userInfo.UserName = data.UserName;
            userInfo.Name = data.FirstName;
            userInfo.FamilyName = data.LastName;
            userInfo.Email = data.Email;
            userInfo.FullName = data.FirstName + " " + data.LastName;
            userInfo.Phone = data.Phone;
            // Sex comes from stored preferences rather than from data, and defaults to MALE.
            userInfo.Sex = AppEngine.Instance.DatabaseContextCollection.UserController.Preferences.Get(
                UserInfoStandard.PREFERENCE_SEX, UserInfoStandard.MALE);
            userInfo.Add(UserInfoStandard.GROUP_CODE, data.GroupCode);
            userInfo.Add(UserInfoStandard.GROUP_MODE, data.GroupMode);
            userInfo.Add(UserInfoStandard.GROUP_LEVEL, data.GroupLevel);
            userInfo.SetCustomInfo(custom);
        }
        
        public abstract Action<ActionChainController, UserInfoStandard> LoaderActionAwaited { get; }
    }
}
