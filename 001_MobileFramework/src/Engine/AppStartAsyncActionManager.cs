/*
 * Runs queued start-up actions one at a time on background tasks, waiting each action's duration
 * before taking the next. Add only enqueues; Start or StartDelayed launches the chain. Running
 * stays true until a pass finds the queue empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileFramework.Configuration;
using MobileFramework.Http;
using MobileFramework.Log;

namespace MobileFramework.Engine
{
    public class AppStartAsyncActionManager
    {
        private const string TAG = "[SASA] ";
        private readonly List<AppStartAsyncActionBean> queue = new List<AppStartAsyncActionBean>();
        private readonly ILogger logger = Logger.Instance;

        private readonly object synclock = new object();

        public AppStartAsyncActionManager()
        {

        }

        public bool Running { get; private set; }

        public void Add(Action action, string name, TimeSpan? duration = null)
        {
            lock (synclock)
            {
                // The default wait after an action is AppStartAsyncActionDuration, read from the
                // configuration in seconds.
                duration = duration ?? TimeSpan.FromSeconds(Config.ConfigData.App.AppStartAsyncActionDuration);

                queue.Add(new AppStartAsyncActionBean()
                    {
                        Name = name,
                        Action = action,
                        Duration = duration.Value
                    }
                );
            }
        }

        public void AddAndStartDealyed(Action action, string name, TimeSpan? duration = null)
        {
            Add(action, name, duration);
            StartDelayed();
        }

        public void StartDelayed()
        {
            Start(TimeSpan.FromSeconds(Config.ConfigData.App.AppStartAsyncActionDelay));
        }

        public void Start(TimeSpan? delay = null)
        {
            AppEngine.AsyncAction(()=>
            {
                Start(false);
            }, delay);
        }

        /// <summary>
        /// Runs under the lock, so Add blocks while an action executes. force is true only for the
        /// self-scheduled continuation, which lets it pass the Running check that turns away a
        /// second external Start. Example: A queued with 5 s and B with 2 s: A runs, B runs 5 s
        /// later, and 2 s after that the empty queue resets Running.
        /// </summary>
        private void Start(bool force)
        {
            lock (synclock)
            {
                if (!force && Running)
                {
                    logger.Info(() => TAG + "Star but just running");
                    return;
                }

                Running = true;

                if (!queue.Any())
                {
                    Running = false;
                    logger.Info(() => TAG + "No startup async action to run [STOPPED]");
                    return;
                }

                logger.Info(() => TAG + "Run first startup async action [RUN]");

                var bean = queue[0];
                queue.Remove(bean);

               
                logger.Info(() => TAG + $"Running '{bean.Name}', next delay {bean.Duration.TotalSeconds} seconds");

                try
                {
                    bean.Action();
                }
                finally
                {
                    // Scheduled in finally, so the chain continues even when the action throws.
                    AppEngine.AsyncAction(bean.Duration, ()=>
                    {
                        Start(true);
                    });
                }
            }
        }

        internal class AppStartAsyncActionBean
        {
            public Action Action { get; set; }

            public TimeSpan Duration { get; set; }
            public string Name { get; set; }
        }
    }
}
