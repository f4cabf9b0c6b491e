/*
 * Three source kinds; File is zero, so it is the default value.
 */
namespace MobileFramework.Core.Renderer;

public enum UriType
{
    File,
    Assets,
    Uri
}
