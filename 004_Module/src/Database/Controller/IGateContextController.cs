/*
 * Runs a caller-supplied action against the access-request history service, either without a
 * result or returning the action's result to the caller.
 */
using System;

using MobileFramework;
using MobileFramework.Database.Controller;

using Module.Database.Controller;

using Module.Database.Entity.v1;
using Module.Database.EntityService;

namespace Module.Database.Controller
{
    public interface IGateContextController
    {
        void AccessRequestHistoryContext(Action<IAccessRequestHistoryService> action);
        TResult AccessRequestHistoryContext<TResult>(Func<IAccessRequestHistoryService, TResult> action);
    } // Interface Class
} // Namespace
