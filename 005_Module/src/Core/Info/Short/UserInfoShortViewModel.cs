/*
 * View model for UserInfoShortPage. It keeps the engine's auth service, fetched once at
 * construction, and exposes UserInfo for binding.
 */
using MobileFramework.Core.ViewModel;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Utility;
using Xamarin.Forms;

namespace Module.Core.Info.Short
{
    public class UserInfoShortViewModel : ContentPageViewModelBase<UserInfoShortPage>
    {
        public readonly IAuthService authService;

        public UserInfoShortViewModel(UserInfoShortPage page) : base(page)
        {
            // appEngine is inherited, and base(page) has already run by this point.
            this.authService = appEngine.AuthService;
        }

        private UserInfoStandard _userInfo;
        public UserInfoStandard UserInfo
        {
            get
            {
                return _userInfo;
            }
            set
            {
                _userInfo = value;
                // Raised on every set, even when the same instance is assigned again, so bound
                // views always refresh.
                OnPropertyChanged(nameof(UserInfo));
            }
        }
    }
}
