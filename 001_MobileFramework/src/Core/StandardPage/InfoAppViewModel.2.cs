/*
 * Backs an app-information page with bindable values and commands. The constructor takes the
 * page's module as an IAppInformationService, plus the engine's address helper, version manager
 * and the device service. LoadData fills the properties from display metrics, configuration, the
 * address helper, push, auth and culture state. Commands open and close sections, show tokens in
 * confirm dialogs with a copy option, unlock or reset the server fields, and toggle debug mode
 * after repeated taps. The Enable commands, SaveData and ResetServerCommand share the three
 * Writable flags and the address helper.
 */
using System;
using System.Linq;
using MobileFramework.Configuration;
using MobileFramework.DataContainer;
using MobileFramework.Engine;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Service;
using MobileFramework.Extension;
using MobileFramework.Localization;
using MobileFramework.OnPlatform;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileFramework.Core.StandardPage
{
    public class InfoAppViewModel : MobileFramework.Core.ViewModel.ContentPageViewModelBase<AppInformationPage>
    {
        /// <summary>
        /// Set with an as-cast, so it is null when the page's module does not implement
        /// IAppInformationService; LoadData and EasterEggCommand dereference it, so that interface
        /// is a precondition.
        /// </summary>
        readonly IAppInformationService service;
        readonly AddressHelper addressHelper;

        public InfoAppViewModel(AppInformationPage page) : base(page)
        {
            // inject dependencies
            service = page.Module as IAppInformationService;
            addressHelper = appEngine.AddressHelper;
            Device = DeviceService.Instance;
            AppVersion = appEngine.VersionManager;
        }

        #region Bindable

        public DeviceService Device { get; set; }

        public MobileFramework.App.Version.IAppVersionManager AppVersion { get; set; }

        /// <summary>
        /// DebugOnly and ReleaseOnly are always assigned together as opposites, both in LoadData
        /// and in the easter-egg callback; PushActive/PushNotActive and
        /// AzureMobileActive/AzureMobileNotActive follow the same pattern.
        /// </summary>
        public bool DebugOnly { get => BindingGet<bool>(); set => BindingSet<bool>(value); }
        public bool ReleaseOnly { get => BindingGet<bool>(); set => BindingSet<bool>(value); }
        public string ScreenPixel { get => BindingGet<string>(); set => BindingSet<string>(value); }
        public string ScreenDpi { get => BindingGet<string>(); set => BindingSet<string>(value); }
        public bool ShowScreenDpi { get => BindingGet<bool>(); set => BindingSet<bool>(value); }
        public string ScreenScale { get => BindingGet<string>(); set => BindingSet<string>(value); }
        public string Credits { get => BindingGet<string>(); set => BindingSet<string>(value); }

        public String ServerUrl { get => BindingGet<String>(); set => BindingSet<String>(value); }
        public String AuthPath { get => BindingGet<String>(); set => BindingSet<String>(value); }
        public String ServicePath { get => BindingGet<String>(); set => BindingSet<String>(value); }
        public String ModelIcon { get => BindingGet<String>(); set => BindingSet<String>(value); }
        public Color ModelColor { get => BindingGet<Color>(); set => BindingSet<Color>(value); }

        /// <summary>
        /// True when DeviceUUId holds only the last 16 characters of the engine's device UUID
        /// rather than the whole value.
        /// </summary>
        public Boolean CutDeviceUUID { get => BindingGet<Boolean>(); set => BindingSet<Boolean>(value); }
        public String DeviceUUId { get => BindingGet<String>(); set => BindingSet<String>(value); }

        public Boolean PushActive { get => BindingGet<Boolean>(); set => BindingSet<Boolean>(value); }
        public Boolean PushNotActive { get => BindingGet<Boolean>(); set => BindingSet<Boolean>(value); }

        public Boolean AzureMobileActive { get => BindingGet<Boolean>(); set => BindingSet<Boolean>(value); }
        public Boolean AzureMobileNotActive { get => BindingGet<Boolean>(); set => BindingSet<Boolean>(value); }

        public String Scenario { get => BindingGet<String>(); set => BindingSet<String>(value); }

        public Boolean CustomServer { get => BindingGet<Boolean>(); set => BindingSet<Boolean>(value); }

        public Boolean ShowCustomServerInfo { get => BindingGet<Boolean>(); set => BindingSet<Boolean>(value); }

        /// <summary>
        /// Toggling this one property also sets NotShowServer to its inverse and swaps ServerIcon
        /// between two glyphs, so OpenCloseServerCommand updates three bindings at once.
        /// </summary>
        public Boolean ShowServerInfo
        {
            get => BindingGet<Boolean>();
            set
            {
                BindingSet<Boolean>(value);
                NotShowServer = !value;
                if (value == true)
                {
                    ServerIcon = "\udb81\udeA7";
                }
                else
                {
                    ServerIcon = "\udb80\uddda";
                }
            }
        }

        public Boolean NotShowServer { get => BindingGet<Boolean>(); set => BindingSet<Boolean>(value); }

        public Boolean ServerWritable { get => BindingGet<Boolean>(); set => BindingSet<Boolean>(value); }
        public Boolean AuthPathWritable { get => BindingGet<Boolean>(); set => BindingSet<Boolean>(value); }
        public Boolean ServicePathWritable { get => BindingGet<Boolean>(); set => BindingSet<Boolean>(value); }

        public String ServerIcon { get => BindingGet<String>(); set => BindingSet<String>(value); }
        public Color ActionIconColor { get => BindingGet<Color>(); set => BindingSet<Color>(value); }

        public String ActionIconServer { get => BindingGet<String>(); set => BindingSet<String>(value); }
        public String ActionIconAuthPath { get => BindingGet<String>(); set => BindingSet<String>(value); }
        public String ActionIconServicePath { get => BindingGet<String>(); set => BindingSet<String>(value); }

        public String AssemblyList { get => BindingGet<String>(); set => BindingSet<String>(value); }
        public String AssemblyListIcon { get => BindingGet<String>(); set => BindingSet<String>(value); }
        public String AssemblyListIcon2 { get => BindingGet<String>(); set => BindingSet<String>(value); }


        /// <summary>
        /// Like ShowServerInfo, the setter also swaps both assembly-list icons, which keeps them
        /// matched to the expanded or collapsed state.
        /// </summary>
        public Boolean ShowAssemblyList
        {
            get => BindingGet<Boolean>();
            set
            {
                BindingSet<Boolean>(value);
                if (value == true)
                {
                    AssemblyListIcon = "\udb81\udeA7";
                    AssemblyListIcon2 = "\udb85\udeF1";
                }
                else
                {
                    AssemblyListIcon = "\udb80\uddda";
                    AssemblyListIcon2 = "\udb83\ude44";
                }
            }
        }

        public Boolean ShowLoginInfo { get => BindingGet<Boolean>(); set => BindingSet<Boolean>(value); }

        public String Username { get => BindingGet<String>(); set => BindingSet<String>(value); }

        public String AccessToken { get => BindingGet<String>(); set => BindingSet<String>(value); }

        /// <summary>
        /// AppName and OSVersion are computed on each read rather than stored through BindingGet
        /// and BindingSet.
        /// </summary>
        public String AppName => AppInfo.Name;

        public String OSVersion => Device.OSVersion.ToString();

        public String Language { get => BindingGet<String>(); set => BindingSet<String>(value); }

        public Boolean UserLanguage { get => BindingGet<Boolean>(); set => BindingSet<Boolean>(value); }

        #endregion

        #region Methods

        /// <summary>
        /// Must run after construction, because it reads service and addressHelper. It first resets
        /// the action icons and collapses both sections, then reads current values from every
        /// source; calling it again overwrites any unsaved edits to ServerUrl, AuthPath and
        /// ServicePath.
        /// </summary>
        public void LoadData()
        {
            ActionIconColor = service.ActionIconColor;

            ActionIconServer = "\udb80\udf3e";
            ActionIconAuthPath = "\udb80\udf3e";
            ActionIconServicePath = "\udb80\udf3e";

            // Assigning through the setter also sets NotShowServer to true and picks the collapsed
            // ServerIcon.
            ShowServerInfo = false;

            // Starts empty so the separator check works: a newline goes in only once text exists.
            // For assemblies B 2.0 and A 1.0, sorting by name gives "A \t 1.0\nB \t 2.0".
            AssemblyList = "";
            PlatformHelper.Instance.GetAppAssembliesInfo
                .OrderBy(x => x.Name).ToList()
                .ForEach(x => AssemblyList += (AssemblyList.Length > 0 ? "\n" : "") + x.Name + " \t " + x.Version);
            ShowAssemblyList = false;


            IDisplay display = DeviceService.Instance.Display;
            DisplayInfo mainDisplay = DeviceService.Instance.MainDisplay;
            DebugOnly = Config.IsDebug;
            ReleaseOnly = !DebugOnly;
            Credits = I18n.Translate("TEXT_CREDITS");
            // The "#,##0" format rounds to a whole number with culture group separators, so a
            // density of 2.625 shows as "3".
            ScreenPixel = mainDisplay.Width + "x" + mainDisplay.Height + " px";
            ScreenDpi = display.Xdpi.ToString("#,##0") + "x" + display.Ydpi.ToString("#,##0") + " dpi";
            ScreenScale = mainDisplay.Density.ToString("#,##0");

            ServerUrl = addressHelper.ServerAddress;
            AuthPath = addressHelper.AuthPath;
            ServicePath = addressHelper.ServicePath;

            CustomServer = addressHelper.Customized;

            Scenario = Config.Platform.Scenario.ToString();

            // Custom-server details are shown only in release mode when the address was
            // customized; the easter-egg callback recomputes this after DebugOnly changes.
            ShowCustomServerInfo = CustomServer && !DebugOnly;
            // The DPI row needs debug mode and positive DPI on both axes, so a display reporting 0
            // hides it.
            ShowScreenDpi = DebugOnly && display.Xdpi > 0 && display.Ydpi > 0;

            AppPlatform.Switch(
                () =>
                {
                    ModelIcon = "\udb80\udc35";
                    ModelColor = Color.FromHex("#555555");
                },
                () =>
                {
                    ModelIcon = "\udb80\udc32";
                    ModelColor = Color.FromHex("#a4c639");
                });

            // Long identifiers keep only their tail: for a 36-character UUID, Substring(20, 16)
            // keeps the characters at indexes 20 through 35.
            string uuid = appEngine.AppDeviceInfo.DeviceUUId;
            if (uuid.Length > 16)
            {
                DeviceUUId = uuid.Substring(uuid.Length - 16, 16);
                CutDeviceUUID = true;
            }
            else
            {
                DeviceUUId = uuid;
                CutDeviceUUID = false;
            }

            // Push counts as active only when config enables it and the push token is not null,
            // empty or whitespace.
            PushActive = Config.ConfigData.Message.PushEnabled && !String.IsNullOrWhiteSpace(appEngine.PushMessageManager.PushToken);
            PushNotActive = !PushActive;

            AzureMobileActive = Config.ConfigData.AzureMobile.Active;
            AzureMobileNotActive = !AzureMobileActive;


            ShowLoginInfo = appEngine.IsLogged;
            Username = appEngine.AuthService.LoginInfo.Username;

            // A culture the user picked takes precedence over the default culture, and
            // UserLanguage records whether such a pick exists.
            Language = (TranslateExtension.UserCulture ?? TranslateExtension.Culture).NativeName.ToUpperFirst();
            UserLanguage = TranslateExtension.UserCulture != null;
        }

        #region Commands

        public Command OpenCloseServerCommand => BindedCommand(() => ShowServerInfo = !ShowServerInfo);

        #region ChangeServer

        /// <summary>
        /// Does nothing outside debug mode. It writes only when at least one field was unlocked by
        /// an Enable command, and then it passes all three current values, locked ones included.
        /// </summary>
        public void SaveData()
        {
            if (!Config.IsDebug)
            {
                return;
            }

            if (ServerWritable || AuthPathWritable || ServicePathWritable)
            {
                addressHelper.ChangeAddresses(ServerUrl, AuthPath, ServicePath);
                DialogService.Instance.Toast.Show(I18n.Translate("MESSAGE_SERVER_CHANGED"), TimeSpan.FromSeconds(5));
            }
        }

        /// <summary>
        /// The token is read once into key before the dialog opens, so a true result from the
        /// dialog copies exactly the value that was shown, and a toast confirms the copy.
        /// </summary>
        public Command ShowAccessTokenCommand => BindedCommand(() =>
        {
            string key = appEngine.AuthService.AccessToken;
            DialogService.Instance.Confirm(I18n.Translate("LABEL_ACCESS_TOKEN"), key, I18n.Translate("BUTTON_COPY"), I18n.Translate("BUTTON_CLOSE"), async status =>
            {
                if (status)
                {
                    await Clipboard.SetTextAsync(key);

                    DialogService.Instance.Toast.Show(I18n.Translate("MESSAGE_VALUE_COPIED"), TimeSpan.FromSeconds(3));
                }
            });
        });

        public Command ShowPushTokenCommand => BindedCommand(() =>
        {
            // A blank push token is replaced with placeholder text, and that placeholder is what
            // Copy would place on the clipboard.
            string key = appEngine.PushMessageManager.PushToken;
            if (string.IsNullOrWhiteSpace(key))
            {
                key = "<not configured>";
            }
            DialogService.Instance.Confirm(I18n.Translate("LABEL_PUSH_TOKEN"), key, I18n.Translate("BUTTON_COPY"), I18n.Translate("BUTTON_CLOSE"), async status =>
            {
                if (status)
                {
                    await Clipboard.SetTextAsync(key);
                    DialogService.Instance.Toast.Show(I18n.Translate("MESSAGE_VALUE_COPIED"), TimeSpan.FromSeconds(3));
                }
            });
        });

        public Command ShowAzureTokenCommand => BindedCommand(() =>
        {
            // Same flow as the push token, but the value comes from the Azure Mobile key in the
            // configuration.
            string key = Config.ConfigData.AzureMobile.Key;
            if (string.IsNullOrWhiteSpace(key))
            {
                key = "<not configured>";
            }
            DialogService.Instance.Confirm(I18n.Translate("LABEL_ANALYTICS_TOKEN"), key, I18n.Translate("BUTTON_COPY"), I18n.Translate("BUTTON_CLOSE"), async status =>
            {
                if (status)
                {
                    await Clipboard.SetTextAsync(key);
                    DialogService.Instance.Toast.Show(I18n.Translate("MESSAGE_VALUE_COPIED"), TimeSpan.FromSeconds(3));
                }
            });
        });

        /// <summary>
        /// Locks all three fields, then restores defaults through SetDefault before reading the
        /// addresses back, so the fields show the defaults and not the old custom values; the
        /// action icons return to their locked glyph.
        /// </summary>
        public Command ResetServerCommand => BindedCommand(3, () =>
        {
            ServerWritable = false;
            AuthPathWritable = false;
            ServicePathWritable = false;

            addressHelper.SetDefault();

            CustomServer = false;
            ServerUrl = addressHelper.ServerAddress;
            AuthPath = addressHelper.AuthPath;
            ServicePath = addressHelper.ServicePath;

            ActionIconServer = "\udb80\udf3e";
            ActionIconAuthPath = "\udb80\udf3e";
            ActionIconServicePath = "\udb80\udf3e";

            DialogService.Instance.Toast.Show(I18n.Translate("MESSAGE_SERVER_RESET"), TimeSpan.FromSeconds(5));
        });

        /// <summary>
        /// Flips ShowAssemblyList, whose setter updates both list icons.
        /// </summary>
        public Command ShowAssemblyListCommand => BindedCommand(() => ShowAssemblyList = !ShowAssemblyList);

        /// <summary>
        /// Each Enable command unlocks one field and swaps its icon. SaveData writes only when one
        /// of these flags is set, and ResetServerCommand clears them all.
        /// </summary>
        public Command EnableServerCommand => BindedCommand(() =>
        {
            ServerWritable = true;
            ActionIconServer = "\udb83\udfc6";
        });

        public Command EnableAuthPathCommand => BindedCommand(() =>
        {
            AuthPathWritable = true;
            ActionIconAuthPath = "\udb83\udfc6";
        });

        public Command EnableServicePathCommand => BindedCommand(() =>
        {
            ServicePathWritable = true;
            ActionIconServicePath = "\udb83\udfc6";
        });

        /// <summary>
        /// Starts from the debug state at construction time and is afterwards flipped only by
        /// EasterEggCommand.
        /// </summary>
        public Boolean EasterEggActive { get; private set; } = Config.IsDebug;

        /// <summary>
        /// Fires after the tap count the service supplies. It flips EasterEggActive from its own
        /// value, while the configuration flips from Config.IsDebug. The UI is updated only in the
        /// callback from ChangeDebugModeAsync.
        /// </summary>
        public Command EasterEggCommand => BindedCommand(service.EasterEggTapCount, () =>
        {
            EasterEggActive = !EasterEggActive;
            logger.Info(() => "Easter egg is " + (EasterEggActive ? "ON" : "OFF"));
            logger.TrackAnalyticsCustomEvent("debug-" + (EasterEggActive ? "on" : "off"));

            Config.ChangeDebugModeAsync(!Config.IsDebug, (debug) =>
            {
                // Uses the mode the configuration reports instead of the local flag, so the page
                // follows whatever debug state was actually applied.
                DebugOnly = debug;
                ReleaseOnly = !debug;

                // refresh bindable properties
                ContainerCollector.Instance.FlushAll();

                // Recomputed here because it depends on DebugOnly, which has just changed.
                ShowCustomServerInfo = CustomServer && !DebugOnly;

                // notify with event to other instances
                service.EasterEggEvent(this, EasterEggActive);
            }, true
            );
        });

        #endregion
        #endregion
        #endregion
    }
}
