/*
 * Base for picture descriptors: each subclass fixes its ResourceType, and Parse picks a subclass
 * from a resource string.
 */
using System;

namespace MobileFramework.Engine.Picture
{
    public abstract class PictureBase : IPicture
    {
        public ResourceType ResourceType { get; private set; }

        public PictureBase(ResourceType resourceType)
        {
            this.ResourceType = resourceType;
        }

        /// <summary>
        /// Blank or whitespace gives a DummyPicture. A prefix of http in any case, which includes
        /// https, gives a URL picture, and anything else is treated as an app resource name.
        /// </summary>
        public static IPicture Parse(string resourceName)
        {
            if (string.IsNullOrWhiteSpace(resourceName))
            {
                return new DummyPicture();
            }
            else if (resourceName.ToLower().StartsWith("http"))
            {
                return new PictureFromUrl(resourceName);
            }
            else
            {
                return new PictureFromAppResource(resourceName);
            }
        }
    }
}
