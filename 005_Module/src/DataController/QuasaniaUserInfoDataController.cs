/*
 * Fills a UserInfoStandard from the server's user-information endpoint for the logged-in user. The
 * loader posts the username and, on success, merges the response through the base class. It then
 * reports either success or the server message to the action chain controller.
 */
using MobileFramework.Configuration;
using MobileFramework.DataController;
using MobileFramework.Engine;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Utility;
using MobileFramework.Http;
using MobileFramework.Http.Output.DTO;
using Module.DTO;
using System;

namespace Module.DataController
{
    public class QuasaniaUserInfoDataController : UserInfoDataControllerBase
    {
        public override Action<ActionChainController, UserInfoStandard> LoaderActionAwaited => (controller, userInfo) =>
        {
            // build input
            UserDTO.UserInformationInputDTO input = new UserDTO.UserInformationInputDTO()
            {
                UserName = AppEngine.Instance.AuthService.LoginInfo.Username,
            };

            // get data from server
            var t1 = AppEngine.Instance.HttpRequest<UserDTO.UserInformationOutputDTO>
                (Config.ConfigData.Server.WebApi.BuildUrl("UserInfo.UserInformation"))
                .DoPostAsync(input, result =>
            {
                    if (result.IsValid)
                    {
                        MobileFramework.Log.Logger.Instance.Info(() => $"'UserInfo.UserInformation' loader action completed!");
                    
                        // synchronize user info
                        base.SynchronizeStandardUserInfo(userInfo, result.ResponseData, result.ResponseData);
                        // SynchronizeStandardUserInfo above receives the same response object for
                        // both of its data arguments. BusinessName is set after that call, so the
                        // response's business name is the value userInfo keeps.
                        userInfo.BusinessName = result.ResponseData.BusinessName;
                    
                        // notify action completed
                        controller.ActionCompleted();
                    
                        return;
                    }
                
                    // notify action completed with error
                    MobileFramework.Log.Logger.Instance.Error(() => $"'UserInfo.UserInformation' loader error: {result.Message}", true);
                    controller.ActionCompletedWithError(result.Message);
            });

            // Blocks the calling thread on the task returned by DoPostAsync, so this loader
            // returns only after that task has finished.
            t1.Wait();
        };
    }
}
