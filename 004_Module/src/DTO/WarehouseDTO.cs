using MobileFramework.Http.Output.DTO;
using System.Runtime.Serialization;

namespace Module.DTO
{
    /// <summary>
    /// Shapes for the depot list returned by the Gate.WarehouseList call.
    /// </summary>
    public class WarehouseDTO
    {
        /// <summary>
        /// Output WarehouseList.
        /// </summary>
        [DataContract]
        public class ListOutputDTO : ListOutputDTOBase<OutputDTO>
        {
        }

        /// <summary>
        /// ViewModel Output WarehouseList.
        /// </summary>
        [DataContract]
        public class OutputDTO
        {
            /// <summary>
            /// Codice del deposito/magazzino.
            /// </summary>
            [DataMember]
            public string? Code { get; set; }
            /// <summary>
            /// Descrizione del deposito/magazzino.
            /// </summary>
            [DataMember]
            public string? Description { get; set; }
        }
    }
}
