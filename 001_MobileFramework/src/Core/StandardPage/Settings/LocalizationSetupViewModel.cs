/*
 * Builds the language picker for the localization settings panel: when the panel shows, it turns
 * the configured localization codes into labelled options, with a system-default entry first, and
 * binds them to an action sheet. Picking an option applies that culture at once and then asks the
 * user to confirm a restart. Declining restores the previous culture; confirming clears the menu
 * cache and kills the app after three seconds.
 */
using MobileFramework.Configuration;
using MobileFramework.Core.Utility.Binder;
using MobileFramework.Core.ViewModel;
using MobileFramework.Engine;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Service;
using MobileFramework.Localization;
using MobileFramework.OnPlatform;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileFramework.Core.StandardPage.Settings
{
    public class LocalizationSetupViewModel : SetupViewModelBase<LocalizationSetupView>
    {
        public LocalizationSetupViewModel(LocalizationSetupView content) : base(content)
        {
            Title = I18n.Translate("TITLE_SETTINGS_LOCALIZATION");
            // The panel shows only when the configuration lists at least one localization; a null
            // list compares as false through the null-conditional.
            ShowPanel = Config.ConfigData.App.Localizations?.Any() == true;
        }

        public ActionSheetBinder<LocalizationSetupDTO.LocalizationLabelDTO> LocalizationOptions { get; set; }

        public override void OnPanelShow()
        {
            // This first entry has a null Name and stands for the system locale; the default
            // selection below picks it when no user culture is set.
            var languageOptionList = new List<LocalizationSetupDTO.LocalizationLabelDTO>()
            {
                new LocalizationSetupDTO.LocalizationLabelDTO() { Name = null, Description = I18n.Translate("LABEL_SYSTEM_LOCALIZATION") }
            };

            // Each code maps to one full culture name by exact, case-sensitive match, so "en" and
            // "EN" both give "en-GB" while "US" gives "en-US"; any other code, such as "En", is
            // skipped, and duplicate codes add duplicate options.
            Config.ConfigData.App.Localizations.ForEach((x) =>
            {
                switch (x)
                {
                    case "en":
                    case "EN":
                    case "en-GB": languageOptionList.Add(new LocalizationSetupDTO.LocalizationLabelDTO("en-GB")); break;
                    case "US":
                    case "en-US": languageOptionList.Add(new LocalizationSetupDTO.LocalizationLabelDTO("en-US")); break;
                    case "it":
                    case "IT":
                    case "it-IT": languageOptionList.Add(new LocalizationSetupDTO.LocalizationLabelDTO("it-IT")); break;
                    case "es":
                    case "ES":
                    case "es-ES": languageOptionList.Add(new LocalizationSetupDTO.LocalizationLabelDTO("es-ES")); break;
                    case "fr":
                    case "FR":
                    case "fr-FR": languageOptionList.Add(new LocalizationSetupDTO.LocalizationLabelDTO("fr-FR")); break;
                    case "de":
                    case "DE":
                    case "de-DE": languageOptionList.Add(new LocalizationSetupDTO.LocalizationLabelDTO("de-DE")); break;

                    default:
                        break;
                }
            });

            LocalizationOptions = new ActionSheetBinder<LocalizationSetupDTO.LocalizationLabelDTO>(this)
            {
                Title = I18n.Translate("LABEL_LOCALIZATION_OPTIONS"),
                Placeholder = I18n.Translate("PLACEHOLDER_LOCALIZATION_OPTIONS"),
                TextCancel = I18n.Translate("BUTTON_CLOSE"),
                DataList = languageOptionList,
                ItemDescription = (x) => x.Description,
                OnSelectAsync = (x) =>
                {
                    // Keeps the culture in effect before the change, so that declining the restart
                    // can restore it.
                    var _userCulture = TranslateExtension.UserCulture;

                    // The locale is set before the dialog, so the confirmation texts are
                    // translated in the newly chosen language.
                    I18n.SetUserLocale(x.CultureInfo);

                    DialogService.Instance.Confirm(
                        title: I18n.Translate("TITLE_SETTINGS_LOCALIZATION"),
                        message: I18n.Translate("MESSAGE_LOCALIZATION_APP_KILL_CONFIRM"),
                        buttonOk: I18n.Translate("BUTTON_CONFIRM"),
                        buttonCancel: I18n.Translate("BUTTON_NO_THANKS"),
                        action: (confirm) =>
                        {
                            if (!confirm)
                            {
                                I18n.SetUserLocale(_userCulture);
                                return;
                            }

                            DialogService.Instance.Loading.Show(I18n.Translate("MESSAGE_APP_CLOSE"));
                            MobileMenuRoot.CacheClear();
                            // The kill runs after a three-second delay, while the loading message
                            // is on screen.
                            AppEngine.AsyncAction(TimeSpan.FromSeconds(3), () => PlatformHelper.Instance.KillApplication());
                        });
                }
            };
            // Preselects the option whose Name equals the current user culture's name; with no
            // user culture both sides are null, so the system entry is chosen.
            LocalizationOptions.Default((x) => x.Name == TranslateExtension.UserCulture?.Name);
        }

        public override void OnAppearingAction() { }

        public override void OnDisappearingAction() { }
    }
}
