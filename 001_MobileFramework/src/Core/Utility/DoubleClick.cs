/*
 * A process-wide busy flag that suppresses repeated taps. Check stores the passed value in IsOn
 * and returns whether the flag was already on, so the first caller gets false and later callers
 * get true until the flag is cleared. SetOff clears the flag either at once or after a delay
 * through AppEngine.AsyncAction. CheckAutoSetOff combines the two: it claims the flag, runs the
 * action asynchronously and releases the flag when the action ends, even if it throws. Callers
 * that go through the lazily created Instance all share one flag.
 */
using MobileFramework.Engine;
using MobileFramework.Log;
using System;

namespace MobileFramework.Core.Utility
{
    public class DoubleClick : IDoubleClick
    {

        /* ************************************************************************************************* */

        /* ************************************************************************************************* */
        /* ************************************************************************************************* */
        /* ************************************************************************************************* */
        /* ************************************************************************************************* */

        #region Singleton

        private static readonly Lazy<IDoubleClick> lazy = new Lazy<IDoubleClick>(() => new DoubleClick());

        public static IDoubleClick Instance => lazy.Value;

        #endregion

        /* ************************************************************************************************* */

        public bool IsOn { get; private set; }

        /// <summary>
        /// Returns the previous state of IsOn and always stores value. Example: with IsOn false,
        /// Check(true) logs, sets IsOn true and returns false; a second Check(true) returns true.
        /// Check(false) on a flag that is already off still logs and returns false.
        /// </summary>
        public bool Check(bool value = true)
        {
            if (IsOn)
            {
                // già attivo: imposta il nuovo stato e segnala il doppio click
                IsOn = value;
                return true;
            }
            // non attivo: imposta il nuovo stato e ritorna false
            Logger.Instance.Error(() => "DOUBLE CLICK " + (value ? " on!" : " off!"), false);
            IsOn = value;
            return false;
        }

        /// <summary>
        /// Claims the flag. If it was already on, this returns true and actionTrue does not run.
        /// Otherwise actionTrue runs synchronously, and the flag stays on until SetOff or
        /// Check(false) clears it. Both paths return true.
        /// </summary>
        public bool Check(Action actionTrue)
        {
            if (Check(true))
            {
                return true;
            }
            actionTrue.Invoke();
            return true;
        }

        /* ************************************************************************************************* */

        public void SetOff(int milliseconds = 0)
        {

            // A positive delay keeps the flag on for that many milliseconds before clearing it.
            // Zero or a negative value clears it immediately on the calling thread.
            if (milliseconds > 0)
            {
                AppEngine.AsyncAction(TimeSpan.FromMilliseconds(milliseconds), () =>
                {
                    Logger.Instance.Debug(() => "DOUBLE CLICK off after delay of " + milliseconds + " millis");
                    Check(false);
                });
            }
            else
            {
                Logger.Instance.Debug(() => "DOUBLE CLICK off!");
                Check(false);
            }
        }

        public void CheckAutoSetOff(Action action, int timeout = 0)
        {
            // If another action already holds the flag, this call is dropped and action never
            // runs.
            if (Check(true))
            {
                // Se il flag era già acceso c'è un'azione in corso: esce
                return;
            }

            // Altrimenti parte azione async e il flag lo spegne all'uscita
            AppEngine.AsyncAction(() =>
            {
                // The finally block releases the flag, after timeout milliseconds when that is
                // positive, whether the action completes or throws. Exceptions are logged and not
                // rethrown.
                try
                {
                    action.Invoke();
                }
                catch (Exception e)
                {
                    Logger.Instance.Error(() => "DOUBLE CLICK error in async action", e, true);
                }
                finally
                {
                    SetOff(timeout);
                }
            });
        }

        /* ************************************************************************************************* */
    }

}
