using System;
using System.Collections.Generic;
using Xamarin.Forms.Internals;
using MobileFramework.Database.Recovery.Entity.v1;
using MobileFramework.Database.Recovery.EntityManager;
using MobileFramework.Database.SQLite;
using MobileFramework.Log;

namespace MobileFramework.Database.Recovery.Service
{
    /// <summary>
    /// Connection provider for Recovery database
    /// </summary>
    public abstract class DatabaseManagerBase : IDatabaseManager
    {
        /// <summary>
        /// SQLite connection
        /// </summary>
        public SQLiteManager Connection { get; protected set; }
        
        /// <summary>
        /// Active entity dispatched map
        /// </summary>
        public Dictionary<string, object> DatabaseMap { get; private set; }

        /// <summary>
        /// Dictionary table entity manager
        /// </summary>
        public DictionaryEntityManager DictionaryTable { get; internal set; }

        /// <summary>
        /// Catalog table entity manager
        /// </summary>
        public CatalogEntityManager CatalogTable { get; internal set; }

        protected readonly ILogger logger;
        
        /// <summary>
        /// Constructor without initial connection instance
        /// </summary>
        protected DatabaseManagerBase()
        {
            logger = Logger.Instance;
            DatabaseMap = new Dictionary<string, object>();
        }
        
        /// <summary>
        /// Database connection object required for connect database table
        /// </summary>
        /// <param name="connection">SQLite connection</param>
        protected DatabaseManagerBase(SQLiteManager connection) : this()
        {
            Connection = connection;
        }
        
        /// <summary>
        /// Retrieve entity manager from database dispatcher, if not found try
        /// to find by class name into this very database
        /// </summary>
        /// <param name="name">Optional name of database table connector</param>
        /// <typeparam name="M">Entity Manager type</typeparam>
        /// <typeparam name="E">Entity type</typeparam>
        public M Retrieve<M, E>(string name = null)
            where M : IEntityManager<E>
            where E : IEntity
        {
            // By default the key is the entity class name, the same key Mount uses.
            if (string.IsNullOrWhiteSpace(name))
            {
                var entityClassname = typeof(E);
                name = entityClassname.Name;
            }

            // An unknown name auto-creates M through its parameterless constructor; failures are
            // logged and tracked, not rethrown.
            if (DatabaseMap.ContainsKey(name) == false)
            {
                try
                {
                    logger.Warn(() => "Auto-creation of entity manager with name '" + name + "'");
                    Mount<E>(typeof(M), name);
                }
                catch (Exception e)
                {
                    logger.Action(log =>
                    {
                        log.Error(() => "Auto-creation of entity manager with name '" + name + "' in error", e);
                        var properties = new Dictionary<string, string>
                        {
                            { "entity", name }
                        };
                        log.TrackAzureError(() => "SQLiteError", e, properties);
                        log.TrackAnalyticsError(() => "SQLiteError", e, properties);
                    });
                }
            }
            
            
            if (DatabaseMap.ContainsKey(name))
            {
                object instance = DatabaseMap[name];
                // A name mounted with a different manager type gives default(M) rather than a cast
                // error.
                if (instance is M instanceTyped)
                {
                    return instanceTyped;
                }
            }

            return default(M);
        }
        
        /// <summary>
        /// Mount a predefined entity manager
        /// </summary>
        /// <param name="entityManager">Entity manager object</param>
        /// <param name="name">Optional name of database table connector</param>
        /// <typeparam name="E">Entity type</typeparam>
        public bool Mount<E>(IEntityManager<E> entityManager, string name = null)
            where E : IEntity
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                var entityClassname = typeof(E);
                name = entityClassname.Name;
            }

            // Duplicate names are rejected and the first manager is kept.
            if (DatabaseMap.ContainsKey(name) == true)
            {
                logger.Warn(() => "Entity manager with name '" + name + "' just on database");
                return false;
            }
            
            logger.Info(() => "Mount entity manager with name '" + name + "' on database");
            DatabaseMap.Add(name, entityManager);
            // With no connection yet, table setup is deferred until StructureSynchronization.
            if (Connection != null)
            {
                if (entityManager is IEntitySetup setup)
                {
                    setup.SetupAndCreate(Connection);
                }
            }

            return true;
        }

        /// <summary>
        /// Mount a non initialized entity manager class type
        /// </summary>
        /// <param name="entityManagerType">Entity manager type</param>
        /// <param name="name">Optional name of database table connector</param>
        /// <typeparam name="E">Entity type</typeparam>
        public bool Mount<E>(Type entityManagerType, string name = null)
            where E : IEntity
        {
            try
            {
                // Needs a public parameterless constructor; a type that is not IEntityManager<E>
                // returns false.
                object entityManagerInstance = Activator.CreateInstance(entityManagerType);
                if (entityManagerInstance is IEntityManager<E> instanceTyped)
                {
                    return this.Mount(instanceTyped, name);
                }
            }
            catch (Exception e)
            {
                logger.Error(() => e.Message);
                // Rethrowing with "throw e" resets the stack trace to this frame.
                throw e;
            }

            return false;
        }
        
        /// <summary>
        /// Check and create missing columns or tables
        /// </summary>
        protected void StructureSynchronization()
        {
            logger.Info(() => "Database structure sincronization");
            DatabaseMap.Values.ForEach(x =>
            {
                if (x is IEntitySetup setup)
                {
                    // Passes Connection even when it is null; each setup receives it as is.
                    setup.SetupAndCreate(Connection);
                }
            });
        }
    }
}
