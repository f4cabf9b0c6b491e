/*
 * Generic repository contract over one entity type and SQLite context. It covers key lookup,
 * querying, counts, inserts, updates, upserts, deletes, bulk operations, merging and database
 * access. Most write methods take a saveChanges flag that defaults to true.
 */
using MobileFramework.Database.Context.SQLite;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace MobileFramework.Database.Controller;

public interface IEntityService<TEntity, TContext> : IService<TContext> where TEntity : class where TContext : SQLiteDbContext
{
    object[] PrimaryKeyValues(TEntity entity);

    /// <summary>
    /// Both propagate and detachAll default to true.
    /// </summary>
    void SaveChanges(bool propagate = true, bool detachAll = true);

    void DetachAllEntities();

    TEntity FindByKey(params object[] keyValues);

    /// <summary>
    /// This Find takes a Func predicate, unlike the Expression predicates taken by Where, ToList
    /// and Count.
    /// </summary>
    IEnumerable<TEntity> Find(Func<TEntity, bool> predicate);

    TEntity Find(TEntity entity);

    IQueryable<TEntity> Where(Expression<Func<TEntity, bool>> predicate);

    List<TEntity> ToList(Expression<Func<TEntity, bool>> predicate);

    IEnumerable<TEntity> List();

    int Count();

    int Count(Expression<Func<TEntity, bool>> predicate);

    void Insert(TEntity entity, bool saveChanges = true);

    void InsertList(IEnumerable<TEntity> entities, bool saveChanges = true);

    void Update(TEntity attachedEntity, bool saveChanges = true);

    /// <summary>
    /// There are three UpdateOrInsert overloads: one takes an entity, one a single key, and one a
    /// key array, the last two with a factory that builds the entity; all return bool.
    /// </summary>
    bool UpdateOrInsert(TEntity entity, bool saveChanges = true);

    bool UpdateOrInsert(object key, Func<TEntity> buildEntity, bool saveChanges = true);

    bool UpdateOrInsert(object[] keyValues, Func<TEntity> buildEntity, bool saveChanges = true);

    void UpdateBulk(Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, TEntity>> updateFactory, bool saveChanges = true);

    /// <summary>
    /// This DeleteByKey overload requires saveChanges; the next one defaults it to true and adds an
    /// optional onError callback.
    /// </summary>
    bool DeleteByKey(object key, bool saveChanges);
    bool DeleteByKey(object key, Action<Exception> onError = null, bool saveChanges = true);

    bool DeleteByKey(object[] keyValues, Action<Exception> onError = null, bool saveChanges = true);

    bool Delete(TEntity entity, Action<Exception> onError = null, bool saveChanges = true);

    /// <summary>
    /// DeleteBulk returns an int, whereas the other delete methods return bool.
    /// </summary>
    int DeleteBulk(Expression<Func<TEntity, bool>> predicate, bool saveChanges = true);

    /// <summary>
    /// DeleteAndInsert and DeleteByKeyAndInsert take no saveChanges parameter.
    /// </summary>
    void DeleteAndInsert(TEntity entity, Action<Exception> onError = null);

    void DeleteByKeyAndInsert(object[] keyValues, Func<TEntity> buildEntity, Action<Exception> onError = null);

    void Truncate();

    /// <summary>
    /// Merge takes a sequence of DTOs with delegates for checking validity, extracting the key and
    /// converting to TEntity.
    /// </summary>
    void Merge<DTO>(IEnumerable<DTO> data, Func<DTO, bool> valid, Func<DTO, object> key, Func<DTO, TEntity> convert);

    DatabaseFacade Database { get; }

    /// <summary>
    /// SecureExec takes a Func and returns its TResult.
    /// </summary>
    TResult SecureExec<TResult>(Func<TResult> command);
}
