/*
 * Serializable paging, sorting and filtering input for HTTP requests, plus a Sort type holding a
 * field name and an "asc" or "desc" direction. Preserve keeps the members from being removed by
 * the Xamarin linker, and DataContract with DataMember marks them for serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Http.Input.DTO
{
    [Preserve(AllMembers = true)]
    [DataContract]
    public class PageableInputDTOBase : IPageableInputDTO
    {
        [DataMember] public int Skip { get; set; }
        /// <summary>
        /// Defaults to 99999, so a request that sets no take asks for up to that many items.
        /// </summary>
        [DataMember] public int Take { get; set; } = 99999;
        [DataMember] public int Page { get; set; }
        [DataMember] public int PageSize { get; set; }
        [DataMember] public List<Sort> Sort { get; set; }
        [DataMember] public Filter Filter { get; set; }

        public PageableInputDTOBase()
        {
            Sort = new List<Sort>();
        }

        /// <summary>
        /// Re-creates Sort if it was set to null, then appends, so sorts stack in call order.
        /// </summary>
        public void SortBy(string field, bool asc = true)
        {
            if (Sort == null)
                Sort = new List<Sort>();
            Sort.Add(new Sort(field, asc));
        }
    }

    [Preserve(AllMembers = true)]
    [DataContract]
    public class Sort
    {
        [DataMember] public string Field { get; set; }
        [DataMember] public string Dir { get; set; }

        public Sort()
        {
        }

        public Sort(string field) : this(field, true)
        {
        }

        /// <summary>
        /// Example: Sort("Name", false) forwards to Sort("Name", "desc").
        /// </summary>
        public Sort(string field, bool asc = true) : this(field, asc ? ASC : DESC)
        {
        }

        public Sort(string field, string dir) : this()
        {
            Field = field;
            Dir = dir;
        }

        /// <summary>
        /// Copies the given sorts into a new list, keeping their order.
        /// </summary>
        public static List<Sort> Build(params Sort[] sort)
        {
            List<Sort> list = new List<Sort>(sort != null ? sort.Length : 0);
            foreach (Sort s in sort)
            {
                list.Add(s);
            }

            return list;
        }

        public const string ASC = "asc";
        public const string DESC = "desc";
    }
}
