/*
 * View model for a password-change page. It holds the old, new and confirm entries, one visibility
 * toggle per entry and the rule texts. On execute it checks that the new and confirm entries
 * match, then passes itself to the authentication service along with the landing module name.
 * Messages from that service appear in an alert titled with the page title. User details are read
 * once, in the constructor, from the engine's authentication service.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using MobileFramework.Core.ViewModel;
using MobileFramework.Configuration.Design;
using MobileFramework.Engine.Authentication;
using MobileFramework.Localization;
using MobileFramework.Engine;
using MobileFramework.Engine.Service;
using MobileFramework.Engine.Module;

namespace MobileFramework.Core.StandardPage.Password
{
    public class ChangePasswordViewModel : ContentPageViewModelBase<ChangePasswordPage>, IWithChangePasswordViewModel
    {
        public readonly UserInfoStandard UserInfo;
        public readonly PasswordChangeService Service;

        /// <summary>
        /// The ShowRules setter also assigns ShowRulesIcon, so after construction the icon is the
        /// one that setter picks for false, not the first value.
        /// </summary>
        public ChangePasswordViewModel(ChangePasswordPage page, PasswordChangeService service) : base(page)
        {
            this.Service = service;
            ShowRulesIcon  = "\udb80\uded6";
            ShowRules  = false;

            // True is the state the 15-second timer restores, and setting true starts no timer.
            IsPasswordOld = true;
            IsPasswordNew = true;
            IsPasswordConfirm = true;

            // Username, Email and IdentityKey read through this field, so a null UserInfo here
            // makes those getters throw NullReferenceException.
            UserInfo = appEngine.AuthService.UserInfo;
        }

        #region Visual

        public ThemeDataButton ButtonDesign { get => BindingGet<ThemeDataButton>(); set => BindingSet(value); }

        public Color ActionIconColor { get => BindingGet<Color>(); set => BindingSet(value); }

        public String Username => UserInfo.UserName;
        public string Email => UserInfo.Email;
        public int IdentityKey => UserInfo.IdentityKey;

        public String OldPassword { get => BindingGet<String>(); set => BindingSet(value); }
        public String NewPassword { get => BindingGet<String>(); set => BindingSet(value); }
        public String ConfirmPassword { get => BindingGet<String>(); set => BindingSet(value); }

        // Rules of password
        public String ShowRulesIcon { get => BindingGet<String>(); set => BindingSet(value); }
        /// <summary>
        /// Each assignment also swaps the rules icon to match the new value.
        /// </summary>
        public bool ShowRules { get => BindingGet<bool>(); set { BindingSet(value); ShowRulesIcon = value ? "\udb81\udea7" : "\udb80\uddda"; } }
        public String Rule1 { get => BindingGet<String>(); set => BindingSet(value); }
        public bool ShowRule1 { get => BindingGet<bool>(); set => BindingSet(value); }
        public String Rule2 { get => BindingGet<String>(); set => BindingSet(value); }
        public bool ShowRule2 { get => BindingGet<bool>(); set => BindingSet(value); }
        public String Rule3 { get => BindingGet<String>(); set => BindingSet(value); }
        public bool ShowRule3 { get => BindingGet<bool>(); set => BindingSet(value); }
        public String Rule4 { get => BindingGet<String>(); set => BindingSet(value); }
        public bool ShowRule4 { get => BindingGet<bool>(); set => BindingSet(value); }
        public String Rule5 { get => BindingGet<String>(); set => BindingSet(value); }
        public bool ShowRule5 { get => BindingGet<bool>(); set => BindingSet(value); }
        public String Rule6 { get => BindingGet<String>(); set => BindingSet(value); }
        public bool ShowRule6 { get => BindingGet<bool>(); set => BindingSet(value); }

        // toggle show passwords
        private String _iconAndDelay(bool value, Action<Task> continuationAction) { if (!value) Task.Delay(15000).ContinueWith(continuationAction); return value ? "\udb80\ude08" : "\udb80\ude09"; }
        public String IsPasswordOldIcon { get => BindingGet<String>(); set => BindingSet(value); }
        public bool IsPasswordOld { get => BindingGet<bool>(); set { BindingSet(value); IsPasswordOldIcon = _iconAndDelay(value, _ => IsPasswordOld = true); } }
        /// <summary>
        /// Each call flips the flag, and the setter then updates the icon and may start the reset
        /// timer.
        /// </summary>
        public Command ViewPasswordOldCommand => BindedCommand(() => IsPasswordOld = !IsPasswordOld);
        public String IsPasswordNewIcon { get => BindingGet<String>(); set => BindingSet(value); }
        public bool IsPasswordNew { get => BindingGet<bool>(); set { BindingSet(value); IsPasswordNewIcon = _iconAndDelay(value, _ => IsPasswordNew = true); } }
        public Command ViewPasswordNewCommand => BindedCommand(() => IsPasswordNew = !IsPasswordNew);
        public String IsPasswordConfirmIcon { get => BindingGet<String>(); set => BindingSet(value); }
        public bool IsPasswordConfirm { get => BindingGet<bool>(); set { BindingSet(value); IsPasswordConfirmIcon = _iconAndDelay(value, _ => IsPasswordConfirm = true); } }
        public Command ViewPasswordConfirmCommand => BindedCommand(() => IsPasswordConfirm = !IsPasswordConfirm);


        #endregion

        #region Command

        /// <summary>
        /// The mismatch alert fires only when both new and confirm are non-blank. If either is
        /// blank, the check is skipped and the request still goes to the service. If
        /// LandingAppModuleName is blank, nothing happens and no message is shown.
        /// </summary>
        public Command EseguiCommand => BindedCommand(() =>
        {
            AppEngine.AsyncAction(() =>
            {
                if(!String.IsNullOrWhiteSpace(NewPassword) && !String.IsNullOrWhiteSpace(ConfirmPassword) && (ConfirmPassword != NewPassword))
                {
                    DialogService.Instance.Alert(Page.Title, I18n.Translate("MESSAGE_PASSWORD_DIFFERENTI"));
                    return;
                }
                if(!String.IsNullOrWhiteSpace(Service.LandingAppModuleName))
                {
                    // Passes this view model as the source of the entered passwords. Each message
                    // the service reports is shown in an alert.
                    appEngine.AuthService.DoChangePassword(this, Service.LandingAppModuleName, (message) =>
                    {
                        DialogService.Instance.Alert(Page.Title, message);
                    }, true);
                }
            });
        });

        #endregion
    }
}
