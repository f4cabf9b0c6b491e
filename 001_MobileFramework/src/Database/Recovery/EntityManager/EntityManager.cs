/*
 * Generic sqlite-net repository for one entity type E, turning the connection's async calls into
 * blocking or fire-and-forget operations that report through callbacks. SetupAndCreate must run
 * first: it stores the connection and the table query that every other member uses, and it creates
 * the table. Most methods stamp Timestamp, and Insert on inserts, from DateTimeUTC and block with
 * Wait. They send exceptions to the log and an onError callback instead of throwing. The raw-SQL
 * helpers build statements from TableName, which the constructor takes from the SQLite Table
 * attribute or from the type name.
 */
using MobileFramework.Log;
using MobileFramework.Utility;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;



namespace MobileFramework.Database.Recovery.EntityManager
{
    /// <summary>
    /// E needs a parameterless constructor because sqlite-net builds a new instance for each row it
    /// reads.
    /// </summary>
    public class EntityManager<E> : IEntityManager<E>, IEntitySetup where E : MobileFramework.Database.Recovery.Entity.v1.IEntity, new()
    {
        internal MobileFramework.Database.SQLite.SQLiteManager Manager { get; set; }

        protected SQLiteAsyncConnection Database { get; set; }
        protected AsyncTableQuery<E> MyAsyncTableQuery { get; set; }
        protected String TableName { get; set; }

        protected readonly Support Support = new Support();

        public EntityManager()
        {
            // Example: a class Foo marked with the SQLite [Table("Bar")] attribute gets TableName
            // Bar, and an unmarked Foo gets Foo. Only global::SQLite.TableAttribute is looked for.
            TableName = typeof(E).Name;
            var tableDatas = typeof(E).GetCustomAttributes(typeof(global::SQLite.TableAttribute), false);
            if (tableDatas.Count() > 0)
                TableName = (tableDatas.First() as global::SQLite.TableAttribute).Name;
        }

        public void SetupAndCreate(MobileFramework.Database.SQLite.SQLiteManager sqlLite)
        {
            Manager = sqlLite;
            Database = Manager.CurrentDatabase;
            MyAsyncTableQuery = Database.Table<E>();
            // Blocks until the table exists. A failed creation rethrows when the continuation
            // reads task.Result, and since nothing here catches it, Wait passes it on to the
            // caller.
            Database.CreateTableAsync<E>().ContinueWith(
                (task) => Logger.Instance?.Debug(() => $"{GetType().Name}: create table async: {task.Result}")
            ).Wait();
        }

        protected void LogError(Func<string> message, Exception e = null) =>
                Logger.Instance?.Error(() => $"{GetType().Name}: {message()}", e);

        public void Insert(E item, Action<int> follow = null, Action<Exception> onError = null)
        {
            try
            {
                // Both timestamps are set just before writing. If InsertAsync fails, Wait throws
                // into the catch and follow is not called; otherwise follow gets the row count.
                item.Timestamp = DateTimeUTC.Now.Value;
                item.Insert = DateTimeUTC.Now.Value;
                var r = Database.InsertAsync(item);
                r.Wait();
                follow?.Invoke(r.Result);
            }
            catch (Exception e)
            {
                LogError(() => "Error insert data in database", e);
                onError?.Invoke(e);
            }
        }

        public void InsertList(List<E> items, Action<int> follow = null, Action<Exception> onError = null) =>
            InnerInsertList(items, false, follow, onError);

        public void InsertListAsync(List<E> items, Action<int> follow = null, Action<Exception> onError = null) =>
            InnerInsertList(items, true, follow, onError);

        private void InnerInsertList(List<E> items, bool async, Action<int> follow = null, Action<Exception> onError = null)
        {
            try
            {
                if (items == null || items.Count == 0)
                    return;
                // Select mutates and passes on the same objects, so the caller's items also get
                // the new Timestamp; Insert is not set on this path.
                items = items.Select(r => { r.Timestamp = DateTimeUTC.Now.Value; return r; }).ToList();
                // The true argument makes sqlite-net insert the whole list in one transaction.
                // follow gets the inserted row count, and a database failure faults this
                // continuation when it reads t.Result.
                var r = Database.InsertAllAsync(items, true).ContinueWith(t => follow?.Invoke(t.Result));
                // In async mode the task is not awaited; failures are reported from a continuation.
                if (!async)
                    r.Wait();
                else
                    r.ContinueWith(t => { LogError(() => "Error insert data in database", t.Exception); onError?.Invoke(t.Exception); }, TaskContinuationOptions.OnlyOnFaulted);
                if (!async && r.Exception != null)
                {
                    LogError(() => "Error insert data in database", r.Exception);
                    onError?.Invoke(r.Exception);
                }
            }
            catch (Exception e)
            {
                LogError(() => "Error insert data in database", e);
                onError?.Invoke(e);
            }
        }

