/*
 * Null-tolerant string helpers for cutting a string to a length and upper-casing its first
 * character.
 */
namespace MobileFramework.Extension
{
    public static class StringExtension
    {
        public static string Truncate(this string input, int max)
        {
            // Null stays null; for example, "abcdef" with max 3 gives "abc".
            return input?.Length > max ? input.Substring(0, max) : input;
        }

        public static string ToUpperFirst(this string input)
        {
            switch (input)
            {
                case null:
                    return null;
                case "":
                    return "";
                default:
                    // ToUpper uses the current culture.
                    return input[0].ToString().ToUpper() + input.Substring(1);
            }
        }
    }
}
