/*
 * An immutable key/value pair for the placeholder row that the picker designers put first; only
 * Key is shown in the picker.
 */
namespace MobileFramework.Core.Utility.Pickers
{
    public class EmptyElement
    {
        public readonly string Key;
        public readonly string Value;

        public EmptyElement(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }

}
