/*
 * Shows on a page's toolbar, and through dialogs, that a newer app version is available. A check
 * asks the shared version manager for the best version and stores it in BestVersion, which the
 * store command then opens. Depending on flags, the check adds a store toolbar item for released
 * versions, makes that item blink for mandatory ones, or triggers the manager's invasive or alert
 * dialog. The two toolbar items and the command are created lazily and cached, so later Add and
 * Remove calls work on the same instances.
 */
using MobileFramework.App.Version.DTO;
using MobileFramework.Configuration;
using MobileFramework.Database.Controller;
using MobileFramework.Database.EntityService.Preferences;
using MobileFramework.Engine;
using MobileFramework.Engine.Service;
using static MobileFramework.Engine.Utility.Timing;
using MobileFramework.Http;
using MobileFramework.Localization;
using MobileFramework.Log;
using MobileFramework.OnPlatform;
using System;
using System.Collections.Generic;
using System.Security;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using static MobileFramework.App.Version.DTO.AppVersionDTO;

namespace MobileFramework.App.Version
{
    /// <summary>
    /// Classe de configuração dos processos que envolvem os downloads de novas versões do aplicativo
    /// na loja dos dispositivos.
    /// </summary>
    public class AppVersionHelper
    {
        private readonly AppEngine appEngine;

        /// <summary>
        /// Uses the shared AppEngine instance and its version manager; the given page is the one
        /// whose toolbar receives the store items.
        /// </summary>
        public AppVersionHelper(Page page)
        {
            this.appEngine = AppEngine.Instance;
            this.AppVersion = appEngine.VersionManager;
            this.Page = page;
        }

        public IAppVersionManager AppVersion { get; private set; }

        private Command _commandGoToStore = null;
        /// <summary>
        /// Does nothing until a check has set BestVersion, which stays null when the manager never
        /// calls back (analytics disabled, empty service URL or failed request).
        /// </summary>
        public Command GoToStoreCommand
        {
            get
            {
                return _commandGoToStore ??
                    (_commandGoToStore = new Command(() =>
                    {
                        if (this.BestVersion != null)
                        {
                            AppVersion.OpenStore(this.BestVersion.StoreUrl);
                        }
                    }));
            }
        }

        private ToolbarItem _newVersion = null;

        /// <summary>
        /// Cached so the blinker's Remove calls find the exact instance that was added; the alert
        /// variant below differs only in its glyph.
        /// </summary>
        public ToolbarItem ToolbarNewVersion
        {
            get
            {
                return _newVersion ??
                    (_newVersion = new ToolbarItem
                    {
                        Text=I18n.Translate("LABEL_MENU_GOTO_STORE"),
                        Command = GoToStoreCommand,
                        IconImageSource = new FontImageSource()
                        {
                            FontFamily = FontFamily.MaterialDesignIcons,
                            Glyph = "\U000F06BD",
                            Color = Designer.PrimaryTextColor,
                            Size = 24
                        }
                    });
            }
        }

        private ToolbarItem _newVersionAlert = null;

        public ToolbarItem ToolbarNewVersionAlert
        {
            get
            {
                return _newVersionAlert ??
                    (_newVersionAlert = new ToolbarItem
                    {
                        Text = I18n.Translate("LABEL_MENU_GOTO_STORE"),
                        Command = GoToStoreCommand,
                        IconImageSource = new FontImageSource()
                        {
                            FontFamily = FontFamily.MaterialDesignIcons,
                            Glyph = "\U000F076C",
                            Color = Designer.PrimaryTextColor,
                            Size = 24
                        }
                    });
            }
        }

        /// <summary>
        /// Overwritten by each check callback that arrives.
        /// </summary>
        public AppVersionOutputDTO BestVersion { get; internal set; } = null;

        private Blinker Blinker { get; set; }

        /// <summary>
        /// Check for the app information page: after 100 ms it updates only the toolbar, adding the
        /// store item for released versions or blinking it for mandatory ones, and never opens a
        /// dialog.
        /// </summary>
        public void CheckNewVersion4AppInfo()
        {
            this.CheckNewVersion(TimeSpan.FromMilliseconds(100), true, false, true, false);
        }

        /// <summary>
        /// Check for the main page: it never touches the toolbar, but a mandatory result opens the
        /// repeating invasive dialog and an alert result opens the alert dialog.
        /// </summary>
        public void CheckNewVersion4Main(TimeSpan delay)
        {
            this.CheckNewVersion(delay, false, true, false, true);
        }

        /// <summary>
        /// The callback runs only when the manager gets a valid response; the flags decide
        /// separately what the toolbar does and which dialog is shown.
        /// </summary>
        private void CheckNewVersion(TimeSpan delay, bool showReleased, bool showAlertMessage, bool showBlink, bool showInvasiveMessage)
        {
            appEngine.VersionManager.GetBestVersionAsync(delay, delegate (AppVersionDTO.AppVersionOutputDTO result)
            {
                BestVersion = result;

                // Mandatory takes precedence, so a mandatory result with showBlink blinks rather
                // than adding the plain item, even when it is also Released.
                if (result.Mandatory && showBlink)
                {
                    // One Blinker per helper; later mandatory results reuse it and only call
                    // DoBlink again.
                    if (this.Blinker == null)
                    {
                        this.Blinker = new Blinker(
                            delegate (bool flash)
                            {
                                // The result arrives on the asynchronous request path, so toolbar
                                // changes are posted to the main thread.
                                AppEngine.BeginInvokeOnMainThread(delegate ()
                                {
                                    // True swaps the normal item for the alert item and false
                                    // swaps it back, so the two alternate in the same toolbar
                                    // position.
                                    if (flash)
                                    {
                                        this.Page.ToolbarItems.Remove(this.ToolbarNewVersion);
                                        this.Page.ToolbarItems.Add(this.ToolbarNewVersionAlert);
                                    }
                                    else
                                    {
                                        this.Page.ToolbarItems.Remove(this.ToolbarNewVersionAlert);
                                        this.Page.ToolbarItems.Add(this.ToolbarNewVersion);
                                    }
                                });
                            }
                        );
                    }
                    Blinker.DoBlink();
                }
                else if (result.Released && showReleased)
                {
                    AppEngine.BeginInvokeOnMainThread(delegate ()
                    {
                        this.Page.ToolbarItems.Add(this.ToolbarNewVersion);
                    });
                }

                // The alert dialog is considered only if the invasive branch is not taken; for
                // example, a result that is both Mandatory and Alert on the main page shows only
                // the invasive dialog.
                if (result.Mandatory && showInvasiveMessage)
                {
                    this.AppVersion.InvasiveMessage(result);
                }
                else if (result.Alert && showAlertMessage)
                {
                    this.AppVersion.AlertMessage(result);
                }
            }
            );
        }

        private readonly Page Page;
    }
}
