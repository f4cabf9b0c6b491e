/*
 * Describes a picture embedded in a given assembly under a namespace. It is resolved through
 * Support.GetImageFromModuleResource from those two and the resource name.
 */
using static MobileFramework.Configuration.Designer;
using System;
using System.Reflection;
using Xamarin.Forms;

namespace MobileFramework.Engine.Picture
{
    public class PictureFromLocalResource : PictureBase, IImageSource
    {
        public readonly Assembly Assembly;
        public readonly string Namespace;
        public readonly string ResourceName;

        public PictureFromLocalResource(string resourceName, Assembly assembly, string _namespace) : base(ResourceType.FromLocalResource)
        {
            this.Assembly = assembly;
            this.Namespace = _namespace;
            this.ResourceName = resourceName;
        }

        /// <summary>
        /// Takes the assembly and namespace from a type, so a caller can point at resources that
        /// live beside that type.
        /// </summary>
        public PictureFromLocalResource(string resourceName, Type typeofLocalResources) : base(ResourceType.FromLocalResource)
        {
            this.Assembly = typeofLocalResources.Assembly;
            this.Namespace = typeofLocalResources.Namespace;
            this.ResourceName = resourceName;
        }

        // IImageSource
        public ImageSource GetImageSource
        {
            get
            {
                // Passes namespace, name and assembly on every read, with nothing cached.
                return Support.GetImageFromModuleResource(this.Namespace, this.ResourceName, this.Assembly);
            }
        }
    }
}
