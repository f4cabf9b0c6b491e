using static MobileFramework.Http.Output.DTO.ErrorDTO;
using System;
using System.Net;

namespace MobileFramework.Http
{
    /// <summary>
    /// Rest request risposta
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class HttpEngineResponse<T> : IHttpEngineResponse<T>
    {

        /// <summary>
        /// Costruttore standard
        /// </summary>
        /// <param name="statusCode"></param>
        /// <param name="valid"></param>
        public HttpEngineResponse(HttpStatusCode statusCode, bool valid = true) : this(statusCode, valid, "")
        {
        }

        /// <summary>
        /// Costruisce con un errore di ritorno
        /// </summary>
        /// <param name="statusCode"></param>
        /// <param name="reason"></param>
        public HttpEngineResponse(HttpStatusCode statusCode, string reason) : this(statusCode, false, reason)
        {
        }

        /// <summary>
        /// Costruisce con un errore di ritorno
        /// </summary>
        /// <param name="statusCode"></param>
        /// <param name="reason"></param>
        public HttpEngineResponse(HttpStatusCode statusCode, bool valid, string reason)
        {
            // Status mirrors the numeric status code, as in the error DTO constructor.
            StatusCode = statusCode;
            Status = (int)statusCode;
            IsValid = valid;
            // Recorded from the status alone, independent of valid, and later drives the automatic
            // logout.
            IsUnauthorized = statusCode == HttpStatusCode.Unauthorized;
            // An empty reason falls back to the enum name, for example "ServiceUnavailable".
            Message = string.IsNullOrEmpty(reason) ? statusCode.ToString() : reason;
        }

        /// <summary>
        /// Costruisce con un errore di ritorno
        /// </summary>
        /// <param name="statusCode"></param>
        /// <param name="outputError"></param>
        internal HttpEngineResponse(HttpStatusCode statusCode, ErrorOutputDTO outputError)
        {
            StatusCode = statusCode;
            Status = (int)statusCode;
            IsValid = false;
            IsUnauthorized = statusCode == HttpStatusCode.Unauthorized;
            // outputError must not be null here, because it is dereferenced directly.
            Code = string.IsNullOrEmpty(outputError.Code) ? statusCode.ToString() : outputError.Code;
            if (outputError.StackTrace != null && outputError.StackTrace.Length > 0)
            {
                // The first stack entry's message takes precedence over the top-level message; its
                // own getter falls back to its Code.
                Message = outputError.StackTrace[0].Message;
            }
            // Message can only be set in a constructor, so it is still null here unless the stack
            // entry supplied one.
            if (string.IsNullOrEmpty(Message))
            {
                Message = string.IsNullOrEmpty(outputError.Message) ? statusCode.ToString() : outputError.Message;
            }
            ErrorType = outputError.Type;
            StackTrace = outputError.StackTrace;

        }

        /// <summary>
        /// Data
        /// </summary>
        public T ResponseData { get; internal set; }

        /// <summary>
        /// Status code
        /// </summary>
        public HttpStatusCode StatusCode { get; }

        /// <summary>
        /// Status code, (invariato presente per retrocompatibilità)
        /// </summary>
        public int Status { get; }

        /// <summary>
        /// Code
        /// </summary>
        public string Code { get; }

        /// <summary>
        /// Messaggio
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// True se Stato 200
        /// </summary>
        public bool IsValid { get; }

        /// <summary>
        /// True se Stato 401
        /// </summary>
        public bool IsUnauthorized { get; }

        /// <summary>
        /// Type Error
        /// </summary>
        public int ErrorType { get; }

        /// <summary>
        /// StackTrace completo di eventuale JSON trovato
        /// </summary>
        public object[] StackTrace { get; }

        /// <summary>
        /// Si è provveduto ad eseguire una redirect per richiesta autorizzazione, se impostato vuol dire che non è possibile eseguire l'output di questa request e che la relativa task si deve fermare
        /// </summary>
        public bool Redirected { get; set; }
    }
}
