/*
 * Data contract for a token verification reply that carries only a Status string, nested in an
 * otherwise empty VerifyTokenDTO.
 */
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Engine.Authentication.DTO
{
    [Preserve(AllMembers = true)]
    public class VerifyTokenDTO
    {
        public VerifyTokenDTO()
        {
        }

        [DataContract]
        public class VerifyTokenOutputDTO
        {
            [DataMember]
            public string Status { get; set; }
        }
    }
}
