using MobileFramework.Engine.Module;
using System;

namespace MobileFramework.Engine.Picture
{
    /// <summary>
    /// An icon or image; ResourceType says which PictureBase subclass it is.
    /// </summary>
    public interface IPicture
    {
        ResourceType ResourceType { get; }
    }

    /// <summary>
    /// Marker of the pictures that give an ImageSource.
    /// </summary>
    public interface IImageSource
    {
    }

    public enum ResourceType
    {
        FromAppResource,
        FromLocalResource,
        FromFont,
        FromFile,
        FromUrl,
        Image,
        Source
    }

    /// <summary>
    /// Names a module and builds it on demand.
    /// </summary>
    public interface IServiceDescriptor
    {
        string Name { get; }
        Func<IAppModule> Service { get; }
    }

    public interface IPictureServiceDescriptor : IServiceDescriptor
    {
        Func<IPicture> Picture { get; set; }
    }
}
