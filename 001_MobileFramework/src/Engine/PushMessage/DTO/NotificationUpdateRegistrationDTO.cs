/*
 * Request body for updating push registrations: a flag for registering with an Azure notification
 * hub and a list of channel registrations, each with a channel type, a code and a tag. Preserve
 * and DataContract keep and mark every member for serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Engine.PushMessage.DTO
{
    public class NotificationUpdateRegistrationDTO
    {
        [Preserve(AllMembers = true)]
        [DataContract]
        public class NotificationUpdateRegistrationInputDTO
        {
            [DataMember]
            public bool RegisterAzureHub { get; set; }

            [DataMember]
            public List<PushRegistrationInfoDTO> RegistrationsInfo { get; set; }
        }

        [Preserve(AllMembers = true)]
        [DataContract]
        public class PushRegistrationInfoDTO
        {
            [DataMember]
            public TypeEnum.ChannelType Type { get; set; }

            [DataMember]
            public string Code { get; set; }

            [DataMember]
            public string Tag { get; set; }
        }
    }
}
