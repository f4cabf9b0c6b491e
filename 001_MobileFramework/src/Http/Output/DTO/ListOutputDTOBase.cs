using System.Collections.Generic;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Http.Output.DTO
{
    /// <summary>
    /// Classe base per le risposte ad una richiesta di lista
    /// </summary>
    /// <typeparam name="DTO"></typeparam>
    [Preserve(AllMembers = true)]
    [DataContract]
    public abstract class ListOutputDTOBase<DTO>
    {
        ///<summary>
        ///Construtor
        ///</summary>
        protected ListOutputDTOBase()
        {
        }

        /// <summary>
        /// Totale degli elementi
        /// </summary>
        [DataMember]
        public int Total { get; set; }

        /// <summary>
        /// Dati
        /// </summary>
        [DataMember]
        public List<DTO> Data
        {
            // Never returns null: a null set, such as a JSON null, reads back as a new empty list
            // each time.
            get => GetNotEmptyData();
            set => data = value;
        }

        private List<DTO> GetNotEmptyData()
        {
            // The fallback list is not stored, so items added to it are lost.
            return data ?? new List<DTO>();
        }

        // dati
        private List<DTO> data = new List<DTO>();
    }
}
