/*
 * Drives a picker field whose choices appear in an action sheet, and keeps the chosen item, its
 * label and the placeholder and data visibility flags bindable for the view. Items come from the
 * fixed DataList or, when the DynamicListContainer factory yields a container, from that
 * container, which can be loaded, reloaded with a filter, paged and searched through a text
 * prompt. SelectCommand checks enablement and the OnBeforeClick and OnOpen hooks, loads the
 * container if needed, and then builds the sheet in InnerOpenSelection. Sheet entries end in
 * InternalDoSelect, Reset, OpenSearch or ResetSearch, which update the shared view state and may
 * fire OnSelectAsync or OnReset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using MobileFramework.Core.ViewModel;
using MobileFramework.DataContainer;
using MobileFramework.Engine;
using MobileFramework.Engine.Service;
using MobileFramework.Engine.Utility;
using MobileFramework.Localization;
using MobileFramework.Log;
using Xamarin.Forms;

namespace MobileFramework.Core.Utility.Binder
{
    public class ActionSheetBinder<T> : ViewModelBase, IActionSheetBinder
    {
        /// <summary>
        /// View model that is flagged dirty when a dirty-tracked selection change happens; it is
        /// null when the binder was built without one.
        /// </summary>
        public readonly ViewModelBase ParentViewModel;

        public bool ShowPaging { get; set; } = true;

        /// <summary>
        /// Starts in the "nothing chosen" state: the placeholder is shown, the data label is hidden
        /// and the binder is enabled.
        /// </summary>
        public ActionSheetBinder(ViewModelBase viewModel = null)
        {
            IsDataVisible = false;
            IsPlaceholderVisible = true;
            IsEnabled = true;
            IsEmpty = true;

            ParentViewModel = viewModel;
            // Dirty tracking is tied to having a parent, so a standalone binder never marks
            // anything dirty.
            DirtyEnabled = viewModel != null;
            IfDynamicListContainerAnd(container =>
            {
                IsDynamicFilterApplied = container.DynamicFilterApplied;
            }, null);
        }

        #region [Dirty]
        public bool DirtyEnabled { get; set; }
        #endregion

        #region View
        public bool IsEnabled
        {
            get => this.BindingGet<bool>();
            set
            {
                this.BindingSet(value);
                // IsPlaceholderVisible depends on IsEnabled in its getter, so its change is raised
                // here too and the view hides the placeholder when the binder is disabled.
                OnPropertyChanged(nameof(IsPlaceholderVisible));
            }
        }

        public bool IsSelected
        {
            get => this.BindingGet<bool>();
            private set => this.BindingSet(value);
        }

        public bool IsEmpty
        {
            get => this.BindingGet<bool>();
            private set => this.BindingSet(value);
        }

        public bool IsDataVisible
        {
            get => this.BindingGet<bool>();
            private set => this.BindingSet(value);
        }

        public string DataLabel
        {
            get => this.BindingGet<string>();
            private set => this.BindingSet(value);
        }

        public bool IsPlaceholderVisible
        {
            // The stored flag alone is not enough: the placeholder shows only when it is set and
            // the binder is enabled.
            get => this.BindingGet<bool>() && IsEnabled;
            private set => this.BindingSet(value);
        }

        public string Placeholder
        {
            get => this.BindingGet<string>();
            set => this.BindingSet(value);
        }
        #endregion

        #region Define
        /// <summary>
        /// Fixed item source, used when no container is available. The container load callbacks
        /// also fill it, and ResetSearch sets it to null.
        /// </summary>
        public List<T> DataList { private get; set; }

        /// <summary>
        /// Factory rather than instance, so each access takes the current container; ItemList and
        /// the helpers call it every time they need data.
        /// </summary>
        public Func<ListContainerBase<T>> DynamicListContainer { private get; set; }
        public Func<IContainerFilter> DynamicListContainerFilter { private get; set; }
        public bool IsDynamicSearchEnabled { get; set; }

        public bool IsDynamicFilterApplied
        {
            get => this.BindingGet<bool>();
            private set => this.BindingSet(value);
        }
        #endregion

        #region Data
        /// <summary>
        /// A container from the factory takes priority over DataList. Reading it also refreshes
        /// IsDynamicFilterApplied, so even the count properties below update that flag as a side
        /// effect.
        /// </summary>
        private List<T> ItemList()
        {
            List<T> result = null;

            IfDynamicListContainerAnd(container =>
            {
                result = container.ItemList;
                IsDynamicFilterApplied = container.DynamicFilterApplied;
            }, () =>
            {
                result = DataList;
            });

            return result;
        }

        /// <summary>
        /// A null list counts as neither one item nor any item: DataHasOne is false, DataEmpty is
        /// true and DataCount is 0.
        /// </summary>
        public bool DataHasOne
        {
            get
            {
                List<T> itemList = ItemList();
                return itemList != null && itemList.Count == 1;
            }
        }

        public bool DataEmpty
        {
            get
            {
                List<T> itemList = ItemList();
                return itemList == null || itemList.Count == 0;
            }
        }

        public int DataCount
        {
            get
            {
                List<T> itemList = ItemList();
                if (itemList == null)
                    return 0;
                else
                    return itemList.Count;
            }
        }

        public T SelectedItem
        {
            get => this.BindingGet<T>();
            private set
            {
                // With dirty tracking on, the value is stored through the dirty-aware setter, and
                // the parent view model is flagged only when the binding then reports itself
                // dirty.
                if (DirtyEnabled)
                {
                    this.BindingSetAndDirty(value);
                    if (ParentViewModel != null && IsBindingDirty)
                        ParentViewModel.BindingDirty(true);
                }
                else
                {
                    this.BindingSet(value);
                }
            }
        }
        #endregion

        #region Type
        public string TextCancel { private get; set; }
        /// <summary>
        /// Still honoured in InnerOpenSelection as a destructive button that resets the selection,
        /// but only when dynamic search is off.
        /// </summary>
        [Obsolete("Utilizzare TextBlank e IsBlankEnable")]
        public string TextDistructive { private get; set; }
        /// <summary>
        /// When true, the sheet gets an extra first entry labelled TextBlank, or the translated
        /// LABEL_BLANK_VALUE text, that clears the selection and fires OnReset.
        /// </summary>
        public bool IsBlankEnable { private get; set; }
        public string TextBlank { private get; set; }
        public string Message { private get; set; }
        #endregion

        #region [Logic]
        public Func<T, string> ItemDescription { private get; set; }
        public Func<T, string> SelectionDescription { private get; set; }

        public Func<bool> OnOpen { private get; set; }
        public Func<Command, bool> OnBeforeClick { get; set; }
        /// <summary>
        /// Called through AppEngine.AsyncAction from InternalDoSelect, not directly, and only when
        /// the selection is made with riseEvent set.
        /// </summary>
        public Action<T> OnSelectAsync { private get; set; }
        public Action OnReset { private get; set; }
        #endregion

        #region [Static Logic]
        /// <summary>
        /// Presets the selection from the current items, by default without firing OnSelectAsync.
        /// It returns the matched item, or default when the list is null, nothing matches or an
        /// exception is logged.
        /// </summary>
        public T Default(Predicate<T> match, bool riseEvent = false)
        {
            try
            {
                List<T> list = ItemList();
                if (list == null)
                    return default;

                T item = list.Find(match);
                // When nothing matches, the current selection is left as it is instead of being
                // reset.
                if (item != null)
                    InternalDoSelect(item, riseEvent);

                return item;
            }
            catch (Exception exception)
            {
                logger.Error(() => $"Unhandled error in 'Default(Predicate<T> match, bool riseEvent = false)'", exception);
                return default;
            }
        }

        /// <summary>
        /// Index-based variant of Default. An index at or past the end returns default and leaves
        /// the selection untouched; for example, with 3 items, Default(3) returns default.
        /// </summary>
        public T Default(int index, bool riseEvent = false)
        {
            try
            {
                List<T> list = ItemList();
                if (list == null)
                    return default;

                if (index >= list.Count)
                {
                    return default;
                }

                T item = list[index];
                if (item != null)
                {
                    InternalDoSelect(item, riseEvent);
                }

                return item;
            }
            catch (Exception exception)
            {
                logger.Error(() => $"Unhandled error in 'Default(index)'", exception);
                return default;
            }
        }

        public bool First(bool riseEvent = true)
        {
            return Select(0, riseEvent);
        }

        /// <summary>
        /// Returns true when it selected or reset. For example, with 3 items, Select(3) returns
        /// false, Select(-1) resets and returns true, and Select(1) selects the second item.
        /// </summary>
        public bool Select(int index, bool riseEvent = true)
        {
            try
            {
                List<T> list = ItemList();
                if (list == null)
                    return false;

                if (index >= list.Count)
                    return false;

                // A negative index means "clear": it goes through Reset, so OnReset fires when
                // riseEvent is set.
                if (index < 0)
                {
                    Reset(riseEvent);
                }
                else
                {
                    var item = list[index];
                    if (item == null)
                        return false;

                    InternalDoSelect(item, riseEvent);
                }

                return true;
            }
            catch (Exception exception)
            {
                logger.Error(() => $"Unhandled error in 'Select'", exception);
                return false;
            }
        }

        public bool Select(Predicate<T> match, bool riseEvent = true)
        {
            try
            {
                List<T> list = ItemList();
                if (list == null)
                    return false;

                var item = list.Find(match);
                // Unlike Default, a failed match clears the current selection before returning
                // false.
                if (item == null)
                {
                    Reset(riseEvent);
                    return false;
                }

                InternalDoSelect(item, riseEvent);

                return true;
            }
            catch (Exception exception)
            {
                logger.Error(() => $"Unhandled error in 'Select'", exception);
                return false;
            }
        }
        #endregion

        #region [Dynamic Method]
        private void IfDynamicListContainerAnd(Action<ListContainerBase<T>> trueAction, Action falseAction)
        {
            IfDynamicListContainerAnd(true, trueAction, falseAction);
        }

        /// <summary>
        /// Runs trueAction with the container only when the condition holds, the factory is set and
        /// it returns a non-null container. Every other case falls to falseAction, and either
        /// action may be null.
        /// </summary>
        private void IfDynamicListContainerAnd(bool condition, Action<ListContainerBase<T>> trueAction, Action falseAction)
        {
            if (condition && DynamicListContainer != null)
            {
                var container = DynamicListContainer();
                if (container != null)
                {
                    trueAction?.Invoke(container);
                    return;
                }
            }

            falseAction?.Invoke();
        }

        /// <summary>
        /// Builds the sheet title from the container state, runs the caller's action, then asks
        /// DialogService to show the sheet. The action runs before the sheet is built, which is
        /// where callers release the double-click guard.
        /// </summary>
        private void InnerOpenSelection(Action action)
        {
            string title = Title;
            var showFollow = false;
            IfDynamicListContainerAnd(container =>
            {
                // Example: with Title "Clients" and filter "ros", the title becomes "Clients:
                // 'ros'".
                if (container.DynamicFilterApplied)
                    title += ": '" + container.DynamicFilterValue + "'";

                // Paging info is shown only when the container limits its load; for example, with
                // Take 50, ItemTotal 120 and 50 loaded items, " (50 <of> 120)" is appended, where
                // <of> is the translated TITLE_FILTER_WORD_OF text.
                if (container.Take != null && container.ItemTotal > container.Take.Value)
                {
                    // The trailing "..." entry that opens the search is offered only on Android.
                    showFollow = AppPlatform.Android;
                    if (ShowPaging)
                        title += $" ({DataCount} {I18n.Translate("TITLE_FILTER_WORD_OF")} {container.ItemTotal})";
                }

                IsDynamicFilterApplied = container.DynamicFilterApplied;
            }, null);

            action?.Invoke();

            DialogService.Instance.ActionSheet(config =>
            {
                config.Title = title;
                config.Message = Message;
                config.UseBottomSheet = false;
                config.SetCancel(TextCancel);

                var itemList = ItemList();
                // With dynamic search enabled, the destructive button toggles between clearing the
                // applied filter and opening the search prompt, and the obsolete TextDistructive
                // is ignored.
                if (IsDynamicSearchEnabled)
                {
                    if (IsDynamicFilterApplied)
                    {
                        config.SetDestructive(I18n.Translate("LABEL_RESET_FILTER"), () =>
                        {
                            ResetSearch();
                        });
                    }
                    else
                    {
                        config.SetDestructive(I18n.Translate("LABEL_OPEN_FILTER"), () =>
                        {
                            OpenSearch();
                        });
                    }
                }
                else if (TextDistructive != null)
                {
                    config.SetDestructive(TextDistructive, () =>
                    {
                        Reset(true);
                    });
                }

                if (IsBlankEnable)
                {
                    var blankText = TextBlank ?? I18n.Translate("LABEL_BLANK_VALUE");
                    config.Add(blankText, () =>
                    {
                        Reset(true);
                    });
                }

                if (itemList != null)
                {
                    itemList.ForEach((T item) =>
                    {
                        // A missing ItemDescription shows "?" for each entry. Choosing an entry
                        // selects it with the default riseEvent of true, so OnSelectAsync fires.
                        var itemText = ItemDescription != null ? ItemDescription(item) : "?";
                        config.Add(itemText, () =>
                        {
                            InternalDoSelect(item);
                        });
                    });
                }

                if (showFollow)
                {
                    config.Add("...", () =>
                    {
                        OpenSearch();
                    });
                }
            });
        }
        #endregion

        #region [Public method]
        /// <summary>
        /// Reloads the container with a merged filter, then copies its items into DataList and
        /// selects by the predicate; a failed match resets the selection. afterSelect runs after
        /// that. A DynamicListContainer factory is required, because it is called without a null
        /// check.
        /// </summary>
        public void DynamicListLoadAnSelectAsync(Predicate<T> match, IContainerFilter customFilter = null, Action afterSelect = null, bool riseEvent = false)
        {
            var container = DynamicListContainer();

            Action<ActionChainResult> callBack = (response) =>
            {
                DataList = container.ItemList;
                Select(match, riseEvent);
                if (afterSelect != null)
                    afterSelect();
            };

            IContainerFilter containerFilter = null;
            if (DynamicListContainerFilter != null)
            {
                containerFilter = DynamicListContainerFilter();
                // A custom filter marks the container as filtered with an empty filter value, so
                // IsDynamicFilterApplied reads true afterwards.
                if (customFilter != null)
                {
                    container.DynamicFilterValue = "";
                    container.DynamicFilterApplied = true;
                }
            }
            else
            {
                if (IsDynamicSearchEnabled)
                    logger.Warn(() => $"ActionSheetBinder {GetType().Name} have IsDynamicSearchEnabled = true but DynamicListContainerFilter is null!");
            }

            if (containerFilter == null)
            {
                containerFilter = customFilter;
            }
            else
            {
                // Merges the two filters: each readable and writable property of the factory
                // filter's type takes the custom filter's value when that value is not null. Null
                // values keep the factory defaults. Without a factory filter, the custom filter is
                // used as is.
                if (customFilter != null)
                {
                    var props = containerFilter.GetType().GetProperties().Where(prop => prop.CanRead && prop.CanWrite);
                    foreach (var prop in props)
                    {
                        var value = prop.GetValue(customFilter, null);
                        if (value != null)
                            prop.SetValue(containerFilter, value, null);
                    }
                }
            }

            container.Reload(containerFilter, callBack);
        }

        /// <summary>
        /// Loads the container and then opens the sheet, releasing the double-click guard with an
        /// argument of 250. force makes it reload even a ready container, which a search needs.
        /// </summary>
        private void InnerLoadContainerAsync(bool force = false, string search = null)
        {
            var container = DynamicListContainer();

            Action<ActionChainResult> callBack = (response) =>
            {
                DataList = container.ItemList;
                InnerOpenSelection(() => DoubleClickOff(250));
            };

            IContainerFilter containerFilter = null;
            if (DynamicListContainerFilter != null)
            {
                containerFilter = DynamicListContainerFilter();
                // A blank or whitespace-only search leaves the previous filter value in place;
                // otherwise the trimmed text is stored, but only when a filter factory exists.
                if (!string.IsNullOrWhiteSpace(search))
                {
                    search = search.Trim();
                    container.DynamicFilterValue = search;
                }
            }
            else
            {
                if (IsDynamicSearchEnabled)
                    logger.Warn(() => $"ActionSheetBinder {GetType().Name} have IsDynamicSearchEnabled = true but DynamicListContainerFilter is null!");
            }

            if (force)
                container.Reload(containerFilter, callBack);
            else
                container.LoadIfNotReady(containerFilter, callBack);
        }

        /// <summary>
        /// Central point for every selection. It sets the label and the visibility flags before
        /// SelectedItem, which may mark the parent dirty, and then optionally fires OnSelectAsync
        /// asynchronously.
        /// </summary>
        internal void InternalDoSelect(T item, bool riseEvent = true)
        {
            var dataLabel = SelectionDescription?.Invoke(item);

            // SelectionDescription wins when it returns non-null; otherwise ItemDescription is
            // called directly, so it must be set in that case.
            DataLabel = dataLabel ?? ItemDescription(item);
            IsPlaceholderVisible = false;
            IsDataVisible = true;
            SelectedItem = item;
            IsSelected = item != null;
            IsEmpty = item == null;

            if (riseEvent)
                AppEngine.AsyncAction(() => OnSelectAsync?.Invoke(item));
        }
        #endregion

        #region [Command]
        public Command SelectCommand
        {
            get
            {
                return BindedCommand(() =>
                {
                    // Every path inside the guarded block either calls DoubleClickOff or hands
                    // that duty to InnerOpenSelection, so the guard is always released.
                    this.DoubleClick(() =>
                    {
                        if (!IsEnabled)
                        {
                            DoubleClickOff();
                            return;
                        }

                        bool beforeClick = OnBeforeClick?.Invoke(SelectCommand) ?? true;
                        if (!beforeClick)
                        {
                            DoubleClickOff();
                            return;
                        }

                        // A missing OnOpen counts as permission to open.
                        bool open = OnOpen == null || OnOpen();
                        logger.Debug(() => $"OnOpen action return {open}");
                        if (open)
                        {
                            // The container path is taken only while DataList is null. It uses the
                            // already-loaded items when the container is ready, and loads
                            // asynchronously first when it is not. Once DataList is filled, later
                            // opens skip the readiness check.
                            IfDynamicListContainerAnd(DataList == null, container =>
                            {
                                if (container.IsReady)
                                {
                                    DataList = container.ItemList;
                                    InnerOpenSelection(() => DoubleClickOff());
                                }
                                else
                                {
                                    InnerLoadContainerAsync();
                                }
                            }, () =>
                            {
                                InnerOpenSelection(() => DoubleClickOff());
                            });
                        }
                        else
                        {
                            DoubleClickOff();
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Does nothing unless the binder is enabled, dynamic search is on and a container factory
        /// exists. Cancelling the prompt leaves everything unchanged.
        /// </summary>
        private void OpenSearch()
        {
            if (!IsEnabled)
                return;

            if (!IsDynamicSearchEnabled)
                return;

            if (DynamicListContainer == null)
                return;

            DialogService.Instance.PromptText
                (Title,
                I18n.Translate("MESSAGE_ACTIONSHEET_PROMPT"),
                I18n.Translate("BUTTON_APPLY_FILTER"),
                I18n.Translate("BUTTON_CANCEL"), I18n.Translate("PLACEHOLDER_ACTIONSHEET_PROMPT"), prompt =>
                {
                    if (!prompt.Ok)
                        return;

                    // Forces a reload with the typed text so the filter applies even when the
                    // container is already loaded.
                    InnerLoadContainerAsync(true, prompt.Text);
                });
        }

        public Command SearchCommand
        {
            get
            {
                return BindedCommand(() =>
                {
                    DoubleClickAutoOff(() =>
                    {
                        OpenSearch();
                    });
                });
            }
        }

        /// <summary>
        /// Flushes the container and clears the selection with OnReset. Setting DataList to null
        /// makes the next SelectCommand go back through the container readiness check.
        /// </summary>
        public void ResetSearch()
        {
            IfDynamicListContainerAnd(container =>
            {
                container.Flush();
                IsDynamicFilterApplied = container.DynamicFilterApplied;
                Reset();
                DataList = null;
            }, null);
        }

        /// <summary>
        /// Returns the view to its constructed "nothing chosen" state. The event is optional so
        /// callers can clear silently.
        /// </summary>
        public void Reset(bool riseEvent = true)
        {
            DataLabel = "";
            IsPlaceholderVisible = true;
            IsDataVisible = false;
            SelectedItem = default;
            IsSelected = false;
            IsEmpty = true;

            if (riseEvent)
                OnReset?.Invoke();
        }

        public Command ResetCommand
        {
            get
            {
                return BindedCommand(() =>
                {
                    DoubleClickAutoOff(() =>
                    {
                        Reset();
                    });
                });
            }
        }
        #endregion
    }
}
