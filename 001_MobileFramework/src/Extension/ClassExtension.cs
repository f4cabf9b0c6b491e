/*
 * Reflection helper that compares a named instance method's declaring type with the given type.
 */
using System;

namespace MobileFramework.Extension
{
    public static class ClassExtension
    {
        public static bool IsVirtual<T>(this T obj, string methodName)
        {
            return IsVirtual(obj.GetType(), methodName);
        }

        public static bool IsVirtual(Type type, string methodName)
        {
            var method = type.GetMethod(methodName,
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.Public);
            // True when the method is inherited from a base type, and also when no method is
            // found, because null differs from type.
            return method?.DeclaringType != type;
        }
    }
}
