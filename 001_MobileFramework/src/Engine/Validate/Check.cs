using MobileFramework.Core.Behavior;
using MobileFramework.Core.Utility.Binder;
using MobileFramework.Core.Utility.Pickers;
using MobileFramework.Log;
using MobileFramework.Utility;
using System;
using System.Text.RegularExpressions;

namespace MobileFramework.Engine.Validate
{
    /// <summary>
    /// Callback-style validation helpers. Each method tests a value and calls either the success
    /// action, often with the value trimmed, or the optional error action, and returns nothing.
    /// Value methods take values directly. Property methods read a named public property by
    /// reflection, and their error callbacks receive the property name so the caller can identify
    /// the failing field. Do, IsDecimal and IsInt catch and log exceptions from reflection, casts
    /// or the callbacks, while the other methods let them propagate.
    /// </summary>
    [Obsolete("Utilizzare FilledOutValidator")]
    public class Check
    {
        /// <summary>
        /// actionTrue is required. actionFalse is optional and skipped when null.
        /// </summary>
        public static void Is(bool condition, Action actionTrue, Action actionFalse = null)
        {
            if (condition)
            {
                actionTrue.Invoke();
            }
            else
            {
                actionFalse?.Invoke();
            }
        }
        public static bool IsInt(string value)
        {
            // Parses with the current culture and default integer styles: "12" and " -3 " pass,
            // while "1.5", "" and null fail.
            return int.TryParse(value, out int intValue);
        }
        public static bool IsDecimal(string value)
        {
            // Decimal separators follow the current culture, so "1,5" and "1.5" can differ between
            // devices.
            return decimal.TryParse(value, out decimal decimalValue);
        }

        public static class Value
        {
            public static void IsNotNullOrWhiteSpace(string value, Action<string> actionValue, Action actionError = null)
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // The success callback receives the trimmed text: "  abc " gives "abc".
                    actionValue.Invoke(value.Trim());
                }
                else
                {
                    actionError?.Invoke();
                }
            }

            public static void IsValidEmail(string value, Action<string> actionValue, Action actionError = null)
            {
                // Trimming happens before the regex match, so surrounding spaces do not make an
                // address fail.
                if (!string.IsNullOrWhiteSpace(value) && Regex.Match(value.Trim(), EntryEmailValidator.EmailRegex).Success)
                {
                    actionValue.Invoke(value.Trim());
                }
                else
                {
                    actionError?.Invoke();
                }
            }

            public static void IsValidDateTime(DateTime? value, Action<DateTime> actionValue)
            {
                // A null value skips the callback silently. There is no error callback here.
                if (value != null)
                {
                    actionValue.Invoke(value.Value);
                }
            }

            public static void IsTrue(bool value, Action<bool> actionValue, Action actionError = null)
            {
                if(value)
                {
                    // The success callback always receives true here, and false in IsFalse, so it
                    // carries no extra information.
                    actionValue.Invoke(value);
                }
                else
                {
                    actionError?.Invoke();
                }
            }
            public static void IsFalse(bool value, Action<bool> actionValue, Action actionError = null)
            {
                if (!value)
                {
                    actionValue.Invoke(value);
                }
                else
                {
                    actionError?.Invoke();
                }
            }

            [Obsolete()]
            public static void IsSelection<T>(ActionSheetBinder<T> userDialogsActionSheetBinder, Action<T> actionValue, Action actionError = null)
            {
                if(userDialogsActionSheetBinder.IsSelected)
                {
                    actionValue.Invoke(userDialogsActionSheetBinder.SelectedItem);
                }
                else
                {
                    actionError?.Invoke();
                }
            }

            [Obsolete()]
            public static void IsSelection<T>(PickerSupportBase<T> lista, int index, Action<T> actionValue)
            {
                // A negative index means nothing is selected. A null element at a valid index is
                // skipped the same way.
                if (index < 0) return;

                var selected = lista.SourceElementAt(index);
                if(selected != null)
                {
                    actionValue.Invoke(selected);
                }
            }

