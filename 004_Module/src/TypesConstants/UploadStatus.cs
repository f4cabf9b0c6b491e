/*
 * Upload states, with UNKNOWN at zero as the enum default.
 */
namespace Module.TypesConstants
{
    public enum UploadStatus
    {
        UNKNOWN = 0,
        LOCAL = 1,
        READY = 2,
        REMOTE = 3,
        ERROR = 4,
    }
}
