using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Http.Input.DTO
{
    /// <summary>
    /// Rappresenta una richiesta vuora, giusto per avere una convenzione
    /// </summary>
    [Preserve(AllMembers = true)]
    [DataContract]
    public class EmptyInputDTO
    {
        ///<summary>
        ///Construtor
        ///</summary>
        public EmptyInputDTO()
        {
        }
    }
}
