/*
 * Walks an exception's InnerException chain and returns the innermost exception, or null for null
 * input.
 */
using System;

namespace MobileFramework.Extension
{
    public static class ExceptionExtension
    {
        public static Exception LastInnerException<T>(this T e) where T : Exception
        {
            if (e == null) return e;
            Exception ex = e;
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            return ex;
        }
    }
}
