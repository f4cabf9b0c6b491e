/*
 * Backs a date and/or time picker field with bindable state. SelectorType decides which selectors
 * are shown. SelectDateCommand and SelectTimeCommand open a DialogService prompt, merge the picked
 * part with the current DateTime, and pass the result to Select. Select sets DateTime, DataLabel
 * and the placeholder and data visibility flags, then optionally calls OnSelect. Reset returns the
 * field to its empty state. When a parent view model is given, changes to DateTime can mark that
 * parent dirty.
 */
using System;
using MobileFramework.Engine.Service;
using MobileFramework.Core.ViewModel;
using MobileFramework.Localization;
namespace MobileFramework.Core.Utility.Binder
{
    public class DateTimePromptBinder : ViewModelBase
    {
        public readonly ViewModelBase ParentViewModel;

        public DateTimePromptBinder(ViewModelBase viewModel = null)
        {
            // Set defaults
            IsCancellable = true;
            IsDataVisible = false;
            IsPlaceholderVisible = true;
            Format = "g";
            IsEnabled = true;
            IsEmpty = true;
            ZeroTimeIfNotValue = false;
            ParentViewModel = viewModel;
            // Dirty tracking, and passing it on to the parent, is on only when a parent view model
            // was supplied; callers can still change it later.
            DirtyEnabled = viewModel != null;
            SelectorType = PromptSelectorType.OnlyDateSelector;
            // These texts are used only by the time prompt; the date prompt translates its own
            // button texts when it opens.
            TextConfirm = I18n.Translate("BUTTON_CONFIRM");
            TextCancel = I18n.Translate("BUTTON_CLOSE");
        }

        public Boolean DirtyEnabled { get; set; }

        public Boolean IsEnabled
        {
            get => BindingGet<Boolean>(nameof(IsEnabled));
            set
            {
                BindingSet<Boolean>(value);
                // IsPlaceholderVisible's getter depends on IsEnabled, so its change notice is
                // raised here as well.
                OnPropertyChanged(nameof(IsPlaceholderVisible));
            }
        }

        public Boolean IsEmpty
        {
            get => BindingGet<Boolean>();
            private set => BindingSet<Boolean>(value);
        }

        public enum PromptSelectorType
        {
            Undefined,
            OnlyDateSelector,
            OnlyTimeSelector,
            DateTimeSelector,
        }
        public Boolean IsDataVisible
        {
            get => BindingGet<Boolean>();
            set => BindingSet<Boolean>(value);
        }
        public String DataLabel
        {
            get => BindingGet<String>();
            set => BindingSet<String>(value);
        }
        public Boolean IsPlaceholderVisible
        {
            // The placeholder is reported as visible only if its stored flag is set and the field
            // is enabled, so a disabled field never shows it.
            get => BindingGet<Boolean>() && IsEnabled;
            set => BindingSet<Boolean>(value);
        }
        public String Placeholder
        {
            get => BindingGet<String>();
            set => BindingSet<String>(value);
        }

        public PromptSelectorType SelectorType
        {
            get => BindingGet<PromptSelectorType>();
            set
            {
                BindingSet(value);
                // Both flags are derived from the selector type: DateTimeSelector turns both on,
                // OnlyTimeSelector turns on only the time flag, and Undefined turns both off.
                this.ShowDateSelector = value == PromptSelectorType.DateTimeSelector || value == PromptSelectorType.OnlyDateSelector;
                this.ShowTimeSelector = value == PromptSelectorType.DateTimeSelector || value == PromptSelectorType.OnlyTimeSelector;
            }
        }

        /// <summary>
        /// Mostra la modalità per la selezione della data
        /// </summary>
        /// <value><c>true</c> se mostra la modale della Data</value>
        public Boolean ShowDateSelector
        {
            get => BindingGet<Boolean>();
            private set => BindingSet<Boolean>(value);
        }

        /// <summary>
        /// Mostra la modalità per la selezione della ora (ed i minuti)
        /// </summary>
        /// <value><c>true</c> se mostra la modale dell'Ora</value>
        public Boolean ShowTimeSelector
        {
            get => BindingGet<Boolean>();
            private set => BindingSet<Boolean>(value);
        }

        /// <summary>
        /// Rappresenta il formato della stringa quando si riporta sulla label il valore
        /// Default: "g"
        /// Se anche il formato impostato fosse sbagliato, il sistema casca nel default
        /// della property
        /// </summary>
        public String Format { get; set; }

        public DateTime? DateTime
        {
            get => BindingGet<DateTime?>();
            private set
            {
                // With dirty tracking on, the value is stored through the dirty-checking path, and
                // the parent is flagged only once this binder reports itself dirty.
                if (DirtyEnabled)
                {
                    BindingSetAndDirty(value);
                    if (this.ParentViewModel != null && IsBindingDirty) this.ParentViewModel.BindingDirty(true);
                }
                else BindingSet(value);

                // IsEmpty is recomputed on every assignment, so setting null (as Reset does) makes
                // it true.
                IsEmpty = !value.HasValue;
                OnPropertyChanged();
            }
        }

