/*
 * Stores, reads and deletes a password for each user name in the platform secure storage, blocking
 * on every async call and logging any error instead of throwing it. Each key is the constructor
 * prefix, then ".password@", then the user name; for example, prefix "app" and user "user1" give
 * "app.password@user1".
 */
using MobileFramework.Log;
using System;
using Xamarin.Essentials;

namespace MobileFramework.Engine.Authentication
{
    public class CredentialStorageHelper
    {
        readonly string PasswordKeyPrefix;
        public CredentialStorageHelper(string prefix)
        {
            PasswordKeyPrefix = prefix + ".password@";
        }

        public string LoadCredentials(string lastUsername)
        {
            try
            {
                string _inputvalue = null;
                // Blocks until the read finishes. If the read fails, t.Result throws, Wait then
                // throws an AggregateException, and the catch returns null, which is also the
                // result for a missing key.
                SecureStorage.GetAsync(PasswordKeyPrefix + lastUsername).ContinueWith((t) => { _inputvalue = t.Result; }).Wait();
                return _inputvalue;
            }
            catch (Exception ex)
            {
                Logger.Instance.Error(() => { return "Error load data from SecureStorage"; }, ex);
                return null;
            }
        }

        public void SaveCredentials(string lastUsername, string password)
        {
            try
            {
                SecureStorage.SetAsync(PasswordKeyPrefix + lastUsername, password).Wait();
            }
            catch (Exception ex)
            {
                Logger.Instance.Error(() => { return "Error insert data in SecureStorage"; }, ex);
            }
        }

        public bool DeleteCredentials(string lastUsername)
        {
            try
            {
                return SecureStorage.Remove(PasswordKeyPrefix + lastUsername);
                
            }
            catch (Exception ex)
            {
                Logger.Instance.Error(() => { return "Error remove data in SecureStorage"; }, ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes first and ignores the result, so a missing entry does not stop the save.
        /// </summary>
        public void UpdatePropertyPassword(string lastUsername, string password)
        {
            DeleteCredentials(lastUsername);
            SaveCredentials(lastUsername, password);
        }
    }
}
