/*
 * Extends IDataController with an awaited loader that receives UserInfoStandard, a user-change
 * action, and a method that synchronizes standard user info from an output DTO and custom data.
 */
using MobileFramework.Engine.Authentication;
using static MobileFramework.Engine.Authentication.DTO.LoginDTO;
using MobileFramework.Engine.Utility;
using System;

namespace MobileFramework.DataController;

public interface IUserInfoDataController : IDataController
{
    Action<ActionChainController, UserInfoStandard> LoaderActionAwaited { get; }
    Action<ActionChainController> OnChangeUserAction { get; }

    void SynchronizeStandardUserInfo(UserInfoStandard userInfo, IUserInfoOutputDTO data, IUserInfoCustom custom);
}
