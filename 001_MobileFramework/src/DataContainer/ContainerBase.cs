using System;
using MobileFramework.Engine;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Utility;
using MobileFramework.Log;

namespace MobileFramework.DataContainer
{
    /// <summary>
    /// Base abstract of data container
    /// </summary>
    /// <typeparam name="DTO">Type of elements included in container</typeparam>
    public abstract class ContainerBase<DTO> : IDataContainer
    {
        /// <summary>
        /// Auto register FlushOnChangeUserHandler to Authorization module for unload all cached data
        /// </summary>
        public bool FlushOnChangeUser { get; set; } = true;
        
        /// <summary>
        /// Prevents registering the change-user handler more than once per load cycle.
        /// </summary>
        public bool FlushOnChangeUserLoaded { get; private set; } = false;
        

        /// <summary>
        /// Internal setup for FlushOnChangeUserHandler
        /// </summary>
        internal void FlushOnChangeUserAddAction()
        {
            // A container that opted out keeps its data across user changes.
            if (FlushOnChangeUser == false)
            {
                return;
            }

            if (FlushOnChangeUserLoaded == true)
            {
                return;
            }
            logger.Info(() => "Register element " + GetType().Name + " on change user event");
            // Marked before registering so repeated loader runs do not add duplicate handlers.
            FlushOnChangeUserLoaded = true;
            AppEngine.Instance.AuthService.RegisterActionOnChangeUser(FlushOnChangeUserController);
        }
        
        /// <summary>
        /// Remove cached data on change user
        /// </summary>
        private void FlushOnChangeUserController(ActionChainController controller)
        {
            // The flag is reset so the next load registers the handler again for the following
            // user change.
            Flush();
            FlushOnChangeUserLoaded = false;
            // The chain must be completed or the change-user sequence stalls.
            controller.ActionCompleted();
        }

        /// <summary>
        /// Warp action for IDataLoader interface
        /// </summary>
        public Action<ActionChainController> LoaderAction(IContainerFilter filter = null)
        {
            return controller =>
            {
                // Registration happens on every load attempt, including when data is already
                // ready.
                FlushOnChangeUserAddAction();

                if (IsReady)
                {
                    // Completion is posted asynchronously even when already loaded, so callers
                    // always get the callback after LoaderAction returns.
                    AppEngine.AsyncAction(() =>
                    {
                        controller.ActionCompleted();
                    });
                    return;
                }

                // Subclasses always receive a non-null filter.
                if (filter == null)
                    filter = new EmptyContainerFilter();

                LoaderActionController(controller, filter);
            };
        }
        
        protected readonly ILogger logger = Logger.Instance;

        /// <summary>
        /// Current container status
        /// </summary>
        /// <remarks>
        /// Any change to this property will be notified by IDataLoader interface of AppEngine
        /// </remarks>
        public ContainerStatus Status { get; internal set; }

        /// <summary>
        /// Determine if container has error on loader
        /// </summary>
        public bool IsError => Status == ContainerStatus.Error;

        /// <summary>
        /// Message of last time raised error
        /// </summary>
        public string LastError { get; private set; }


        /// <summary>
        /// Clear data and restart loader sequence
        /// </summary>
        public void Flush()
        {
            logger.Info(() => "Flush data for element " + GetType().Name);
            ParentFlush();
            // Status goes back to Empty after the data is cleared so IsReady and Status agree.
            Status = ContainerStatus.Empty;
            LastError = null;
        }
        
        
        /// <summary>
        /// Clear data and restart loader sequence
        /// </summary>
        public ContainerStatus Reload(IContainerFilter filter, Action<ActionChainResult> followUp = null)
        {
            if (filter == null)
                filter = new EmptyContainerFilter();

            if (followUp == null)
                followUp = (_) => { };

            logger.Info(() => "Force data reload for element " + GetType().Name);
            // ParentReload is used instead of Flush, so list containers keep their search value
            // across a forced reload.
            ParentReload();
            Status = ContainerStatus.Empty;
            LastError = null;

            var sequence = new ActionChain();
            sequence.Initialize = (list) =>
            {
                list.Add(LoaderAction(filter));
            };
            // Started in Syncro mode; the returned Status reflects the load only if the loader
            // completed before this returns.
            sequence.StartActionSequence(ActionChainLaunchMode.Syncro, followUp);
            return Status;
        }

        /// <summary>
        /// Clear data and restart loader sequence
        /// </summary>
        public ContainerStatus Reload(Action<ActionChainResult> followUp = null)
        {
            return Reload(new EmptyContainerFilter(), followUp);
        }

        /// <summary>
        /// Launch a syncronous load of object only if is not ready
        /// </summary>
        /// <param name="filter">Optional filter to pass on loader sequence</param>
        /// <returns>Current container status</returns>
        public ContainerStatus LoadIfNotReady(IContainerFilter filter, Action<ActionChainResult> followUp = null)
        {
            // A ready container is returned as is, and followUp is not invoked in that case.
            if (IsReady)
                return Status;
            return Reload(filter, followUp);
        }
        
        /// <summary>
        /// Launch a syncronous load of object only if is not ready
        /// </summary>
        /// <returns>Current container status</returns>
        public ContainerStatus LoadIfNotReady(Action<ActionChainResult> followUp = null)
        {
            return LoadIfNotReady(new EmptyContainerFilter(), followUp);
        }

        /// <summary>
        /// Loader sequence completed!
        /// </summary>
        /// <param name="controller">Loader controller sequence</param>
        public void ActionCompleted(ActionChainController controller)
        {
            // Status is set before the controller is notified, so chain callbacks that run during
            // that call see it Ready.
            Status = ContainerStatus.Ready;
            controller.ActionCompleted();
        }

        /// <summary>
        /// Loader sequence completed with error!
        /// </summary>
        /// <param name="controller">Loader controller sequence</param>
        /// <param name="message">Error message</param>
        public void ActionCompletedWithError(ActionChainController controller, string message)
        {
            // LastError and Status are set before the controller is notified.
            logger.Error(() => "'" + GetType().Name + "' loader error: " + message);
            LastError = message;
            Status = ContainerStatus.Error;
            controller.ActionCompletedWithError(message);
        }

        /// <summary>
        /// Action controller for initialize and obtain data 
        /// </summary>
        protected abstract Action<ActionChainController, IContainerFilter> LoaderActionController { get; }
        

        /// <summary>
        /// True if data is loaded
        /// </summary>
        public abstract bool IsReady { get; }


        /// <summary>
        /// Handler clear status
        /// </summary>
        protected abstract void ParentFlush();

        /// <summary>
        /// Handler clear status for forced relad
        /// </summary>
        protected abstract void ParentReload();

        /// <summary>
        /// Shortcut for global AppEngine instance
        /// </summary>
        protected AppEngine appEngine => AppEngine.Instance;

        /// <summary>
        /// Unique name identifier for container
        /// </summary>
        public string Name => GetType().FullName;
    }
}
