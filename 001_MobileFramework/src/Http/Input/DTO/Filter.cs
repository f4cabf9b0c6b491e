using System.Collections.Generic;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Http.Input.DTO
{
    /// <summary>
    /// Filtri per ricerca
    /// </summary>
    [Preserve(AllMembers = true)]
    [DataContract]
    public class Filter
    {
        /// <summary>
        /// Nome del campo
        /// </summary>
        [DataMember]
        public string Field { get; set; }

        /// <summary>
        /// Operatore da usare, valori possibili: "==", "in", "contains", ...
        /// </summary>
        [DataMember]
        public string Operator { get; set; }

        /// <summary>
        /// Tipo di dato di `Value`, valori possibili: "Enum", "string", "int32", "decimal", "DateTime",...
        /// </summary>
        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// `{ "Value": "I"}` oppure `{ "Value": ["I", "A"]}` se `Operator` è uguale a `in`
        /// </summary>
        [DataMember]
        public object Value { get; set; }

        /// <summary>
        /// Utilizzato nelle ricerche combinate, valori `or` oppure `and`
        /// </summary>
        [DataMember]
        public string Logic { get; set; }

        /// <summary>
        /// Confronto senza distinzione tra maiuscole e minuscole
        /// </summary>
        [DataMember]
        public bool IgnoreCase { get; set; }

        /// <summary>
        /// Utilizzato nelle ricerche combinate
        /// </summary>
        [DataMember]
        public List<Filter> Filters { get; set; }
    }
}
