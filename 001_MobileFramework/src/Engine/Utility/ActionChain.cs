/*
 * Runs a list of callback actions and reports once, through FollowUp, with an ActionChainResult.
 * In Async mode all actions start together, in Syncro mode each starts after the previous reports,
 * and in Pipe mode they start in a loop. Each action receives an ActionChainController with its
 * index and reports back through one of its completion methods. Those methods route to
 * ActionFinish, which records errors, updates counters and either continues or ends the run. State
 * such as index, ActionRemaining, Running and LaunchMode lives on the chain, so starting again
 * resets the counters of any run still in progress. ActionList is cleared at the end of every run.
 */
using MobileFramework.Engine.Service;
using MobileFramework.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileFramework.Engine.Utility
{
    public class ActionChain
    {
        #region Action control
        private readonly MobileFramework.Log.ILogger logger = MobileFramework.Log.Logger.Instance;
        #endregion

        #region Properties
        public List<ActionChainError> ErrorList { get; } = new List<ActionChainError>();
        public bool UseProgress { get; set; } = true;
        public IList<Action<ActionChainController>> ActionList { get; private set; } = new List<Action<ActionChainController>>();
        /// <summary>
        /// Receives the live ActionList before ActionRemaining is taken from its count, so actions
        /// added here are part of the run.
        /// </summary>
        public Action<IList<Action<ActionChainController>>> Initialize { get; set; }
        private bool ProgressOpened { get; set; }
        public bool Running { get; private set; }
        #endregion

        #region Add Action
        public void AddAction(Action<ActionChainController> action)
        {
            ActionList.Add(action);
        }
        #endregion

        /// <summary>
        /// Position of the action most recently started. Syncro mode advances it from
        /// AsyncCompletionControl when each action reports.
        /// </summary>
        int index = 0;
        public ActionChainError LastError { get; private set; }
        public bool IsError => ErrorList.Count > 0;
        public bool IsOk => ErrorList.Count == 0;
        public int ActionCount => ActionList.Count;
        /// <summary>
        /// Counts down once per reported action. In Pipe mode, a stop sets it to -1.
        /// ActionChainResult treats a value above zero as "stopped before the end".
        /// </summary>
        public int ActionRemaining { get; internal set; }
        public int ActionInProgress { get; internal set; }
        public Action<ActionChainResult> FollowUp { get; private set; }
        private ActionChainLaunchMode LaunchMode { get; set; }
        /// <summary>
        /// The getter returns a new delegate each time. Invoking it clears the errors, runs
        /// Initialize, stores the follow-up and launches according to the mode.
        /// </summary>
        public Action<ActionChainLaunchMode, Action<ActionChainResult>> StartActionSequence
        {
            get
            {
                return (launchMode, response) => {
                    LaunchMode = launchMode;
                    ErrorList.Clear();
                    LastError = null;
                    if (Initialize != null)
                    {
                        logger.Info(() => "Initilize service with custom action");
                        Initialize?.Invoke(ActionList);
                    }
                    FollowUp = response;
                    ActionRemaining = ActionCount;
                    Running = true;
                    // With no actions, the run completes at once without showing progress, and
                    // FollowUp gets a result with CompletedOk true.
                    if (ActionCount <= 0)
                    {
                        AllActionListCompleted();
                    }
                    else
                    {
                        if (UseProgress)
                        {
                            ProgressOpened = true;
                            DialogService.Instance.Loading.Show();
                        }
                        index = 0;
                        if (LaunchMode == ActionChainLaunchMode.Async)
                        {
                            logger.Debug(() => "AsyncAction mode 'Async'");
                            // Starts every action in one pass. The loop ends early if an action
                            // stops the chain synchronously, because that sets Running false.
                            for (; index < ActionList.Count && Running; index++)
                            {
                                ActionStart(ActionList[index], index);
                            }
                        }
                        else if (LaunchMode == ActionChainLaunchMode.Syncro)
                        {
                            logger.Debug(() => "AsyncAction mode 'Syncro'");
                            // Only the first action starts here. Each later one is started by
                            // AsyncCompletionControl after the previous action reports with
                            // follow.
                            ActionStart(ActionList[index], index);
                        }
                        else if (LaunchMode == ActionChainLaunchMode.Pipe)
                        {
                            logger.Debug(() => "AsyncAction mode 'Pipe'");
                            // Moves on only after ActionStart returns. If an action has not
                            // reported by then, the loop still starts the next one, and completion
                            // runs once the loop ends. The loop breaks when every action has
                            // reported (ActionRemaining 0) or one stopped the chain (-1).
                            while (index < ActionList.Count && Running)
                            {
                                ActionStart(ActionList[index], index);
                                if (ActionRemaining <= 0) break;
                                index++;
                            }
                            AllActionListCompleted();
                        }
                    }
                };
            }
        }

        private void AsyncCompletionControl()
        {
            // Syncro trace with 3 actions: ActionRemaining goes 3→2 and index 0→1, starting action
            // 1; then 2→1 starts action 2; then 1→0 completes the chain.
            if (ActionRemaining <= 0)
            {
                AllActionListCompleted();
            }
            else
            {
                if (LaunchMode == ActionChainLaunchMode.Syncro)
                {
                    index++;
                    ActionStart(ActionList[index], index);
                }
            }
        }

        private void AllActionListCompleted()
        {
            // Running is cleared first so that late reports from Async actions only update the
            // counters. ErrorList is left intact, so the result keeps its errors until the next
            // start.
            Running = false;
            if (FollowUp != null)
            {
                FollowUp.Invoke(new ActionChainResult(this));
            }
            else
            {
                logger.Warn(() => "ActionChain: FollowUp Action is not defined");
            }
            // After this, the next run needs actions added again, either directly or through
            // Initialize.
            ActionList.Clear();
            if (ProgressOpened)
            {
                ProgressOpened = false;
                DialogService.Instance.Loading.Hide();
            }
        }
        private void ActionStart(Action<ActionChainController> action, int index)
        {
            logger.Info(() => "Invoke action in chain #" + index);
            // Incremented before Invoke, because an action may report synchronously and decrement
            // it inside the call.
            ActionInProgress++;
            ActionChainController actionController = new ActionChainController(this, index);
            action.Invoke(actionController);
        }

        internal void ActionFinish(bool follow, ActionChainError error = null)
        {
            if (error != null)
            {
                // Each error is stamped with the chain size so that MessageInfo can show its
                // position as "{index/count}".
                error.ActionCount = ActionCount;
                ErrorList.Add(error);
                LastError = error;
            }
            ActionRemaining--;
            ActionInProgress--;
            // Pipe continuation is driven by the loop in StartActionSequence, so here a stop only
            // sets the sentinel that makes that loop break.
            if(LaunchMode == ActionChainLaunchMode.Pipe)
            {
                if (!follow)
                {
                    ActionRemaining = -1;
                }
            }
            else if (Running)
            {
                if (follow)
                {
                    AsyncCompletionControl();
                }
                else
                {
                    // Stopping finishes at once; in Async mode actions still running may report
                    // later, but they are only counted and do not call FollowUp again.
                    AllActionListCompleted();
                }
            }
        }
    }


    /// <summary>
    /// Handed to each action. Each call to one of its methods decrements the chain's counters once,
    /// so an action is expected to report exactly once.
    /// </summary>
    public class ActionChainController
    {
        private readonly ActionChain chain;

        public readonly int Index;
        internal ActionChainController(ActionChain chain, int index)
        {
            this.chain = chain;
            Index = index;
        }

        public void ActionCompleted()
        {
            MobileFramework.Log.Logger.Instance.Info(() => "Action in chain #" + Index + " completed");
            chain.ActionFinish(true, null);
        }

        public void ActionCompletedAndStopChain()
        {
            MobileFramework.Log.Logger.Instance.Info(() => "Action in chain #" + Index + " completed and stop chain!");
            chain.ActionFinish(false, null);
        }

        /// <summary>
        /// The error is recorded, but follow stays true, so the chain continues and the run ends
        /// with ErrorFound and CompletedOk false.
        /// </summary>
        public void ActionCompletedWithError(string message, Exception exception = null)
        {
            MobileFramework.Log.Logger.Instance.Error(() => "Action in chain #" + Index + " in error");
            chain.ActionFinish(true, new ActionChainError(Index, message, exception));
        }

        public void ActionCompletedWithErrorAndStopChain(string message, Exception exception = null)
        {
            MobileFramework.Log.Logger.Instance.Error(() => "Action in chain #" + Index + " in error and stop chain");
            chain.ActionFinish(false, new ActionChainError(Index, message, exception));
        }
    }

    /// <summary>
    /// The flags are computed when the result is built, at completion. ErrorList, FirstError and
    /// LastError read the chain live.
    /// </summary>
    public class ActionChainResult
    {
        private readonly ActionChain chain;

        public ActionChainResult(ActionChain chain)
        {
            this.chain = chain;
            // True when actions were left unreported when the chain stopped. A Pipe stop leaves -1
            // here, which reads as false.
            StopBefore = chain.ActionRemaining > 0;
            ErrorFound = chain.ErrorList.Count > 0;
            CompletedOk = !ErrorFound && !StopBefore;
        }
        public bool ErrorFound { get; internal set; }
        public bool CompletedOk { get; internal set; }
        public bool StopBefore { get; internal set; }
        public List<ActionChainError> ErrorList => chain.ErrorList;
        public ActionChainError FirstError => chain.ErrorList.FirstOrDefault();
        public ActionChainError LastError => chain.ErrorList.LastOrDefault();
        /// <summary>
        /// Index 0 is the first recorded error. Call it only when ErrorFound, because the List
        /// indexer throws ArgumentOutOfRangeException on an empty list.
        /// </summary>
        public void ShowErrorFound(string title = "Internal error", int index = 0)
        {
            DialogService.Instance.Alert(title, ErrorList[index].Message);
        }
    }

    public class ActionChainError
    {
        public readonly int Index;
        public readonly string Message;
        public readonly Exception Exception;
        /// <summary>
        /// Index is zero-based: an error from action 1 of 4 with message "timeout" gives "{1/4}
        /// timeout".
        /// </summary>
        public string MessageInfo => "{" + Index + "/" + ActionCount + "} " + Message;
        public int ActionCount { get; internal set; }
        public ActionChainError(int index, string message, Exception exception = null)
        {
            Index = index;
            Message = message;
            Exception = exception;
        }
    }
}
