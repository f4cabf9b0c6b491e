/*
 * Backs the cache settings panel with bindable flags and one command that resets all stored
 * last-update markers through the dictionary database context. A successful reset turns off the
 * real reset button flag and turns on a second fake-button flag. A failure is logged and shown to
 * the user as an alert.
 */
using System;
using Xamarin.Forms;
using MobileFramework.Database.EntityService;
using MobileFramework.Engine;
using MobileFramework.Engine.Service;
using MobileFramework.Localization;
using MobileFramework.Log;
using MobileFramework.Core.ViewModel;

namespace MobileFramework.Core.StandardPage.Settings{
    public class CacheSetupViewModel : SetupViewModelBase<CacheSetupView>{
        public CacheSetupViewModel(CacheSetupView content) : base(content){
            Title = I18n.Translate("TITLE_SETTINGS_CACHE");
            ShowPanel = true;
            // Only the real reset button is enabled here; the fake-button flag is not set until a
            // reset succeeds.
            IsCacheResetLastUpdateButtonEnabled = true;
        }
        // <<=== EVENT / SLOT ==>> //
        public override void OnPanelShow(){ }
        /// <summary>
        /// These lifecycle overrides have no work to do for this panel.
        /// </summary>
        public override void OnAppearingAction(){ }
        public override void OnDisappearingAction(){ }
        // <<=== BINDING ==>> //
        public bool ShowCachePanel{
            get{ return BindingGet<bool>(); }
            set{
                // Each setter stores the value through BindingSetAndDirty and then raises a
                // property change notification so the bound controls refresh.
                BindingSetAndDirty(value);
                OnPropertyChanged();
            }
        }
        public bool IsCacheResetLastUpdateButtonEnabled{
            get{ return BindingGet<bool>(); }
            set{
                BindingSetAndDirty(value);
                OnPropertyChanged();
            }
        }
        public bool IsCacheResetLastUpdateFakeButtonEnabled{
            get{ return BindingGet<bool>(); }
            set{
                BindingSetAndDirty(value);
                OnPropertyChanged();
            }
        }
        // <<=== COMMAND ==>> //
        public Command CacheResetLastUpdateCommand{
            get{
                return BindedCommand(() => {
                    try{
                        appEngine.DatabaseContextCollection.AppController.DictionaryContext(service => {
                            service.ResetAllLastUpdate();
                        });
                        // These flags change only after ResetAllLastUpdate returns without
                        // throwing; if it throws, both keep their current values.
                        IsCacheResetLastUpdateButtonEnabled = false;
                        IsCacheResetLastUpdateFakeButtonEnabled = true;
                    }
                    catch (Exception exception){
                        MobileFramework.Log.Logger.Instance.Error(() => { return "Error in cache reset"; }, exception);
                        DialogService.Instance.Alert(Title, I18n.Translate("MESSAGE_RESET_CACHE_EXCEPTION"));
                    }
                });
            }
        }
    }
}
