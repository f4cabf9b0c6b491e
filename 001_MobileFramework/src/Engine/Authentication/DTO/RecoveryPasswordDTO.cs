/*
 * Data contract for a password recovery request, carrying the user name and e-mail, nested in an
 * otherwise empty RecoveryPasswordDTO.
 */
using System;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Engine.Authentication.DTO
{
    [Preserve(AllMembers = true)]
    public class RecoveryPasswordDTO
    {
        public RecoveryPasswordDTO()
        {
        }

        [DataContract]
        public class RecoveryPasswordInputDTO
        {
            [DataMember]
            public String Username { get; set; }
            [DataMember]
            public String Email { get; set; }
        }
    }
}
