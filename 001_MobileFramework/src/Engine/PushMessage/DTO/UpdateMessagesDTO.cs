/*
 * Request bodies that identify one message by UUID, to mark it read or its image viewed. Preserve
 * sits on the outer class, and DataContract on each inner class.
 */
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Engine.PushMessage.DTO
{
    [Preserve(AllMembers = true)]
    public class UpdateMessagesDTO
    {
        // Input

        [DataContract]
        public class UpdateMessageStatusToReadInputDTO
        {
            [DataMember]
            public string? MessageUUID { get; set; }
        }

        [DataContract]
        public class UpdateMessageImageToViewInputDTO
        {
            [DataMember]
            public string? MessageUUID { get; set; }
        }
    }
}
