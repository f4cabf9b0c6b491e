/*
 * Queries and maintains AppDictionary rows by group, including the "last.update" group that holds
 * one update time per key.
 */
using System;
using System.Collections.Generic;
using MobileFramework.Database.Recovery.Entity.v1;

namespace MobileFramework.Database.Recovery.EntityManager
{
    public class DictionaryEntityManager : EntityManager<MobileFramework.Database.Recovery.Entity.v1.DictionaryEntity>, IDictionaryEntityManager
    {
        public List<DictionaryEntity> GetGroupList(string group)
        {
            // Group is bracketed because it is an SQL keyword; the group name is bound to the ?
            // placeholder as a parameter.
            return base.FindByWhere("[Group] = ?", null, group);
        }

        public List<DictionaryEntity> GetDeviceInfoList()
        {
            return this.GetGroupList("device");
        }

        public List<DictionaryEntity> GetAuthenticationList()
        {
            return this.GetGroupList("auth");
        }


        /// <summary>
        /// The delete runs asynchronously; responseOk runs on success, and errors reach onError
        /// only when one was given.
        /// </summary>
        public void ResetAllLastUpdate(Action responseOk, Action<Exception> onError = null)
        {
            // cancello tutte le date !
            this.DeleteByWhereAsync("[Group] = ? ",
                (x) =>
                {
                    responseOk.Invoke();
                },
                (er) =>
                {
                    if (onError != null)
                        onError.Invoke(er);
                },
                "last.update");
        }

        /// <summary>
        /// A null value becomes the local DateTime.Now; any row with the same key is removed and a
        /// fresh one is inserted under "last.update".
        /// </summary>
        public void SetLastUpdate(string key, DateTime? value = null)
        {
            if (value == null)
                value = DateTime.Now;
            var record = new DictionaryEntity(key, value.Value, "last.update");
            this.DeleteAndInsert(record);
        }

        public DateTime? GetLastUpdate(string key)
        {
            // A missing key returns null; a stored date is parsed back with DateTime.Parse.
            var entity = this.FindByKey(key, null);
            return entity == null ? null : entity.DateTimeValue;
        }
    }
}
