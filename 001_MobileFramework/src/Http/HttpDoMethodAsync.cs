namespace MobileFramework.Http
{
    /// <summary>
    /// The http verb HttpRestRequest sends.
    /// </summary>
    public enum HttpDoMethodAsync
    {
        GET,
        POST,
        PUT,
        PATCH,
        DELETE
    }
}
