/*
 * Opens one SQLite database per context type through Entity Framework Core and hands out contexts
 * over it. The constructor registers the controller with a context collection. A subclass then
 * calls OpenDatabase, which builds the versioned file name, deletes other files of that database,
 * stores the options every later context is built from, creates the default context and migrates
 * or ensures the schema. NewContext() creates tracked contexts that CloseDefaultContext disposes.
 * The service-taking overloads build a short-lived context, wrap it in a service and dispose it
 * after the callback.
 */
using Microsoft.EntityFrameworkCore;
using MobileFramework.Configuration;
using MobileFramework.Database.Context;
using MobileFramework.Database.Context.SQLite;
using MobileFramework.Database.EntityService;
using MobileFramework.Engine;
using System;
using System.Collections.Generic;

namespace MobileFramework.Database.Controller
{
    using MobileFramework.Engine.Service;
    using MobileFramework.Log;
    using System.IO;

    /// <summary>
    /// TContext needs a public constructor taking DbContextOptions, because every context is
    /// created by reflection with ContextOption as its only argument.
    /// </summary>
    public abstract class ContextControllerBase<TContext> : IContextControllerBase<TContext>
        where TContext : SQLiteDbContext
    {
        protected readonly ILogger logger = Logger.Instance;
        protected readonly Type typeOfDbContext = typeof(TContext);

        /// <summary>
        /// Holds contexts from NewContext() so CloseDefaultContext can dispose them; contexts made
        /// for the service overloads are never added here.
        /// </summary>
        protected List<TContext> OpenedContextList { get; private set; } = new List<TContext>();

        protected ContextControllerBase(IDatabaseContextCollection collection)
        {
            // A null collection falls back to the engine's global collection, so the controller is
            // registered on construction, before any database is opened.
            if (collection == null)
            {
                collection = AppEngine.Instance.DatabaseContextCollection;
            }
            collection.Register<TContext>(this);
        }

        public TContext DefaultContext { get; protected set; }
        public string File { get; private set; }
        public string Name { get; private set; }
        public int Version { get; private set; }
        public bool Opened { get; private set; }
        public DbContextOptions ContextOption { get; private set; }

        protected TContext OpenDatabase(string name, int version, bool migrate = false)
        {
            return OpenDatabase(null, name, version, migrate);
        }

        /// <summary>
        /// Version and Name are set here, so they reflect the last call even if a later step
        /// throws.
        /// </summary>
        protected TContext OpenDatabase(string path, string name, int version, bool migrate = false)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                path = FileService.Instance.GetDatabaseFolder;
            }
            Version = version;

            if (string.IsNullOrWhiteSpace(name))
            {
                name = Config.ConfigData.App.SQLite.AppDatabase;
            }
            if (string.IsNullOrWhiteSpace(name))
            {
                name = "MobileApp.db";
            }

            // Lowercasing and stripping one trailing ".db" leaves the bare base name, e.g.
            // "MyApp.DB" with version 3 gives Name "myapp" and the file "myapp.v3.db.ef".
            name = name.ToLower();
            if (name.EndsWith(".db"))
            {
                name = name.Substring(0, name.Length - 3);
            }

            Name = name;

            name = name + ".v" + version.ToString() + ".db";

            name += ".ef";

            // The folder must exist before the cleaner runs, since Directory.GetFiles throws on a
            // missing directory.
            FileService.Instance.CreateFolder(path);
            File = System.IO.Path.Combine(path, name);
            var builder = new DbContextOptionsBuilder().UseSqlite("Filename=" + File);

            // Sensitive data logging puts parameter values into EF Core logs, so it is enabled
            // only in debug builds.
            if (Config.IsDebug)
            {
                builder.EnableSensitiveDataLogging(true);
                builder.EnableDetailedErrors(true);
            }

            // Runs before any context is created, so this controller holds no connection to the
            // files it deletes.
            InnerCleaner(path, Name, Version);

            // ContextOption must be set before NewContext, which passes it to every context's
            // constructor.
            ContextOption = builder.Options;


            DefaultContext = NewContext();

            ContextStart(DefaultContext, migrate);

            // Opened turns true only after the schema step returns; until then the service
            // overloads run nothing and return default.
            Opened = true;

