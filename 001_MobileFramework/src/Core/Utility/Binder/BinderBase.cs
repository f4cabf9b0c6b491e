/*
 * Base for text-entry binders that pairs an editable Text with a validity flag maintained by
 * subclasses. Setting Text first hands the value to the subclass's OnTextChange, which is where
 * IsValid is expected to be updated, and only then raises the change for Text. IsAlertVisible is
 * derived from IsEnabled and IsValid. AlertToastCommand shows AlertToastMessage as a three-second
 * toast on the main thread.
 */
using System;
using System.Runtime.CompilerServices;
using MobileFramework.Core.ViewModel;
using MobileFramework.Engine;
using MobileFramework.Engine.Service;
using MobileFramework.Log;
using Xamarin.Forms;

namespace MobileFramework.Core.Utility.Binder
{
    public abstract class BinderBase : ViewModelBase
    {
        private string _text;
        private bool _valid;

        /// <summary>
        /// Called on every Text assignment, including null or a repeated value, before the Text
        /// change notification is raised.
        /// </summary>
        protected abstract void OnTextChange(string text);

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                OnTextChange(value);
                OnPropertyChanged(nameof(Text));
            }
        }

        public bool IsValid
        {
            get
            {
                return _valid;
            }
            protected set
            {
                _valid = value;
                OnPropertyChanged(nameof(IsValid));
                // IsAlertVisible has no backing field, so its change must be raised whenever
                // IsValid changes.
                OnPropertyChanged(nameof(IsAlertVisible));
            }
        }

        /// <summary>
        /// An invalid value raises no alert while the binder is disabled.
        /// </summary>
        public bool IsAlertVisible => IsEnabled && !IsValid;

        public bool IsEnabled
        {
            get => this.BindingGet<bool>();
            set
            {
                this.BindingSet(value);
                OnPropertyChanged(nameof(IsEnabled));
                OnPropertyChanged(nameof(IsAlertVisible));
            }
        }

        public string Placeholder
        {
            get => this.BindingGet<string>();
            set => this.BindingSet(value);
        }

        public Func<string> AlertToastMessage { private get; set; }
        public Command AlertToastCommand
        {
            get
            {
                return BindedCommand(() =>
                {
                    // The enabled check is made on tap. A null or whitespace message produces no
                    // toast, and any failure while building or showing it is logged, not rethrown.
                    if (!IsEnabled)
                        return;

                    AppEngine.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            string toastText = AlertToastMessage?.Invoke();
                            if (string.IsNullOrWhiteSpace(toastText))
                                return;

                            DialogService.Instance.Toast.Show(toastText, TimeSpan.FromSeconds(3));
                        }
                        catch (Exception exception)
                        {
                            logger.Action((log) =>
                            {
                                log.Error(() => $"Error in open toast", exception, true);
                                log.TrackAzureError(() => $"Error in open toast", exception);
                                log.TrackAnalyticsError(() => $"Error in open toast", exception);
                            });
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Whitespace-only text counts as no value; subclasses may override this.
        /// </summary>
        public virtual bool HasValue => !string.IsNullOrWhiteSpace(Text);
    }
}
