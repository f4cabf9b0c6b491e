namespace MobileFramework.DataContainer
{
    /// <summary>
    /// Result from container find method
    /// </summary>
    /// <typeparam name="DTO">Type of elements included in container</typeparam>
    public class DataContainerFindResult<DTO>
    {
        /// <summary>
        /// Selection index where element is founded,
        /// -1 if not found
        /// </summary>
        public int SelectionIndex { get; internal set; }
        
        /// <summary>
        /// Element founded
        /// </summary>
        public DTO Element { get; internal set; }
    }
}