            return DefaultContext;
        }

        /// <summary>
        /// Scans "*.db*" files in the order Directory.GetFiles returns them. It looks for name +
        /// ".v", else Name + ".db", and takes the text after the name up to the next ".db". A file
        /// with neither pattern ends the scan. If that text is ".v" plus the requested version, it
        /// logs and stops; otherwise it deletes the file. With name "myapp" and version 3,
        /// "myapp.v2.db.ef" yields ".v2" and is deleted, "myapp.db" yields an empty string and is
        /// deleted, and "myapp.v3.db.ef" yields ".v3" and stops the scan.
        /// </summary>
        private void InnerCleaner(string path, string name, int version)
        {
            string[] files = Directory.GetFiles(path, "*.db*");
            foreach (var file in files)
            {
                string subName = name + ".v";
                int pos = file.IndexOf(subName, System.StringComparison.InvariantCultureIgnoreCase);
                if (pos < 0)
                {
                    subName = Name + ".db";
                    pos = file.IndexOf(subName, System.StringComparison.InvariantCultureIgnoreCase);
                    if (pos < 0)
                    {
                        break;
                    }
                }
                pos += name.Length;
                string versionSubString = file.Substring(pos);
                int pos2 = versionSubString.IndexOf(".db");
                versionSubString = versionSubString.Substring(0, pos2);

                // The && order keeps Convert.ToInt32 from running unless the text starts with ".v"
                // and has at least one more character; a non-numeric rest still makes it throw
                // FormatException.
                if (versionSubString.Length > 2
                    && versionSubString.StartsWith(".v")
                    && Convert.ToInt32(versionSubString.Substring(2)) == version)
                {
                    logger.Info(() => "Found database '" + name + "' version " + Version.ToString());
                    return;
                }
                logger.Warn(() => "Remove database '" + file + "'");
                System.IO.File.Delete(file);
            }
        }

        public TContext NewContext()
        {
            return InnerNewContext(autodispose: true);
        }

        /// <summary>
        /// autodispose decides whether the context joins OpenedContextList and so whether
        /// CloseDefaultContext disposes it.
        /// </summary>
        private TContext InnerNewContext(bool autodispose)
        {
            try
            {
                logger.Trace(() => "Create database context of type " + typeOfDbContext.Name);
                TContext context = (TContext)Activator.CreateInstance(typeOfDbContext, ContextOption);
                if (autodispose)
                {
                    OpenedContextList.Add(context);
                }
                return context;
            }
            catch (Exception ex)
            {
                // The failure is logged and then rethrown, so callers still see the exception.
                logger.Error(() => "Error in create context, type of " + typeOfDbContext.Name, ex, showDialogIfDebug: false);
                throw ex;
            }
        }

        /// <summary>
        /// The context is disposed when the using block ends, so the service must not be kept after
        /// the action returns. If the database is not opened, the action never runs.
        /// </summary>
        public void NewContext<TService>(Action<TService> action)
            where TService : IService<TContext>
        {
            if (Opened)
            {
                using (var context = InnerNewContext(autodispose: false))
                {
                    var contextService = InnerNewEntityService<TService>(typeof(TService), context);
                    action(contextService);
                }
            }
        }

        /// <summary>
        /// When the database is not opened, this returns default(TResult) without running the
        /// action: false, 0 or null.
        /// </summary>
        public TResult NewContext<TService, TResult>(Func<TService, TResult> action)
            where TService : IService<TContext>
        {
            if (Opened)
            {
                using (var context = InnerNewContext(autodispose: false))
                {
                    var contextService = InnerNewEntityService<TService>(typeof(TService), context);
                    var result = action(contextService);
                    return result;
                }
            }
            else
            {
                return default(TResult);
            }
        }

        /// <summary>
        /// classType is typeof(TService) at both call sites; TService needs a public constructor
        /// taking TContext.
        /// </summary>
        private TService InnerNewEntityService<TService>(Type classType, TContext context)
            where TService : IService<TContext>
        {
            try
            {
                return (TService)Activator.CreateInstance(classType, context);
            }
            catch (Exception ex)
            {
                logger.Action(log =>
                {
                    log.Error(() => $"[NewEntityService] Error: type '{classType.Name}'", ex, showDialogIfDebug: false);
                    log.TrackAzureError(() => $"[NewEntityService] Error: type '{classType.Name}'", ex);
                });
                throw ex;
            }
        }


        /// <summary>
        /// Migrate applies the context's migrations. EnsureCreated creates the schema from the
        /// model only when no database exists, and returns true only in that case.
        /// </summary>
        protected void ContextStart(TContext context, bool migrate)
        {
            if (migrate)
            {
                logger.Info(() => "Context database migrate");
                context.Database.Migrate();
            }
            else
            {
                logger.Info(() => "Context database ensure created");
                if(context.Database.EnsureCreated())
                {
                    logger.Info(() => "New database created");
                }
            }
        }

        /// <summary>
        /// Disposes every tracked context, including DefaultContext, which OpenDatabase created
        /// through NewContext(); null entries are skipped.
        /// </summary>
        protected void CloseDefaultContext()
        {
            OpenedContextList.ForEach(context =>
            {
                context?.Dispose();
            });
            DefaultContext = null;
        }
    }
}
