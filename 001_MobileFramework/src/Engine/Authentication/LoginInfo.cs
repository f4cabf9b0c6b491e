/*
 * Keeps the current login's credentials and the remember-username, remember-password and
 * auto-login choices, and persists them as key/value entries in the auth group through the app
 * database's dictionary context. The password itself is kept through CredentialStorageHelper under
 * the username. LoadFromStorage rebuilds the state from a key-to-string map and, when the saved
 * flags allow it, refills Username, Custom and Password from the last login. The three flag
 * setters only change memory, and UpdateCredentialOnStorage writes the flags and saves or deletes
 * the password. UpdateLoginInfoAndUpdateStorage, RegisterLogout and SetChangePasswordMandatoryFlag
 * each update a property and its stored entry together.
 */
using System.Collections.Generic;
using System.Linq;
using MobileFramework.Utility;
using Newtonsoft.Json;
using MobileFramework.Configuration;
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;

namespace MobileFramework.Engine.Authentication
{
    public class LoginInfo : ILoginInfo
    {
        /// <summary>
        /// Group name given to every entry this class inserts, so all of them sit under the same
        /// group in the dictionary store.
        /// </summary>
        private const string GROUP_AUTH = "auth";

        /// <summary>
        /// Handles the stored password, keyed by username, and is built per instance from the
        /// configured SecureAppKey.
        /// </summary>
        private readonly CredentialStorageHelper CredentialStorageHelper = new CredentialStorageHelper(Config.ConfigData.Security.SecureAppKey);
        private readonly AppEngine appEngine;

        /// <summary>
        /// Backing fields for the three flags. LoadFromStorage sets them directly, which skips the
        /// cascades in the setters.
        /// </summary>
        private bool cachedUserName;
        private bool cachedPassword;
        private bool cachedAutoLogin;

        internal LoginInfo(AppEngine appEngine)
        {
            this.appEngine = appEngine;
        }

        /// <summary>
        /// Resolved on each access from the engine's database contexts, and every write in this
        /// class runs inside its DictionaryContext.
        /// </summary>
        IAppContextController AppController => appEngine.DatabaseContextCollection.AppController;

        public string Username { get; protected internal set; }

        public string Password { get; internal set; }

        /// <summary>
        /// Turning this off also turns off SavePassword and AutoLogin, since both depend on a
        /// remembered username. Turning it on changes nothing else.
        /// </summary>
        public bool SaveUsername
        {
            get
            {
                return cachedUserName;
            }
            internal set
            {
                cachedUserName = value;

                if (value == false)
                {
                    cachedPassword = false;
                    cachedAutoLogin = false;
                }
            }
        }

        /// <summary>
        /// Keeps the flags consistent: saving the password forces the username to be saved, and not
        /// saving it turns off AutoLogin. For example, with all three true, setting this to false
        /// leaves SaveUsername true and AutoLogin false.
        /// </summary>
        public bool SavePassword
        {
            get
            {
                return cachedPassword;
            }
            internal set
            {
                cachedPassword = value;
                if (value)
                {
                    cachedUserName = true;
                }
                else
                {
                    cachedAutoLogin = false;
                }
            }
        }

        /// <summary>
        /// Turning this on also turns on SaveUsername and SavePassword. Turning it off leaves them
        /// as they are.
        /// </summary>
        public bool AutoLogin
        {
            get
            {
                return cachedAutoLogin;
            }
            internal set
            {
                cachedAutoLogin = value;
                if (value)
                {
                    cachedUserName = true;
                    cachedPassword = true;
                }
            }
        }

        // Custom get/set

        public Dictionary<string, object>? Custom { get; internal set; }

        /// <summary>
        /// True only when Custom is non-null and holds at least one entry, so an empty dictionary
        /// counts as no custom data.
        /// </summary>
        public bool IsCustom => Custom != null && Custom.Any();

        // LastLogging

        public ServerSettings ServerSettings { get; private set; }

        public string? LastUsername { get; private set; }

        public DateTimeUTC LastLogin { get; private set; }

        public Dictionary<string, object>? LastCustom { get; private set; }

        /// <summary>
        /// Called after a login. It stamps LastLogin, replaces the stored server settings, stores
        /// the username only when it differs from LastUsername, and stores Custom as JSON or
        /// removes its entry when Custom is null. Each entry is written with DeleteAndInsert on a
        /// fixed auth key.
        /// </summary>
        internal void UpdateLoginInfoAndUpdateStorage(ServerSettings serverSettings)
        {
            AppController.DictionaryContext(service =>
            {
                // Scrivo la data del login

                LastLogin = DateTimeUTC.Now;

                var entity = new DictionaryEntity("auth.last.login", LastLogin, GROUP_AUTH);

                service.DeleteAndInsert(entity);

                // Sovrascrivo le impostazioni

                ServerSettings = serverSettings;

                var scope = ServerSettings.SerializedOject();

                entity = new DictionaryEntity("auth.settings", scope, GROUP_AUTH);

                service.DeleteAndInsert(entity);

                // Controllo se l'username è cambiato e se è cambiato aggiorno quello salvato

                if (Username != LastUsername)
                {
                    LastUsername = Username;

                    entity = new DictionaryEntity("auth.last.username", Username, GROUP_AUTH);

                    service.DeleteAndInsert(entity);
                }

                // Salvo il custom

                LastCustom = Custom;

                if (Custom != null)
                {
                    var custom = JsonConvert.SerializeObject(Custom);

                    entity = new DictionaryEntity("auth.last.custom", custom, GROUP_AUTH);

                    service.DeleteAndInsert(entity);
                }
                else
                {
                    // With no custom data the old entry is removed, so the next LoadFromStorage
                    // does not bring back an earlier Custom.
                    service.DeleteByKey("auth.last.custom");
                }
            });
        }

