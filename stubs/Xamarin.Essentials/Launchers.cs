// Stands in for Xamarin.Essentials Browser, Email, PhoneDialer, Share and Clipboard: each request is shown on the device screen.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    public static class Browser
    {
        /// <summary>A malformed address throws here, before anything is shown.</summary>
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            var address = new Uri(uri);
            // The address is only written to the device screen. Xamarin.Essentials opens it in a
            // browser.
            DeviceScreen.Output($"[browser] {address}");
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; } = new List<string>();
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            DeviceScreen.Output($"[email] to {string.Join(", ", message.To)}: {message.Subject} | {message.Body?.Replace('\n', ' ')}");
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentNullException(nameof(number));
            DeviceScreen.Output($"[phone] {number}");
        }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            DeviceScreen.Output($"[share] {request.Title}: {request.Subject} {request.Uri}");
            return Task.CompletedTask;
        }
    }

    public static class Clipboard
    {
        public static Task SetTextAsync(string text)
        {
            // The text is only shown here and not kept anywhere. Xamarin.Essentials puts it on the
            // system clipboard.
            DeviceScreen.Output($"[clipboard] {text}");
            return Task.CompletedTask;
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }
}
