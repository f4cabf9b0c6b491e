/*
 * View model for the settings page: a bindable flag, set true by the page's constructor, and a
 * command that opens the application settings.
 */
using MobileFramework.Core.ViewModel;
using MobileFramework.Engine;
using MobileFramework.Engine.Service;
using Xamarin.Forms;

namespace MobileFramework.Core.StandardPage.Settings
{
    public class SettingsViewModel : ContentPageViewModelBase<SettingsPage>
    {
        public SettingsViewModel(SettingsPage page) : base(page)
        {
        }

        public void InitOpenAppSettings()
        {
            IsShowAppSettings = true;
        }

        public bool IsShowAppSettings
        {
            get => BindingGet<bool>();
            // Both marks the value dirty and raises change notification for this property.
            set { BindingSetAndDirty(value); OnPropertyChanged(); }
        }

        public Command OpenSettingsCommand => BindedCommand(() =>
        {
            // The launch call is posted to the main thread instead of running inline in the
            // command.
            AppEngine.BeginInvokeOnMainThread(() =>
            {
                LaunchService.Instance.ApplicationSettings();
            });
        });
    }
}
