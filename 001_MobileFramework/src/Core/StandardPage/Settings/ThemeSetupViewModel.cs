/*
 * Builds the settings panel where the user picks the app theme: Light, Dark or System. Each time
 * OnPanelShow runs, it makes a fresh list of options with translated labels and wraps them in an
 * action-sheet binder. Choosing an option passes that choice to the shared design data. The binder
 * then preselects whatever theme the design data currently holds.
 */
using System.Collections.Generic;
using MobileFramework.Configuration.Design;
using MobileFramework.Configuration;
using MobileFramework.Core.Utility;
using MobileFramework.Core.Utility.Binder;
using MobileFramework.Core.ViewModel;
using MobileFramework.Localization;

namespace MobileFramework.Core.StandardPage.Settings
{
    public class ThemeSetupViewModel : SetupViewModelBase<ThemeSetupView>
    {
        #region CONSTRUCTORS

        public ThemeSetupViewModel(ThemeSetupView content) : base(content)
        {
            Title = I18n.Translate("TITLE_SETTINGS_ASPECT");
            ShowPanel = true;
        }

        #endregion

        #region ATTRIBUTES

        public ActionSheetBinder<ThemeSetupDTO.ThemeValueDTO> AspectOptions { get; set; }

        #endregion

        #region PUBLIC METHODS

        public override void OnPanelShow()
        {
            // Each label key is "THEME_" followed by the enum's integer value, so renumbering
            // Apparence changes which translation is looked up.
            var data = new List<ThemeSetupDTO.ThemeValueDTO>
            {
                new ThemeSetupDTO.ThemeValueDTO
                {
                    ThemeId = (int) Apparence.Light,
                    Description = I18n.Translate("THEME_" + (int) Apparence.Light)
                },
                new ThemeSetupDTO.ThemeValueDTO
                {
                    ThemeId = (int) Apparence.Dark,
                    Description = I18n.Translate("THEME_" + (int) Apparence.Dark)
                },
                new ThemeSetupDTO.ThemeValueDTO
                {
                    ThemeId = (int) Apparence.System,
                    Description = I18n.Translate("THEME_" + (int) Apparence.System)
                }
            };

            // A new binder replaces the old one on every panel show, so its list and selection are
            // rebuilt from the current state.
            AspectOptions =
                new ActionSheetBinder<ThemeSetupDTO.ThemeValueDTO>(this)
                {
                    Title = I18n.Translate("LABEL_THEME_OPTIONS"),
                    Placeholder = I18n.Translate("PLACEHOLDER_THEME_OPTIONS"),
                    TextCancel = I18n.Translate("BUTTON_CLOSE"),
                    DataList = data,
                    ItemDescription = x => x.Description,
                    OnSelectAsync = x => Designer.DesignData.ChangeUserTheme((Apparence) x.ThemeId, true)
                };

            // The stored theme is cast to int because ThemeId holds the enum as an int.
            AspectOptions.Default(x => x.ThemeId == (int) Designer.DesignData.UserTheme, false);
        }

        /// <summary>
        /// Both lifecycle overrides do nothing; all setup happens in OnPanelShow.
        /// </summary>
        public override void OnAppearingAction()
        {
             
        }

        public override void OnDisappearingAction()
        {
             
        }

        #endregion
    }
}
