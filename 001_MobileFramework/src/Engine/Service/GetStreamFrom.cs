/*
 * Opens streams for resources embedded in assemblies. Every overload ends in Resource, which
 * builds the name "{namespace}.Resources.{resourceName}" and asks the given assembly for it. App
 * uses the project's configured namespace and assembly. The Module overloads default the namespace
 * to "Module". Framework reads sounds from the assembly that contains SoundService.
 */
using MobileFramework.Configuration;
using MobileFramework.Log;
using System.IO;
using System.Reflection;

namespace MobileFramework.Engine.Service
{
    public class GetStreamFrom
    {
        public Stream App(string resourceName)
        {
            return Resource(Config.Project.Namespace, resourceName, Config.Project.Assembly);
        }

        public Stream Module(string _namespace, string resourceName, Assembly assembly)
        {
            return Resource(_namespace, resourceName, assembly);
        }

        public Stream Module(string resourceName, Assembly assembly)
        {
            return Resource("Module", resourceName, assembly);
        }

        /// <summary>
        /// Uses the assembly that defines type. For Module("a.png", typeof(X)) the lookup is
        /// "Module.Resources.a.png" in X's assembly.
        /// </summary>
        public Stream Module(string resourceName, System.Type type)
        {
            var assembly = type.GetTypeInfo().Assembly;
            return Resource("Module", resourceName, assembly);
        }

        /// <summary>
        /// Framework("beep-tone.wav") resolves to "MobileFramework.Resources.Sound.beep-tone.wav".
        /// </summary>
        public Stream Framework(string filename)
        {
            var assembly = typeof(SoundService).GetTypeInfo().Assembly;
            return Resource("MobileFramework", "Sound." + filename, assembly);
        }

        /// <summary>
        /// Returns null, after logging a warning, when the assembly has no resource with that exact
        /// name; callers must check for null. A returned stream belongs to the caller, who must
        /// dispose it.
        /// </summary>
        public Stream Resource(string _namespace, string resourceName, Assembly assembly)
        {
            string completeResourceName = $"{_namespace}.Resources.{resourceName}";

            var stream = assembly.GetManifestResourceStream(completeResourceName);

            if (stream == null)
            {
                Logger.Instance.Warn(() => { return $"Not found sound resource: '{completeResourceName}'"; });
            }

            return stream;
        }
    }
}
