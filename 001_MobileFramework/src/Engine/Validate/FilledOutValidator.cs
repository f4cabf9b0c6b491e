using MobileFramework.Core.Utility.Binder;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileFramework.Validate
{
    /// <summary>
    /// Collects the fields a page needs; Validate is true only when every field holds a value. The
    /// getters are read at each Validate, so the current values count.
    /// </summary>
    public class FilledOutValidator
    {
        private readonly List<Func<object>> properties = new List<Func<object>>();

        public FilledOutValidator Add(Func<object> property)
        {
            properties.Add(property);
            return this;
        }

        public bool Validate()
        {
            return properties.All(property => IsFilledOut(property()));
        }

        /// <summary>
        /// Null and blank text are empty; a binder is filled when it holds a selection or a value;
        /// any other non-null value is filled.
        /// </summary>
        private static bool IsFilledOut(object value)
        {
            switch (value)
            {
                case null:
                    return false;
                case string text:
                    return !string.IsNullOrWhiteSpace(text);
                case IActionSheetBinder actionSheet:
                    return actionSheet.IsSelected;
                case DateTimePromptBinder dateTimePrompt:
                    return !dateTimePrompt.IsEmpty;
                case BinderBase binder:
                    return binder.HasValue;
                default:
                    return true;
            }
        }
    }
}