        // Logout

        public DateTimeUTC PreviousLogout { get; private set; }

        /// <summary>
        /// PreviousLogout is set in memory before the context opens, so the property and the stored
        /// value hold the same timestamp.
        /// </summary>
        public void RegisterLogout()
        {
            PreviousLogout = DateTimeUTC.Now;

            AppController.DictionaryContext(service =>
            {
                // Registro la data del logout precedente

                var entity = new DictionaryEntity("auth.prev.logout", PreviousLogout, GROUP_AUTH);

                service.DeleteAndInsert(entity);
            });
        }

        // Caricamento e aggiornamento

        internal void LoadFromStorage(Dictionary<string, string> lista)
        {
            // Reads each auth key from lista only if it is present and leaves the property
            // untouched otherwise. The boolean flags below skip an empty value, but any other text
            // that bool.Parse does not accept, such as anything besides true or false in any case,
            // throws.
            if (lista.TryGetValue("auth.last.login", out string data))
            {
                LastLogin = DateTimeUTC.Parse(data);
            }

            if (lista.TryGetValue("auth.last.custom", out data))
            {
                LastCustom = JsonConvert.DeserializeObject<Dictionary<string, object>>(data);
            }

            if (lista.TryGetValue("auth.prev.logout", out data))
            {
                PreviousLogout = DateTimeUTC.Parse(data);
            }

            // Flags are assigned to the fields directly, so the setter cascades do not run and the
            // stored combination is restored exactly as written.
            if (lista.TryGetValue("auth.save.username", out data))
            {
                if (!string.IsNullOrEmpty(data))
                {
                    cachedUserName = bool.Parse(data);
                }
            }

            if (lista.TryGetValue("auth.save.password", out data))
            {
                if (!string.IsNullOrEmpty(data))
                {
                    cachedPassword = bool.Parse(data);
                }
            }

            if (lista.TryGetValue("auth.autologin", out data))
            {
                if (!string.IsNullOrEmpty(data))
                {
                    cachedAutoLogin = bool.Parse(data);
                }
            }

            // Gestione last username & password

            if (lista.TryGetValue("auth.last.username", out data))
            {
                LastUsername = data;
            }

            // Restores the last login only when a flag asks for it and a username was stored.
            // Username and Custom come back with SaveUsername, and Password is loaded by
            // LastUsername with SavePassword, each checked on its own. For example, save.username
            // True and save.password False fill Username and leave Password as it was.
            if (SaveUsername || SavePassword)
            {
                if (!string.IsNullOrEmpty(LastUsername))
                {
                    if (SaveUsername)
                    {
                        Username = LastUsername;
                        Custom = LastCustom;
                    }

                    if (SavePassword)
                    {
                        Password = CredentialStorageHelper.LoadCredentials(LastUsername);
                    }
                }
            }

            if (lista.TryGetValue("auth.change.pwd.mandatory", out data))
            {
                if (!string.IsNullOrEmpty(data))
                {
                    ChangePasswordMandatoryFlag = bool.Parse(data);
                }
            }

            // ServerSettings

            lista.TryGetValue("auth.settings", out data);

            // When the key is absent, data is null and ServerSettings is still built from it, so
            // the property is always assigned after loading.
            ServerSettings = new ServerSettings(data);
        }

        /// <summary>
        /// Persists the three flags, then saves the current Password under Username when
        /// SavePassword is on, or deletes any stored password for Username otherwise. Call it after
        /// changing the flags, because their setters only change memory.
        /// </summary>
        internal void UpdateCredentialOnStorage()
        {
            AppController.DictionaryContext(service =>
            {
                var entity = new DictionaryEntity("auth.save.username", cachedUserName, GROUP_AUTH);

                service.DeleteAndInsert(entity);

                entity = new DictionaryEntity("auth.save.password", cachedPassword, GROUP_AUTH);

                service.DeleteAndInsert(entity);

                entity = new DictionaryEntity("auth.autologin", cachedAutoLogin, GROUP_AUTH);

                service.DeleteAndInsert(entity);
            });

            if (SavePassword)
            {
                // Salvo la password come attributo senza utilizzare il sistema preimpostato

                CredentialStorageHelper.SaveCredentials(Username, Password);
            }
            else
            {
                // Cancello la password precedente

                CredentialStorageHelper.DeleteCredentials(Username);
            }
        }

        // ChangePasswordMandatoryFlag

        public bool ChangePasswordMandatoryFlag { get; internal set; }

        /// <summary>
        /// Updates the property, then stores a true entry, or deletes the entry when the value is
        /// false. A missing key leaves the flag at false on the next load.
        /// </summary>
        internal void SetChangePasswordMandatoryFlag(bool value)
        {
            ChangePasswordMandatoryFlag = value;

            AppController.DictionaryContext(service =>
            {
                if (ChangePasswordMandatoryFlag)
                {
                    var entity = new DictionaryEntity("auth.change.pwd.mandatory", true, GROUP_AUTH);

                    service.DeleteAndInsert(entity);

                    ChangePasswordMandatoryFlag = true;
                }
                else
                {
                    var entity = new DictionaryEntity("auth.change.pwd.mandatory");

                    service.Delete(entity);
                }
            });
        }

        #region RegisterChangedPassword

        /// <summary>
        /// Takes the new password and clears the mandatory-change flag in memory and in storage. It
        /// refreshes the stored credential for username only when SavePassword is on.
        /// </summary>
        internal void RegisterChangedPassword(string username, string password)
        {
            Password = password;

            SetChangePasswordMandatoryFlag(false);

            if (SavePassword)
            {
                Password = password;

                CredentialStorageHelper.UpdatePropertyPassword(username, password);
            }
        }

        #endregion
    }
}
