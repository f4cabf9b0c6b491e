using MobileFramework.Configuration;
using MobileFramework.Configuration.Data;
using Xamarin.Essentials;

namespace MobileFramework.Engine
{
    /// <summary>
    /// Server addresses: config Server (its LOCALHOST set when Config.IsLocalhost; a blank field
    /// there takes the main one), or the addresses changed from the app information page.
    /// AuthPath = RequestRoot/RequestAuth, ServicePath = RequestRoot/RequestService; the auth url
    /// is ServerAddress/AuthPath and a service url ServerAddress/ServicePath/relative.
    /// A change is kept in Xamarin.Essentials Preferences, one key per field, each read alone
    /// (a missing key gives the config value), so a test can pre-seed just the address:
    ///   "SERVER_ADDRESS"      e.g. the server stand-in's url with its free port
    ///   "SERVER_AUTH_PATH"    e.g. "api/token"
    ///   "SERVER_SERVICE_PATH" e.g. "api/service"
    /// </summary>
    public class AddressHelper
    {
        public const string PREFERENCES_SERVER_ADDRESS = "SERVER_ADDRESS";
        public const string PREFERENCES_SERVER_AUTH_PATH = "SERVER_AUTH_PATH";
        public const string PREFERENCES_SERVER_SERVICE_PATH = "SERVER_SERVICE_PATH";

        public string ServerAddress => Preferences.Get(PREFERENCES_SERVER_ADDRESS, DefaultValue(x => x.Address, x => x.Address));

        public string AuthPath => Preferences.Get(PREFERENCES_SERVER_AUTH_PATH,
            Combine(DefaultValue(x => x.RequestRoot, x => x.RequestRoot), DefaultValue(x => x.RequestAuth, x => x.RequestAuth)));

        public string ServicePath => Preferences.Get(PREFERENCES_SERVER_SERVICE_PATH,
            Combine(DefaultValue(x => x.RequestRoot, x => x.RequestRoot), DefaultValue(x => x.RequestService, x => x.RequestService)));

        /// <summary>
        /// True when any address comes from Preferences.
        /// </summary>
        public bool Customized => Preferences.Get(PREFERENCES_SERVER_ADDRESS, null) != null
                                  || Preferences.Get(PREFERENCES_SERVER_AUTH_PATH, null) != null
                                  || Preferences.Get(PREFERENCES_SERVER_SERVICE_PATH, null) != null;

        public string RequestAuthUrl => Combine(ServerAddress, AuthPath);

        public string BuildServiceUrl(string relativeUrl)
        {
            return Combine(Combine(ServerAddress, ServicePath), relativeUrl);
        }

        public void ChangeAddresses(string server, string auth, string service)
        {
            Preferences.Set(PREFERENCES_SERVER_ADDRESS, server);
            Preferences.Set(PREFERENCES_SERVER_AUTH_PATH, auth);
            Preferences.Set(PREFERENCES_SERVER_SERVICE_PATH, service);
        }

        /// <summary>
        /// Back to the config addresses.
        /// </summary>
        public void SetDefault()
        {
            Preferences.Remove(PREFERENCES_SERVER_ADDRESS);
            Preferences.Remove(PREFERENCES_SERVER_AUTH_PATH);
            Preferences.Remove(PREFERENCES_SERVER_SERVICE_PATH);
        }

        static string DefaultValue(System.Func<ConfigDataServer, string> main, System.Func<ConfigDataServerDebug, string> localhost)
        {
            var server = Config.ConfigData.Server;
            if (Config.IsLocalhost && server.LOCALHOST != null && !string.IsNullOrWhiteSpace(localhost(server.LOCALHOST)))
                return localhost(server.LOCALHOST);
            return main(server) ?? "";
        }

        /// <summary>
        /// Joins with one "/" between the parts; a blank part is left out.
        /// </summary>
        static string Combine(string left, string right)
        {
            if (string.IsNullOrWhiteSpace(left))
                return right ?? "";
            if (string.IsNullOrWhiteSpace(right))
                return left;
            return left.TrimEnd('/') + "/" + right.TrimStart('/');
        }
    }
}
