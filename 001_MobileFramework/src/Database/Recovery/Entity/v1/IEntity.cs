/*
 * Recovery v1 entity with Insert and Timestamp dates and a nullable Deleted date.
 */
using System;

namespace MobileFramework.Database.Recovery.Entity.v1;

public interface IEntity
{
    DateTime Insert { get; set; }
    DateTime Timestamp { get; set; }
    DateTime? Deleted { get; set; }
}
