using System;
using System.Linq;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Database.EntityService.Dictionary;
using MobileFramework.OnPlatform;
using MobileFramework.Utility;

namespace MobileFramework.Engine
{
    /// <summary>
    /// Device ids made on the first start and kept in the app dictionary (group "device"):
    /// "device.tech.id" the platform's id, "device.generated.id" a random id, "device.id" the UUID
    /// the app sends (X-DeviceUUID; the platform's id when known, else the random one) and
    /// "device.registration" the first start.
    /// </summary>
    public class AppDeviceInfo : IAppDeviceInfo
    {
        public AppDeviceInfo(AppEngine appEngine)
        {
            appEngine.DatabaseContextCollection.AppController.DictionaryContext(service =>
            {
                var stored = service.GetDeviceInfoList().ToDictionary(x => x.Key);

                GetDeviceIdRandom = Keep(service, stored, DictionaryStandardKey.DEVICE_ID_GENERATED, () => Guid.NewGuid().ToString());
                GetDeviceId = Keep(service, stored, DictionaryStandardKey.DEVICE_ID_TECHNOLOGY, () => PlatformHelper.Instance?.GetDeviceIdCustom);
                DeviceUUId = Keep(service, stored, DictionaryStandardKey.DEVICE_ID,
                    () => string.IsNullOrWhiteSpace(GetDeviceId) ? GetDeviceIdRandom : GetDeviceId);

                if (stored.TryGetValue(DictionaryStandardKey.DEVICE_REGISTRATION, out var registration) && registration.DateTimeUTCValue != null)
                {
                    Registration = registration.DateTimeUTCValue.Value;
                }
                else
                {
                    var now = DateTimeUTC.Now;
                    Registration = now.Value;
                    service.DeleteAndInsert(new DictionaryEntity(DictionaryStandardKey.DEVICE_REGISTRATION, now, DictionaryStandardGroup.DEVICE), null);
                }
            });
        }

        /// <summary>
        /// The stored value, or the made one stored now (a blank one is not stored, so it is made
        /// again on the next start).
        /// </summary>
        static string Keep(Database.EntityService.IAppDictionaryEntityService service, System.Collections.Generic.Dictionary<string, DictionaryEntity> stored, string key, Func<string> make)
        {
            if (stored.TryGetValue(key, out var entity) && !string.IsNullOrWhiteSpace(entity.Value))
                return entity.Value;

            var value = make();
            if (!string.IsNullOrWhiteSpace(value))
                service.DeleteAndInsert(new DictionaryEntity(key, value, DictionaryStandardGroup.DEVICE), null);
            return value;
        }

        public DateTime Registration { get; private set; }

        public string GetDeviceId { get; private set; }

        public string GetDeviceIdRandom { get; private set; }

        public string DeviceUUId { get; private set; }

        /// <summary>
        /// Tag of this device in the Azure notification hub.
        /// </summary>
        public string AzureDeviceUUIdTag => "uuid:" + DeviceUUId;
    }
}
