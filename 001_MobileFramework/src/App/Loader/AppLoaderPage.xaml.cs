/*
 * Builds a start-up splash page from AppLoaderOptions. The constructor uses Designer.UseDarkTheme
 * to pick each dark or light setting and applies the background, the message label, the logo image
 * and the busy indicator. It then records in read-only flags which of the label, logo and
 * indicator ended up visible. When the page appears, it can switch the loading dialog into ghost
 * mode and then runs the supplied start action asynchronously. When the page disappears, it undoes
 * that ghost mode and can force-hide the loading dialog.
 */
using MobileFramework.Configuration;
using MobileFramework.Engine;
using MobileFramework.Engine.Service;
using MobileFramework.Log;
using MobileFramework.OnPlatform;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace MobileFramework.App.Loader
{
    /// <summary>
    /// Options are read by the AppLoaderPage constructor and its appearing and disappearing
    /// handlers; a null or blank themed value falls back as the constructor describes.
    /// </summary>
    public class AppLoaderOptions
    {
        public bool GhostModeOnStart { get; set; } = false;

        public bool ForceHideDialogOnStart { get; set; } = false;

        public Color? BackgroundColorLight { get; set; }

        public Color? BackgrounColorDark { get; set; }

        public string ImageLight { get; set; }

        public string ImageDark { get; set; }

        public string Message { get; set; }

        public bool IndicatorVisible { get; set; } = true;
        /// <summary>
        /// Only positive values are applied, so the default of zero keeps the indicator's existing
        /// scale.
        /// </summary>
        public double IndicatorScale { get; set; }

        public Nullable<Color> IndicatorColorLight { get; set; }

        public Nullable<Color> IndicatorColorDark { get; set; }

        public int StartDelay { get; set; } = 250;
    }

    public partial class AppLoaderPage : ContentPage, IAppLoaderPage
    {
        /// <summary>
        /// Invoked from OnAppearing through AppEngine.AsyncAction after a fixed 200 ms delay, once
        /// for each time the page appears.
        /// </summary>
        public readonly Action StartAction;

        public AppLoaderPage(AppLoaderOptions options, Action start)
        {
            InitializeComponent();

            StartAction = start;
            Options = options;

            // Background color setting
            Color? backgorund_color = Designer.UseDarkTheme ?
                options.BackgrounColorDark : options.BackgroundColorLight;
            // A null themed colour falls back to Designer.SplashBackgroundColor, so the page
            // always gets a background.
            this.BackgroundColor = backgorund_color.HasValue ? backgorund_color.GetValueOrDefault() : Designer.SplashBackgroundColor;

            // Setting loading message
            string message = Options.Message;

            if (!string.IsNullOrWhiteSpace(message))
            {
                this.text.TextColor = Designer.PrimaryColor;
                this.text.FontSize = Designer.TextFontSizeFirst;
                this.text.FontAttributes = FontAttributes.Bold;

                this.text.Text = message;
                this.text.IsVisible = true;
            }

            // True when a message was applied; otherwise it keeps whatever visibility the label
            // already had from its markup.
            this.ShowMessage = this.text.IsVisible;

            // Setting loading image
            string image_name = Designer.UseDarkTheme ? options.ImageDark : options.ImageLight;
            // A blank dark image falls back to the light one; in light theme this just assigns the
            // same value again.
            if (string.IsNullOrWhiteSpace(image_name))
            {
                image_name = options.ImageLight;
            }

            if (!string.IsNullOrWhiteSpace(image_name))
            {
                var assembly = Config.Project.Assembly;
                string projectNamespace = Config.Project.Namespace;

                ImageSource source = Designer.Support.GetImageFromModuleResource(
                    projectNamespace, image_name, assembly);

                IDisplay display = DeviceService.Instance.Display;
                int width = display.DrawableGridWidth;
                int height = display.DrawableGridHeight;
                // The logo is square: the shorter drawable side divided by 1.5, so a 720 x 1280
                // grid gives 720 / 1.5 = 480.
                double size = width < height ? width : height;
                size /= 1.5;

                this.logo.Source = source;
                this.logo.WidthRequest = size;
                this.logo.HeightRequest = size;

                this.logo.IsVisible = true;
            }

            this.ShowImage = this.logo.IsVisible;

            // Set indicator visibility
            if (options.IndicatorVisible)
            {
                // Set color
                Nullable<Color> color = Designer.UseDarkTheme ?
                    options.IndicatorColorDark : options.IndicatorColorLight;
                // Without a configured colour the indicator keeps its existing colour.
                if (color.HasValue)
                {
                    this.indicator.Color = color.Value;
                }

                // Set scale
                if (options.IndicatorScale > 0)
                {
                    this.indicator.Scale = options.IndicatorScale;
                }

                this.indicator.IsVisible = true;
            }

            // Like ShowMessage, this is true when the indicator was enabled here, and otherwise it
            // keeps its markup visibility.
            this.ShowIndicator = this.indicator.IsVisible;
        }

        public readonly bool ShowIndicator;

        public readonly bool ShowMessage;

        public readonly bool ShowImage;

        public AppLoaderOptions Options { get; private set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Ghost mode is turned on synchronously, before the delayed start action is queued.
            if (Options.GhostModeOnStart)
            {
                Logger.Instance.Info(delegate ()
                {
                    return "GhostMode on start activated";
                });
                DialogService.Instance.Loading.GhostMode = true;
            }

            // The start work runs asynchronously after 200 ms, not inside this handler; StartDelay
            // is not used here.
            AppEngine.AsyncAction(TimeSpan.FromMilliseconds(200), delegate ()
            {
                Logger.Instance.Info(delegate ()
                {
                    return "Application start in async mode";
                });

                StartAction.Invoke();
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Both resets are queued asynchronously and mirror OnAppearing: ghost mode is turned
            // off only when GhostModeOnStart is set, and the dialog is force-hidden only when
            // ForceHideDialogOnStart is set.
            AppEngine.AsyncAction(delegate ()
            {
                if (Options.GhostModeOnStart)
                {
                    Logger.Instance.Info(delegate ()
                    {
                        return "GhostMode on start deactivated";
                    });
                    DialogService.Instance.Loading.GhostMode = false;
                }

                if (Options.ForceHideDialogOnStart)
                {
                    Logger.Instance.Info(delegate ()
                    {
                        return "Forced closing of dialog on start";
                    });
                    DialogService.Instance.Loading.Hide(true);
                }
            });
        }
    }
}
