/*
 * Base for the app information module, registered under the fixed name in NAME, which the login
 * menu looks up to decide whether to show its info button. Subclasses supply the logos, easter egg
 * tap count and icon color; the parameterless constructor uses AppInformationPage as root, and
 * EasterEggEvent does nothing unless overridden.
 */
using System;
using MobileFramework.Core.StandardPage;
using Xamarin.Forms;

namespace MobileFramework.Engine.Module
{
    public abstract class AppInformationModuleBase : AppModuleBase, IAppInformationService
    {
        public static readonly string NAME = "sys-info";

        public abstract ImageSource LogoAppImageSource { get; }
        public abstract ImageSource[] LogoVendorImageSource { get; }
        public abstract int EasterEggTapCount { get; }
        public abstract Color ActionIconColor { get; }

        protected AppInformationModuleBase() : this(typeof(AppInformationPage), NAME) { }

        protected AppInformationModuleBase(Type rootType) : this(rootType, NAME) { }

        protected AppInformationModuleBase(Type rootType, string name) : base(rootType, name)
        {
        }

        #region IInfoAppCustomizer

        public virtual void EasterEggEvent(InfoAppViewModel vm, bool value) {
        }
    }
    #endregion
}
