/*
 * Defines the store contracts: an empty filter input, a list output whose items are
 * StoreOutputDTO, and the store record itself. All of them are linker-preserved and serialized
 * through their DataMember properties.
 */
using MobileFramework.DataContainer;
using MobileFramework.Http.Output.DTO;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace Module.DTO
{
    public class UserStoreDTO
    {
        public UserStoreDTO() { }

        /// <summary>
        /// Implements IContainerFilter with no members, so it can be passed where a filter is
        /// required while carrying no criteria.
        /// </summary>
        [Preserve(AllMembers = true)]
        [DataContract]
        public class MyStoreInfoInputDTO : IContainerFilter
        { }

        [Preserve(AllMembers = true)]
        [DataContract]
        public class MyStoreListOutputDTO : ListOutputDTOBase<StoreOutputDTO>
        { }

        [Preserve(AllMembers = true)]
        [DataContract]
        public class StoreOutputDTO
        {
            [DataMember]
            public string StoreId { get; set; }
            [DataMember]
            public string BusinessName { get; set; }
            [DataMember]
            public string Address { get; set; }
            [DataMember]
            public string City { get; set; }
            [DataMember]
            public string Province { get; set; }
            [DataMember]
            public string ZipCode { get; set; }
            [DataMember]
            public string FiscalCode { get; set; }
            [DataMember]
            public string VatNumber { get; set; }
            /// <summary>
            /// Latitude and Longitude are nullable, so a store with no coordinates keeps null
            /// instead of 0, which would be a real position.
            /// </summary>
            [DataMember]
            public decimal? Latitude { get; set; }
            [DataMember]
            public decimal? Longitude { get; set; }
            [DataMember]
            public bool Canceled { get; set; }
            [DataMember]
            public bool Enabled { get; set; }
        }
    }
}
