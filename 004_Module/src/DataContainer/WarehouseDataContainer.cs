/*
 * Loads the warehouse list from the web API into a list container shared through one static
 * instance. The loader delegate builds the "Gate.WarehouseList" URL from configuration and issues
 * an asynchronous GET. When the response arrives, it reports back to the action chain controller
 * it was given.
 */
using Module.DTO;
using MobileFramework.Configuration;
using MobileFramework.DataContainer;
using MobileFramework.Engine.Utility;
using MobileFramework.Http.Output.DTO;
using Xamarin.Forms.Internals;

namespace Module.DataContainer
{
    /// <summary>
    /// Istanza del data container.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class WarehouseDataContainer : ListContainerBase<WarehouseDTO.OutputDTO>
    {
        /// <summary>
        /// This is created when the class is first used, so every caller of Instance shares one
        /// container and the data it has loaded.
        /// </summary>
        private static WarehouseDataContainer _instance = new WarehouseDataContainer();

        /// <summary>
        /// Restituisce l'istanza attuale.
        /// </summary>
        public static WarehouseDataContainer Instance => _instance;

        /// <summary>
        /// Delegate per le operazioni asincrone di carico del dataset.
        /// </summary>
        protected override System.Action<ActionChainController, IContainerFilter> LoaderActionController => ((ActionChainController controller, IContainerFilter filter) =>
        {
            var url = Config.ConfigData.Server.WebApi.BuildUrl("Gate.WarehouseList");
            var list = base.appEngine.HttpRequest<WarehouseDTO.ListOutputDTO>(url);

            list.DoGetAsync((result) =>
            {
                // A valid result passes its response data to the controller. An invalid one
                // reports its message as the error, so both branches end the chain step.
                switch (result.IsValid)
                {
                    case true:
                        ActionCompleted(controller, result.ResponseData);
                        break;
                    case false:
                        ActionCompletedWithError(controller, result.Message);
                        break;
                }
            });
        });

    }
}
