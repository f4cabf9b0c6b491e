/*
 * Data for one flyout entry: title, service, picture and auth flag, plus line and spacer flags and
 * optional style overrides that FlyoutMenuCell reads, where null means use the default.
 * GotoCommand does nothing for spacer and line entries and otherwise navigates to the service by
 * name.
 */
using MobileFramework.Configuration;
using MobileFramework.Core.Utility;
using MobileFramework.Engine;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Picture;
using Xamarin.Forms;

namespace MobileFramework.Core.StandardPage.FlyoutLayout
{
    public class FlyoutMenuItem : IFlyoutMenuItem
    {
        public string Title { get; protected set; }

        public IServiceDescriptor Service { get; protected set; }

        public IPicture Picture { get; protected set; }

        public bool CheckAuth { get; protected set; }

        public bool Line { get; protected set; }
        public bool Spacer { get; protected set; }

        public int? MinHeight { get; set; }
        public int? HeightRequest { get; set; }

        public Color? BackgorundColor { get; set; }

        public double? IconSize { get; set; }
        public Color? IconColor { get; set; }

        public double? TextFontSize { get; set; }
        public Color? TextColor { get; set; }

        /// <summary>
        /// Used by FlyoutMenuLine and FlyoutMenuSpacer; it leaves Title, Service and Picture null.
        /// </summary>
        protected FlyoutMenuItem() { }

        public FlyoutMenuItem(IServiceDescriptor descriptor, string title, IPicture picture = null, bool checkAuth = false)
        {
            Title = title;
            Service = descriptor;
            // Without a picture, a default Material Design Icons glyph is used.
            Picture = picture ?? new PictureFont(FontFamily.MaterialDesignIcons, "\udb84\udf62");

            CheckAuth = checkAuth;
        }

        private Command commandGoto;
        public Command GotoCommand => (commandGoto ?? (commandGoto = new Command(() =>
        {
            // Spacers and lines have no Service, so returning here keeps Service.Name from being
            // read.
            if (Spacer || Line)
                return;

            DoubleClick.Instance.CheckAutoSetOff(() =>
                {
                    AppEngine.Instance.Navigation.GoTo(Service.Name);
                }
            );
        })));

    }
}
