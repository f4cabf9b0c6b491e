using MobileFramework.Engine.Utility;

namespace MobileFramework.DataContainer
{
    /// <summary>
    /// Abstract class for singleton data container
    /// </summary>
    /// <typeparam name="DTO">Type of element included in container</typeparam>
    public abstract class DataContainerBase<DTO> : ContainerBase<DTO>
    {
        /// <summary>
        /// Element of type DTO setted
        /// </summary>
        public DTO Data { get; set; }
        
        /// <summary>
        /// True if element is instanced
        /// </summary>
        public override bool IsReady => Data != null;
        
        /// <summary>
        /// False if element is instanced
        /// </summary>
        public bool IsEmpty => Data == null;
        
        /// <summary>
        /// Frees element of type DTO
        /// </summary>
        protected override void ParentFlush()
        {
            // default is null for reference DTOs, which makes IsReady false again.
            Data = default;
        }
        
        /// <summary>
        /// Frees element of type DTO
        /// </summary>
        protected override void ParentReload()
        {
            Data = default;
        }

        /// <summary>
        /// Loader sequence completed with data loded!
        /// </summary>
        /// <param name="controller">Loader controller sequence</param>
        /// <param name="data">Data to storage in singleton</param>
        public void ActionCompleted(ActionChainController controller, DTO data)
        {
            logger.Info(() => "'" + GetType().Name + "' loader action completed!");
            // Data must be stored before completing, so status becomes Ready with the data in
            // place; passing null leaves IsReady false even though Status is Ready.
            Data = data;
            ActionCompleted(controller);
        }
    }
}
