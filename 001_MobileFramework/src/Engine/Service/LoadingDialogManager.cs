/*
 * Manages one shared, reference-counted loading overlay built on Acr progress dialogs. Show
 * increments a counter and opens a dialog only when none is remembered; later Shows reuse that
 * dialog. Hide decrements the counter, and when it reaches zero with a dialog open, schedules a
 * close 100 ms later on the main thread. Under the lock, that close checks the counter again and
 * does nothing if a Show has come in since. The StartTask helpers pair a Show with a Hide around
 * an action or tasks, and callers using Show directly must balance it with Hide. Example: Show,
 * Show gives counter 2 and one dialog; Hide gives 1 and nothing is scheduled; Hide gives 0 and the
 * close is scheduled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using static MobileFramework.Configuration.Designer;
using MobileFramework.Log;
using Xamarin.Forms;

namespace MobileFramework.Engine.Service
{
    public class LoadingDialogManager
    {
        /// <summary>
        /// Number of Show calls not yet matched by a Hide. After each Hide it is clamped to zero or
        /// more.
        /// </summary>
        private int progressOpenedCounter = 0;
        /// <summary>
        /// The dialog on screen. Show sets it, and only the deferred close in Hide clears it.
        /// </summary>
        private IProgressDialog lastProgressOpened = null;

        private readonly ILogger logger = Logger.Instance;
        private readonly IUserDialogs AcrUserDialogs = DependencyService.Get<IUserDialogs>();

        /// <summary>
        /// Mask used in the light theme. It starts at the enum's default value and is cast
        /// numerically to Acr's MaskType.
        /// </summary>
        public WaitingMaskType LightMask { get; set; }
        public WaitingMaskType DarkMask { get; set; } = WaitingMaskType.Clear;

        /// <summary>
        /// In ghost mode Show still counts, but it never opens a dialog and returns whatever dialog
        /// is remembered, possibly null.
        /// </summary>
        public bool GhostMode { get; set; }

        private readonly object syncLock = new object();

        public void StartTasksWithWaiting(Task[] tasks, string message = null, bool interaction = false, System.Drawing.Color? backgroundcolor = null, System.Drawing.Color? foregroundColor = null)
        {
            StartTasksWithWaiting(tasks.ToList(),message, interaction, backgroundcolor, foregroundColor);
        }

        /// <summary>
        /// Hide runs in a continuation once every task has finished, whether the tasks succeed,
        /// fault or are cancelled. The catch covers failures of WhenAll itself, such as a null list
        /// or a null task inside it.
        /// </summary>
        public void StartTasksWithWaiting(IList<Task> tasks, string message = null, bool interaction = false, System.Drawing.Color? backgroundcolor = null, System.Drawing.Color? foregroundColor = null)
        {
            // The dialog is closed by Hide once the counter is back to zero.
            Show(message, interaction, backgroundcolor, foregroundColor);
            try
            {
                Task.WhenAll(tasks).ContinueWith(x =>
                    {
                        Hide();
                    });
            }
            catch (Exception e)
            {
                logger.Error(() => { return $"Error in StartTaskWithLoadingDialog internal task list{e.Message}"; }, e, true);
                Hide();
            }
        }

        /// <summary>
        /// async void: the caller gets control back at the first await and cannot observe
        /// completion. A null task returns before Show, so no Hide is owed.
        /// </summary>
        public async void StartTaskWithWaiting(Task task, string message = null, bool interaction = false, System.Drawing.Color? backgroundcolor = null, System.Drawing.Color? foregroundColor = null)
        {
            if (task == null) { return; }

            Show(message, interaction, backgroundcolor, foregroundColor);
            try
            {
                // The continuation hides the overlay whatever the task's outcome. Awaiting it does
                // not rethrow the task's fault, so the fault is read from task.Exception below.
                await task.ContinueWith(x =>
                {
                    Hide();
                });

                if (task.Exception != null)
                {
                    // Logs the first inner exception of the AggregateException, or the aggregate
                    // itself when it has none.
                    var exception = task.Exception.InnerException ?? task.Exception;
                    logger.Error(() => { return $"Error in internal action: {exception.Message}"; }, exception, true);
                }
            }
            catch (Exception e)
            {
                logger.Error(() => { return $"Error in StartTaskWithLoadingDialog internal task{e.Message}"; }, e, true);
                Hide();
            }
        }

        /// <summary>
        /// Runs the action synchronously on the calling thread. finally always calls Hide after it
        /// returns or throws, and exceptions are logged, not rethrown.
        /// </summary>
        public void StartTaskWithWaiting(Action action, string message = null, bool interaction = false, System.Drawing.Color? backgroundcolor = null, System.Drawing.Color? foregroundColor = null)
        {
            Show(message, interaction, backgroundcolor, foregroundColor);
            try
            {
                action.Invoke();
            }
            catch (Exception e)
            {
                logger.Error(() => { return $"Error in StartTaskWithLoadingDialog internal action{e.Message}"; }, e, true);
                Hide();
            }
            finally
            {
                Hide();
            }
        }

        /// <summary>
        /// Returns the remembered dialog. This is null if creation failed or ghost mode has
        /// prevented any dialog from opening. The increment is kept even when no dialog opens, so
        /// every Show still needs a Hide.
        /// </summary>
        public IProgressDialog Show(string message = null, bool interaction = false,
            System.Drawing.Color? backgroundcolor = null, System.Drawing.Color? foregroundColor = null)
        {
            lock (syncLock)
            {
                ++progressOpenedCounter;
                logger.Debug(() => { return $"Loading dialog counter (+): {progressOpenedCounter}"; });

                if (GhostMode)
                {
                    logger.Debug(() => { return $"Loading dialog is in ghost mode"; });
                    return lastProgressOpened;
                }

                if (lastProgressOpened != null)
                {
                    // devo tenere in memoria il dialogo principale e non quello che viene
                    // de-caricato successivamente come ultimo
                    return lastProgressOpened;
                }

                // A null message is replaced with the translated LABEL_LOADING text.
                if (message == null)
                {
                    message = Localization.I18n.Translate("LABEL_LOADING");
                }

                var cfg = new ProgressDialogConfig()
                    .SetTitle(message);

                // interaction true sets MaskType.None, so the UI under the overlay stays usable.
                // Otherwise the active theme chooses the Dark or Light mask.
                if (interaction)
                {
                    cfg.SetMaskType(MaskType.None);
                }
                else
                {
                    if (MobileFramework.Configuration.Designer.DesignData.ActiveTheme == MobileFramework.Configuration.Design.Apparence.Dark)
                    {
                        cfg.SetMaskType((MaskType)DarkMask);
                    }
                    else
                    {
                        cfg.SetMaskType((MaskType)LightMask);
                    }
                }

                // Platform styling is queued to the main thread, while the dialog itself is
                // created here on the calling thread inside the lock.
                AppEngine.BeginInvokeOnMainThread(() =>
                {
                   try
                   {
                      MobileFramework.Configuration.Designer.OnPlatform.Designer.SetupLoadingDialog(backgroundcolor, foregroundColor);
                   }
                   catch (Exception ex)
                   {
                        logger.Error(() => { return $"Error in SetupLoadingDialog for custom OS platform"; }, ex, false);
                   }
                });

                try
                {
                    var progressOpened = AcrUserDialogs.Progress(cfg);
                    progressOpened.Show();

                    lastProgressOpened = progressOpened;
                }
                catch (Exception e)
                {
                    logger.Error(() => { return $"Error in Show progress dialog page"; }, e, false);
                }

                return lastProgressOpened;
            }
        }

        public void Hide(bool forceHide = false)
        {
            // Deferred close; it is skipped on the main thread if a Show was made after the close
            // was scheduled.
            var hideAction = new Action(() =>
            {
                logger.Debug(() => { return $"Loading dialog is {(lastProgressOpened != null ? "OPENED" : "CLOSED")}, counter {progressOpenedCounter}, force {forceHide} => action close"; });

                AppEngine.BeginInvokeOnMainThread(() =>
                {
                    IProgressDialog dialog;
                    lock (syncLock)
                    {
                        // A Show that arrived after the close was scheduled leaves the counter
                        // above zero, and the dialog is kept.
                        if (progressOpenedCounter > 0) { return; }
                        // The dialog is taken and cleared together under the lock, so any Show
                        // after this point opens a new dialog instead of reusing the one being
                        // closed.
                        dialog = lastProgressOpened;
                        lastProgressOpened = null;
                    }

                    try
                    {
                        logger.Info(() => { return $"Last progress opened: isShowing = {dialog?.IsShowing}"; });

                        dialog?.Hide();
                        logger.Info(() => { return $"Last progress hide"; });

                        dialog?.Dispose();
                        logger.Info(() => { return $"Last progress disposed"; });
                    }
                    catch (Exception e)
                    {
                        logger.Error(() => { return $"Exception in hide loaded dialog"; }, e, false);
                    }
                });
            });

            --progressOpenedCounter;
            logger.Debug(() => { return $"Hide loading dialog, counter (-): {progressOpenedCounter}"; });

            // forceHide discards all outstanding Shows, as DialogService.Alert uses to clear the
            // overlay before an alert.
            if (forceHide)
            {
                progressOpenedCounter = 0;
            }

            if (progressOpenedCounter < 0)
            {
                progressOpenedCounter = 0;
            }

            // A close is scheduled only when a dialog is remembered and no Shows remain
            // outstanding. Example: counter 1, Hide makes it 0, and the close runs in 100 ms
            // unless a Show arrives first.
            if (lastProgressOpened != null && progressOpenedCounter == 0)
            {
                // Piccolo delay per evitare che gli events asincroni abbiamo atterrato prima
                // di Hide il loading. Senza il delay si pu√≤ ritrovare il loading sollevato
                AppEngine.AsyncAction(TimeSpan.FromMilliseconds(100), hideAction);
            }
        }
    }
}