        public Boolean ZeroTimeIfNotValue
        {
            get => BindingGet<Boolean>();
            set
            {
                // This setter also goes through the dirty-checking path. The flag only affects how
                // a picked date gets its time when no value exists yet.
                BindingSetAndDirty(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Applies an initial value without raising OnSelect. A null input leaves the state
        /// unchanged and is returned as is.
        /// </summary>
        public DateTime? Default(DateTime? value)
        {
            if (!value.HasValue) return value;

            Select(value.Value, false);
            return value;
        }

        /// <summary>
        /// A null value is ignored rather than clearing the field; use Reset to clear.
        /// </summary>
        public void Select(DateTime? value, Boolean riseEvent = false)
        {
            if (!value.HasValue) return;
            Select(value.Value, riseEvent);
        }

        public Boolean IsCancellable
        {
            get => BindingGet<Boolean>();
            set => BindingSet<Boolean>(value);
        }
        public DateTime? MinimumDate { private get; set; }
        public DateTime? MaximumDate { private get; set; }

        public Int32? MinimumMinutesTimeOfDay { private get; set; }
        public Int32? MaximumMinutesTimeOfDay { private get; set; }

        public String TextConfirm { private get; set; }
        public String TextCancel { private get; set; }
        public String Message { private get; set; }

        public Boolean Use24HourClock { private get; set; }
        public Action<DateTime> OnSelect { private get; set; }

        // Se restituisce false, l'azione non si esegue
        public Func<Xamarin.Forms.Command,Boolean> OnBeforeClick
        {
            get;
            set;
        }

        public Xamarin.Forms.Command SelectDateCommand => BindedCommand(() =>
        {
            if (!IsEnabled) return;
            // If OnBeforeClick is not set, the prompt opens; if it returns false, the click is
            // dropped.
            if( !(OnBeforeClick?.Invoke(this.SelectDateCommand) ?? true) ) return;

            DialogService.Instance.DatePrompt(config =>
            {
                config.IsCancellable = IsCancellable;
                config.MinimumDate = MinimumDate;
                config.MaximumDate = MaximumDate;
                config.SelectedDate = DateTime;
                config.Title = this.Title;
                config.OkText = I18n.Translate("BUTTON_CONFIRM");
                config.CancelText = I18n.Translate("BUTTON_CLOSE");
                config.OnAction = result =>
                {
                    if (result.Ok)
                    {
                        var sdate = result.SelectedDate;
                        // The picked day keeps the time of an existing value (for example
                        // 10:30:15). With no existing value, the time is midnight when
                        // ZeroTimeIfNotValue is set, and the current clock time otherwise.
                        var dt = (this.DateTime.HasValue) ?
                            new DateTime(sdate.Year, sdate.Month, sdate.Day, this.DateTime.Value.Hour, this.DateTime.Value.Minute, this.DateTime.Value.Second) :
                            (this.ZeroTimeIfNotValue) ? 
                                new DateTime(sdate.Year, sdate.Month, sdate.Day, 0, 0, 0) :
                                new DateTime(sdate.Year, sdate.Month, sdate.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);
                        Select(dt, true);
                    }
                };
            });
        });

        public Xamarin.Forms.Command SelectTimeCommand => BindedCommand(() =>
        {
            if (!IsEnabled) return;
            if( !(OnBeforeClick?.Invoke(this.SelectTimeCommand) ?? true) ) return;

            DialogService.Instance.TimePrompt(config =>
            {

                config.IsCancellable = IsCancellable;
                config.MinimumMinutesTimeOfDay = MinimumMinutesTimeOfDay;
                config.MaximumMinutesTimeOfDay = MaximumMinutesTimeOfDay;
                config.SelectedTime = DateTime?.TimeOfDay;
                config.Title = this.Title;
                config.OkText = this.TextConfirm;
                config.CancelText = this.TextCancel;
                config.Use24HourClock = Use24HourClock;
                config.OnAction = result =>
                {
                    if (result.Ok)
                    {
                        var stime = result.SelectedTime;
                        // With no current value, the picked time is put on today's date; otherwise
                        // the existing date is kept and only hours, minutes and seconds change.
                        var dt = DateTime ?? System.DateTime.Now;
                        dt = new DateTime(dt.Year, dt.Month, dt.Day, stime.Hours, stime.Minutes, stime.Seconds);
                        Select(dt, true);
                    }
                };
                config.Use24HourClock = true;
            });
        });
        
        public Xamarin.Forms.Command CancelCommand => BindedCommand(() =>
        {
            if (!IsEnabled) return;
            // Clearing goes through Reset, so it is blocked, like the pickers, while the field is
            // disabled.
            Reset();
        }); 



        /// <summary>
        /// Clearing DateTime also sets IsEmpty, and with dirty tracking on it can mark the parent
        /// dirty.
        /// </summary>
        public void Reset()
        {
            DateTime = null;
            DataLabel = "";
            IsPlaceholderVisible = true; IsDataVisible = false;
        }

        /// <summary>
        /// Every path that sets a value ends here, so the label, visibility flags and OnSelect stay
        /// in step with DateTime.
        /// </summary>
        internal void Select( DateTime value, Boolean riseEvent = true)
        {
            DateTime = value;
            // The label is built with Format; the default "g" gives the general short date and
            // time pattern of the current culture.
            DataLabel = DateTime?.ToString(Format);
            IsPlaceholderVisible = false; IsDataVisible = true;
            if(riseEvent) OnSelect?.Invoke(value);
        }
    }
}
