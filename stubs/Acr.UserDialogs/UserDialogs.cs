// Stands in for Acr.UserDialogs' UserDialogsImpl: dialogs through Xamarin.Forms pages, toasts and loading on the device screen.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    /// <summary>
    /// Alerts, confirms, action sheets and prompts are asked on the main thread through Application.Current.MainPage
    /// (DisplayAlert, DisplayActionSheet, DisplayPromptAsync); the answer goes to the config's action.
    /// Dates and times are typed in a prompt (yyyy-MM-dd, HH:mm or h:mm tt).
    /// </summary>
    public class UserDialogsImpl : IUserDialogs
    {
        const string DateFormat = "yyyy-MM-dd";
        static readonly string[] TimeFormats = { "HH:mm", "H:mm", "h:mm tt" };

        /// <summary>The Android library's top-activity factory (a Func&lt;Activity&gt; converts to this); pages need no activity here.</summary>
        public UserDialogsImpl(Func<object> topActivityFactory)
        {
        }

        static void Ask(Func<Page, Task> dialog) => MainThread.BeginInvokeOnMainThread(async () => await dialog(Application.Current.MainPage));

        public void Alert(AlertConfig config) => AlertAsync(config);

        /// <summary>A cancelled token ends the returned task; the alert itself stays until answered.</summary>
        public Task AlertAsync(AlertConfig config, CancellationToken cancelToken = default)
        {
            var done = new TaskCompletionSource<bool>();
            cancelToken.Register(() => done.TrySetCanceled());
            Ask(async page =>
            {
                await page.DisplayAlert(config.Title, config.Message, config.OkText);
                config.OnAction?.Invoke();
                done.TrySetResult(true);
            });
            return done.Task;
        }

        public void Confirm(ConfirmConfig config) => Ask(async page =>
        {
            var ok = await page.DisplayAlert(config.Title, config.Message, config.OkText, config.CancelText);
            config.OnAction?.Invoke(ok);
        });

        public void Prompt(PromptConfig config) => Ask(async page =>
        {
            var text = await page.DisplayPromptAsync(config.Title, config.Message, config.OkText, config.CancelText, config.Placeholder,
                keyboard: config.InputType == InputType.Name ? Keyboard.Text : Keyboard.Default);
            config.OnAction?.Invoke(new PromptResult(text != null, text ?? ""));
        });

        /// <summary>The message goes under the title; the chosen button's text picks its action.</summary>
        public void ActionSheet(ActionSheetConfig config) => Ask(async page =>
        {
            var title = string.Join("\n", new[] { config.Title, config.Message }.Where(t => !string.IsNullOrEmpty(t)));
            var answer = await page.DisplayActionSheet(title, config.Cancel?.Text, config.Destructive?.Text, config.Options.Select(o => o.Text).ToArray());
            var chosen = config.Options.Concat(new[] { config.Destructive, config.Cancel }).FirstOrDefault(o => o != null && answer != null && o.Text == answer);
            chosen?.Action?.Invoke();
        });

        /// <summary>An answer that is not a date counts as cancelled; one outside the range is moved to its nearest end.</summary>
        public void DatePrompt(DatePromptConfig config) => Ask(async page =>
        {
            var text = await page.DisplayPromptAsync(config.Title, Range(config.MinimumDate?.ToString(DateFormat, CultureInfo.InvariantCulture), config.MaximumDate?.ToString(DateFormat, CultureInfo.InvariantCulture)),
                config.OkText, config.CancelText, DateFormat, initialValue: config.SelectedDate?.ToString(DateFormat, CultureInfo.InvariantCulture) ?? "");
            var ok = DateTime.TryParseExact(text?.Trim(), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date);
            if (config.MinimumDate.HasValue && date < config.MinimumDate.Value.Date)
                date = config.MinimumDate.Value.Date;
            if (config.MaximumDate.HasValue && date > config.MaximumDate.Value.Date)
                date = config.MaximumDate.Value.Date;
            config.OnAction?.Invoke(new DatePromptResult(ok, date));
        });

        /// <summary>An answer that is not a time counts as cancelled; one outside the minutes of day allowed is moved to the nearest end.</summary>
        public void TimePrompt(TimePromptConfig config) => Ask(async page =>
        {
            var format = config.Use24HourClock ? "HH:mm" : "h:mm tt";
            string ToText(TimeSpan? time) => time.HasValue ? DateTime.Today.Add(time.Value).ToString(format, CultureInfo.InvariantCulture) : null;
            TimeSpan? Minutes(int? minutes) => minutes.HasValue ? TimeSpan.FromMinutes(minutes.Value) : null;
            var min = Minutes(config.MinimumMinutesTimeOfDay);
            var max = Minutes(config.MaximumMinutesTimeOfDay);
            var text = await page.DisplayPromptAsync(config.Title, Range(ToText(min), ToText(max)), config.OkText, config.CancelText, format,
                initialValue: ToText(config.SelectedTime) ?? "");
            var ok = DateTime.TryParseExact(text?.Trim(), TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var read);
            var time = read.TimeOfDay;
            if (min.HasValue && time < min.Value)
                time = min.Value;
            if (max.HasValue && time > max.Value)
                time = max.Value;
            config.OnAction?.Invoke(new TimePromptResult(ok, time));
        });

        static string Range(string from, string to) => from == null && to == null ? null : $"{from} - {to}";

        public IProgressDialog Progress(ProgressDialogConfig config) => new ProgressDialog(config.Title);

        public void Toast(ToastConfig config) => DeviceScreen.Output($"[toast] {config.Message}");

        /// <summary>The loading overlay: a line when it shows and one when it goes.</summary>
        class ProgressDialog : IProgressDialog
        {
            readonly string title;

            public ProgressDialog(string title) { this.title = title; }

            public bool IsShowing { get; private set; }

            public void Show()
            {
                if (IsShowing)
                    return;
                IsShowing = true;
                DeviceScreen.Output($"[loading] {title}");
            }

            public void Hide()
            {
                if (!IsShowing)
                    return;
                IsShowing = false;
                DeviceScreen.Output($"[loading done] {title}");
            }

            public void Dispose() => Hide();
        }
    }
}
