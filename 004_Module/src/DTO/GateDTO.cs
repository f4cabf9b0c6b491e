using System;
using System.Runtime.Serialization;

namespace Module.DTO
{
    /// <summary>
    /// Request and response shapes for the gate verify-access call.
    /// </summary>
    public class GateDTO
    {
        /// <summary>
        /// Input VerifyAccess.
        /// </summary>
        [DataContract]
        public class VerifyAccessInputDTO
        {
            /// <summary>
            /// Magazzino.
            /// </summary>
            [DataMember]
            public string? WarehouseCode { get; set; }
            /// <summary>
            /// Numero viaggio.
            /// </summary>
            [DataMember]
            public string? TripNumber { get; set; }
            /// <summary>
            /// Targa rimorchio.
            /// </summary>
            [DataMember]
            public string? TrailerPlate { get; set; }
            /// <summary>
            /// Data del viaggio.
            /// </summary>
            [DataMember]
            public DateTime? TripDate { get; set; }
            /// <summary>
            /// Username.
            /// </summary>
            [DataMember]

            public string? UserName { get; set; }
        }
        /// <summary>
        /// Output VerifyAccess.
        /// </summary>
        [DataContract]
        public class VerifyAccessOutputDTO
        {
            /// <summary>
            /// Stato attuale del viaggio.
            /// </summary>
            [DataMember]
            public string? Status { get; set; } // ---:non confermato, 060:confermato
            /// <summary>
            /// Messaggio di risposta. 
            /// </summary>
            [DataMember]
            public string? Message { get; set; }
            /// <summary>
            /// Data/ora di preferenza dell'attrezzatura di trasporto fornita dal trasportatore tramite il 
            /// questionario. **Non è garantito**.
            /// </summary>
            [DataMember]
            public DateTime? ExpectedLoadTime { get; set; }
            /// <summary>
            /// Codice del deposito/magazzino.
            /// </summary>
            [DataMember]
            public string? WarehouseCode { get; set; }
            /// <summary>
            /// Descrizione del deposito/magazzino.
            /// </summary>
            [DataMember]
            public string? WarehouseDescription { get; set; }
            /// <summary>
            /// Numero viaggio.
            /// </summary>
            [DataMember]
            public string? TripNumber { get; set; }
            /// <summary>
            /// Data viaggio.
            /// </summary>
            [DataMember]
            public DateTime? TripDate { get; set; }
            /// <summary>
            /// Targa del pianale. **Non contiene il Rimorchio**.
            /// </summary>
            [DataMember]
            public string? TruckPlate { get; set; }
            /// <summary>
            /// Targa del rimorchio.
            /// </summary>
            [DataMember]
            public string? TrailerPlate { get; set; }
            /// <summary>
            /// Username.
            /// </summary>
            [DataMember]
            public string? UserName { get; set; }
        }

    }
}