        public void UpdateOrInsert(E item, Action<int, bool> follow = null, Action<Exception, bool> onError = null) =>
            InnerUpdateOrInsert(item, follow, onError);

        /// <summary>
        /// The thread-pool task is not returned, so callers cannot await it; results and errors
        /// arrive only through the callbacks.
        /// </summary>
        public void UpdateOrInsertAsync(E item, Action<int, bool> follow = null, Action<Exception, bool> onError = null) =>
            Task.Run(() => InnerUpdateOrInsert(item, follow, onError));

        /// <summary>
        /// Tries UPDATE first and falls back to INSERT only when no row matched. Example: the
        /// update returns 0, so Insert is stamped, the row is inserted and follow gets (1, false);
        /// if the update returns 1, follow gets (1, true) and the method returns. onError's flag is
        /// !updated, so it is true for failures on the insert path and also when the UPDATE itself
        /// throws.
        /// </summary>
        private void InnerUpdateOrInsert(E item, Action<int, bool> follow = null, Action<Exception, bool> onError = null)
        {
            // Set inside the continuation and read after the update has been waited on.
            bool updated = false;
            void error(Exception e, bool inserting)
            {
                LogError(() => "Error update or insert data in database", e);
                onError?.Invoke(e, inserting);
            }
            try
            {
                item.Timestamp = DateTimeUTC.Now.Value;
                var r = Database.UpdateAsync(item).ContinueWith(t =>
                {
                    if (t.Result > 0)
                    {
                        follow?.Invoke(t.Result, true);
                        updated = true;
                    }
                });
                r.Wait();
                if (r.Exception != null)
                    error(r.Exception, !updated);
                if (updated)
                    return;
                // Insert is stamped only when inserting; an updated row keeps whatever Insert
                // value the item already carries.
                item.Insert = DateTimeUTC.Now.Value;
                r = Database.InsertAsync(item).ContinueWith(t => follow?.Invoke(t.Result, false));
                r.Wait();
                if (r.Exception != null)
                    error(r.Exception, !updated);
            }
            catch (Exception e)
            {
                error(e, !updated);
            }
        }

        /// <summary>
        /// Replaces the row: DELETE by the item's primary key, then INSERT with a fresh Insert
        /// time. If the delete fails, Wait throws into the catch and no insert is tried.
        /// </summary>
        public void DeleteAndInsert(E item, Action<int> follow = null, Action<Exception> onError = null)
        {
            void error(Exception e)
            {
                LogError(() => "Error delete and insert data in database", e);
                onError?.Invoke(e);
            }
            try
            {
                item.Timestamp = DateTimeUTC.Now.Value;
                Database.DeleteAsync(item).Wait();
                item.Insert = DateTimeUTC.Now.Value;
                var r = Database.InsertAsync(item);
                r.Wait();
                if (r.Exception != null)
                    error(r.Exception);
                else
                {
                    follow?.Invoke(r.Result);
                }
            }
            catch (Exception e)
            {
                error(e);
            }
        }

        /// <summary>
        /// follow gets the deleted-row count, 0 when no row has the item's key, together with the
        /// item itself.
        /// </summary>
        public void Delete(E item, Action<int, E> follow = null, Action<Exception> onError = null)
        {
            void error(Exception e)
            {
                LogError(() => "Error delete data from database", e);
                onError?.Invoke(e);
            }
            try
            {
                var r = Database.DeleteAsync(item);
                r.Wait();
                if (r.Exception != null)
                    error(r.Exception);
                else
                {
                    follow?.Invoke(r.Result, item);
                }
            }
            catch (Exception e)
            {
                error(e);
            }
        }

        /// <summary>
        /// Each item is deleted on its own, outside any transaction, and a failure does not stop
        /// the loop. Example: with three items where the second fails, onError gets (1, e) and the
        /// method returns 2.
        /// </summary>
        public int Delete(IEnumerable<E> items, Action<int, Exception> onError = null)
        {
            int result = 0;
            foreach (var item in items)
            {
                try
                {
                    Database.DeleteAsync(item).Wait();
                    result++;
                }
                catch (Exception e)
                {
                    LogError(() => "Error deleting record list", e);
                    if (onError != null)
                        onError.Invoke(result, e);
                }
            }
            return result;
        }

        public void DeleteByKey(Object primaryKey, Action<Exception> onError = null) =>
            DeleteByKey(primaryKey, false, onError);

        public void DeleteByKeyAsync(Object primaryKey, Action<Exception> onError = null) =>
            DeleteByKey(primaryKey, true, onError);

