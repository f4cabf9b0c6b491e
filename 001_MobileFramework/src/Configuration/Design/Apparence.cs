/*
 * Enumerates appearance choices; Undefined is member zero, so default(Apparence) is Undefined.
 */
namespace MobileFramework.Configuration.Design;

public enum Apparence
{
    Undefined,
    System,
    Light,
    Dark
}
