/*
 * View model base for a login page: it binds username, password, autologin and a show/hide
 * password toggle, and offers commands for login, reset, password recovery and navigation to
 * optional modules. The constructor checks the module mapping for the anonymous settings, app
 * information and privacy disclaimer modules, and for each mapped one sets its Show flag and a
 * font icon. Revealing the password schedules it to hide again after five seconds.
 */
using System;
using System.Collections.Generic;
using MobileFramework.Configuration;
using MobileFramework.Core.ViewModel;
using MobileFramework.Database;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Picture;
using MobileFramework.Engine.Service;
using MobileFramework.Http;
using MobileFramework.Localization;
using Xamarin.Forms;

namespace MobileFramework.Engine.Module
{
    public abstract class LoginMenuViewModelBase<TPage> : ContentPageViewModelBase<TPage>, IWithCredentialViewModel where TPage : Page
    {
        /// <summary>
        /// Extra values for subclasses or bindings; ResetCommand replaces it with a new empty
        /// dictionary instead of clearing it.
        /// </summary>
        public Dictionary<String, Object> Custom { get; set; } = new Dictionary<String, Object>();

        public LoginMenuViewModelBase(TPage page) : base(page)
        {
            // Setting IsPassword here also sets the initial glyph, since PasswordIconGlyph is
            // assigned only in that setter.
            IsPassword = true;
            SetupImageCommand(SettingsOnlyAnonimousService.NAME, (show, imageSource) =>
            {
                ShowAnonymousSettings = show;
                AnonymousSettingsImageSource = imageSource;
            });

            SetupImageCommand(AppInformationModuleBase.NAME, (show, imageSource) =>
            {
                ShowAppInformation = show;
                AppInformationImageSource = imageSource;
            });

            SetupImageCommand(PrivacyDisclaimerModuleBase.NAME, (show, imageSource) =>
            {
                ShowPrivacyDisclamer = show;
                PrivacyDisclamerImageSource = imageSource;
            });
        }

        /// <summary>
        /// The action runs only for mapped modules; an unmapped one keeps its Show flag false and
        /// image null. The picture is cast to PictureFont, and a picture of any other type gives
        /// a null image source.
        /// </summary>
        void SetupImageCommand(string moduleName, Action<bool, ImageSource> action)
        {
            var mapping = appEngine.ModuleMapping;
            bool show = mapping.Contains(moduleName);
            if (show)
            {
                var descriptor = mapping.GetDescriptor(moduleName);
                var graph = descriptor.Picture();
                // The icon is drawn at size 28 in the designer's default action icon color.
                var imgSource = (graph as PictureFont)?.FontImageSource(28, Configuration.Designer.ActionIconDefaultColor);
                action( show, imgSource);
            }
        }

		public String Username
		{
			get => this.BindingGet<String>();
			set => this.BindingSet(value);
		}

		public String Password
		{
			get => this.BindingGet<String>();
			set => this.BindingSet(value);
		}

		public Boolean Autologin
        {
			get => this.BindingGet<Boolean>();
			set => this.BindingSet(value);
		}

        public String PasswordIconGlyph
        {
			get => this.BindingGet<String>();
			set => this.BindingSet(value);
        }

        public Boolean IsPassword
        {
            get => this.BindingGet<Boolean>();
            // Each set swaps the glyph between two fixed characters. Setting false schedules a
            // reset to true after five seconds, so a revealed password hides itself; that
            // scheduled set to true schedules nothing further.
            set
            {
                this.BindingSet(value);
                PasswordIconGlyph = value == true ? "\udb80\ude08" : "\udb80\ude09";
                if (!value)
                {
                    AppEngine.AsyncAction(TimeSpan.FromSeconds(5), () => IsPassword = true);
                }
            }
        }

		/// <summary>
		/// Toggles through the setter, so a reveal also starts the five-second auto-hide.
		/// </summary>
		public Command ViewPasswordCommand => BindedCommand(() =>
        { 
          IsPassword = !IsPassword;
		});

		/// <summary>
		/// Clears both fields to empty strings and hides the password, leaving Autologin unchanged.
		/// </summary>
		public Command ResetCommand => BindedCommand(() =>
        {
            Username = "";
            Password = "";
            IsPassword = true;
            Custom = new Dictionary<string, object>();
		});

        public Command RecoveryPasswordCommand => BindedCommand(() =>
          {
              appEngine.Navigation.GoTo(PasswordRecoveryService.NAME);
		});

        /// <summary>
        /// Hides the password before the attempt and passes this view model as the credential
        /// source; any message from the login is shown in an alert with a close button and a
        /// five-second timespan.
        /// </summary>
        public virtual Command LoginCommand => BindedCommand(() =>
        {
            IsPassword = true;
            appEngine.AuthService.DoLogin(this, (String message) => {
                DialogService.Instance.Alert(Page.Title, message,
                    I18n.Translate("BUTTON_CLOSE"), null, TimeSpan.FromSeconds(5));
            }, true);
        });

        #region SettingsOnlyAnonimousService
        /// <summary>
        /// Plain auto-property assigned by the constructor through SetupImageCommand; it stays
        /// false when the module is not mapped, and the same holds for the other Show flags.
        /// </summary>
        public Boolean ShowAnonymousSettings { get; set; }

        public ImageSource AnonymousSettingsImageSource { get; set; }

        public Command AnonymousSettingsCommand => BindedCommand(() =>
        {
            appEngine.Navigation.GoTo(SettingsOnlyAnonimousService.NAME);
        });
        #endregion

        #region PrivacyDisclaimerModuleBase
        public Boolean ShowPrivacyDisclamer { get; set; }

        public ImageSource PrivacyDisclamerImageSource { get; set; }

        public Command PrivacyDisclamerCommand => BindedCommand(() =>
        {
            appEngine.Navigation.GoTo(PrivacyDisclaimerModuleBase.NAME);
        });
        #endregion

        #region InfoApp
        public Boolean ShowAppInformation { get; set; }

        public ImageSource AppInformationImageSource { get; set; }

        public Command AppInformationCommand => BindedCommand(() =>
        {
            appEngine.Navigation.GoTo(AppInformationModuleBase.NAME);
        });
        #endregion
    }
}
