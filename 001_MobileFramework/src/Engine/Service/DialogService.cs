/*
 * Wraps the Acr IUserDialogs service in a lazily created singleton. Each public method builds an
 * Acr config object and shows it through AppEngine.BeginInvokeOnMainThread, so callers may use it
 * from any thread and return before the dialog appears. Alerts first force the shared loading
 * overlay closed so it does not cover them. Confirm can take a uid: a uid is recorded in uidQueue
 * when its dialog opens and removed after the user answers, and a second Confirm with the same uid
 * is suppressed in the meantime. The instance also exposes the Loading and Toast managers.
 */
using Acr.UserDialogs;
using MobileFramework.Localization;
using MobileFramework.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using MobileFramework.Configuration;
using Xamarin.Essentials;
using static MobileFramework.Configuration.Designer;

namespace MobileFramework.Engine.Service
{
    public sealed class DialogService
    {
        #region Singleton 

        /// <summary>
        /// The instance is built on the first read of Instance; Lazy's default mode lets only one
        /// thread run the factory.
        /// </summary>
        private static readonly Lazy<DialogService> lazy = new Lazy<DialogService>(() => new DialogService());

        public static DialogService Instance { get => lazy.Value; }

        /// <summary>
        /// Field initializers run before the constructor body, so the platform dialog service is
        /// resolved when the singleton is first created.
        /// </summary>
        protected readonly IUserDialogs AcrUserDialogs = DependencyService.Get<IUserDialogs>();
        public readonly LoadingDialogManager Loading;
        public readonly ToastManager Toast;

        /// <summary>
        /// Holds the uids of Confirm dialogs that are currently open. Add and Remove are done under
        /// locker.
        /// </summary>
        private readonly IList<string> uidQueue = new List<string>();
        private readonly object locker = new object();

        DialogService()
        {
            Loading = new LoadingDialogManager();
            Toast = new ToastManager();
        }

        #endregion

        public void NotImplemented(string title)
        {
            Alert(title, I18n.Translate("MESSAGE_FUNCTION_NOT_AVAILABLE"));
        }

        /// <summary>
        /// A blank uid is never tracked, and openDialog runs with false. A new uid is recorded and
        /// openDialog runs with true. A uid already in the list skips openDialog, so no dialog is
        /// shown. Confirm's callback ignores the flag.
        /// </summary>
        void UniqueIdCheck(string uid, Action<bool> openDialog)
        {
            if (string.IsNullOrWhiteSpace(uid))
            {
                openDialog(false);
                return;
            }

            if (!uidQueue.Contains(uid))
            {
                lock (locker) {
                    uidQueue.Add(uid);
                }

                // autorizzo l'apertura del dialogo
                openDialog(true);
            }

            // This warning is written for every non-blank uid, whether the dialog was just opened
            // or suppressed.
            Logger.Instance.Warn(() => { return $"Dialog with uid '{uid}' just opened"; });
        }

        /// <summary>
        /// Returns the callback unchanged for a blank uid. Otherwise the wrapper runs the caller's
        /// action first and only then frees the uid, so the uid stays blocked until the user has
        /// answered.
        /// </summary>
        Action<bool> ActionWithRemoveUniqueId(string uid, Action<bool> action)
        {
            if (string.IsNullOrWhiteSpace(uid))
            {
                return action;
            }

            return (status) => {
                action(status);
                lock (locker)
                {
                    uidQueue.Remove(uid);
                }
            };
        }

        /// <summary>
        /// All the shorter Alert overloads end in the five-argument overload, using the translated
        /// BUTTON_CLOSE text as the button.
        /// </summary>
        public void Alert(string title, string message, Action action = null, TimeSpan? timeout = null)
        {
            Alert(title, message, I18n.Translate("BUTTON_CLOSE"), action, timeout);
        }

        public void Alert(string title, string message)
        {
            Alert(title, message, I18n.Translate("BUTTON_CLOSE"));
        }

        public void Alert(string title, string message, TimeSpan timeout)
        {
            Alert(title, message, I18n.Translate("BUTTON_CLOSE"), null, timeout);
        }

        public void Alert(string title, string message, string button, TimeSpan timeout)
        {
            Alert(title, message, button, null, timeout);
        }

