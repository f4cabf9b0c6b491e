/*
 * Loads the current user's information from the server when the data-container framework runs its
 * loader, and keeps it as the container's Data. A single shared instance is created by the static
 * initializer and exposed through Instance.
 */
using MobileFramework.DataContainer;
using MobileFramework.Engine.Utility;
using MobileFramework.Http;
using MobileFramework.Log;
using Module.DTO;
using System;
using Xamarin.Forms.Internals;

namespace Module.DataContainer
{
    [Preserve(AllMembers = true)]
    public class UserInfoDataContainer : DataContainerBase<UserDTO.MyUserInformationResponse>
    {
        public UserInfoDataContainer() { }
        static UserInfoDataContainer _instance = new UserInfoDataContainer();
        public static UserInfoDataContainer Instance => _instance;

        /// <summary>
        /// Issues a GET to the URL configured under UserInfo.MyUserInformation. On a valid result
        /// it stores the response before signalling completion, so whatever follows in the action
        /// chain sees the new Data.
        /// </summary>
        protected override Action<ActionChainController, IContainerFilter> LoaderActionController => (controller, filter) =>
        {
            // get data from server
            appEngine.HttpRequest<UserDTO.MyUserInformationResponse>
                (MobileFramework.Configuration.Config.ConfigData.Server.WebApi.BuildUrl("UserInfo.MyUserInformation")).DoGetAsync(result =>
            {
                    if (result.IsValid)
                    {
                        Logger.Instance.Info(() => $"'UserInfo.MyUserInformation' loader action completed!");

                        // set data
                        Data = result.ResponseData;

                        // notify action completed
                        controller.ActionCompleted();

                        // Ends the callback so that a valid result is not also reported as an
                        // error.
                        return;
                    }

                    // notify action completed with error
                    Logger.Instance.Error(() => $"'UserInfo.MyUserInformation' loader error: {result.Message}", false);
                    controller.ActionCompletedWithError(result.Message);
            });

        };
    }
}
