using System.Collections.Generic;

namespace MobileFramework.DataContainer
{
    /// <summary>
    /// Singleton class for collect container on app startup
    /// </summary>
    public sealed class ContainerCollector : IContainerCollector
    {
        /// <summary>
        /// Singleton object instance
        /// </summary>
        public static IContainerCollector Instance => lazy.Value;

        /// <summary>
        /// Init object and singleton pattern
        /// </summary>
        private ContainerCollector()
        {
            // Keyed by container full type name, so only one instance per container type is held.
            List = new Dictionary<string, IDataContainer>();
        }

        /// <summary>
        /// Collection of container data loader
        /// </summary>
        public IDictionary<string, IDataContainer> List { get; }

        /// <summary>
        /// Add new element to collection of container loader
        /// </summary>
        /// <param name="dataContainer">Action controller</param>
        public void Add(IDataContainer dataContainer)
        {
            // Duplicate names are ignored and the first registered instance is kept.
            if (List.Keys.Contains(dataContainer.Name))
            {
                return;
            }
            List.Add(dataContainer.Name, dataContainer);
        }
        
        /// <summary>
        /// Flush all container information
        /// </summary>
        public void FlushAll()
        {
            // Calls Flush on each container regardless of its FlushOnChangeUser setting.
            foreach (var element in List.Values) {
                element.Flush();
            }
        }
        
        /// <summary>
        /// Lazy gives thread-safe one-time creation of the singleton by default.
        /// </summary>
        private static readonly System.Lazy<ContainerCollector> lazy = new System.Lazy<ContainerCollector>(() => new ContainerCollector());
    }
}
