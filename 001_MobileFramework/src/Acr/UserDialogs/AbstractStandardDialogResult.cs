/*
 * Base class for dialog results: it pairs an Ok flag with a typed value, and both are fixed at
 * construction.
 */
namespace Acr.UserDialogs
{

    public abstract class AbstractStandardDialogResult<T> : IStandardDialogResult<T>
    {
        protected AbstractStandardDialogResult(bool ok, T value)
        {
            this.Ok = ok;
            this.Value = value;
        }


        public bool Ok { get; }
        public T Value { get; }
    }
}
