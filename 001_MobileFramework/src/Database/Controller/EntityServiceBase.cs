/*
 * Provides generic create, read, update and delete helpers over one entity set of a SQLite-backed
 * EF Core context. Most reads and writes go through SecureExec, which on an exception asks the
 * overridable WorkaroundAndMigration hook whether to retry once. Writes save at once by default
 * through SaveChanges. SaveChanges sends failures to ExceptionAnalisys for logging, then by
 * default detaches pending entries and rethrows. Deletes and upserts first resolve the tracked row
 * by key through Find or FindByKey, so they share that retry path.
 */
using MobileFramework.Log;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

using Microsoft.EntityFrameworkCore;
using MobileFramework.Configuration;
using MobileFramework.Database.Context;
using MobileFramework.Database.Context.SQLite;
using MobileFramework.Extension;

using Xamarin.Forms;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System.Diagnostics;
using Microsoft.EntityFrameworkCore.Metadata;
using System.Reflection;

namespace MobileFramework.Database.Controller
{
    /// <summary>
    /// Subclasses fix TEntity to one entity type and TContext to a SQLiteDbContext subclass. The
    /// service keeps the context it is given and does not create or dispose one itself.
    /// </summary>
    public abstract class EntityServiceBase<TEntity, TContext> : IEntityService<TEntity, TContext>
      where TEntity : class
      where TContext : Context.SQLite.SQLiteDbContext
    {
        /// <summary>
        /// Taken from the process-wide Logger singleton when the service is constructed.
        /// </summary>
        protected readonly Log.ILogger logger = Log.Logger.Instance;

        protected EntityServiceBase(TContext context)
        {
            Context = context;
            // The DbSet is resolved once here, so every query and write in this class goes through
            // this one context's change tracker.
            Repository = Context.Set<TEntity>();
        }

        protected TContext Context { get; private set; }
        public Microsoft.EntityFrameworkCore.Infrastructure.DatabaseFacade Database { get { return Context.Database; } }
        public DbSet<TEntity> Repository { get; private set; }

        /// <summary>
        /// Prefixes the runtime type name, which is the concrete subclass rather than this base.
        /// The message delegate is only invoked when the logger evaluates the outer delegate.
        /// </summary>
        protected void LogError(Func<string> message, Exception e = null)
        {
            logger?.Error(() => GetType().Name + ": " + message.Invoke(), e, false);
        }

        /// <summary>
        /// Runs the command. On failure it reads stack frame 1, the method that called SecureExec
        /// such as FindByKey, and passes it with the exception text and the database facade to
        /// WorkaroundAndMigration. If the hook returns false the exception is rethrown; if true the
        /// command runs once more and a second failure propagates. Queries returned as IQueryable
        /// are only composed here, so errors raised later while enumerating them do not pass
        /// through this retry.
        /// </summary>
        public TResult SecureExec<TResult>(Func<TResult> commnand)
        {
            try
            {
                return commnand.Invoke();
            }
            catch (Exception e)
            {
                var method = new StackTrace().GetFrame(1).GetMethod();

                if (!WorkaroundAndMigration(method, e.ToString(), e, Database))
                {
                    throw e;
                }

                return commnand.Invoke();
            }
        }

        /// <summary>
        /// Same retry-once flow as the generic overload, for commands with no result.
        /// </summary>
        public void SecureExec(Action commnand)
        {
            try
            {
                commnand.Invoke();
            }
            catch (Exception e)
            {
                var method = new StackTrace().GetFrame(1).GetMethod();

                if (!WorkaroundAndMigration(method, e.ToString(), e, Database))
                {
                    throw e;
                }

                commnand.Invoke();
            }
        }

        /// <summary>
        /// The base hook declines every error, so without an override SecureExec always rethrows.
        /// An override receives the failing method, the message and the database facade, and
        /// returns true to have the command run once more.
        /// </summary>
        public virtual bool WorkaroundAndMigration(System.Reflection.MethodBase method, string message, Exception e, Microsoft.EntityFrameworkCore.Infrastructure.DatabaseFacade database)
        {
            return false;
        }

        /// <summary>
        /// Reads the current values of the primary-key properties from the entity's change-tracker
        /// entry, in the order the key declares them, giving the array DbSet.Find expects. For a
        /// composite key (Id, Lang) on an entity with Id 5 and Lang "en" this yields [5, "en"].
        /// </summary>
        public object[] PrimaryKeyValues(TEntity entity)
        {
            var entry = Context.Entry(entity);
            return Repository.EntityType.FindPrimaryKey().Properties.Select(p => entry.Property(p.Name).CurrentValue).ToArray();
        }

        /// <summary>
        /// When Config.IsDebug is set, it first logs the method names of the whole current call
        /// stack joined with " &gt; ". It then takes the exception LastInnerException returns and
        /// logs a banner plus a TrackAzureError entry. The checks run in order: the SQLite variant
        /// with error and extended codes, then the DbUpdateException variant, then a generic one.
        /// Every branch returns that extracted exception, not the one passed in.
        /// </summary>
        public Exception ExceptionAnalisys(Exception exception)
        {
            if (Config.IsDebug)
            {
                // get the methods on the stack frames
                var stackTrace = new StackTrace();
                var methods = stackTrace.GetFrames().Select(x => x.GetMethod().Name).ToList();
                var sqlInfo = string.Join(" > ", methods);
                logger.Error(() => "[SQL] " + sqlInfo, false);
            }

            var lastException = exception.LastInnerException();

            if (lastException is Microsoft.Data.Sqlite.SqliteException sqliteException)
            {
                logger.Action(log =>
                {
                    log.Error(() => $@"
------------------------------------------------------------------------------------------------------------------------------------
Sqlite error: '{sqliteException.Message}'
Entity '{Repository.EntityType.DisplayName()}'
Code: {sqliteException.SqliteErrorCode}
Extended code: {sqliteException.SqliteExtendedErrorCode}'
------------------------------------------------------------------------------------------------------------------------------------", exception, false);
                    log.TrackAzureError(() => $"Sqlite error for entity '{Repository?.EntityType?.DisplayName()}'", exception);
                });
                
                return lastException;
            }

            if (lastException is DbUpdateException dbUpdateException)
            {
                logger.Action(log =>
                {
                    log.Error(() => $@"
------------------------------------------------------------------------------------------------------------------------------------
Database error: '{dbUpdateException.Message}'
Entity '{Repository.EntityType.DisplayName()}'
------------------------------------------------------------------------------------------------------------------------------------", exception, false);
                    log.TrackAzureError(() => $"Database error for entity '{Repository?.EntityType?.DisplayName()}'", exception);
                });

                return lastException;
            }

            logger.Action(log =>
            {
                log.Error(() => $@"
------------------------------------------------------------------------------------------------------------------------------------
Unknown error: '{exception.Message}'
Entity '{Repository.EntityType.DisplayName()}'
------------------------------------------------------------------------------------------------------------------------------------", exception, false);
                log.TrackAzureError(() => $"Unknown error for entity '{Repository?.EntityType?.DisplayName()}'", exception);
            });

            return lastException;
        }

        /// <summary>
        /// Saves all pending changes of the context. The catch clauses go from most to least
        /// specific: a SqliteException or DbUpdateException is rethrown as caught, while any other
        /// exception is rethrown as the one ExceptionAnalisys returned. With detachAll, pending
        /// Added, Modified and Deleted entries are dropped so a later save does not retry them.
        /// With propagate false the failure is only logged.
        /// </summary>
        public void SaveChanges(bool propagate = true, bool detachAll = true)
        {
            try
            {
                Context.SaveChanges();
            }
            catch (Microsoft.Data.Sqlite.SqliteException exception1)
            {
                ExceptionAnalisys(exception1);

                if (detachAll)
                {
                    DetachAllEntities();
                }

                if (propagate)
                {
                    throw exception1;
                }
            }
            catch (DbUpdateException exception2)
            {
                ExceptionAnalisys(exception2);

                if (detachAll)
                {
                    DetachAllEntities();
                }

                if (propagate)
                {
                    throw exception2;
                }
            }
            catch (Exception exception3)
            {
                var exception = ExceptionAnalisys(exception3);

                if (detachAll)
                {
                    DetachAllEntities();
                }

                if (propagate)
                {
                    throw exception;
                }

            }
        }

        /// <summary>
        /// Only pending changes are detached; Unchanged entries stay tracked. The matching entries
        /// are copied to a list before their states change, and errors while detaching are logged,
        /// not rethrown.
        /// </summary>
        public void DetachAllEntities()
        {
            logger.Warn(() => "Detach all entities for context");

            try
            {
                Context?.ChangeTracker?.Entries()?.Where(e => e.State == EntityState.Added || e.State == EntityState.Modified || e.State == EntityState.Deleted)?.ToList()?.ForEach(entry => entry.State = EntityState.Detached);
            }
            catch (Exception exception)
            {
                logger.Action(log =>
                {
                    log.Error(() => $@"
------------------------------------------------------------------------------------------------------------------------------------
Error in detach: '{exception.Message}'
Entity '{Repository.EntityType.DisplayName()}'
------------------------------------------------------------------------------------------------------------------------------------", exception, false);
                    log.TrackAzureError(() => $"Error in detach for entity '{Repository?.EntityType?.DisplayName()}'", exception);
                });
            }
        }

        /// <summary>
        /// DbSet.Find returns an already tracked instance with this key if there is one, otherwise
        /// it queries the database; the result is null when no row matches.
        /// </summary>
        public TEntity FindByKey(params object[] keyValues)
        {
            return SecureExec(() => Repository.Find(keyValues));
        }

        /// <summary>
        /// A Func predicate makes this LINQ to Objects over the DbSet, so all rows are read and
        /// filtered in memory, lazily, when the caller enumerates and outside SecureExec.
        /// </summary>
        public IEnumerable<TEntity> Find(Func<TEntity, bool> predicate)
        {
            return SecureExec(() => Repository.Where(predicate));
        }

        /// <summary>
        /// Looks up by the given entity's key values and returns the tracked or stored copy, or
        /// null.
        /// </summary>
        public TEntity Find(TEntity entity)
        {
            return SecureExec(() =>
            {
                var keyValues = PrimaryKeyValues(entity);
                return Repository.Find(keyValues);
            });
        }

        /// <summary>
        /// An Expression predicate keeps the filter translatable to SQL; the query is only composed
        /// here and runs when enumerated.
        /// </summary>
        public IQueryable<TEntity> Where(Expression<Func<TEntity, bool>> predicate)
        {
            return SecureExec(() => Repository.Where(predicate));
        }

        /// <summary>
        /// ToList executes the query inside SecureExec, so failures while reading rows also go
        /// through the retry hook.
        /// </summary>
        public List<TEntity> ToList(Expression<Func<TEntity, bool>> predicate)
        {
            return SecureExec(() => Where(predicate).ToList());
        }


        /// <summary>
        /// Returns the DbSet directly without SecureExec, so enumeration errors reach the caller
        /// unhandled.
        /// </summary>
        [Obsolete("User Repository o All")]
        public IEnumerable<TEntity> List()
        {
            return Repository;
        }

        public List<TEntity> All()
        {
            return SecureExec(() => Repository.ToList());
        }


        /// <summary>
        /// Count runs the query immediately, inside SecureExec.
        /// </summary>
        public int Count()
        {
            return SecureExec(() => Repository.Count());
        }

        public int Count(Expression<Func<TEntity, bool>> predicate)
        {
            return SecureExec(() => Repository.Count(predicate));
        }

        /// <summary>
        /// A null entity is ignored and nothing is saved. Add marks the entity Added; with
        /// saveChanges it is written at once, and on failure pending entries are detached and the
        /// exception rethrown.
        /// </summary>
        public void Insert(TEntity entity, bool saveChanges = true)
        {
            if (entity == null)
            {
                return;
            }

            SecureExec(() => Repository.Add(entity));
            if (saveChanges)
            {
                SaveChanges(true, true);
            }
        }

        /// <summary>
        /// Same as Insert for a sequence; a null sequence is ignored. With saveChanges all entities
        /// are written in a single SaveChanges call.
        /// </summary>
        public void InsertList(IEnumerable<TEntity> entities, bool saveChanges = true)
        {
            if (entities == null)
            {
                return;
            }

            SecureExec(() => Repository.AddRange(entities));
            if (saveChanges)
            {
                SaveChanges(true, true);
            }
        }

        /// <summary>
        /// DbSet.Update tracks the entity as Modified, so all of its properties are written, not
        /// only the changed ones.
        /// </summary>
        public void Update(TEntity attachedEntity, bool saveChanges = true)
        {
            SecureExec(() => Repository.Update(attachedEntity));
            if (saveChanges)
            {
                SaveChanges(true, true);
            }
        }

        /// <summary>
        /// Returns true when a row with the same key existed and was overwritten, false when the
        /// entity was inserted.
        /// </summary>
        public bool UpdateOrInsert(TEntity entity, bool saveChanges = true)
        {
            var attachedEntity = Find(entity);
            return InternalUpdateOrInsert(attachedEntity, () => entity, saveChanges);
        }

        public bool UpdateOrInsert(object key, Func<TEntity> buildEntity, bool saveChanges = true)
        {
            var attachedEntity = FindByKey(key);
            return InternalUpdateOrInsert(attachedEntity, buildEntity, saveChanges);
        }

        public bool UpdateOrInsert(object[] keyValues, Func<TEntity> buildEntity, bool saveChanges = true)
        {
            var attachedEntity = FindByKey(keyValues);
            return InternalUpdateOrInsert(attachedEntity, buildEntity, saveChanges);
        }

        /// <summary>
        /// The new entity is built in both cases. When a row exists, every writable public property
        /// of the built entity, key included, is copied onto the tracked instance, and that
        /// instance is updated; the built instance itself is never attached then. If the stored
        /// Title is "A" and the built one is "B", the row ends with "B".
        /// </summary>
        private bool InternalUpdateOrInsert(TEntity attachedEntity, Func<TEntity> buildEntity, bool saveChanges = true)
        {
            var entity = buildEntity.Invoke();

            if (attachedEntity == null)
            {
                Insert(entity, saveChanges);
                return false;
            }

            var type = entity.GetType();
            type.GetProperties().ToList().ForEach(property =>
            {
                var copiedProperty = type.GetProperty(property.Name);
                if (copiedProperty.CanWrite)
                {
                    copiedProperty.SetValue(attachedEntity, property.GetValue(entity));
                }
            });
            Update(attachedEntity, saveChanges);
            return true;
        }

        /// <summary>
        /// Loads every matching row into memory, passes each to updateFactory and copies the
        /// result's writable properties back onto the tracked row, so the change is saved as
        /// ordinary per-row updates. The expression is compiled again for each row. Properties the
        /// factory leaves unset are copied as their defaults, so with x =&gt; new E { Read = true }
        /// every other writable property is overwritten with its default.
        /// </summary>
        public void UpdateBulk(Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, TEntity>> updateFactory, bool saveChanges = true)
        {
            SecureExec(() => Repository.Where(predicate).ToList().ForEach(item =>
            {
                var type = item.GetType();
                var newEntity = updateFactory.Compile().Invoke(item);
                type.GetProperties().ToList().ForEach(property =>
                {
                    var copiedProperty = type.GetProperty(property.Name);
                    if (copiedProperty.CanWrite)
                    {
                        copiedProperty.SetValue(item, property.GetValue(newEntity));
                    }
                });
            }));

            if (saveChanges)
            {
                SaveChanges(true, true);
            }
        }



        /// <summary>
        /// Returns false when no row has the key; errors go to onError instead of being thrown.
        /// </summary>
        public bool DeleteByKey(object key, Action<Exception> onError = null, bool saveChanges = true)
        {
            var attachedEntity = FindByKey(key);
            return InnerDelete(attachedEntity, onError, saveChanges);
        }

        /// <summary>
        /// Same as the overload above but without an error callback.
        /// </summary>
        public bool DeleteByKey(object key, bool saveChanges)
        {
            var attachedEntity = FindByKey(key);
            return InnerDelete(attachedEntity, saveChanges: saveChanges);
        }

        public bool DeleteByKey(object[] keyValues, Action<Exception> onError = null, bool saveChanges = true)
        {
            var attachedEntity = FindByKey(keyValues);
            return InnerDelete(attachedEntity, onError, saveChanges);
        }

        public bool Delete(TEntity entity, Action<Exception> onError = null, bool saveChanges = true)
        {
            var attachedEntity = Find(entity);
            return InnerDelete(attachedEntity, onError, saveChanges);
        }

        /// <summary>
        /// Any exception from Remove or from the save is logged, passed to onError and turned into
        /// a false result. SaveChanges has already detached the pending entries before rethrowing,
        /// so the failed delete is no longer tracked.
        /// </summary>
        public bool InnerDelete(TEntity attachedEntity, Action<Exception> onError = null, bool saveChanges = true)
        {
            if (attachedEntity == null)
            {
                return false;
            }

            try
            {
                Repository.Remove(attachedEntity);

                if (saveChanges)
                {
                    SaveChanges(true, true);
                }

                return true;
            }
            catch (Exception e)
            {
                ExceptionAnalisys(e);

                onError?.Invoke(e);
                return false;
            }
        }

        /// <summary>
        /// Matching rows are loaded, then marked Deleted together. The returned number is the count
        /// loaded, even when saveChanges is false and nothing has been written yet.
        /// </summary>
        public int DeleteBulk(Expression<Func<TEntity, bool>> predicate, bool saveChanges = true)
        {
            var items = ToList(predicate);

            if (items == null)
            {
                return 0;
            }

            Repository.RemoveRange(items);
            if (saveChanges)
            {
                SaveChanges(true, true);
            }

            return items?.Count() ?? 0;
        }

        /// <summary>
        /// Insert runs whether or not a matching row was found and deleted, and each step saves on
        /// its own.
        /// </summary>
        public void DeleteAndInsert(TEntity entity, Action<Exception> onError = null)
        {
            Delete(entity, onError);
            Insert(entity);
        }

        /// <summary>
        /// The new entity is built only after the delete attempt has finished.
        /// </summary>
        public void DeleteByKeyAndInsert(object[] keyValues, Func<TEntity> buildEntity, Action<Exception> onError = null)
        {
            DeleteByKey(keyValues, onError);
            var entity = buildEntity.Invoke();
            Insert(entity);
        }

        /// <summary>
        /// Removes every row by first loading all of them into the change tracker, then saves with
        /// the defaults, so a failure is rethrown after pending entries are detached.
        /// </summary>
        public void Truncate()
        {
            SecureExec(() => Repository.RemoveRange(Repository));
            SaveChanges();
        }

        /// <summary>
        /// Items are handled one at a time and each is saved separately. Valid items are converted
        /// and upserted by their key; invalid ones are deleted by the single key value key returns,
        /// and a key with no row just yields false.
        /// </summary>
        public void Merge<DTO>(IEnumerable<DTO> data, Func<DTO, bool> valid, Func<DTO, object> key, Func<DTO, TEntity> convert)
        {
            foreach (var item in data)
            {
                if (valid(item))
                {
                    UpdateOrInsert(convert(item));
                }
                else
                {
                    DeleteByKey(key(item));
                }
            }
        }
    }
}
