/*
 * Mutable flag handed to the before-login, before-validate and before-logout hooks, which may set
 * Cancel.
 */
namespace MobileFramework.Engine
{
    public class CancelToken
    {
        public bool Cancel { get; set; }
    }
}
