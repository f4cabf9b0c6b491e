/*
 * Holds the login data shapes: an interface for user-profile output, the token response
 * LoginOutputDTO, and RS3MenuNode, the recursive node type that MobileMenuRoot deserializes from a
 * JSON string. The outer LoginDTO is partial and only serves as a container for these nested
 * types.
 */
using MobileFramework.Engine.Authentication;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Engine.Authentication.DTO
{
    [Preserve(AllMembers = true)]
    public partial class LoginDTO
    {
        public LoginDTO()
        {
        }

        public interface IUserInfoOutputDTO
        {
            int Id { get; set; }
            string UserName { get; set; }
            string FirstName { get; set; }
            string LastName { get; set; }
            string Address { get; set; }
            string City { get; set; }
            string Province { get; set; }
            string Country { get; set; }
            string State { get; set; }
            string PostalCode { get; set; }

            string Phone { get; set; }
            string Email { get; set; }

            string GroupCode { get; set; }
            int GroupMode { get; set; }
            int GroupLevel { get; set; }
        }

        /// <summary>
        /// Menus and Settings arrive as strings rather than objects, so they need a second JSON
        /// parse before use.
        /// </summary>
        [DataContract]
        public class LoginOutputDTO : ILoginOutputDTO
        {
            [DataMember]
            public string Access_Token { get; set; }

            [DataMember]
            public string Token_Type { get; set; }

            [DataMember]
            public int Expire_In { get; set; }

            [DataMember]
            public string Menus { get; set; }

            [DataMember]
            public string Settings { get; set; }
        }

        [DataContract]
        public class RS3MenuNode
        {
            /// <summary>
            /// Shared by Visible and the obsolete Visibile, so JSON that uses either spelling sets
            /// the same flag. Visibile has no getter, so Json.NET reads it but never writes it out.
            /// </summary>
            private bool _visible;

            [DataMember]
            public string Code { get; set; }

            [DataMember]
            public string Title { get; set; }

            [DataMember]
            public int ItemOrder { get; set; }

            [DataMember]
            public bool Visible
            {
                get { return _visible; }
                set { _visible = value; }
            }

            [DataMember]
            [System.Obsolete]
            public bool Visibile
            {
                set { _visible = value; }
            }

            [DataMember]
            public string Parentcode { get; set; }

            [DataMember]
            public string ItemUrl { get; set; }

            [DataMember]
            public string IconName { get; set; }

            [DataMember]
            public string Description { get; set; }

            /// <summary>
            /// Makes the node recursive; MobileMenuRoot's parser treats both null and an empty list
            /// as a leaf.
            /// </summary>
            [DataMember]
            public List<RS3MenuNode> Childs { get; set; }

            [DataMember]
            public string Tag { get; set; }
        }
    }
}
