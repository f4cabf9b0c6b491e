/*
 * Provides the "app-home" grid menu module, which chooses its grid layout by how many entries the
 * menu holds. The constructor passes the optional autorun settings to the base and turns caching
 * on. It also sets up a localized starter with dynamic run options and shows the loading indicator
 * just before the root page opens. Configurator builds a new options object on each call: three
 * tighter columns when there are more than six elements, otherwise two roomier ones.
 */
using MobileFramework.Configuration;
using MobileFramework.Core.StandardPage.GridLayoutMenu;
using MobileFramework.Engine.Module;
using MobileFramework.Localization;
using Xamarin.Forms;

namespace Module.Core.Menu.Main
{
    public class LoggedMenuService : GridLayoutMenuModuleBase
    {
        public static readonly string NAME = "app-home";

        /// <summary>
        /// autorunServiceName and autorunOnlyOnce default to null and false and are passed through
        /// unchanged; the last base argument is always null here.
        /// </summary>
        public LoggedMenuService(string autorunServiceName = null, bool autorunOnlyOnce = false) : base(typeof(GridLayoutPage), LoggedMenuService.NAME, autorunServiceName, autorunOnlyOnce, null)
        {
            this.UseCache = true;

            this.SetupModuleStarter = new AppModuleStarter(typeof(Module.Resources.Localization))
            {
                Initialize = chain => { },
                RunOptions = new DinamicRunModuleOptions()
            };

            // Runs before the root page opens and shows the loading indicator through the dialog
            // service's shared instance.
            this.OnBeforeOpenRootPage = (options) =>
            {
                MobileFramework.Engine.Service.DialogService.Instance.Loading.Show();
            };

            // Left empty, so nothing runs after the root page has opened.
            this.OnAfterRootPageOpened = (options, page) =>
            {
            };
        }

        /// <summary>
        /// level is never read, so only elements decides the layout. For example, 7 elements give 3
        /// columns with zero cell spacing, while 6 give 2 columns with spacing 2.
        /// </summary>
        public override GridLayoutOptions Configurator(int level, int elements)
        {
            // The test is strict, so exactly six elements fall through to the two-column layout.
            if (elements > 6)
            {
                // Compact variant: smaller picture padding (8), corner radius 8, border width 2,
                // smaller box padding and a micro label font size.
                return new GridLayoutOptions
                {
                    EmptyMenuMessage = I18n.Translate("MESSAGE_EMPTY_MENU"),
                    GridColumns = 3,
                    ContentPagePaddingTop = 0,
                    ContentPagePaddingBottom = 0,
                    ContentPagePaddingLeft = 0,
                    ContentPagePaddingRight = 0,
                    MenuContainerPaddingTop = 2,
                    MenuContainerPaddingBottom = 2,
                    MenuContainerPaddingLeft = 1,
                    MenuContainerPaddingRight = 1,
                    CellRowSpacing = 0,
                    CellColumnSpacing = 0,
                    CellPaddingBottom = 1,
                    CellPaddingLeft = 1,
                    CellPaddingRight = 1,
                    CellPaddingTop = 1,
                    CellBackgroundColor = Color.FromHex("#eeeeee"),
                    PicturePaddingLeft = 8,
                    PicturePaddingRight = 8,
                    PictureVerticalAlignment = LayoutAlignment.Center,
                    IconColor = Designer.PrimaryColor,
                    LabelFontAttributes = FontAttributes.Bold,
                    LabelFontSize = Designer.Support.FontSizeMicro,
                    LabelToUpper = true,
                    LabelTextColor = Designer.MainMenuTextColor,
                    LabelVerticalAlignment = LayoutAlignment.Center,
                    BoxShow = true,
                    BoxCornerRadius = 8,
                    BoxBorderWidth = 2,
                    BoxBorderColor = Designer.PrimaryColor,
                    BoxPaddingTop = 2,
                    BoxPaddingBottom = 3,
                    BoxPaddingLeft = 2,
                    BoxPaddingRight = 2,
                };
            }

            // Default for six or fewer elements, including zero. LabelFontSize is not set here, so
            // it keeps the GridLayoutOptions default.
            return new GridLayoutOptions
            {
                EmptyMenuMessage = I18n.Translate("MESSAGE_EMPTY_MENU"),
                GridColumns = 2,
                ContentPagePaddingTop = 0,
                ContentPagePaddingBottom = 0,
                ContentPagePaddingLeft = 0,
                ContentPagePaddingRight = 0,
                MenuContainerPaddingTop = 2,
                MenuContainerPaddingBottom = 2,
                MenuContainerPaddingLeft = 1,
                MenuContainerPaddingRight = 1,
                CellRowSpacing = 2,
                CellColumnSpacing = 2,
                CellPaddingBottom = 1,
                CellPaddingLeft = 1,
                CellPaddingRight = 1,
                CellPaddingTop = 1,
                CellBackgroundColor = Color.FromHex("#eeeeee"),
                PicturePaddingLeft = 10,
                PicturePaddingRight = 10,
                PictureVerticalAlignment = LayoutAlignment.Center,
                IconColor = Designer.PrimaryColor,
                LabelFontAttributes = FontAttributes.Bold,
                LabelToUpper = true,
                LabelTextColor = Designer.MainMenuTextColor,
                LabelVerticalAlignment = LayoutAlignment.Center,
                BoxShow = true,
                BoxCornerRadius = 10,
                BoxBorderWidth = 3,
                BoxBorderColor = Designer.PrimaryColor,
                BoxPaddingTop = 3,
                BoxPaddingBottom = 4,
                BoxPaddingLeft = 3,
                BoxPaddingRight = 3,
            };
        }
    }
}
