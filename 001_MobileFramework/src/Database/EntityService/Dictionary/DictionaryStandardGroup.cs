/*
 * Holds string constants for the group and key columns of dictionary entries, so code that reads
 * and writes stored settings shares one spelling. DictionaryStandardGroup names categories of
 * entries; DictionaryStandardKey names single entries, mostly dotted and prefixed with the name of
 * their group.
 */
using MobileFramework.Database.Entity.v2;
using System.Collections.Generic;

namespace MobileFramework.Database.EntityService.Dictionary
{
    /// <summary>
    /// PREFERENCE is the group PreferencesBase assigns to new entries; its Clear matches the same
    /// text as a literal.
    /// </summary>
    public class DictionaryStandardGroup
    {
        public const string DEVICE = "device";
        public const string AUTH = "auth";
        public const string MENU = "menu";
        public const string PUSH = "push";
        public const string OTHER = "other";

        public const string PREFERENCE = "preference";

        public const string LAST_UPDATE = "last.update";
    }

    /// <summary>
    /// Keys are matched as exact strings, so changing a value here leaves rows stored under the old
    /// text unreachable.
    /// </summary>
    public class DictionaryStandardKey
    {
        public const string RECOVERY = "recovery";

        public const string DEVICE_ID_GENERATED = "device.generated.id";
        public const string DEVICE_ID_TECHNOLOGY = "device.tech.id";
        public const string DEVICE_ID = "device.id";
        public const string DEVICE_REGISTRATION = "device.registration";

        public const string AUTH_TOKEN = "auth.token";
        public const string AUTH_TOKEN_TYPE = "auth.token.type";
        public const string AUTH_LAST_LOGIN = "auth.last.login";
        public const string AUTH_PREVIOUS_LOGOUT = "auth.prev.logout";
        public const string AUTH_CHANGE_PWD_MANDATORY = "auth.change.pwd.mandatory";
        public const string AUTH_SERVER_SETTINGS = "auth.settings";
        public const string AUTH_LAST_USERNAME = "auth.last.username";
        public const string AUTH_LAST_CUSTOM = "auth.last.custom";
        public const string AUTH_SAVE_USERNAME = "auth.save.username";
        public const string AUTH_SAVE_PASSWORD = "auth.save.password";
        public const string AUTH_AUTOLOGIN = "auth.autologin";

        public const string MENU_ROOT = "menu.root";
        /// <summary>
        /// SETTINGS holds the same text as AUTH_SERVER_SETTINGS, so both constants address one
        /// entry.
        /// </summary>
        public const string SETTINGS = "auth.settings";

        public const string PUSH_ID = "push.id";
        public const string PUSH_LAST_LOAD = "push.lastload";
        public const string PUSH_TOKEN = "push.token";
        public const string PUSH_BADGE_COUNT = "push.badge";
    }
}
