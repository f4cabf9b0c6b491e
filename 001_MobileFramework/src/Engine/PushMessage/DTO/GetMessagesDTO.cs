/*
 * Groups the request and response shapes for fetching messages. Preserve keeps every member
 * through linking, and DataContract with DataMember marks what is serialized. The input adds
 * StartFrom to the paging fields of PageableInputDTOBase. The output is a list of MessageDTO from
 * ListOutputDTOBase plus a server timestamp.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Engine.PushMessage.DTO
{
    public class GetMessagesDTO
    {
        // Input

        [Preserve(AllMembers = true)]
        [DataContract]
        public class GetMessagesInputDTO : Http.Input.DTO.PageableInputDTOBase
        {
            [DataMember]
            public string StartFrom { get; set; }
        }

        // Output

        [Preserve(AllMembers = true)]
        [DataContract]
        public class GetMessagesOutputDTO : Http.Output.DTO.ListOutputDTOBase<MessageDTO>
        {
            /// <summary>
            /// Nullable, so a response without it deserializes to null.
            /// </summary>
            [DataMember]
            public DateTime? ServerTimestamp { get; set; }
        }

        [Preserve(AllMembers = true)]
        [DataContract]
        public class MessageDTO
        {
            [DataMember]
            public string Uuid { get; set; }

            [DataMember]
            public string Title { get; set; }

            [DataMember]
            public string ShortText { get; set; }

            [DataMember]
            public string Text { get; set; }

            [DataMember]
            public string ImageUrl { get; set; }

            [DataMember]
            public int IdStatus { get; set; }

            [DataMember]
            public DateTime? ValidTo { get; set; }

            /// <summary>
            /// Kept as a string, unlike ValidTo, so it arrives in whatever form the server sends.
            /// </summary>
            [DataMember]
            public string DateInsert { get; set; }
        }
    }
}
