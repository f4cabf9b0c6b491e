/*
 * Data contracts for the change-password exchange, nested inside an otherwise empty
 * ChangePasswordDTO. The input carries the id, user name, old password and new password. The
 * output echoes these and adds the server's PasswordRules and an UpdatePasswordResponse with
 * Success, ErrorMessage and FoundInLast.
 */
using System;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Engine.Authentication.DTO
{
    [Preserve(AllMembers = true)]
    public class ChangePasswordDTO
    {
        public ChangePasswordDTO()
        {
        }

        /// <summary>
        /// Every member is a DataMember, so serializers that honour DataContract send exactly these
        /// four fields.
        /// </summary>
        [DataContract]
        public class ChangePasswordInputDTO
        {
            [DataMember]
            public Int32 Id { get; set; }

            [DataMember]
            public String UserName { get; set; }
            [DataMember]
            public string OldPassword { get; set; }

            [DataMember]
            public string NewPassword { get; set; }

        }
        [DataContract]
        public class ChangePasswordOutputDTO
        {
            [DataMember]
            public Int32 Id { get; set; }
            [DataMember]
            public String UserName { get; set; }
            [DataMember]
            public string OldPassword { get; set; }

            [DataMember]
            public string NewPassword { get; set; }

            [DataMember]
            public PasswordRules PasswordRules { get; set; }

            [DataMember]
            public UpdatePasswordResponse UpdatePasswordResponse { get; set; }
        }

        /// <summary>
        /// This is a different type from MobileFramework.Engine.Authentication.PasswordRules. It
        /// lives in the DTO namespace, adds ExpireDays and spells Lastdifferent with a lower-case
        /// d, so values have to be mapped field by field between the two.
        /// </summary>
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

        /// <summary>
        /// A plain result holder: no logic ties ErrorMessage or FoundInLast to the value of
        /// Success.
        /// </summary>
        [DataContract]
        public class UpdatePasswordResponse
        {
            [DataMember]
            public string ErrorMessage { get; set; }

            [DataMember]
            public bool FoundInLast { get; set; }

            [DataMember]
            public bool Success { get; set; }
        }

    }
}
