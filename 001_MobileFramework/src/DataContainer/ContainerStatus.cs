/*
 * Three container states; Empty is zero and is therefore the default value.
 */
namespace MobileFramework.DataContainer;

public enum ContainerStatus
{
    Empty,
    Ready,
    Error
}
