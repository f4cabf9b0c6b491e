using MobileFramework.Configuration;
using MobileFramework.Engine.Authentication;
using System;
using System.Reflection;
using Xamarin.Forms;

namespace MobileFramework
{
    /// <summary>
    /// Placeholder images the framework ships as embedded resources
    /// ("MobileFramework.Resources.Images.&lt;name&gt;").
    /// </summary>
    public class DefaultResourceCatalogue
    {
        private static readonly Lazy<DefaultResourceCatalogue> lazy = new Lazy<DefaultResourceCatalogue>(() => new DefaultResourceCatalogue());

        public static DefaultResourceCatalogue Instance => lazy.Value;

        private DefaultResourceCatalogue() { }

        /// <summary> Shown in place of an image resource that is not found. </summary>
        public ImageSource ErrorPlaceholder => FromFramework("placeholder-error.png");

        /// <summary> Avatar for a profile without a picture, chosen by UserInfoStandard.Sex. </summary>
        public ImageSource ProfilePlaceholder(string sex)
        {
            if (UserInfoStandard.MALE.Equals(sex)) return FromFramework("profile-male.png");
            if (UserInfoStandard.FEMALE.Equals(sex)) return FromFramework("profile-female.png");
            return FromFramework("profile-anonymous.png");
        }

        private ImageSource FromFramework(string resourceName)
        {
            return Designer.Support.GetImageFromModuleResource("MobileFramework", resourceName, typeof(DefaultResourceCatalogue).GetTypeInfo().Assembly);
        }
    }
}