            [Obsolete()]
            public static void IsNotNullAndFormatRS3Framework(DateTime? value, Action<string> actionValue)
            {
                if (value != null)
                {
                    actionValue.Invoke(value.ToStringQuareRaFramework());
                }
            }
        }

        public static class Property
        {
            public static void IsNotNullOrWhiteSpace(object element, string propertyName, Action<string> actionValue, Action<string> actionError = null)
            {
                // GetProperty returns null for an unknown name, so the GetValue call then throws
                // NullReferenceException. A non-string property throws InvalidCastException.
                // Neither is caught.
                var value = (string)element.GetType().GetProperty(propertyName).GetValue(element, null);
                if (!string.IsNullOrWhiteSpace(value))
                {
                    actionValue.Invoke(value.Trim());
                }
                else
                {
                    actionError?.Invoke(propertyName);
                }
            }
            public static void Do<T>(object element, string propertyName, Func<T, bool> customCheck, Action<T> actionValue, Action<string> actionError = null)
            {
                try
                {
                    // The cast unboxes, so T must match the property type exactly. An int property
                    // read with T = long throws InvalidCastException, which is logged, and neither
                    // callback runs.
                    var value = (T)element.GetType().GetProperty(propertyName).GetValue(element, null);
                    if (customCheck(value))
                    {
                        actionValue.Invoke(value);
                    }                    
                    else
                    {
                        actionError?.Invoke(propertyName);
                    }
                }
                catch (Exception e) {
                    var logger = Logger.Instance;
                    logger.Error(() => "Error in Check.Do: " + e.Message, e, false);
                }                
            }
            public static void IsDecimal(object element, string propertyName, Func<decimal, bool> customCheck, Action<decimal> actionValue, Action<string> actionError = null)
            {
                try
                {
                    // The TryParse result is ignored. A null or unparseable string gives 0, and
                    // customCheck decides whether 0 counts as valid: "abc" leads to
                    // customCheck(0).
                    decimal.TryParse((string)element.GetType().GetProperty(propertyName).GetValue(element, null), out decimal value);
                    if (customCheck(value))
                    {
                        actionValue.Invoke(value);
                    }
                    else
                    {
                        actionError?.Invoke(propertyName);
                    }
                }
                catch (Exception e)
                {
                    var logger = Logger.Instance;
                    logger.Error(() => "Error in Check.IsDecimal: " + e.Message, e, false);
                }
            }

            public static void IsInt(object element, string propertyName, Func<int, bool> customCheck, Action<int> actionValue, Action<string> actionError = null)
            {
                try
                {
                    // As in IsDecimal: an unparseable or null string reaches customCheck as 0.
                    int.TryParse((string)element.GetType().GetProperty(propertyName).GetValue(element, null), out int value);
                    if (customCheck(value))
                    {
                        actionValue.Invoke(value);
                    }
                    else
                    {
                        actionError?.Invoke(propertyName);
                    }
                }
                catch (Exception e)
                {
                    var logger = Logger.Instance;
                    logger.Error(() => "Error in Check.IsInt: " + e.Message, e, false);
                }
            }

            [Obsolete("Use IsTrue")]
            public static void IsChecked(object element, string propertyName, Action<bool> actionValue, Action<string> actionError = null)
            {
                IsTrue(element, propertyName, actionValue, actionError);
            }

            public static void IsTrue(object element, string propertyName, Action<bool> actionValue, Action<string> actionError = null)
            {
                // The unboxing cast requires a bool property. A null nullable bool value throws
                // NullReferenceException here.
                var value = (bool)element.GetType().GetProperty(propertyName).GetValue(element, null);
                if (value)
                {
                    actionValue.Invoke(value);
                }
                else
                {
                    actionError?.Invoke(propertyName);
                }
            }

            public static void IsValidEmail(object element, string propertyName, Action<string> actionValue, Action<string> actionError = null)
            {
                var value = (string)element.GetType().GetProperty(propertyName).GetValue(element, null);
                if (!string.IsNullOrWhiteSpace(value) && Regex.Match(value.Trim(), EntryEmailValidator.EmailRegex).Success)
                {
                    actionValue.Invoke(value.Trim());
                }
                else
                {
                    actionError?.Invoke(propertyName);
                }
            }
            public static void IsSelection<T>(ActionSheetBinder<T> userDialogsActionSheetBinder, string propertyName, Action<T> actionValue, Action<string> actionError = null)
            {
                // propertyName is only passed to the error callback and is not read from any
                // object.
                if (userDialogsActionSheetBinder.IsSelected)
                {
                    actionValue.Invoke(userDialogsActionSheetBinder.SelectedItem);
                }
                else
                {
                    actionError?.Invoke(propertyName);
                }
            }

            public static void IsValidDateTime(DateTimePromptBinder deliveryDate, string propertyName, Action<DateTime> actionValue, Action<string> actionError = null)
            {
                // The binder's DateTime is nullable, and null counts as "not chosen".
                if (deliveryDate.DateTime != null)
                {
                    actionValue.Invoke(deliveryDate.DateTime.Value);
                }
                else
                {
                    actionError?.Invoke(propertyName);
                }
            }

            [Obsolete()]
            public static void IsValidDateTime(object element, string propertyName, Action<DateTime> actionValue, Action<string> actionError = null)
            {
                // The success callback always runs and actionError never does. A null property
                // value throws on the unboxing cast.
                var value = (DateTime)element.GetType().GetProperty(propertyName).GetValue(element, null);
                actionValue.Invoke(value);
            }

            [Obsolete()]
            public static void IsNotNullAndFormatRS3Framework(object element, string propertyName, Action<string> actionValue, Action<string> actionError = null)
            {
                var value = (DateTime)element.GetType().GetProperty(propertyName).GetValue(element, null);
                // The value is wrapped as a nullable only to match the extension's signature, and
                // it is never null here.
                actionValue.Invoke(((DateTime?)value).ToStringQuareRaFramework());
            }
        }
    }
}
