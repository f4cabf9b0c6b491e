/*
 * A base view model for a tabbed page that builds its tabs at runtime and keeps several parallel
 * registries of them. These are a key-to-index table, index-to-page and index-to-view-model
 * dictionaries, and a list of view models in insertion order. AddTab numbers tabs from 1 upward
 * with a private counter. ClearAllTabs empties every registry, resets the counter and removes the
 * page children, so the registries and the page stay in step. IsFilledOutBefore walks the ordered
 * view models to validate the tabs in sequence. The commands route back navigation through the
 * shared double-click guard and the page's modal or stack navigation.
 */
using MobileFramework.Configuration;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel
{
    public abstract class TabbedPageViewModelBase<Tabbed> : ViewModelBase, ITabbedPageViewModel, IModalPermitted where Tabbed : TabbedPageEngine
    {
        public readonly Tabbed TabbedPage;

        private int maxIndex = 0;

        /* ************************************************************************************************* */

        public TabbedPageViewModelBase(Tabbed tabbedPage) : this()
        {
            // Chained to the parameterless constructor so the registries exist before the page is
            // stored.
            TabbedPage = tabbedPage;
            Title = tabbedPage.Title;
        }

        /// <summary>
        /// When this constructor is used alone, TabbedPage stays null, yet ClearAllTabs, AddTab and
        /// TabPageOrderedList dereference it.
        /// </summary>
        public TabbedPageViewModelBase()
        {
            TabIndexTable = new Dictionary<string, int>();
            TabPageDictionary = new Dictionary<int, Page>();
            TabViewModelDictionary = new Dictionary<int, MvvmHelpers.BaseViewModel>();
            TabViewModelOrderedList = new List<MvvmHelpers.BaseViewModel>();
        }

        /* ************************************************************************************************* */

        public bool DefaultCheckDirtyAndCanClose(Func<bool> canCondition = null, Func<bool> confirm = null) => DefaultCheckDirtyAndCanClose(TabbedPage, canCondition, confirm);

        /* ************************************************************************************************* */

        public Dictionary<string, int> TabIndexTable { get; private set; }

        public Dictionary<int, Page> TabPageDictionary { get; private set; }

        public Dictionary<int, MvvmHelpers.BaseViewModel> TabViewModelDictionary { get; private set; }

        public List<MvvmHelpers.BaseViewModel> TabViewModelOrderedList { get; private set; }

        public IList<Page> TabPageOrderedList => TabbedPage.Children;

        /* ************************************************************************************************* */

        public T ChildViewModel<T>(string name) where T : MvvmHelpers.BaseViewModel
        {
            // Throws KeyNotFoundException for an unknown key, and InvalidCastException if T does
            // not match the stored view model.
            int index = TabIndexTable[name];
            return (T)TabViewModelDictionary[index];
        }

        public T ChildPage<T>(string name) where T : Page
        {
            int index = TabIndexTable[name];
            return (T)TabPageDictionary[index];
        }

        /* ************************************************************************************************* */

        public bool IsReadOnly { get => BindingGet<bool>(); set => BindingSet(value); }

        public void ClearAllTabs()
        {
            TabIndexTable.Clear();
            TabPageDictionary.Clear();
            TabViewModelDictionary.Clear();
            TabViewModelOrderedList.Clear();

            // Resetting the counter makes the next AddTab use index 1 again.
            maxIndex = 0;

            TabbedPage.Children.Clear();
        }

        public void AddTab<P, V>(string key, Func<int, P> funcPage) where P : Page where V : MvvmHelpers.BaseViewModel
        {
            // The counter moves before validation, so a rejected page still uses up an index. For
            // example, the first tab gets 1 and the second gets 2, and funcPage receives that
            // number.
            maxIndex++;

            P page = funcPage.Invoke(maxIndex);
            // The binding context must be exactly V, not a subclass of it. On a mismatch the error
            // is logged and the page is not added.
            if (page.BindingContext.GetType() != typeof(V))
            {
                // Controllo validità pagina passata
                logger.Error(() => $"Not valid BindignContent in page {page.GetType().Name}", true);
                return;
            }

            V vm = (V)page.BindingContext;

            // Add throws on a duplicate key before anything else is registered, although the
            // counter has already moved.
            TabIndexTable.Add(key, maxIndex);
            TabPageDictionary.Add(maxIndex, page);
            TabViewModelDictionary.Add(maxIndex, vm);
            TabViewModelOrderedList.Add(vm);

            TabbedPage.Children.Add(page);
        }

        /* ************************************************************************************************* */

        public bool IsFilledOutAll() => IsFilledOutBefore(999);

        /// <summary>
        /// Validates tabs in insertion order, skipping view models that are not dynamic tabs. It
        /// stops at the first tab that fails or whose TabIndex reaches the limit. Example: with
        /// tabs 1, 2 and 3 and a limit of 3, only tabs 1 and 2 are validated. With no dynamic tabs
        /// it returns true. IsFilledOutAll passes 999 as the limit.
        /// </summary>
        public bool IsFilledOutBefore(int limitTabIndex)
        {
            bool status = true;

            foreach (MvvmHelpers.BaseViewModel vm in TabViewModelOrderedList)
            {
                if (vm is IDynamicTabViewModel tab)
                {
                    // The loop breaks rather than skips here, so the list order has to follow
                    // ascending TabIndex for the limit to mean "earlier tabs".
                    if (tab.TabIndex >= limitTabIndex)
                    {
                        // si ferma al limite massimo
                        break;
                    }
                    status &= tab.ValidateFilledOut();
                    if (!status)
                    {
                        // non valido, esce
                        break;
                    }
                }
            }

            return status;
        }

        /* ************************************************************************************************* */

        /**
         * BUTTONS
         * 
         */

        public virtual Command GoBackCommand
        {
            get
            {
                return BindedCommand(() =>
                {
                    // Use GoBack or modal close standard!
                    DoubleClickAutoOff(() =>
                    {
                        // Repeated taps are dropped while this navigation runs, and the guard is
                        // released when the action finishes.
                        if (TabbedPage is TabbedPageEngine tabbed)
                        {
                            // A page opened as modal closes its modal; otherwise the page attempts
                            // a normal back navigation through GoBackIf.
                            if (tabbed.IsOpenedAsModal)
                            {
                                tabbed.ModalCloseAsyncIf();
                                return;
                            }
                            tabbed.GoBackIf();
                        }
                        else
                        {
                            appEngine.Navigation.GoBack();
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Overriding GoBackCommand also changes what the close button does.
        /// </summary>
        public virtual Command CloseCommand => GoBackCommand;

        public Command GoBackToRootCommand
        {
            get
            {
                return BindedCommand(() =>
                {
                    DoubleClickAutoOff(() =>
                    {
                        appEngine.Navigation.GoBackToRoot();
                    });
                });
            }
        }

        /* ************************************************************************************************* */

        public virtual void AddModalCloseButton()
        {
            // Adds a toolbar close button only when the page is an ICheckModal that was opened as
            // modal and is flagged for automatic close buttons. Each call adds a new item.
            if (TabbedPage is ICheckModal modal && modal.IsOpenedAsModal)
            {
                if (modal.InternalAutomaticAddModalCloseButton)
                {
                    IList<ToolbarItem> toolbars = TabbedPage.ToolbarItems;

                    var closeItem = new ToolbarItem()
                    {
                        Text = CloseButtoneText,
                        Command = CloseCommand,
                        IconImageSource = CloseButtonIcon
                    };

                    toolbars.Add(closeItem);
                }
            }
        }

        /// <summary>
        /// A new icon instance is built on every read, using a Material Design glyph coloured with
        /// the designer's primary text colour.
        /// </summary>
        public virtual ImageSource CloseButtonIcon => new FontImageSource()
        {
            FontFamily = FontFamily.MaterialDesignIcons,
            Glyph = "\U000F0157",
            Color = Designer.PrimaryTextColor
        };

        /// <summary>
        /// The text comes from the localisation key BUTTON_CLOSE.
        /// </summary>
        public virtual string CloseButtoneText => Localization.I18n.Translate("BUTTON_CLOSE");

        /* ************************************************************************************************* */
    }
}
