/*
 * Two button sizes; Standard has value zero, which makes it the default.
 */
namespace MobileFramework.Configuration.Design;

public enum ThemeDataButtonSize
{
    Standard,
    Micro
}
