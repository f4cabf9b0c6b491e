/*
 * Three timer helpers built on AppEngine.AsyncAction. Blinker alternates an action between on and
 * off. Repeater runs an action at once and then after every delay, and can be paused. Delayer runs
 * an action after each delay with a counter. Each keeps a generation number that Stop increments.
 * Scheduled callbacks capture the generation when they are scheduled and do nothing if it has
 * changed, so a stop followed by a quick restart does not leave the old timer running beside the
 * new one.
 */
using System;
using System.Threading;

namespace MobileFramework.Engine.Utility
{
    public class Timing
    {
        public class Blinker
        {
            public readonly TimeSpan DelayOn;
            public readonly TimeSpan DelayOff;
            private readonly Action<bool> action;
            private int generation;
            public bool Running { get; private set; }
            public bool Stopped { get; private set; }

            public Blinker(int delayOnMillisecond, int delayOffMillisecond, Action<bool> action)
            {
                DelayOn = TimeSpan.FromMilliseconds(delayOnMillisecond);
                DelayOff = TimeSpan.FromMilliseconds(delayOffMillisecond);
                this.action = action;
            }
            public Blinker(TimeSpan delayOn, TimeSpan delayOff, Action<bool> action)
            {
                DelayOn = delayOn;
                DelayOff = delayOff;
                this.action = action;
            }

            public Blinker(Action<bool> action)
            {
                // The default cycle is 400 ms on plus 900 ms off, so the action is called with
                // true every 1300 ms, plus scheduling time.
                DelayOn = TimeSpan.FromMilliseconds(400);
                DelayOff = TimeSpan.FromMilliseconds(900);
                this.action = action;
            }

            public void DoBlink()
            {
                // A second DoBlink while running is ignored, so only one cycle chain exists per
                // instance.
                if (Running) return;
                Running = true;
                InternalDo();
            }

            private void InternalDo()
            {
                if (!Running) return;
                // One cycle calls action(true), then action(false) after DelayOn, then starts over
                // after DelayOff. Each step requires the generation captured here.
                int gen = generation;
                if (Running)
                {
                    action.Invoke(true);
                }
                AppEngine.AsyncAction(DelayOn, () =>
                {
                    if (Running && gen == generation)
                    {
                        action.Invoke(false);
                    }
                    // The off timer is scheduled even when the check above failed. Its own check
                    // then drops it.
                    AppEngine.AsyncAction(DelayOff, () =>
                    {
                        if (Running && gen == generation)
                        {
                            InternalDo();
                        }
                    });
                });
            }

            public void Stop()
            {
                Running = false;
                generation++;
            }
        }

        public class Repeater
        {
            public readonly TimeSpan Delay;
            public int Cycle { get; private set; }
            public bool IsRunning { get; private set; }
            private bool _pause;
            /// <summary>
            /// Setting Pause to false when no delay is pending schedules a new cycle, so the action
            /// runs again after one Delay. Setting it to true lets the current delay expire without
            /// running the action or scheduling another, which ends the loop until Pause is
            /// cleared.
            /// </summary>
            public bool Pause
            {
                get
                {
                    return _pause;
                }
                set
                {
                    _pause = value;
                    if (!value && !IsDelayInProgress)
                    {
                        InternalNextCycle();
                    }
                }
            }
            public bool IsDelayInProgress { get; private set; }
            private readonly Action<Repeater, int> action;

            private object locker = new object();
            private int generation;
            /// <summary>
            /// Created once per Repeater. After Cancel, the source stays cancelled for the rest of
            /// the instance's life, because a CancellationTokenSource cannot be reset.
            /// </summary>
            private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            [Obsolete()]
            public Repeater(int millisecond, Action<Repeater, int> action)
            {
                Delay = TimeSpan.FromMilliseconds(millisecond);
                this.action = action;
            }
            public Repeater(TimeSpan delay, Action<Repeater, int> action)
            {
                Delay = delay;
                this.action = action;
            }

            public void DoAndRepeat()
            {
                // The check and the set happen under the lock, so concurrent calls start only one
                // loop.
                lock (locker)
                {
                    if (IsRunning)
                        return;
                    IsRunning = true;
                }
                InternalDo();
            }

            public void Stop()
            {
                lock (locker)
                {
                    // IsDelayInProgress is cleared together with the generation bump, so a later
                    // un-pause or restart is not blocked by the now stale delay.
                    IsRunning = false;
                    generation++;
                    IsDelayInProgress = false;
                }
            }
            /// <summary>
            /// Unlike Stop, this does not bump the generation. It relies on the token and on
            /// IsRunning being false.
            /// </summary>
            public void Cancel()
            {
                lock (locker)
                {
                    IsRunning = false;
                    cancellationTokenSource.Cancel();
                }
            }


            private void InternalDo()
            {
                lock (locker)
                {
                    if (!IsRunning) return;
                }
                // Cycle is never reset and also counts ticks skipped while paused. If Pause is set
                // during the delay after cycle 2 and later cleared, tick 3 is skipped and the
                // action next receives 4.
                Cycle++;
                if (!Pause && IsRunning)
                {
                    action(this, Cycle);
                }
                if (!Pause)
                {
                    InternalNextCycle();
                }
            }

            private void InternalNextCycle()
            {
                // Set before scheduling so that the Pause setter does not schedule a second timer
                // while this one is pending.
                IsDelayInProgress = true;
                int gen;
                lock (locker)
                {
                    gen = generation;
                }
                AppEngine.AsyncAction(Delay, () =>
                {
                    lock (locker)
                    {
                        // A Stop since scheduling bumped the generation, so this stale tick exits
                        // without touching state.
                        if (gen != generation) return;
                    }
                    IsDelayInProgress = false;
                    InternalDo();
                }, cancellationTokenSource.Token);
            }
        }

        public class Delayer
        {
            public readonly TimeSpan Delay;
            public int Counter { get; private set; }
            public bool Running { get; private set; }
            private readonly Action<int> action;
            private int generation;

            [Obsolete()]
            public Delayer(int millisecond, Action<int> action)
            {
                Delay = TimeSpan.FromMilliseconds(millisecond);
                this.action = action;
            }
            public Delayer(TimeSpan delay, Action<int> action)
            {
                Delay = delay;
                this.action = action;
            }

            /// <summary>
            /// Unlike Repeater, the first action runs only after one full Delay.
            /// </summary>
            public void DoRun()
            {
                if (Running) return;
                Running = true;
                InternalDo();
            }

            public void InternalDo()
            {
                if (!Running) return;
                int gen = generation;
                AppEngine.AsyncAction(Delay, () => {
                    if (gen != generation) return;
                    // With a 1 s delay, the action receives 1 at about 1 s, 2 at about 2 s, and so
                    // on, because each delay starts after the previous action returns. Counter is
                    // not reset by DoStop or DoRun.
                    Counter++;
                    if (Running)
                    {
                        action(Counter);
                    }
                    if (Running)
                    {
                        InternalDo();
                    }
                });
            }

            /// <summary>
            /// The generation bump makes any pending delay a no-op, so calling DoRun right after
            /// DoStop does not produce two chains.
            /// </summary>
            public void DoStop()
            {
                Running = false;
                generation++;
            }
        }
    }
}
