/*
 * Resolves a database file path from an optional folder and name, and opens an async SQLite
 * connection to that file. Every constructor feeds the path-and-name constructor. That constructor
 * fills a missing folder from the file service's database folder and a missing name from the
 * configured app database name, then from a fixed default, and creates the folder. Connect opens a
 * connection only when the file already exists and keeps it as CurrentDatabase.
 */
using System;
using System.IO;
using MobileFramework.Configuration;
using MobileFramework.Engine.Service;
using MobileFramework.OnPlatform;
using SQLite;

namespace MobileFramework.Database.SQLite
{
    /// <summary>
    /// Initialize SQLite database connection
    /// </summary>
    public class SQLiteManager
    {
        /// <summary>
        /// Casting null to string selects the path-and-name constructor rather than the IFile
        /// overload.
        /// </summary>
        public SQLiteManager(string name) : this((string)null, name)
        {
        }

        public SQLiteManager(IFile fileHelper, string name) : this(fileHelper.GetDatabaseFolder, name)
        {
        }

        public SQLiteManager() : this((string)null, null)
        {
        }

        /// <summary>
        /// Example: a null path and a blank configured name give Path.Combine(database folder,
        /// "MyApp.db").
        /// </summary>
        public SQLiteManager(string path, string name)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                path = FileService.Instance.GetDatabaseFolder;
            }
            if (string.IsNullOrWhiteSpace(name))
            {
                name = Config.ConfigData.App.SQLite.AppDatabase;
            }
            if (string.IsNullOrWhiteSpace(name))
            {
                name = "MyApp.db";
            }
            FileService.Instance.CreateFolder(path);
            var exactFile = Path.Combine(path, name);
            DatabasePath = exactFile;
        }
        
        /// <summary>
        /// Create connection (if not exist) to database place on file system
        /// </summary>
        /// <returns>Database connection</returns>
        /// <exception cref="SQLiteManagerException">On connection error</exception>
        public SQLiteAsyncConnection Connect()
        {
            try
            {
                // A missing file returns null rather than creating a database, and leaves
                // CurrentDatabase unchanged.
                if (FileService.Instance.Exists(DatabasePath) == false)
                {
                    return null;
                }
                Log.Logger.Instance.Debug(() => "Create connection to '" + DatabasePath + "'");
                // Each call creates a new connection and replaces CurrentDatabase; in sqlite-net
                // the second argument is storeDateTimeAsTicks.
                return (CurrentDatabase = new SQLiteAsyncConnection(DatabasePath, true));
            }
            catch (Exception e)
            {
                // Any failure, including one from the existence check, is rethrown wrapped
                // together with the path.
                throw new SQLiteManagerException("Error in create connection to '" + DatabasePath + "'", e);
            }
        }
        
        /// <summary>
        /// Current connection instance
        /// May be null if not instantiated
        /// </summary>
        public SQLiteAsyncConnection CurrentDatabase { get; private set; }
        
        /// <summary>
        /// Database file path
        /// </summary>
        public string DatabasePath { get; private set; }
    }
    
    internal class SQLiteManagerException : Exception
    {
        /// <summary>
        /// Custom Mobile Framework exception for SQLite
        /// </summary>
        public SQLiteManagerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
