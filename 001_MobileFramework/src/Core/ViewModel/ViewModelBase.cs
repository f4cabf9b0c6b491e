/*
 * A common base for view models. Property values live in a binding property container and commands
 * in a binding command container, both created per instance, while the logger, the engine and the
 * double-click guard are shared singletons. BindingSet and BindingSetAndDirty store values in the
 * container under the caller's property name and raise PropertyChanged unless
 * WithoutOnPropertyChanged has suspended notifications. DefaultCheckDirtyAndCanClose decides
 * whether a page may close at once or must ask the user first, and after confirmation it performs
 * the close itself. The DoubleClick helpers forward to the shared guard, so a guarded tap in one
 * view model also blocks guarded taps in any other view model using them.
 */
using MobileFramework.Core.Utility;
using MobileFramework.Core.Utility.Binder;
using MobileFramework.Core.Utility.Pickers;
using MobileFramework.Log;
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel
{
    public abstract class ViewModelBase : MvvmHelpers.BaseViewModel, IUseBindingPropertyContainer, IUseBindingCommandContainer, IDisposable
    {
        protected readonly ILogger logger;

        protected readonly Engine.AppEngine appEngine;

        protected readonly IBindingPropertyContainer bpc;

        protected readonly IBindingCommandContainer bcc;

        public ViewModelBase()
        {
            logger = Logger.Instance;

            appEngine = Engine.AppEngine.Instance;

            bpc = new BindingPropertyContainer();
            bcc = new BindingCommandContainer();

            // Notifications are on by default; only WithoutOnPropertyChanged turns them off.
            IsOnPropertyChanged = true;
        }

        /* ************************************************************************************************* */

        public void Dispose()
        {
            // Only calls OnDispose, which does nothing unless a subclass overrides it.
            OnDispose();
        }

        protected bool IsOnPropertyChanged { get; private set; }

        /// <summary>
        /// Suspends change events while action runs, so BindingSet calls inside it update stored
        /// values without raising events. If action throws, the flag stays false and later sets
        /// raise no events. A nested call turns notifications back on when it ends, so the rest of
        /// the outer action notifies again.
        /// </summary>
        protected void WithoutOnPropertyChanged(Action action)
        {
            IsOnPropertyChanged = false;
            action.Invoke();
            IsOnPropertyChanged = true;
        }

        protected virtual void OnDispose()
        {

        }

        /* ************************************************************************************************* */

        /**
         * BINDING PROPERTY
         * 
         */

        public virtual void FlushBindingDirty() => bpc.FlushDirty();

        /// <summary>
        /// The dirty state is held by the property container. BindingSetAndDirty and BindingDirty
        /// write to it, and FlushBindingDirty forwards to its FlushDirty.
        /// </summary>
        public virtual bool IsBindingDirty => bpc.IsDirty;

        public virtual void BindingDirty(bool value = true) => bpc.Dirty(value);

        /* ************************************************************************************************* */

        public void BindingSet<T>(T value, [CallerMemberName] string propertyName = "")
        {
            // The container is written first, so a handler reacting to the event reads the new
            // value through BindingGet.
            bpc.Set(value, propertyName);
            if (IsOnPropertyChanged)
            {
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// The picker overload hands both the picker support and the selected index to the
        /// container under the property name.
        /// </summary>
        public void BindingSet<TSource>(PickerSupportBase<TSource> picker, int value, [CallerMemberName] string propertyName = "")
        {
            bpc.Set(picker, value, propertyName);
            if (IsOnPropertyChanged)
            {
                OnPropertyChanged(propertyName);
            }
        }

        /* ************************************************************************************************* */

        public void BindingSetAndDirty<T>(T value, [CallerMemberName] string propertyName = "")
        {
            // Uses the container's SetAndDirty instead of Set; the event is raised the same way as
            // in BindingSet.
            bpc.SetAndDirty(value, propertyName);
            if (IsOnPropertyChanged)
            {
                OnPropertyChanged(propertyName);
            }
        }

        public void BindingSetAndDirty<TSource>(PickerSupportBase<TSource> picker, int value, [CallerMemberName] string propertyName = "")
        {
            bpc.SetAndDirty(picker, value, propertyName);
            if (IsOnPropertyChanged)
            {
                OnPropertyChanged(propertyName);
            }
        }

        /* ************************************************************************************************* */

        public T BindingGet<T>([CallerMemberName] string propertyName = "") => bpc.Get<T>(propertyName);

        /// <summary>
        /// Passes defaultValue to the container along with the property name.
        /// </summary>
        public T BindingGet<T>(T defaultValue, [CallerMemberName] string propertyName = "") => bpc.Get(defaultValue, propertyName);

        /* ************************************************************************************************* */

        /**
         * BINDING COMMAND
         * 
         */

        public Command BindedCommand(Action action, [CallerMemberName] string propertyName = "") => bcc.BindedCommand(action, propertyName);

        public Command BindedCommand(int numberOfTapsRequired, Action action, [CallerMemberName] string propertyName = "") => bcc.BindedCommand(numberOfTapsRequired, action, propertyName);


        public Command BindedCommand(Action<object> action, [CallerMemberName] string propertyName = "") => bcc.BindedCommand(action, propertyName);

        /// <summary>
        /// The parameter is cast to T when the command executes, so a bound parameter of another
        /// type makes the cast throw.
        /// </summary>
        public Command BindedCommand<T>(Action<T> action, [CallerMemberName] string propertyName = "") => bcc.BindedCommand((o) => action.Invoke((T)o), propertyName);


        public Command BindedCommand(int numberOfTapsRequired, Action<object> action, [CallerMemberName] string propertyName = "") => bcc.BindedCommand(numberOfTapsRequired, action, propertyName);

        public Command BindedCommand<T>(int numberOfTapsRequired, Action<T> action, [CallerMemberName] string propertyName = "") => bcc.BindedCommand(numberOfTapsRequired, (o) => action.Invoke((T)o), propertyName);

        /* ************************************************************************************************* */

        /**
         * HELPERS
         * 
         */
        public bool DefaultCheckDirtyAndCanClose(Page container, Func<bool> canCondition = null, Func<bool> confirm = null)
        {
            // A supplied canCondition replaces the dirty check entirely. If it returns true the
            // page closes immediately; if false, confirmation is asked even when nothing is dirty.
            // Without canCondition, only a clean binding state lets the page close at once.
            if (canCondition != null)
            {
                if (canCondition.Invoke())
                {
                    return true;
                }
            }
            else
            {
                if (IsBindingDirty == false)
                {
                    return true;
                }
            }

            // Confirmation is asynchronous: the method returns false right away, and the callback
            // performs the close itself if the user agrees. A false result therefore means the
            // dialog decides the outcome.
            Engine.Service.DialogService.Instance.Confirm(
                Title,
                Localization.I18n.Translate("MESSAGE_CONFIRM_PAGE_DIRTY"),
                Localization.I18n.Translate("BUTTON_YES"),
                Localization.I18n.Translate("BUTTON_CANCEL"),
                confirmed =>
                {
                    if (confirmed)
                    {
                        if (confirm != null)
                        {
                            // confirm can still veto after the user agrees; if it returns false,
                            // the page stays open.
                            if (confirm.Invoke() == false)
                            {
                                logger.Info(() => "DefaultCheckDirtyAndCanClose stoped after confirm from function return FALSE");
                                return;
                            }
                        }
                        // For pages implementing ICheckGoBack, back navigation is first permitted
                        // at engine level so that the navigation that follows is allowed.
                        if (container is ICheckGoBack)
                        {
                            appEngine.Navigation.GoBackPermit();
                            logger.Info(() => "Force GoBackPermitted to TRUE");
                        }

                        // Content pages and tabbed pages close their modal when opened as modal
                        // and otherwise go back. Any other container falls back to the engine's
                        // GoBack.
                        if (container is ContentPageEngine page)
                        {
                            if (page.IsOpenedAsModal)
                            {
                                page.ModalCloseAsync();
                            }
                            else
                            {
                                page.GoBack();
                            }
                        }
                        else if (container is TabbedPageEngine tabbed)
                        {
                            if (tabbed.IsOpenedAsModal)
                            {
                                tabbed.ModalCloseAsync();
                            }
                            else
                            {
                                tabbed.GoBack();
                            }
                        }
                        else
                        {
                            appEngine.Navigation.GoBack();
                        }
                    }
                },
                null
                );
            return false;
        }

        /// <summary>
        /// Returns true when a guarded action already holds the flag, meaning the current tap
        /// should be ignored.
        /// </summary>
        protected bool DoubleClick(bool value = true) => doubelClick.Check(value);

        protected bool DoubleClick(Action actionTrue) => doubelClick.Check(actionTrue);

        protected void DoubleClickOff(int timeout = 0) => doubelClick.SetOff(timeout);

        /// <summary>
        /// The action runs asynchronously and the guard releases itself afterwards, after timeout
        /// milliseconds when that is positive.
        /// </summary>
        protected void DoubleClickAutoOff(Action action, int timeout = 0) => doubelClick.CheckAutoSetOff(action, timeout);

        /* ************************************************************************************************* */

        private readonly IDoubleClick doubelClick = Utility.DoubleClick.Instance;

        /* ************************************************************************************************* */
    }
}
