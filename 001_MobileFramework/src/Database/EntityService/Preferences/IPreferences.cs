/*
 * Typed key-value preferences: each Set stores a bool, string, int or decimal, and each Get takes
 * a key and a defaultValue of the same type.
 */
using MobileFramework.Database.Context.SQLite;

namespace MobileFramework.Database.EntityService.Preferences;

/// <summary>
/// TService is unconstrained; only TContext must derive from SQLiteDbContext.
/// </summary>
public interface IPreferences<TContext, TService> where TContext : SQLiteDbContext
{
    void Clear();
    void Remove(string key);

    void Set(string key, bool value);
    bool Get(string key, bool defaultValue);

    void Set(string key, string value);
    string Get(string key, string defaultValue);

    void Set(string key, int value);
    int Get(string key, int defaultValue);

    void Set(string key, decimal value);
    decimal Get(string key, decimal defaultValue);
}
