using Module.Database.EntityService;
using MobileFramework.Database.Context.SQLite;
using MobileFramework.Database.Controller;
using System;

namespace Module.Database.Controller
{
    /// <summary>
    /// Context controller.
    /// </summary>
    public class GateContextController : CustomContextControllerBase<GateDbContext, AppDbContext>, IGateContextController
    {
        /// <summary>
        /// Shared instance built without migration.
        /// </summary>
        private static readonly IGateContextController instance = new GateContextController(false);

        /// <summary>
        /// Istanza del context controller.
        /// </summary>
        public static IGateContextController Instance => instance;

        /// <summary>
        /// Database name "gate", schema version 1; bump the version when the entity changes.
        /// </summary>
        public GateContextController(bool migrate = false) : base("gate", 1, migrate)
        { }

        /// <summary>
        /// Crea un oggetto context di tipo <see cref="AccessRequestHistoryService"/> e gli passa al metodo passato.
        /// </summary>
        public void AccessRequestHistoryContext(Action<IAccessRequestHistoryService> action)
        {
            // Each call runs the action on its own new context.
            NewContext<AccessRequestHistoryService>(action);
        }

        /// <summary>
        /// Crea un oggetto context di tipo <see cref="AccessRequestHistoryService"/> e gli passa al metodo passato.
        /// </summary>
        public TResult AccessRequestHistoryContext<TResult>(Func<IAccessRequestHistoryService, TResult> action)
        {
            // Same as the overload above, but returns the action's result.
            return NewContext<AccessRequestHistoryService, TResult>(action);
        }
    }
}
