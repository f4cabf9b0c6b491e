using System;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Http.Output.DTO
{
    /// <summary>
    /// Rappresenta una risposta vuota, giusto per avere una convenzione
    /// </summary>
    [Preserve(AllMembers = true)]
    [DataContract]
    public class EmptyOutputDTO
    {
        ///<summary>
        ///Construtor
        ///</summary>
        public EmptyOutputDTO()
        {
        }
    }

    /// <summary>
    /// An outer holder only; the error payload types are nested in it.
    /// </summary>
    public class ErrorDTO
    {
        public ErrorDTO()
        {
        }

        /// <summary>
        /// Rappressenta la risposta in caso di errore
        /// </summary>
        [SQLite.Preserve(AllMembers = true)]
        [DataContract]
        public class ErrorOutputDTO
        {
            ///<summary>
            ///Construtor
            ///</summary>
            public ErrorOutputDTO()
            {
            }

            /// <summary>
            /// Campo error, alias di `Code`
            /// </summary>
            [DataMember]
            public string Error { get => Code; set => Code = value; }

            /// <summary>
            /// Campo Error_Description, alias di `Message`
            /// </summary>
            [DataMember(Name = "Error_Description")]
            public string ErrorDescription { get => Message; set => Message = value; }

            /// <summary>
            /// A value above zero is shown in the error log.
            /// </summary>
            [DataMember]
            public int Type { get; set; }

            [DataMember]
            public string Code { get; set; }

            /// <summary>
            /// The Error_Description and Message aliases share this field, so whichever is
            /// deserialized last wins.
            /// </summary>
            private string _message;

            /// <summary>
            /// Messaggio, se vuoto vale `Code`
            /// </summary>
            [DataMember]
            public string Message { get => string.IsNullOrEmpty(_message) ? Code : _message; set => _message = value; }

            [DataMember]
            public object[] ValidationError { get; set; }

            /// <summary>
            /// Items are the nested type, so entries can themselves hold a further stack.
            /// </summary>
            [DataMember]
            public ErrorDTO.StackTraceDTO[] StackTrace { get; set; }
            [DataMember]
            public object[] Data { get; set; }
        }

        /// <summary>
        /// Parte interna di ErrorOutputDTOnella propetà StackTrace
        /// </summary>
        [SQLite.Preserve(AllMembers = true)]
        [DataContract]
        public class StackTraceDTO
        {
            ///<summary>
            ///Construtor
            ///</summary>
            public StackTraceDTO()
            {
            }

            /// <summary>
            /// Same shape as ErrorOutputDTO, so nested entries deserialize recursively.
            /// </summary>
            [DataMember]
            public int Type { get; set; }

            [DataMember]
            public string Code { get; set; }

            /// <summary>
            /// The Message getter falls back to Code, so an entry with only a Code still yields a
            /// message.
            /// </summary>
            private string _message;

            /// <summary>
            /// Messaggio, se vuoto vale `Code`
            /// </summary>
            [DataMember]
            public string Message { get => string.IsNullOrEmpty(_message) ? Code : _message; set => _message = value; }

            [DataMember]
            public object[] ValidationError { get; set; }

            [DataMember]
            public ErrorDTO.StackTraceDTO[] StackTrace { get; set; }

            [DataMember]
            public object[] Data { get; set; }
        }
    }
}
