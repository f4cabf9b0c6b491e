/*
 * View model for the theme display page, holding a half-width size, a date prompt binder and a
 * toggle. Setting the toggle also updates the status label and the button enabled state.
 */
using System;

using MobileFramework.Core.ViewModel;
using MobileFramework.Core.Utility.Binder;

using static MobileFramework.Engine.Service.DeviceService;
using MobileFramework.Localization;

namespace MobileFramework.Core.Bootcamp
{
    public class ThemeDisplayDataViewModel : ContentPageViewModelBase<ThemeDisplayDataPage>
    {
        public ThemeDisplayDataViewModel(ThemeDisplayDataPage page) : base(page)
        {
            // For example, a drawable grid width of 360 gives a WidthRequest of 180.
            WidthRequest = Instance.Display.DrawableGridWidth / 2;


            // The prompt allows dates from 1 December of the previous year up to today, so in year
            // Y the earliest choice is 1 December of Y-1.
            DateTimeComponent = new DateTimePromptBinder()
            {
                MinimumDate = new DateTime(DateTime.Now.Year - 1, 12, 1),
                MaximumDate = DateTime.Now.Date,

                Title = I18n.Translate("LABEL_BOOTCAMP_UserDialogsDateTimePromptBinder"),
                Placeholder = "Placeholder...",
                IsEnabled = true,

                OnBeforeClick = (args) =>
                {
                    // Returns true every time, with no extra check before the click goes ahead.
                    return true;
                }
            };

            // Passes through the setter, so ToggleLabelStatus starts as "ON" and ButtonEnabled
            // starts as true.
            ToggleValue = true;
        }

        protected override void OnDispose()
        {

        }



        public double WidthRequest
        {
            get { return this.BindingGet<double>(); }
            set { this.BindingSetAndDirty<double>(value); OnPropertyChanged(); }
        }

        public DateTimePromptBinder DateTimeComponent { get; set; }


        /// <summary>
        /// The value itself is stored first, and then the two dependent properties are updated,
        /// each raising its own change notification.
        /// </summary>
        public bool ToggleValue
        {
            get { return this.BindingGet<bool>(); }
            set {

                this.BindingSetAndDirty<bool>(value);
                
                // Maps true to "ON" and false to "OFF", and the button is enabled only while the
                // toggle is on.
                ToggleLabelStatus = value ? "ON" : "OFF";
                ButtonEnabled = value;
                OnPropertyChanged();
            }
        }

        public string ToggleLabelStatus
        {
            get { return this.BindingGet<string>(); }
            set { this.BindingSetAndDirty<string>(value); OnPropertyChanged(); }
        }

        public bool ButtonEnabled
        {
            get { return this.BindingGet<bool>(); }
            set { this.BindingSetAndDirty<bool>(value); OnPropertyChanged(); }
        }
    }
}
