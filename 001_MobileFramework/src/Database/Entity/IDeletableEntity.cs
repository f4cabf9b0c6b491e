/*
 * Marks entities that carry a nullable Deleted DateTime.
 */
using System;

namespace MobileFramework.Database.Entity;

public interface IDeletableEntity
{
    DateTime? Deleted { get; set; }
}
