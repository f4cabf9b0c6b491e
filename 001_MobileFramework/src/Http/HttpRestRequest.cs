using MobileFramework.Configuration;
using MobileFramework.Http.Authenticator;
using static MobileFramework.Http.Output.DTO.ErrorDTO;
using MobileFramework.Log;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace MobileFramework.Http
{
    /// <summary>
    /// Rest request callbackFunction
    /// </summary>
    /// <typeparam name="TResponse">request type</typeparam>
    public class HttpRestRequest<TResponse> : IHttpRestRequest<TResponse>
    {
        /// <summary>
        /// Costruisce la richiesta da url base e url relativa
        /// </summary>
        /// <param name="baseUrl"></param>
        /// <param name="relativeUrl"></param>
        /// <param name="traceOutput"></param>
        /// <param name="maxResponseContentBufferSize"></param>
        public HttpRestRequest(string baseUrl, string relativeUrl, bool? traceOutput = null, int maxResponseContentBufferSize = 0)
            : this($"{baseUrl.TrimEnd('/')}/{relativeUrl.TrimStart('/')}", traceOutput, maxResponseContentBufferSize)
        {
        }

        /// <summary>
        /// Costruisce la richiesta da url
        /// </summary>
        /// <param name="url"></param>
        /// <param name="traceOutput"></param>
        /// <param name="maxResponseContentBufferSize"></param>
        public HttpRestRequest(string url, bool? traceOutput = null, int maxResponseContentBufferSize = 0)
            : this(new Uri(string.Format(url, string.Empty)), traceOutput, maxResponseContentBufferSize)
        {
        }

        /// <summary>
        /// Costruisce la richiesta da uri
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="traceOutput"></param>
        /// <param name="maxResponseContentBufferSize"></param>
        public HttpRestRequest(Uri destination, bool? traceOutput = null, int maxResponseContentBufferSize = 0)
        {
            // A null traceOutput follows the debug build setting.
            DebugTraceOutput = traceOutput ?? Config.IsDebug;
            Uri = destination;

            // Each request owns its own HttpClient and handler, so headers and timeout set here do
            // not leak to other requests.
            var handler = new HttpClientHandler { AllowAutoRedirect = true, MaxAutomaticRedirections = 3 };
            HttpClient = new HttpClient(handler);
            // The client-wide timeout cannot change after the first send, so each request applies
            // its own timeout through a cancellation token.
            _defaultTimeout = HttpClient.Timeout;
            HttpClient.Timeout = System.Threading.Timeout.InfiniteTimeSpan;
            // Zero or a negative value keeps the HttpClient default buffer limit.
            if (maxResponseContentBufferSize > 0)
                HttpClient.MaxResponseContentBufferSize = maxResponseContentBufferSize;

            _parameters = new Dictionary<string, string>();
        }

        /// <summary>
        /// Abilita il check automatico che se la richiesta si conclude con stato 401 viene fatto un Logout
        /// </summary>
        public bool CheckAuthorizedFailed { get; set; } = true;

        /// <summary>
        /// True si vuole l'output logging
        /// </summary>
        public readonly bool DebugTraceOutput;

        /// <summary>
        /// Url destinationData, detination for the request
        /// </summary>
        public Uri Uri { get; }

        /// <summary>
        /// Iinternal HttpClient
        /// </summary>
        public HttpClient HttpClient { get; }

        /// <summary>
        /// Authenticator
        /// </summary>
        public IAuthenticator Authenticator { get; set; }

        /// <summary>
        /// Read-only prameters dictionary
        /// </summary>
        private readonly IDictionary<string, string> _parameters;

        /// <summary>
        /// Timeout used when none was set with ChangeTimeout
        /// </summary>
        private readonly TimeSpan _defaultTimeout;

        /// <summary>
        /// Aggiorna i timeout
        /// </summary>
        /// <param name="seconds"></param>
        public void ChangeTimeout(int seconds)
        {
            // The new value is applied only when the next request starts, not to one already
            // running.
            Timeout = seconds;
        }

        /// <summary>
        /// Request timeout
        /// </summary>
        public int? Timeout { get; private set; }

        /// <summary>
        /// try get last result
        /// </summary>
        public HttpEngineResponse<TResponse> LastResult { get; private set; }

        /// <summary>
        /// destinationData-parameters
        /// </summary>
        public IReadOnlyDictionary<string, string> Parameters => new ReadOnlyDictionary<string, string>(_parameters);

        /// <summary>
        /// true if have response
        /// </summary>
        /// <returns></returns>
        public bool IsResult()
        {
            return LastResult != null;
        }

        /// <summary>
        /// Add destinationData parameter
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddRequestParameter(string key, string value)
        {
            // Adding a duplicate key throws, because this is a plain Dictionary.
            _parameters.Add(key, value);
        }

        /// <summary>
        /// Remove destinationData parameter
        /// </summary>
        /// <param name="key"></param>
        public void RemoveRequestParameter(string key)
        {
            _parameters.Remove(key);
        }

        /// <summary>
        /// Add destinationData header
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddRequestHeader(string key, string value)
        {
            // Headers are kept on the client, so they persist across repeated calls on the same
            // instance.
            HttpClient.DefaultRequestHeaders.Add(key, value);
        }


        /// <summary>
        /// Remove destinationData header
        /// </summary>
        /// <param name="key"></param>
        public void RemoveRequestHeader(string key)
        {
            HttpClient.DefaultRequestHeaders.Remove(key);
        }

        /// <summary>
        /// Avvia la richiesta come GET
        /// </summary>
        /// <param name="continueWith"></param>
        /// <returns></returns>
        public Task<IHttpEngineResponse<TResponse>> DoGetAsync(Action<IHttpEngineResponse<TResponse>> continueWith)
        {
            return InternalDoAsync(null, continueWith, HttpDoMethodAsync.GET);
        }

        /// <summary>
        /// Avvia la richiesta come DELETE
        /// </summary>
        /// <param name="continueWith"></param>
        /// <returns></returns>
        public Task<IHttpEngineResponse<TResponse>> DoDeleteAsync(Action<IHttpEngineResponse<TResponse>> continueWith)
        {
            return InternalDoAsync(null, continueWith, HttpDoMethodAsync.DELETE);
        }

        /// <summary>
        /// Avvia la richiesta come POST
        /// </summary>
        /// <param name="json"></param>
        /// <param name="continueWith"></param>
        /// <returns></returns>
        public Task<IHttpEngineResponse<TResponse>> DoPostAsync(JObject json, Action<IHttpEngineResponse<TResponse>> continueWith)
        {
            return InternalDoAsync(json.ToString(), continueWith, HttpDoMethodAsync.POST, Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Avvia la richiesta come POST
        /// </summary>
        /// <param name="data"></param>
        /// <param name="continueWith"></param>
        /// <returns></returns>
        public Task<IHttpEngineResponse<TResponse>> DoPostAsync(object data, Action<IHttpEngineResponse<TResponse>> continueWith)
        {
            return InternalDoAsync(JsonSerialize(data), continueWith, HttpDoMethodAsync.POST, Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Avvia la richiesta come POST
        /// </summary>
        /// <param name="inputData"></param>
        /// <param name="encoding"></param>
        /// <param name="contentType"></param>
        /// <param name="continueWith"></param>
        /// <returns></returns>
        public Task<IHttpEngineResponse<TResponse>> DoPostAsync(string inputData, Encoding encoding, string contentType, Action<IHttpEngineResponse<TResponse>> continueWith)
        {
            return InternalDoAsync(inputData, continueWith, HttpDoMethodAsync.POST, encoding, contentType);
        }

        /// <summary>
        /// Avvia la richiesta come PATCH
        /// </summary>
        /// <param name="json"></param>
        /// <param name="continueWith"></param>
        /// <returns></returns>
        public Task<IHttpEngineResponse<TResponse>> DoPatchAsync(JObject json, Action<IHttpEngineResponse<TResponse>> continueWith)
        {
            return InternalDoAsync(json.ToString(), continueWith, HttpDoMethodAsync.PATCH, Encoding.UTF8, "application/json");
        }


        /// <summary>
        /// Avvia la richiesta come PATCH
        /// </summary>
        /// <param name="data"></param>
        /// <param name="continueWith"></param>
        /// <returns></returns>
        public Task<IHttpEngineResponse<TResponse>> DoPatchAsync(object data, Action<IHttpEngineResponse<TResponse>> continueWith)
        {
            return InternalDoAsync(JsonSerialize(data), continueWith, HttpDoMethodAsync.PATCH, Encoding.UTF8, "application/json");
        }


        /// <summary>
        ///  Avvia la richiesta come PATCH
        /// </summary>
        /// <param name="inputData"></param>
        /// <param name="encoding"></param>
        /// <param name="contentType"></param>
        /// <param name="continueWith"></param>
        /// <returns></returns>
        public Task<IHttpEngineResponse<TResponse>> DoPatchAsync(string inputData, Encoding encoding, string contentType, Action<IHttpEngineResponse<TResponse>> continueWith)
        {
            return InternalDoAsync(inputData, continueWith, HttpDoMethodAsync.PATCH, encoding, contentType);
        }

        /// <summary>
        /// Avvia la richiesta come PUT
        /// </summary>
        /// <param name="json"></param>
        /// <param name="continueWith"></param>
        /// <returns></returns>
        public Task<IHttpEngineResponse<TResponse>> DoPutAsync(JObject json, Action<IHttpEngineResponse<TResponse>> continueWith)
        {
            return InternalDoAsync(json.ToString(), continueWith, HttpDoMethodAsync.PUT, Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Avvia la richiesta come PUT
        /// </summary>
        /// <param name="data"></param>
        /// <param name="continueWith"></param>
        /// <returns></returns>
        public Task<IHttpEngineResponse<TResponse>> DoPutAsync(object data, Action<IHttpEngineResponse<TResponse>> continueWith)
        {
            return InternalDoAsync(JsonSerialize(data), continueWith, HttpDoMethodAsync.PUT, Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// /// Avvia la richiesta come PUT
        /// </summary>
        /// <param name="inputData"></param>
        /// <param name="encoding"></param>
        /// <param name="contentType"></param>
        /// <param name="continueWith"></param>
        /// <returns></returns>
        public Task<IHttpEngineResponse<TResponse>> DoPutAsync(string inputData, Encoding encoding, string contentType, Action<IHttpEngineResponse<TResponse>> continueWith)
        {
            return InternalDoAsync(inputData, continueWith, HttpDoMethodAsync.PUT, encoding, contentType);
        }

        /// <summary>
        /// Authentication and User-Agent run on the calling thread before the task starts. The body
        /// then runs on a thread-pool task that blocks on the HTTP call.
        /// </summary>
        private Task<IHttpEngineResponse<TResponse>> InternalDoAsync(string inputData, Action<IHttpEngineResponse<TResponse>> continueWith,
            HttpDoMethodAsync method, Encoding encoding = null, string contentType = "text/plain")
        {
            if (Authenticator != null)
            {
                //Apply authentication
                Authenticator.Apply(this);
            }


            // This adds another User-Agent value on every call, so repeated calls on one instance
            // accumulate values.
            AddRequestUserAgent();

            // Preparo la request
            Task<IHttpEngineResponse<TResponse>> task = new Task<IHttpEngineResponse<TResponse>>(() =>
            {
                // The ticket is time-based, to the millisecond, for example "142305-127", and only
                // correlates log lines; two requests in the same millisecond share it.
                var ticket = NewTicket;
                Task<HttpResponseMessage> httpWork = null;
                System.Threading.CancellationTokenSource cts = null;

                try
                {
                    // Cleared first so IsResult reports false while a request is in flight.
                    LastResult = null; // risultato vuoto

                    // url
                    var _uri = FormatUriWithParameters(Uri);

                    // encoding
                    if (encoding == null)
                        encoding = Encoding.UTF8;

                    // timeout
                    var timeout = Timeout != null ? TimeSpan.FromSeconds(Timeout.Value) : _defaultTimeout;
                    cts = new System.Threading.CancellationTokenSource(timeout);

                    // This is logged before the body is traced, so the ticket groups the start
                    // line, the input and the output.
                    Logger.Instance.Info(() => $"[{ticket}] Http {method} request (url='{_uri}', timeout {timeout.TotalSeconds} seconds) starting....");

                    // il metodo è GET
                    if (method == HttpDoMethodAsync.GET)
                    {
                        // The continuation callback runs on this worker thread, not on the UI
                        // thread.
                        httpWork = HttpClient.GetAsync(_uri, cts.Token);
                    }
                    // il metodo è DELETE
                    else if (method == HttpDoMethodAsync.DELETE)
                    {
                        httpWork = HttpClient.DeleteAsync(_uri, cts.Token);
                    }
                    else
                    {
                        // generazione content data
                        HttpContent content = new StringContent(inputData, encoding, contentType);
                        LoggerTraceInputDataIf(ticket, inputData, contentType);

                        // Only POST, PUT and PATCH reach here; any other value leaves httpWork
                        // null, and the Wait below then falls into the general catch.
                        switch (method)
                        {
                            case HttpDoMethodAsync.POST:
                                httpWork = HttpClient.PostAsync(_uri, content, cts.Token);
                                break;
                            case HttpDoMethodAsync.PUT:
                                httpWork = HttpClient.PutAsync(_uri, content, cts.Token);
                                break;
                            case HttpDoMethodAsync.PATCH:
                                httpWork = HttpClient.PatchAsync(_uri, content, cts.Token);
                                break;
                        }
                    }

                    // wait per il completamento
                    httpWork.Wait();

                    // analisi response
                    ResponseAnalysis(httpWork.Result, ticket).Wait();

                    // Both catches below turn failures into a 503 result, so LastResult is never
                    // null after this block.
                    Logger.Instance.Info(() => $"[{ticket}] Http {method} request finished!");
                }
                catch (HttpRequestException ex)
                {
                    // Wait wraps errors in AggregateException, so transport failures normally land
                    // in the general catch, not here.
                    LogException($"[{ticket}] Http {method} request error!", ex);
                    // creo la invalid result
                    LastResult = new HttpEngineResponse<TResponse>(HttpStatusCode.ServiceUnavailable, $"HttpRequest error: {ex.Message} ");
                }
                catch (Exception ex)
                {
                    LogException($"[{ticket}] Unhandled http {method} request error!", ex);
                    // creo la invalid result
                    LastResult = new HttpEngineResponse<TResponse>(HttpStatusCode.ServiceUnavailable, $"Unhandled error: {ex.Message} ");
                }
                cts?.Dispose();

                // Every failure is logged here, whether it came from the server or from an
                // exception.
                if (!LastResult.IsValid) // se errore log
                {
                    LogLastError();
                }

                // This must run before the callback, because it sets Redirected, which suppresses
                // the callback.
                CheckAuthorizationFailed(LastResult);

                // Eseguo la funzione di ritorno con la risposta della richiesta
                if (!LastResult.Redirected)
                    continueWith?.Invoke(LastResult);

                // The task always completes with a result and never faults for HTTP or parse
                // errors.
                return LastResult;
            });

            // avvio la task
            task.Start();

            // ritorno la task
            return task;
        }

        /// <summary>
        /// Uses HHmmss'-'fff, for example 14:23:05.127 becomes "142305-127".
        /// </summary>
        private string NewTicket => DateTime.Now.ToString("HHmmss'-'fff");

        private string JsonSerialize(object data)
        {
            // When this flag is set, dates are sent without a time zone or fraction, for example
            // "2021-03-04T09:05:00".
            if (Config.ConfigData.App.UseDatetimeFrameworkConvention)
                return JsonConvert.SerializeObject(data, Formatting.None, new JsonSerializerSettings { DateFormatString = "yyyy'-'MM'-'dd'T'HH':'mm':'ss" });

            return JsonConvert.SerializeObject(data, Formatting.None);
        }

        /// <summary>
        /// Aggiunge alla url i possibili parametri
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        private Uri FormatUriWithParameters(Uri uri)
        {
            var _uri = "";
            // Keys are not URL-encoded, only the values are; blank values become an empty value,
            // as in "k=".
            foreach (var key in _parameters.Keys)
            {
                var value = _parameters[key];

                if (string.IsNullOrWhiteSpace(value))
                {
                    value = "";
                }
                else
                {
                    value = WebUtility.UrlEncode(value);
                }
                _uri += (_uri.Length == 0 ? "?" : "&") + key + "=" + value;
            }
            if (string.IsNullOrWhiteSpace(_uri))
            {
                return uri;
            }
            // Appended as text to the whole Uri, so a base that already holds a query gets a
            // second "?".
            return new Uri(uri + _uri);
        }

        /// <summary>
        /// aggiungete le proprietà "User-Agent"
        /// </summary>
        private void AddRequestUserAgent()
        {
            var versionService = Engine.AppEngine.Instance.VersionManager;
            var deviceService = Engine.Service.DeviceService.Instance;

            // Reads the static Culture, so it fails if no TranslateExtension was ever created and
            // SetLocale was never called.
            var userAgent = $"QuareRa {Xamarin.Essentials.AppInfo.Name}/{versionService.AppVersionInfo} ({deviceService.Platform} {deviceService.OSVersion}; {Localization.TranslateExtension.Culture.Name}; {deviceService.Model}; {deviceService.Manufacturer}){(deviceService.Simulator ? " Simulator " : "")}";
            AddRequestHeader("User-Agent", userAgent);
        }

        /// <summary>
        /// Analisi della risposta, deserializzazione del json
        /// </summary>
        /// <param name="response"></param>
        /// <param name="ticket">ticket richiesta</param>
        private async Task ResponseAnalysis(HttpResponseMessage response, string ticket)
        {
            try
            {
                // Any 2xx status counts as success here.
                if (response.IsSuccessStatusCode)
                {
                    // stato 200(ok)

                    var type = typeof(TResponse);
                    // A string result is not parsed as JSON: the raw bytes are returned
                    // Base64-encoded, for example the bytes "Hi" become "SGk=".
                    if (type == typeof(string))
                    {
                        var data = await response.Content.ReadAsByteArrayAsync();
                        if (data != null)
                        {
                            var res = Convert.ToBase64String(data);
                            var result = (TResponse)TypeDescriptor.GetConverter(type)
                                .ConvertFromString(res);
                            LastResult = new HttpEngineResponse<TResponse>(response.StatusCode) { ResponseData = result };
                        }
                        else
                        {
                            LastResult = new HttpEngineResponse<TResponse>(response.StatusCode); // risultato ok no data
                        }
                        return;
                    }

                    // An empty 2xx body is still valid, and ResponseData stays default.
                    var json = await response.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(json))
                    {
                        LoggerTraceOutputDataIf(ticket, json);
                        // Dates are parsed as DateTimeOffset so a server offset is kept instead of
                        // being converted.
                        var settings = new JsonSerializerSettings()
                        {
                            DateFormatHandling = DateFormatHandling.IsoDateFormat,
                            DateTimeZoneHandling = DateTimeZoneHandling.Unspecified,
                            DateParseHandling = DateParseHandling.DateTimeOffset
                        };
                        var result = JsonConvert.DeserializeObject<TResponse>(json, settings);
                        LastResult = new HttpEngineResponse<TResponse>(response.StatusCode) { ResponseData = result }; // risultato ok
                    }
                    else
                    {
                        LastResult = new HttpEngineResponse<TResponse>(response.StatusCode); // risultato ok senza json data
                    }
                }
                else
                {
                    // ritorna stati 500, 400, 401 ecc.

                    if (response.StatusCode == HttpStatusCode.BadRequest || response.StatusCode == HttpStatusCode.Unauthorized) // 400,401
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(json))
                        {
                            LoggerTraceOutputDataIf(ticket, json);
                            var errorDto = JsonConvert.DeserializeObject<ErrorOutputDTO>(json);
                            LastResult = new HttpEngineResponse<TResponse>(response.StatusCode, errorDto);
                        }
                        else
                        {
                            LastResult = new HttpEngineResponse<TResponse>(response.StatusCode, response.ReasonPhrase);
                        }
                    }
                    else
                    {
                        LastResult = new HttpEngineResponse<TResponse>(response.StatusCode, response.ReasonPhrase);
                    }
                }
            }
            catch (Exception ex)
            {
                // A parse failure keeps the original status code, so a 200 with bad JSON becomes
                // an invalid result with status 200.
                LogException("Http parsing response error", ex);
                // creo la invalid result
                LastResult = new HttpEngineResponse<TResponse>(response.StatusCode, ex.Message);
            }
        }

        /// <summary>
        /// Controlla autorizzazioni fallite
        /// </summary>
        /// <param name="lastResult"></param>
        private bool CheckAuthorizationFailed(HttpEngineResponse<TResponse> lastResult)
        {
            // Logout fires only when an authenticator is set and the check is enabled. The
            // parameter is ignored, and the shared LastResult is read.
            if (Authenticator != null && CheckAuthorizedFailed && !LastResult.IsValid && LastResult.IsUnauthorized)
            {
                // Hide wait dialog
                Engine.Service.DialogService.Instance.Loading.Hide(true);

                // Set before logout so the waiting caller's callback is skipped.
                LastResult.Redirected = true;

                // Auto logout
                Engine.AppEngine.Instance.AuthService.DoLogout(true);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Log you more detials, data output
        /// </summary>
        /// <param name="ticket"></param>
        /// <param name="json"></param>
        private void LoggerTraceOutputDataIf(string ticket, string json)
        {
            // Both payload traces are written only when running against localhost, whatever
            // DebugTraceOutput says.
            if (!Config.IsLocalhost)
                return;

            // get the JSON response as string
            Logger.Instance.Debug(() => $"[{ticket}] Output data length {json.Length} bytes");
            // This length counts characters, not encoded bytes.
            if (DebugTraceOutput)
            {
                Logger.Instance.Trace(() => $"[{ticket}] Output data: {json}");
                try
                {
                    if (!string.IsNullOrWhiteSpace(json))
                    {
                        var prettyJson = JToken.Parse(json).ToString(Formatting.Indented);
                        Logger.Instance.Trace(() => $"[{ticket}] \n{prettyJson}");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.Warn(() => $"[{ticket}] Error pretty json: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Raw input is always traced when on localhost; pretty printing is done only for
        /// application/json.
        /// </summary>
        private void LoggerTraceInputDataIf(string ticket, string json, string contentType)
        {
            if (!Config.IsLocalhost)
                return;

            // get the JSON response as string
            Logger.Instance.Trace(() => $"[{ticket}] Input data: {json}");
            try
            {
                if (!string.IsNullOrWhiteSpace(json))
                {
                    if (!"application/json".Equals(contentType, StringComparison.InvariantCultureIgnoreCase))
                        return;

                    var prettyJson = JToken.Parse(json).ToString(Formatting.Indented);
                    Logger.Instance.Trace(() => $"[{ticket}] \n{prettyJson}");
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Warn(() => $"[{ticket}] Error pretty json: {ex.Message}");
            }
        }

        /// <summary>
        /// Log an Exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="e"></param>
        private void LogException(string message, Exception e)
        {
            Logger.Instance.Error(() => $"{message}: {e.Message}", e, false);
        }

        /// <summary>
        /// Log error
        /// </summary>
        private void LogLastError()
        {
            // Valid and Unauthorized are shown only when false; the Unauthorized line is omitted
            // for a 401.
            var message = "Http request complete with error:";
            message += $"\nUrl: {Uri}";
            message += $"\nStatus: {(int)LastResult.StatusCode} - {LastResult.StatusCode}";
            message += $"\nMessage: {LastResult.Message}";
            if (!LastResult.IsValid)
            {
                message += $"\nValid: {LastResult.IsValid}";
            }
            if (!LastResult.IsUnauthorized)
            {
                message += $"\nUnauthorized: {LastResult.IsUnauthorized}";
            }
            if (LastResult.ErrorType > 0)
            {
                message += $"\nType: {LastResult.ErrorType}";
            }
            if (LastResult.StackTrace != null && LastResult.StackTrace.Count() > 0)
            {
                // This prints the array's type name, not its entries.
                message += string.Format("\nStackTrace: {0}", LastResult.StackTrace);
            }
            message += "\n";

            Logger.Instance.Error(() => message, false);
        }
    }
}
