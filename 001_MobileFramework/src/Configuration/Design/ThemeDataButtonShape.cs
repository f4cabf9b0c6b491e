/*
 * Lists three button shapes; Landscape has value zero and is therefore the default.
 */
namespace MobileFramework.Configuration.Design;

public enum ThemeDataButtonShape
{
    Landscape,
    Square,
    SquareOversize
}
