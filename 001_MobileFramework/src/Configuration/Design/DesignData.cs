using MobileFramework.Engine;
using MobileFramework.Log;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
namespace MobileFramework.Configuration.Design
{
    /// <summary> Application's theme </summary>
    [Xamarin.Forms.Internals.Preserve( AllMembers = true)]
    public class DesignData
    {
        /// <summary> Preferences key of the user theme </summary>
        const string PREFERENCES_USER_THEME = "USER_THEME";

        /// <summary> Logger  </summary>
        private readonly ILogger logger;

        /// <summary> Light theme config </summary>
        public JObject LightThemeConfig { get; internal set; }

        /// <summary> Dark theme config </summary>
        public JObject DarkThemeConfig { get; internal set; }

        /// <summary> Light theme data </summary>
        public ThemeData LightTheme { get; internal set; }

        /// <summary> Dark theme data </summary>
        public ThemeData DarkTheme { get; internal set; }

        /// <summary> Current theme data </summary>
        public ThemeData CurrentThemeData { get; internal set; }

        /// <summary> System theme </summary>
        public Apparence SystemTheme { get; private set; } = Apparence.Light;

        /// <summary> Current theme </summary>
        public Apparence ActiveTheme { get; private set; }

        /// <summary> Theme selected by user </summary>
        public Apparence UserTheme { get; private set; }

        /// <summary>
        /// UserTheme starts as Light on both platforms; LoadUserTheme replaces it with the saved or
        /// system choice.
        /// </summary>
        public DesignData()
        {
            this.logger = Logger.Instance;
            this.UserTheme = AppPlatform.Switch(() => Apparence.Light, () => Apparence.Light);
        }

        /// <summary> Read system theme </summary>
        /// <param name="updateCurrent">Update current theme </param>
        /// <returns>System theme </returns>
        public Apparence ReadSystemTheme(bool updateCurrent = true)
        {

            // Any theme value other than Light or Dark maps to Undefined.
            Apparence appearence = Apparence.Undefined;

            switch (AppInfo.RequestedTheme)
            {
                case AppTheme.Light:
                    appearence = Apparence.Light;
                    break;
                case AppTheme.Dark:
                    appearence = Apparence.Dark;
                    break;
                case AppTheme.Unspecified:
                default:
                    appearence = Apparence.Undefined;
                    break;
            }

            this.SystemTheme = appearence;
            this.logger.Debug(()=>"Set system theme as '" + SystemTheme.ToString() + "'");
            
            // Passing false only records SystemTheme; the active theme is left unchanged until
            // UpdateAppTheme runs.
            if (updateCurrent)
            {
                this.UpdateAppTheme();
            }

            return appearence;
        }

        /// <summary> Load user theme </summary>
        public void LoadUserTheme()
        {
            this.logger.Debug(()=>"Load user theme");
            // The theme is stored as an int; Undefined is the sentinel that means no choice has
            // been saved yet.
            Apparence preferencesTheme = (Apparence)Preferences.Get(PREFERENCES_USER_THEME, (int)Apparence.Undefined);
            if (preferencesTheme == Apparence.Undefined)
            {
                // On first run System is saved as the user choice, so later loads follow the
                // device setting.
                this.ChangeUserTheme(Apparence.System, true);
            }
            else
            {
                // A saved choice is applied without being written back, since it is already
                // stored.
                this.ChangeUserTheme(preferencesTheme, false);
            }
        }

        /// <summary> Change theme </summary>
        /// <param name="theme">Appearence type for theme </param>
        /// <param name="save">Save as default</param>
        public void ChangeUserTheme(Apparence theme, bool save = true)
        {
            this.UserTheme = theme;
            this.logger.Debug(()=>"User theme is '" + theme.ToString() + "'");
            if (save)
            {
                this.logger.Debug(()=>"Save user theme");
                // Stored as the enum's int value, which LoadUserTheme casts back, so reordering
                // the Apparence values changes what saved choices mean.
                Preferences.Set(PREFERENCES_USER_THEME, (int) this.UserTheme);
            }

            this.UpdateAppTheme();
        }

        /// <summary> Update theme </summary>
        private ThemeData UpdateAppTheme()
        {
            // A user choice of System resolves to the last value read by ReadSystemTheme, which
            // can itself be Undefined.
            Apparence operateTheme = this.UserTheme == Apparence.System ? this.SystemTheme : this.UserTheme;
            // No change event fires on the first resolution (ActiveTheme still Undefined) or when
            // the resolved theme is the same.
            bool updateRequest = this.ActiveTheme != Apparence.Undefined && this.ActiveTheme != operateTheme;
            this.ActiveTheme = operateTheme;

            // For any value other than Dark or Light, CurrentThemeData keeps its previous value.
            if (operateTheme == Apparence.Dark)
            {
                this.CurrentThemeData = this.DarkTheme;
            }

            else if (operateTheme == Apparence.Light)
            {
                this.CurrentThemeData = this.LightTheme;
            }

            // The platform theme is set on every call, even when the theme did not change and
            // OnChange is skipped.
            Designer.OnPlatform.Designer.SetTheme(this.ActiveTheme);

            if (updateRequest)
            {
                this.OnChange();
            }

            return this.CurrentThemeData;
        }

        /// <summary> Load theme request </summary>
        private void OnChange()
        {
            this.logger.Debug(()=>"Theme changed");
            Designer.OnPlatform.Designer.CompleteAction();

            // Disposes all mapped modules so they are rebuilt with the new theme; this is skipped
            // when the engine has not been created.
            AppEngine.Instance?.ModuleMapping.DisposeAll();
        }
    }
}
