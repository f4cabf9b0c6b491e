// Stands in for Acr.UserDialogs' IUserDialogs, IProgressDialog and IStandardDialogResult<T>.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        /// <summary>
        /// These return void here, while the library's versions return an IDisposable that
        /// dismisses the dialog.
        /// </summary>
        void Alert(AlertConfig config);
        Task AlertAsync(AlertConfig config, CancellationToken cancelToken = default);
        void Confirm(ConfirmConfig config);
        void Prompt(PromptConfig config);
        void ActionSheet(ActionSheetConfig config);
        void DatePrompt(DatePromptConfig config);
        void TimePrompt(TimePromptConfig config);
        IProgressDialog Progress(ProgressDialogConfig config);
        void Toast(ToastConfig config);
    }

    public interface IProgressDialog : IDisposable
    {
        bool IsShowing { get; }
        void Show();
        void Hide();
    }

    /// <summary>Implemented by the results here and by 001's AbstractStandardDialogResult.</summary>
    public interface IStandardDialogResult<T>
    {
        bool Ok { get; }
        T Value { get; }
    }
}
