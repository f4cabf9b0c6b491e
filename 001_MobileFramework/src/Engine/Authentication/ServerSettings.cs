/*
 * Wraps server settings JSON in a JObject and reads single values by key, falling back to
 * default(T) whenever there is no data or no matching key.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace MobileFramework.Engine.Authentication
{
    public class ServerSettings
    {
        public readonly JObject JsonData;

        public ServerSettings()
        {
        }

        /// <summary>
        /// Null or blank input leaves JsonData null, which GetValue treats as having no settings.
        /// </summary>
        internal ServerSettings(string settings)
        {
            if (String.IsNullOrWhiteSpace(settings))
            {
                return;
            }

            JsonData = JsonConvert.DeserializeObject<JObject>(settings);
        }

        public T GetValue<T>(string key)
        {
            if (JsonData == null)
            {
                return default(T);
            }
            // The single-argument JObject.GetValue matches the key exactly, so case matters: key
            // "Timeout" misses a stored "timeout" and yields default(T).
            var value = JsonData.GetValue(key);

            if (value == null)
                return default(T);
            else
                return value.Value<T>();
        }

        /// <summary>
        /// With no data this returns the JSON text "null".
        /// </summary>
        public string SerializedOject()
        {
            return JsonConvert.SerializeObject(JsonData);
        }
    }
}
