/*
 * Six value kinds; String is zero and is therefore the default.
 */
namespace MobileFramework.Database.Entity.v2;

public enum DictionaryEnum
{
    String,
    Int,
    Decimal,
    Bool,
    DateTime,
    DateTimeUTC
}
