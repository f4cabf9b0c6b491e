/*
 * Callback-style recovery entity manager: operations report through follow and onError delegates
 * instead of return values, except List, the count properties and the bulk Delete.
 */
using MobileFramework.Database.Recovery.Entity.v1;
using System;
using System.Collections.Generic;

namespace MobileFramework.Database.Recovery.EntityManager;

public interface IEntityManager<E> where E : IEntity
{
    int Count { get; }
    bool Any { get; }
    bool Empty { get; }

    /// <summary>
    /// FindByKey delivers an E through found, and an Exception through the optional notfound
    /// callback.
    /// </summary>
    void FindByKey(object primaryKey, Action<E> found, Action<Exception> notfound = null);
    List<E> List(Action<Exception> onError = null);

    void Update(E item, Action<int> follow = null, Action<Exception> onError = null);
    void MarkDelete(E item, Action<int> follow = null, Action<Exception> onError = null);
    void Insert(E item, Action<int> follow = null, Action<Exception> onError = null);
    void InsertList(List<E> items, Action<int> follow = null, Action<Exception> onError = null);
    /// <summary>
    /// The UpdateOrInsert callbacks carry an extra bool alongside the int or the exception.
    /// </summary>
    void UpdateOrInsert(E item, Action<int, bool> follow = null, Action<Exception, bool> onError = null);
    void DeleteAndInsert(E item, Action<int> follow = null, Action<Exception> onError = null);

    void Delete(E item, Action<int, E> follow = null, Action<Exception> onError = null);

    /// <summary>
    /// This overload returns an int and reports errors through an Action&lt;int, Exception&gt;.
    /// </summary>
    int Delete(IEnumerable<E> items, Action<int, Exception> onError = null);
}
