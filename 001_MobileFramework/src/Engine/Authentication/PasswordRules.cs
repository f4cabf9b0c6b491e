/*
 * A password policy whose defaults apply until they are overwritten: 8 to 18 characters, with
 * lower case, upper case, a number and a special character all required.
 */
namespace MobileFramework.Engine.Authentication
{
    public class PasswordRules
    {
        public int LastDifferent { get; set; } = 5;
        public bool LowerCaseMandatory { get; set; } = true;
        public int MaxLength { get; set; } = 18;
        public int MinLength { get; set; } = 8;
        public bool NumberMandatory { get; set; } = true;
        public bool SpecialCharMandatory { get; set; } = true;
        public bool UpperCaseMandatory { get; set; } = true;
    }
}
