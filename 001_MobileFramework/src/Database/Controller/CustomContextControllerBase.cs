/*
 * Opens a secondary database whose base name is the parent controller's Name, a dot and the
 * subschema. For example, parent "myapp" with subschema "cache" and version 1 gives
 * "myapp.cache.v1.db.ef". The parent must already be registered in the engine's context collection
 * and opened, or Parent.Name is not yet set.
 */
using MobileFramework.Database.Context.SQLite;
using MobileFramework.Engine;

namespace MobileFramework.Database.Controller
{
    public abstract class CustomContextControllerBase<TContext, TContextParent> : ContextControllerBase<TContext>
        where TContext : SQLiteDbContext
        where TContextParent : SQLiteDbContext
    {
        public readonly IContextControllerBase<TContextParent> Parent;
        /// <summary>
        /// Passing null to base registers this controller in the engine's global collection.
        /// </summary>
        public CustomContextControllerBase(string subschema, int version, bool migrate = false) : base(null)
        {
            this.Parent = AppEngine.Instance.DatabaseContextCollection.GetContextManager<TContextParent>();
            this.SubSchema = subschema;
            OpenDatabase(Parent.Name + "." + subschema, version, migrate);
        }

        public string SubSchema { get; private set; }

        public void Init()
        {
        }
    }
}
