// Stands in for the Acr.UserDialogs configurations, results and enums the app sets and reads.
using System;
using System.Collections.Generic;

namespace Acr.UserDialogs
{
    /// <summary>
    /// This stub's enum holds only None and Clear, while the library's MaskType has more members.
    /// </summary>
    public enum MaskType
    {
        None,
        Clear
    }

    public enum ToastPosition
    {
        Bottom
    }

    public enum InputType
    {
        Default,
        Name
    }

    public enum iOSPickerStyle
    {
        Inline
    }

    public class AlertConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// The Ok and Cancel texts are fixed values in this stub, while the library's configs start
        /// from static default texts that the app can change.
        /// </summary>
        public string OkText { get; set; } = "Ok";
        public Action OnAction { get; set; }

        public AlertConfig SetTitle(string title) { Title = title; return this; }
        public AlertConfig SetMessage(string message) { Message = message; return this; }
        public AlertConfig SetOkText(string text) { OkText = text; return this; }
        public AlertConfig SetAction(Action action) { OnAction = action; return this; }
    }

    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
        public Action<bool> OnAction { get; set; }

        public ConfirmConfig SetTitle(string title) { Title = title; return this; }
        public ConfirmConfig SetMessage(string message) { Message = message; return this; }
        public ConfirmConfig SetOkText(string text) { OkText = text; return this; }
        public ConfirmConfig SetCancelText(string text) { CancelText = text; return this; }
        public ConfirmConfig SetAction(Action<bool> action) { OnAction = action; return this; }
    }

    public class PromptConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
        public string Placeholder { get; set; }
        public InputType InputType { get; set; }
        public Action<PromptResult> OnAction { get; set; }

        public PromptConfig SetTitle(string title) { Title = title; return this; }
        public PromptConfig SetMessage(string message) { Message = message; return this; }
        public PromptConfig SetOkText(string text) { OkText = text; return this; }
        public PromptConfig SetCancelText(string text) { CancelText = text; return this; }
        public PromptConfig SetPlaceholder(string placeholder) { Placeholder = placeholder; return this; }
        public PromptConfig SetInputMode(InputType inputType) { InputType = inputType; return this; }
        public PromptConfig SetAction(Action<PromptResult> action) { OnAction = action; return this; }
    }

    public class ActionSheetConfig
    {
        internal class Option
        {
            public string Text;
            public Action Action;
        }

        internal Option Cancel;
        internal Option Destructive;
        internal readonly List<Option> Options = new List<Option>();

        public string Title { get; set; }
        public string Message { get; set; }
        /// <summary>The stand-in has one kind of sheet; the flag is kept and ignored.</summary>
        public bool UseBottomSheet { get; set; }

        public ActionSheetConfig SetTitle(string title) { Title = title; return this; }
        public ActionSheetConfig SetCancel(string text = null, Action action = null) { Cancel = new Option { Text = text, Action = action }; return this; }
        public ActionSheetConfig SetDestructive(string text = null, Action action = null) { Destructive = new Option { Text = text, Action = action }; return this; }
        public ActionSheetConfig Add(string text, Action action = null) { Options.Add(new Option { Text = text, Action = action }); return this; }
    }

    public class DatePromptConfig
    {
        public string Title { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
        /// <summary>Whether the dialog may be dismissed without an answer; the Cancel button is always offered.</summary>
        public bool IsCancellable { get; set; } = true;
        public DateTime? SelectedDate { get; set; }
        public DateTime? MinimumDate { get; set; }
        public DateTime? MaximumDate { get; set; }
        public iOSPickerStyle iOSPickerStyle { get; set; }
        public Action<DatePromptResult> OnAction { get; set; }
    }

    public class TimePromptConfig
    {
        public string Title { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
        /// <summary>Whether the dialog may be dismissed without an answer; the Cancel button is always offered.</summary>
        public bool IsCancellable { get; set; } = true;
        public bool Use24HourClock { get; set; }
        public TimeSpan? SelectedTime { get; set; }
        public int? MinimumMinutesTimeOfDay { get; set; }
        public int? MaximumMinutesTimeOfDay { get; set; }
        public Action<TimePromptResult> OnAction { get; set; }
    }

    public class ProgressDialogConfig
    {
        public string Title { get; set; }
        /// <summary>
        /// A new config here has no title and MaskType None, unlike the library's, which starts
        /// from its static default title and mask.
        /// </summary>
        public MaskType MaskType { get; set; }

        public ProgressDialogConfig SetTitle(string title) { Title = title; return this; }
        public ProgressDialogConfig SetMaskType(MaskType maskType) { MaskType = maskType; return this; }
    }

    /// <summary>
    /// Has no members here, while the library's toast action carries a text and an action to run.
    /// </summary>
    public class ToastAction
    {
    }

    public class ToastConfig
    {
        /// <summary>
        /// Duration starts at zero and Position at Bottom here, while the library's constructor
        /// fills them from static defaults.
        /// </summary>
        public ToastConfig(string message) { Message = message; }

        public string Message { get; }
        public TimeSpan Duration { get; set; }
        public ToastPosition Position { get; set; }
        public ToastAction Action { get; set; }

        public ToastConfig SetDuration(TimeSpan duration) { Duration = duration; return this; }
        public ToastConfig SetPosition(ToastPosition position) { Position = position; return this; }
        public ToastConfig SetAction(Action<ToastAction> builder) { Action = new ToastAction(); builder(Action); return this; }
    }

    public class PromptResult : IStandardDialogResult<string>
    {
        public PromptResult(bool ok, string text) { Ok = ok; Value = text; }

        public bool Ok { get; }
        public string Value { get; }
        public string Text => Value;
    }

    public class DatePromptResult : IStandardDialogResult<DateTime>
    {
        public DatePromptResult(bool ok, DateTime selectedDate) { Ok = ok; Value = selectedDate; }

        public bool Ok { get; }
        public DateTime Value { get; }
        public DateTime SelectedDate => Value;
    }

    public class TimePromptResult : IStandardDialogResult<TimeSpan>
    {
        public TimePromptResult(bool ok, TimeSpan selectedTime) { Ok = ok; Value = selectedTime; }

        public bool Ok { get; }
        public TimeSpan Value { get; }
        public TimeSpan SelectedTime => Value;
    }
}
