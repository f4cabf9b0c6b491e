/*
 * Recovery database manager: it exposes the dictionary table, a string-keyed object map, and
 * Retrieve for a manager M of entity E, with an optional name.
 */
using MobileFramework.Database.Recovery.Entity.v1;
using MobileFramework.Database.Recovery.EntityManager;
using System.Collections.Generic;

namespace MobileFramework.Database.Recovery.Service;

public interface IDatabaseManager
{
    DictionaryEntityManager DictionaryTable { get; }
    Dictionary<string, object> DatabaseMap { get; }
    M Retrieve<M, E>(string name = null) where M : IEntityManager<E> where E : IEntity;
}
