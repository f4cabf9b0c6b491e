using MobileFramework.Configuration.Module;
using MobileFramework.Core.StandardPage;
using MobileFramework.Engine.Picture;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobileFramework.Engine.Module
{
    /// <summary>
    /// A module of the app: it owns a root page and the options it is opened with
    /// (AppModuleBase, LogoutModuleBase).
    /// </summary>
    public interface IAppModule
    {
        string Name { get; }
        IPicture Picture { get; set; }
        AppModuleOptions ModuleOptions { get; set; }
        AppModuleConfig GetModuleConfig(string dafaultNamespace);
        Page OpenRootPage();
        void DisposeRootPage();
        bool ForceNavigationIfMainPage { get; }
        AppModuleStarter ModuleStarter { get; }
    }

    public interface ILogoutServiceDescriptor : IPictureServiceDescriptor { }

    public interface IPasswordChangeServiceDescriptor : IPictureServiceDescriptor { }

    public interface IAppInformationService : IAppModule
    {
        ImageSource LogoAppImageSource { get; }
        ImageSource[] LogoVendorImageSource { get; }
        int EasterEggTapCount { get; }
        Color ActionIconColor { get; }
        void EasterEggEvent(InfoAppViewModel vm, bool value);
    }

    public interface ISettingsService : IAppModule
    {
        bool OnlyAnonymous { get; }
    }

    public interface ILogoutModule : IAppModule
    {
        void DoLogout(bool force = false);
    }

    public interface IPasswordChangeModule : IAppModule
    {
        Action CompleteWithSuccessAction { get; }
        void SetCompleteWithSuccessAction(Action action);
    }

    public interface IPrivacyDisclaimerService : IAppModule
    {
        string SourcerUrl { get; }
    }

    /// <summary>
    /// A module whose root page cannot be opened while LockRootPageOpen is true.
    /// </summary>
    public interface ILockRootPageOpen
    {
        bool LockRootPageOpen { get; }
    }

    /// <summary>
    /// A root page told, on a background task, that its module opened it.
    /// </summary>
    public interface IServiceRootPage
    {
        Task OnOpenAsync(AppModuleOptions options, IAppModule module);
    }

    /// <summary>
    /// A child page told, on a background task, that it was pushed.
    /// </summary>
    public interface IWithOpenAsyncPage
    {
        Task OnOpenAsync();
    }

    /// <summary>
    /// A module opened as a modal that hands a result back through ServiceResponse.
    /// </summary>
    public interface IWithResponseService<TResult>
    {
        Action<TResult> ServiceResponse { get; set; }
    }
}
