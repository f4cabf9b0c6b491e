/*
 * Defines the data contracts exchanged with the server for user accounts, nested inside UserDTO as
 * a grouping class. PersonalInformationDTO holds the profile fields. UserInformationOutputDTO
 * extends it with login, password and group state, and embeds PasswordRules and
 * UpdatePasswordOutputDTO. The empty subclasses reuse these shapes under other names. Every type
 * carries Preserve(AllMembers = true) so the Xamarin linker keeps its members, and under
 * DataContract only the DataMember-marked properties take part in serialization.
 */
namespace Module.DTO
{
    using static MobileFramework.Engine.Authentication.DTO.LoginDTO;
    using MobileFramework.Engine.Authentication;
    using MobileFramework.Http.Output.DTO;
    using System;
    using System.Runtime.Serialization;
    using Xamarin.Forms.Internals;

    /// <summary>
    /// Holds no state of its own; it only groups the nested DTO types, which other code references
    /// as UserDTO.X.
    /// </summary>
    public class UserDTO
    {
        public UserDTO() { }

        /// <summary>
        /// User Info input DTO 'class'
        /// </summary>
        [Preserve(AllMembers = true)]
        [DataContract]
        public class UserInformationInputDTO
        {
            /// <summary>
            /// Filled from the logged-in username by the user-info loader before the input is
            /// posted to the server.
            /// </summary>
            [DataMember]
            public string UserName { get; set; }
        }

        /// <summary>
        /// User Info output DTO 'class'
        /// </summary>
        [Preserve(AllMembers = true)]
        [DataContract]
        public class UserInformationOutputDTO : PersonalInformationDTO, IUserInfoOutputDTO, IUserInfoCustom
        {
            /// <summary>
            /// These three members are nullable, so a response without them leaves null here rather
            /// than a default date or zero; the non-nullable members below fall back to false or 0.
            /// </summary>
            [DataMember]
            public DateTime? LastLogin { get; set; }
            [DataMember]
            public DateTime? UserPwdValidTo { get; set; }
            [DataMember]
            public int? UserPwdRetry { get; set; }
            [DataMember]
            public bool UserPwdForceChange { get; set; }
            [DataMember]
            public int IdUserStatus { get; set; }
            [DataMember]
            public int GroupMode { get; set; }
            [DataMember]
            public int GroupLevel { get; set; }
            [DataMember]
            public UserDTO.PasswordRules PasswordRules { get; set; }
            [DataMember]
            public UserDTO.UpdatePasswordOutputDTO UpdatePasswordResponse { get; set; }
        }

        /// <summary>
        /// User Password rules output DTO 'class'
        /// </summary>
        [Preserve(AllMembers = true)]
        [DataContract]
        public class PasswordRules
        {
            [DataMember]
            public int ExpireDays { get; set; }
            [DataMember]
            public int Lastdifferent { get; set; }
            [DataMember]
            public bool LowerCaseMandatory { get; set; }
            [DataMember]
            public int MaxLength { get; set; }
            [DataMember]
            public int MinLength { get; set; }
            [DataMember]
            public bool NumberMandatory { get; set; }
            [DataMember]
            public bool SpecialCharMandatory { get; set; }
            [DataMember]
            public bool UpperCaseMandatory { get; set; }
        }

        [Preserve(AllMembers = true)]
        [DataContract]
        public class UpdatePasswordOutputDTO
        {
            [DataMember]
            public string ErrorMessage { get; set; }
            [DataMember]
            public bool FoundInLast { get; set; }
            [DataMember]
            public bool Success { get; set; }

        }

        /// <summary>
        /// Base of both the user-info output and the update input, so a field added here reaches
        /// both the request shape and the response shape.
        /// </summary>
        [Preserve(AllMembers = true)]
        [DataContract]
        public class PersonalInformationDTO
        {
            [DataMember]
            public int Id { get; set; }
            [DataMember]
            public string UserName { get; set; }
            [DataMember]
            public string FirstName { get; set; }
            [DataMember]
            public string LastName { get; set; }
            [DataMember]
            public string BusinessName { get; set; }
            [DataMember]
            public string Address { get; set; }
            [DataMember]
            public string City { get; set; }
            [DataMember]
            public string Province { get; set; }
            [DataMember]
            public string Country { get; set; }
            [DataMember]
            public string PostalCode { get; set; }
            [DataMember]
            public string State { get; set; }
            [DataMember]
            public string Phone { get; set; }
            [DataMember]
            public string Email { get; set; }
            [DataMember]
            public string GroupCode { get; set; }
        }

        /// <summary>
        /// Adds no members: the update input is exactly the personal-information field set, Id
        /// included.
        /// </summary>
        [Preserve(AllMembers = true)]
        [DataContract]
        public class UpdateUserInformationInputDTO : PersonalInformationDTO
        { }

        [Preserve(AllMembers = true)]
        public class UpdateUserInformationOutputDTO : UserInformationOutputDTO
        { }

        /// <summary>
        /// Response type of the container load from UserInfo.MyUserInformation; it adds nothing to
        /// UserInformationOutputDTO, so it carries the same personal, password and group fields.
        /// </summary>
        [Preserve(AllMembers = true)]
        [DataContract]
        public class MyUserInformationResponse : UserInformationOutputDTO
        { }

        /// <summary>
        /// Same fields as PasswordRules under a response name; it adds nothing.
        /// </summary>
        [Preserve(AllMembers = true)]
        [DataContract]
        public class PasswordRulesResponse : PasswordRules
        { }
    }
}
