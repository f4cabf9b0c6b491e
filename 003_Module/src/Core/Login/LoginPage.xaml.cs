using MobileFramework.Core;
using Xamarin.Forms.Xaml;

namespace Module.Core.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPageEngine
    {
        private readonly LoginMenuViewModel vm;

        /// <summary>
        /// Opened by LoginService through its service constructor; the view model binds
        /// credentials, the password reveal and the shortcut icons.
        /// </summary>
        public LoginPage(LoginService service) : base(service)
        {
            InitializeComponent();
            BindingContext = vm = new LoginMenuViewModel(this);
        }
    }
}
