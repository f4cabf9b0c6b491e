/*
 * Adds to InfoAppViewModel a byte-array property whose assignments go through the base class's Set
 * helper with the backing field passed by reference.
 */
using MobileFramework.Core.AppDependency;
using MobileFramework.Core.AppInfo;
using MobileFramework.Core.Helpers.Resource;
using MobileFramework.Core.Interfaces;
using MobileFramework.Core.Services;
using MobileFramework.Core.Services.Audio;
using MobileFramework.Core.Services.Navigation;
using MobileFramework.Core.Services.Popup;
using MobileFramework.Core.Services.Server;
using MobileFramework.Core.ViewModels;
using MvvmHelpers;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileFramework.Core.StandardPage
{
    public partial class InfoAppViewModel : ViewModelBase
    {
        #region Audio Auth

        byte[] _audioAuth;
        /// <summary>
        /// The getter hands out the stored array itself, so changing its elements bypasses Set
        /// entirely.
        /// </summary>
        public byte[] AudioAuth { get => _audioAuth; set => Set(ref _audioAuth, value); }

        #endregion
    }
}
