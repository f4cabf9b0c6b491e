/*
 * Describes one SQLite context by name, file, version and options, together with a DefaultContext
 * and NewContext overloads.
 */
using MobileFramework.Database.Context.SQLite;
using Microsoft.EntityFrameworkCore;
using System;

namespace MobileFramework.Database.Controller;

public interface IContextControllerBase<TContext> where TContext : SQLiteDbContext
{
    string Name { get; }

    string File { get; }

    int Version { get; }

    DbContextOptions ContextOption { get; }

    TContext DefaultContext { get; }

    TContext NewContext();

    /// <summary>
    /// The generic overloads pass an IService&lt;TContext&gt; to a callback, and the Func form
    /// returns its TResult.
    /// </summary>
    void NewContext<TService>(Action<TService> action) where TService : IService<TContext>;

    TResult NewContext<TService, TResult>(Func<TService, TResult> action) where TService : IService<TContext>;
}
