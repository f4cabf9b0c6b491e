/*
 * Base view model tied to one page. It keeps the page, copies the page title once at construction,
 * and provides back, back-to-root and close commands whose handlers run through
 * DoubleClickAutoOff. For modal pages it can add a toolbar close button bound to CloseCommand,
 * which defaults to GoBackCommand.
 */
using System;
using MobileFramework.Core;
using MobileFramework.Engine;
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel
{

    public abstract class ContentPageViewModelBase<TPage> : ViewModelBase, IModalPermitted where TPage : Page
    {

        public readonly TPage Page;

        public ContentPageViewModelBase(TPage page)
        {
            this.Page = page;
            this.Title = page.Title;

        }

        /// <summary>
        /// Forwards to the overload that also takes a page, passing this view model's Page.
        /// </summary>
        public bool DefaultCheckDirtyAndCanClose(Func<bool> canCondition = null, Func<bool> confirm = null)
        {
            return DefaultCheckDirtyAndCanClose(Page, canCondition, confirm);
        }

        /// <summary>
        /// A ContentPageEngine either closes itself as a modal or goes back through its own
        /// GoBackIf; any other page type falls back to app-level navigation.
        /// </summary>
        public virtual Command GoBackCommand => BindedCommand(() =>
        {
            DoubleClickAutoOff(() =>
            {
                if (Page is ContentPageEngine pgEngine)
                {
                    if (pgEngine.IsOpenedAsModal)
                    {
                        pgEngine.ModalCloseAsyncIf();
                    }
                    else
                    {
                        pgEngine.GoBackIf();
                    }
                }
                else
                {
                    appEngine.Navigation.GoBack();
                }
            });
        },"GoBackCommand");

        /// <summary>
        /// Overriding CloseCommand also changes the close button added by AddModalCloseButton.
        /// </summary>
        public virtual Command CloseCommand => GoBackCommand;

        public Command GoBackToRootCommand => BindedCommand(() =>
        {
            DoubleClickAutoOff(() =>
            {
                appEngine.Navigation.GoBackToRoot();
            });
        },"GoBackToRootCommand");


        

        /// <summary>
        /// Adds the button only when the page implements ICheckModal, is open as a modal and asks
        /// for the automatic button. Each call that meets these conditions adds another item.
        /// </summary>
        public virtual void AddModalCloseButton()
        {
            if (Page is ICheckModal page &&
                page.IsOpenedAsModal &&
                page.InternalAutomaticAddModalCloseButton
                )
            {
                var toolbarItems = this.Page.ToolbarItems;
                toolbarItems.Add(new ToolbarItem()
                {
                    Text = CloseButtoneText,
                    Command = CloseCommand,
                    IconImageSource = CloseButtonIcon
                });
            }
        }

        /// <summary>
        /// Each read creates a new FontImageSource.
        /// </summary>
        public virtual ImageSource CloseButtonIcon => new FontImageSource()
        {
            FontFamily = MobileFramework.Configuration.FontFamily.MaterialDesignIcons,
            Glyph = "\udb80\udd57", //crossCircle
            Color = MobileFramework.Configuration.Designer.PrimaryTextColor
        };
        public virtual string CloseButtoneText => Localization.I18n.Translate("BUTTON_CLOSE");
    }
}