        /// <summary>
        /// When async is true the method returns right after issuing the delete, and only a failure
        /// comes back, through onError on a continuation.
        /// </summary>
        private void DeleteByKey(Object primaryKey, bool async, Action<Exception> onError = null)
        {
            void error(Exception e)
            {
                LogError(() => "Error deleting record", e);
                onError?.Invoke(e);
            }
            try
            {
                var r = Database.DeleteAsync<E>(primaryKey);
                if (!async)
                    r.Wait();
                else
                    r.ContinueWith(t => error(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
                if (!async && r.Exception != null)
                    error(r.Exception);
            }
            catch (Exception e)
            {
                error(e);
            }
        }

        /// <summary>
        /// Blocking wrapper that captures the count from responseOk; the count stays 0 if the
        /// statement fails. Example: DeleteByWhere("Age &gt; ?", null, 30) runs DELETE FROM
        /// TableName WHERE Age &gt; ? with 30 bound.
        /// </summary>
        public int DeleteByWhere(string where, Action<Exception> onError = null, params Object[] args)
        {
            int result = 0;
            DeleteByWhereAsync(where, async: false, r => result = r, onError, args);
            return result;
        }

        public void DeleteByWhereAsync(string where, Action<int> responseOk, Action<Exception> onError = null, params Object[] args) =>
            DeleteByWhereAsync(where, async: true, responseOk, onError, args);

        /// <summary>
        /// The where text goes verbatim into the SQL; only args are bound as parameters.
        /// </summary>
        private void DeleteByWhereAsync(string where, bool async, Action<int> responseOk, Action<Exception> onError = null, params Object[] args) =>
            Execute(string.Format("DELETE FROM {0} WHERE {1}", TableName, where), async, responseOk, onError, args);

        public void Execute(string sql, Action<int> responseOk, Action<Exception> onError = null, params Object[] args) =>
            Execute(sql, async: false, responseOk, onError, args);

        public void ExecuteAsync(string sql, Action<int> responseOk, Action<Exception> onError = null, params Object[] args) =>
            Execute(sql, async: true, responseOk, onError, args);

        /// <summary>
        /// responseOk gets the affected-row count from ExecuteAsync. In async mode the method
        /// returns before the statement has run.
        /// </summary>
        private void Execute(string sql, bool async, Action<int> responseOk, Action<Exception> onError = null, params Object[] args)
        {
            void error(Exception e)
            {
                LogError(() => $"Error execute sql: {sql}", e);
                onError?.Invoke(e);
            }

            try
            {
                var r = Database.ExecuteAsync(sql, args)
                                .ContinueWith(t => responseOk(t.Result));
                if (!async)
                    r.Wait();
                else
                    r.ContinueWith(t => error(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
                if (!async && r.Exception != null)
                    error(r.Exception);
            }
            catch (Exception e)
            {
                error(e);
            }
        }

        /// <summary>
        /// Returns an empty list rather than null when the query fails, because result is then
        /// never assigned.
        /// </summary>
        public List<E> FindByWhere(string where, Action<Exception> onError = null, params Object[] args)
        {
            List<E> result = null;
            InnerQueryFromTable(where, async: false, r => result = r, onError, args);
            return result ?? new List<E>();
        }

        public void FindByWhere(string where, Action<List<E>> responseOk, Action<Exception> onError = null, params Object[] args) =>
            InnerQueryFromTable(where, async: false, responseOk, onError, args);

        public void FindByWhereAsync(string where, Action<List<E>> responseOk, Action<Exception> onError = null, params Object[] args) =>
            InnerQueryFromTable(where, async: true, responseOk, onError, args);

        private void InnerQueryFromTable(string where, bool async, Action<List<E>> responseOk, Action<Exception> onError = null, params Object[] args)
        {
            void error(Exception e)
            {
                LogError(() => $"Error execute query from table: where {where}", e);
                onError?.Invoke(e);
            }

            try
            {
                // Builds SELECT * FROM TableName WHERE where with args bound. A null result
                // becomes an empty list, so responseOk never receives null.
                var r = Database.QueryAsync<E>($"SELECT * FROM {TableName} WHERE {where}", args)
                                .ContinueWith(t =>
                                {
                                    var result = t.Result;
                                    responseOk(result == null ? new List<E>() : result.ToList());
                                });
                if (!async)
                    r.Wait();
                else
                    r.ContinueWith(t => error(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
                if (!async && r.Exception != null)
                    error(r.Exception);
            }
            catch (Exception e)
            {
                error(e);
            }
        }

        /// <summary>
        /// Returns default(E), which is null for reference types, both when the key is missing and
        /// when the lookup fails.
        /// </summary>
        public E FindByKey(Object primaryKey, Action<Exception> notfound = null)
        {
            E result = default;
            FindByKey(primaryKey, found: t => result = t, notfound);
            return result;
        }

        /// <summary>
        /// notfound gets null for a missing key and the exception when the lookup fails, so callers
        /// can tell the two cases apart.
        /// </summary>
        public void FindByKey(Object primaryKey, Action<E> found, Action<Exception> notfound = null)
        {
            E result;
            try
            {
                result = default;
                Database.FindAsync<E>(primaryKey)
                        .ContinueWith(t =>
                        {
                            result = t.Result;
                            if (result != null)
                                found?.Invoke(result);
                            else
                                notfound?.Invoke(null);
                        })
                        .Wait();
            }
            catch (Exception e)
            {
                LogError(() => "Error recovery data from database", e);
                notfound?.Invoke(e);
            }
        }

        /// <summary>
        /// Runs a blocking COUNT query on every access and has no catch, so failures reach the
        /// caller.
        /// </summary>
        public int Count
        {
            get
            {
                int count = 0;
                MyAsyncTableQuery.CountAsync().ContinueWith(t => count = t.Result).Wait();
                return count;
            }
        }

        /// <summary>
        /// Any and Empty each run their own count query.
        /// </summary>
        public bool Any => Count > 0;

        public bool Empty => Count == 0;

        /// <summary>
        /// follow gets the number of rows updated; 0 means no row has the item's primary key, and
        /// nothing is inserted in that case.
        /// </summary>
        public void Update(E item, Action<int> follow = null, Action<Exception> onError = null)
        {
            try
            {
                item.Timestamp = DateTimeUTC.Now.Value;
                Database.UpdateAsync(item).ContinueWith(t => follow?.Invoke(t.Result)).Wait();
            }
            catch (Exception e)
            {
                LogError(() => "Error update data in database", e);
                if (onError != null)
                    onError.Invoke(e);
            }
        }

        /// <summary>
        /// Soft delete: the row stays in the table, and Deleted gets the same instant as Timestamp.
        /// For entities built on DeletableEntityBase, Valid then becomes false.
        /// </summary>
        public void MarkDelete(E item, Action<int> follow = null, Action<Exception> onError = null)
        {
            try
            {
                item.Timestamp = DateTimeUTC.Now.Value;
                item.Deleted = item.Timestamp;
                Database.UpdateAsync(item).ContinueWith(t => follow?.Invoke(t.Result)).Wait();
            }
            catch (Exception e)
            {
                LogError(() => "Error mark record as deleted in database", e);
                if (onError != null)
                    onError.Invoke(e);
            }
        }

        /// <summary>
        /// Loads the whole table. On failure it logs, calls onError and returns an empty list.
        /// </summary>
        public List<E> List(Action<Exception> onError = null)
        {
            List<E> result = null;
            try
            {
                MyAsyncTableQuery.ToListAsync().ContinueWith(t => result = t.Result).Wait();
            }
            catch (Exception e)
            {
                LogError(() => "Error on to list from database", e);
                if (onError != null)
                    onError.Invoke(e);
            }
            if (result == null)
                result = new List<E>();
            return result;
        }

        /// <summary>
        /// Loads every row and then filters in memory. The filter is lazy: the predicate runs only
        /// when the result is enumerated.
        /// </summary>
        public IEnumerable<E> FilteredList(Func<E, bool> where, Action<Exception> onError = null) =>
            List(onError).Where(where);

        /// <summary>
        /// sqlite-net turns this expression tree into a SQL WHERE, so this filter runs in the
        /// database. It is marked obsolete in favour of FilteredList.
        /// </summary>
        [Obsolete("usare FilteredList(Func<E, bool> where, Action<Exception> onError = null)")]
        public List<E> List(Expression<Func<E, bool>> where, Action<Exception> onError = null)
        {
            var result = new List<E>();
            try
            {
                MyAsyncTableQuery.Where(where).ToListAsync().ContinueWith(t => result = t.Result).Wait();
            }
            catch (Exception e)
            {
                LogError(() => "Error on to list from database", e);
                if (onError != null)
                    onError.Invoke(e);
            }
            return result;
        }

        /// <summary>
        /// Empties the table with a DELETE that has no condition. It has no catch, so failures
        /// reach the caller.
        /// </summary>
        public void Truncate() =>
            Database.ExecuteAsync("DELETE FROM " + TableName).Wait();

        /// <summary>
        /// Applies each DTO in order, one blocking call at a time. Example: a DTO that passes valid
        /// is converted and upserted, and a DTO that fails it has its key deleted. No error
        /// callbacks are passed, so failures are only logged.
        /// </summary>
        public void Merge<DTO>(List<DTO> data, Func<DTO, bool> valid, Func<DTO, Object> key, Func<DTO, E> convert)
        {
            data.ForEach(dto =>
            {
                if (valid(dto))
                    UpdateOrInsert(convert(dto));
                else
                    DeleteByKey(key(dto));
            });
        }
    }
}
