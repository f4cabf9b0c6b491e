using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MobileFramework.Engine.Utility;
using MobileFramework.Http.Input.DTO;
using MobileFramework.Http.Output.DTO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms.Internals;

namespace MobileFramework.DataContainer
{
    /// <summary>
    /// Abstract class for singleton data container list
    /// </summary>
    /// <typeparam name="DTO">Type of elements included in container</typeparam>
    public abstract class ListContainerBase<DTO> : ContainerBase<DTO>
    {
        /// <summary>
        /// List of elements of type DTO setted
        /// </summary>
        public List<DTO> ItemList { get; private set; }
        
        /// <summary>
        /// Total counter setted with list
        /// This property override ItemTotal property
        /// </summary>
        public int? ItemTotal { get; private set; }
        
        /// <summary>
        /// Config optional take
        /// </summary>
        public int? Take { get; set; }
        
        /// <summary>
        /// Filter value if setted
        /// </summary>
        public string DynamicFilterValue { get; set; }
        
        /// <summary>
        /// True if filter is applied
        /// </summary>
        public bool DynamicFilterApplied { get; set; }
        
        /// <summary>
        /// Shortcut for setup list container and relative total
        /// </summary>
        /// <param name="list">List of elements</param>
        /// <param name="total">Optional total counter for display</param>
        public void Data(List<DTO> list, int? total = null)
        {
            // The total is replaced on each call; null makes Total fall back to Count.
            ItemList = list;
            ItemTotal = total;
        }

        /// <summary>
        /// Shortcut for setup array list container and relative total
        /// </summary>
        /// <param name="data">Array with List and Total information</param>
        public void Data(ListOutputDTOBase<DTO> data)
        {
            ItemList = data.Data;
            // With null Data, itemCount is null and the comparison is false, so ItemTotal is not
            // set.
            var itemCount = data.Data?.Count;
            // ItemTotal is only set when the server reports more items than were returned, for
            // example Total 120 with 20 items; otherwise it keeps any earlier value.
            if (data.Total > itemCount)
            {
                ItemTotal = data.Total;
            }
        }
        
        /// <summary>
        /// True if list of elements is instance
        /// </summary>
        public override bool IsReady => ItemList != null;
        
        /// <summary>
        /// True if has items
        /// </summary>
        public bool Any()
        {
            return ItemList != null && ItemList.Any();
        }

        /// <summary>
        /// Number on elements instance
        /// </summary>
        public int Count => ItemList?.Count ?? 0;

        /// <summary>
        /// Number on elements instance
        /// its value too is override by optional ItemTotal
        /// </summary>
        public int Total => ItemTotal ?? Count;
        
        /// <summary>
        /// Frees list of elements of type DTO
        /// </summary>
        protected override void ParentFlush()
        {
            // The list is cleared before being dropped, which also empties it for any caller still
            // holding the same list reference.
            if (IsReady is true) {
                ItemList.Clear();
            }
            ItemList = null;
            ItemTotal = null;
            // The search state is reset only on flush; ParentReload keeps it so a reload repeats
            // the same search.
            DynamicFilterValue = null;
            DynamicFilterApplied = false;
        }
        
        /// <summary>
        /// Frees list of elements of type DTO
        /// </summary>
        protected override void ParentReload()
        {
            if (IsReady == true) {
                ItemList.Clear();
            }
            ItemList = null;
            ItemTotal = null;
        }
        
        /// <summary>
        /// Find elements in container
        /// </summary>
        /// <param name="match">Predicate to find elements</param>
        /// <returns>Lookup result of original container</returns>
        public DataContainerFindResult<DTO> Find(Predicate<DTO> match)
        {
            // Calls FindIndex on ItemList directly, which requires the container to be loaded.
            var result = new DataContainerFindResult<DTO>
            {
                SelectionIndex = ItemList.FindIndex(match)
            };
            if (result.SelectionIndex >= 0)
            {
                result.Element = ItemList.ElementAt(result.SelectionIndex);
            }
            return result;
        }
        
        /// <summary>
        /// Read JSON configuration string of embedded resource file name. Return 
        /// desired type
        /// </summary>
        /// <param name="filename">Filename of file into assembly embedded</param>
        /// <param name="type">Type where are located the embedded resoures</param>
        public T ReadFromJson<T>(string filename, Type type = null)
        {
            var data = ReadFromJson(filename, type);
            // A missing or unparsable resource gives default(T) instead of an exception.
            return data != null ? data.ToObject<T>() : default;
        }
        