        /// <summary>
        /// Calls Loading.Hide(true), which resets the loading counter to zero, so a pending
        /// progress overlay is scheduled to close before the alert shows.
        /// </summary>
        public void Alert(string title, string message, string button, Action action = null, TimeSpan? timeout = null)
        {
            AlertConfig config = new AlertConfig().SetTitle(title).SetMessage(message).SetOkText(button);

            Loading.Hide(true);

            AppEngine.BeginInvokeOnMainThread(() =>
            {
                // With a timeout, the cancellation token ends the alert after that span. The
                // action is not tied to the button: AppEngine.AsyncAction runs it after the same
                // span, whether or not the user pressed OK.
                if (timeout != null)
                {
                    var tokenSource = new CancellationTokenSource();
                    tokenSource.CancelAfter((TimeSpan)timeout);
                    AcrUserDialogs.AlertAsync(config, tokenSource.Token);

                    AppEngine.AsyncAction((TimeSpan)timeout, () => action?.Invoke());
                }
                else
                {
                    // A null button gets the close text only on the untimed path.
                    if (button == null)
                    {
                        config.SetOkText(I18n.Translate("BUTTON_CLOSE"));
                    }

                    if (action != null)
                    {
                        // On the untimed path the action runs when the user dismisses the alert.
                        config.SetAction(action);
                    }

                    AcrUserDialogs.Alert(config);
                }
            });
        }

        /// <summary>
        /// action receives the user's choice from Acr's Confirm. With a uid, only one such dialog
        /// can be open at a time, and the uid is freed after action runs.
        /// </summary>
        public void Confirm(string title, string message, string buttonOk, string buttonCancel, Action<bool> action, string uid = null)
        {
            AppEngine.BeginInvokeOnMainThread(() =>
            {
                UniqueIdCheck(uid, (b) =>
                {
                    ConfirmConfig config = new ConfirmConfig().SetTitle(title).SetMessage(message).SetOkText(buttonOk).SetCancelText(buttonCancel).SetAction(ActionWithRemoveUniqueId(uid, action));
                    AcrUserDialogs.Confirm(config);
                });
            });
        }

        /// <summary>
        /// Presets a name-style text input, then runs customize last so it can override any of
        /// those settings.
        /// </summary>
        public void PromptText(String title, String message, string buttonOk, string buttonCancel, string placeholder, Action<PromptResult> action, Action<PromptConfig> customize = null)
        {
            Prompt((config) =>
            {
                config.SetTitle(title)
                      .SetMessage(message)
                      .SetOkText(buttonOk)
                      .SetCancelText(buttonCancel)
                      .SetInputMode(InputType.Name)
                      .SetAction(action)
                      .SetPlaceholder(placeholder);
                      customize?.Invoke(config);
            });
        }

        /// <summary>
        /// options fills a new PromptConfig on the main thread; with null options a default prompt
        /// is shown.
        /// </summary>
        public void Prompt(Action<PromptConfig> options)
        {
            AppEngine.BeginInvokeOnMainThread(() =>
            {
                PromptConfig config = new PromptConfig();

                if (options != null)
                {
                    options(config);
                }

                AcrUserDialogs.Prompt(config);
            });
        }

        public void ActionSheet(string title, Action<ActionSheetConfig> options)
        {
            AppEngine.BeginInvokeOnMainThread(() =>
            {
                ActionSheetConfig config = new ActionSheetConfig().SetTitle(title);

                if (options != null)
                {
                    options(config);
                }

                AcrUserDialogs.ActionSheet(config);
            });
        }

        /// <summary>
        /// Same as the public overload but sets no title, leaving everything to options.
        /// </summary>
        internal void ActionSheet(Action<ActionSheetConfig> options)
        {
            AppEngine.BeginInvokeOnMainThread(() =>
            {
                ActionSheetConfig config = new ActionSheetConfig();

                if (options != null)
                {
                    options(config);
                }

                AcrUserDialogs.ActionSheet(config);
            });
        }

        /// <summary>
        /// iOSPickerStyle is set after options runs, so any style chosen by the caller is replaced
        /// with Inline.
        /// </summary>
        internal void DatePrompt(Action<DatePromptConfig> options)
        {
            AppEngine.BeginInvokeOnMainThread(() =>
            {
                DatePromptConfig config = new DatePromptConfig();

                if (options != null)
                {
                    options(config);
                }

                config.iOSPickerStyle = iOSPickerStyle.Inline;
                AcrUserDialogs.DatePrompt(config);
            });
        }

        /// <summary>
        /// No fields are preset; the caller's options fully define the time picker.
        /// </summary>
        internal void TimePrompt(Action<TimePromptConfig> options)
        {
            AppEngine.BeginInvokeOnMainThread(() =>
            {
                TimePromptConfig config = new TimePromptConfig();

                if (options != null)
                {
                    options(config);
                }

                AcrUserDialogs.TimePrompt(config);
            });
        }
    }
}
