/*
 * Models a validation outcome in which Error is true only when a message factory was supplied. And
 * combines two outcomes so that a later error replaces the earlier response.
 */
using System;

namespace MobileFramework.Engine.Utility
{
    public class CheckResponse
    {
        public readonly bool Error;
        public readonly Func<string> Message;
        public CheckResponse() { }

        public CheckResponse(Func<string> message) {
            Message = message;
            Error = true;
        }

    }

    public static class CheckResponseExtension
    {
        public static CheckResponse And(this CheckResponse before, CheckResponse after)
        {
            // ok.And(errA) returns errA, while errA.And(ok) keeps errA. When both are errors, the
            // later one wins.
            if (after.Error)
                return after;
            return before;
        }
        public static CheckResponse And(this CheckResponse before, Func<string> message)
        {
            if (message != null)
                return new CheckResponse(message);
            return before;
        }
    }
}
