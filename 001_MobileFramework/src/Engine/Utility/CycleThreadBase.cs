/*
 * Base for a repeating background task. StartService runs BeforeStart, then a loop that calls the
 * subclass's CycleAction and reschedules itself through AppEngine.AsyncAction every
 * DelayTimeoutMillis. StopService only sets Breaking. The loop checks that flag before and after
 * each cycle, so a cycle in progress finishes, and then DoStop clears Started and calls AfterStop.
 */
using System;
using MobileFramework.Database.EntityService.Preferences;
using MobileFramework.Log;

namespace MobileFramework.Engine.Utility
{
    public abstract class CycleThreadBase : ICycleThread
    {
        protected readonly AppEngine appEngine;
        /// <summary>
        /// Resolved through AppEngine on every access and null when there is no engine instance.
        /// </summary>
        protected IAppPreferences appPreference
        {
            get { return appEngine?.DatabaseContextCollection.AppController.Preferences; }
        }
        protected IUserPreferences userPreference
        {
            get { return appEngine?.DatabaseContextCollection.UserController.Preferences; }
        }
        /// <summary>
        /// New instance: Started false and Breaking true, so it reads as Stopped. While looping:
        /// Running. After StopService but before the loop notices: both flags true, so it reads as
        /// neither Running nor Stopped.
        /// </summary>
        public bool Started { get; private set; }   
        public bool Breaking { get; private set; }
        public bool Running => Started && !Breaking;
        public bool Stopped => !Started && Breaking;

        public CycleThreadBase()
        {
            appEngine = AppEngine.Instance;
            Started = false;
            Breaking = true;
        }

        public ICycleThread StartService()
        {
            // Breaking is cleared before the Started check. Calling StartService again while a
            // stop is pending therefore cancels the stop, and the existing loop continues without
            // a second loop being created.
            Breaking = false;
            if (Started)
            {
                Logger.Instance.Debug(() => GetType().Name + " is already started!");
                return this;
            }
            BeforeStart();
            DoCheck();
            return this;

        }

        /// <summary>
        /// Metodo di avvio servizio invocato prima del ciclo di controllo
        /// </summary>
        public virtual void BeforeStart()
        {
        }

        public void StopService()
        {
            Logger.Instance.Debug(() => GetType().Name + " is breaking");
            Breaking = true;
        }

        public virtual void AfterStop()
        {
        }


        /// <summary>
        /// Ciclo di controllo
        /// </summary>
        private void DoCheck()
        {
            if (Breaking)
            {
                DoStop();
                return;
            }
            Logger.Instance.Debug(() => GetType().Name + " running");
            Started = true;
            CycleAction();
            // Checked again so that a CycleAction that calls StopService ends the loop at once
            // instead of after one more delay.
            if (Breaking)
            {
                DoStop();
                return;
            }
            AppEngine.AsyncAction(TimeSpan.FromMilliseconds(DelayTimeoutMillis), () =>
            {
                DoCheck();
            });
        }

        private void DoStop()
        {
            Started = false;
            Logger.Instance.Debug(() => GetType().Name + " is stopped!");
            AfterStop();
        }

        public abstract void CycleAction();
        public abstract int DelayTimeoutMillis { get; }
    }
}