        /// <summary>
        /// Read JSON configuration string of embedded resource file name. Return
        /// an instance of JObject generic for find key path as "App/MenuMobile/Items
        /// </summary>
        /// <param name="filename">Filename of file into assembly embedded</param>
        /// <param name="type">Type where are located the embedded resoures</param>
        public JObject ReadFromJson(string filename, Type type = null)
        {
            if (type == null)
                type = GetType();
            JObject rss = null;
            // Resource names are namespace plus file name, for example "My.App.menu.json" when the
            // type sits in My.App.
            var fullpath = type.Namespace + "." + filename;
            var stream = type.Assembly.GetManifestResourceStream(fullpath);
            if (stream == null)
            {
                logger.Error(() => "\n" +
                                   "------------------------------------------------------------------------------------------------------------------------------------\n" +
                                   "Missing file '" + fullpath + "', check file properties => Build Action := Embedded Resource\n" +
                                   "------------------------------------------------------------------------------------------------------------------------------------");
                logger.ShowErrorDialogIfDebug(() => "Missing configuration file '" + fullpath + "'");
                return null;
            }
            try
            {
                using (StreamReader sr = new StreamReader(stream))
                {
                    using (JsonTextReader reader = new JsonTextReader(sr))
                    {
                        // A JSON root that is not an object fails the cast and is handled by the
                        // catch below as a parse error.
                        rss = (JObject)JToken.ReadFrom(reader);
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(() => "Error parsing json file '" + fullpath + "'", e);
                return null;
            }

            return rss;
        }

        /// <summary>
        /// Add a filtered Take result value for pagination
        /// </summary>
        /// <param name="T">Filter type</param>
        protected T DynamicFilter<T>(object filter)
            where T : IContainerFilter, new()
        {
            // An empty or null filter is replaced with a new T; any other filter is kept and must
            // be castable to T at the return.
            if (filter == null || filter.GetType() == typeof(EmptyContainerFilter))
                filter = new T();
            if (Take.HasValue)
            {
                // Take of 0 or less is ignored, leaving the filter's own Take, which is 99999 for
                // PageableInputDTOBase.
                if (Take.Value > 0)
                {
                    if (filter is IPageableInputDTO pagination)
                    {
                        logger.Debug(() => "Applied TAKE limit on container: " + Take.ToString());
                        pagination.Take = Take.Value;
                    }
                }
            }
            if (string.IsNullOrWhiteSpace(DynamicFilterValue) is false)
            {
                if (filter is ISearchInputDTO filterable)
                {
                    // The stored value is trimmed in place, so the container keeps the cleaned
                    // search text.
                    DynamicFilterValue = DynamicFilterValue.Trim();
                    logger.Debug(() => "Applied search filter on container: '" + DynamicFilterValue + "'");
                    // DynamicFilterApplied is set only when the filter supports search; once set
                    // it is cleared only by Flush.
                    DynamicFilterApplied = true;
                    filterable.Search = DynamicFilterValue;
                }
            }

            return (T) filter;
        }
        
        /// <summary>
        /// Add a sort results
        /// </summary>
        /// <param name="T">Filter type</param>
        [Obsolete("Usare DynamicSort<T>(object filter, params Func<Sort>[] sort)")]
        protected T DynamicSort<T>(object filter, Func<List<Sort>> sort)
            where T : IContainerFilter, new()
        {
            if (filter == null || filter.GetType() == typeof(EmptyContainerFilter))
                filter = new T();
            if (filter is IPageableInputDTO sortable)
            {
                logger.Debug(() => "Applied SORT on container filter");
                // The whole sort list is replaced with the result of the function.
                sortable.Sort = sort.Invoke();
            }

            return (T) filter;
        }
        
        /// <summary>
        /// Add a sort results
        /// </summary>
        /// <param name="T">Filter type</param>
        protected T DynamicSort<T>(object filter, params Sort[] sort)
            where T : IContainerFilter, new()
        {
            if (filter == null || filter.GetType() == typeof(EmptyContainerFilter))
                filter = new T();
            if (filter is IPageableInputDTO sortable)
            {
                // With no sort arguments the filter's existing sort is kept.
                if (sort != null && sort.Length > 0)
                {
                    logger.Debug(() => "Applied SORT on container filter");
                    // Replaces any existing sort rather than adding to it, and keeps the order the
                    // arguments were given in.
                    sortable.Sort = new List<Sort>(sort.Length);
                    foreach (var s in sort)
                    {
                        sortable.Sort.Add(s);
                    }
                }
            }

            return (T) filter;
        }

        /// <summary>
        /// Object completed for initial data loader
        /// </summary>
        /// <param name="data">List and Total combined pair</param>
        /// <param name="controller">Loader controller sequence</param>
        public void ActionCompleted(ActionChainController controller, ListOutputDTOBase<DTO> data)
        {
            logger.Info(() => "'" + GetType().Name + "' loader action completed!");
            // Stores the list before completing so IsReady is true when status becomes Ready.
            Data(data);
            ActionCompleted(controller);
        }
        
        /// <summary>
        /// Object completed for initial data loader
        /// </summary>
        /// <param name="controller">Loader controller sequence</param>
        /// <param name="list">List of object data</param>
        /// <param name="total">Optional Total counter</param>
        public void ActionCompleted(ActionChainController controller, List<DTO> list, int? total = null)
        {
            logger.Info(() => "'" + GetType().Name + "' loader action completed!");
            Data(list, total);
            ActionCompleted(controller);
        }
    }
}
