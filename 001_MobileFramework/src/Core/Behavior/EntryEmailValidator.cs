/*
 * Checks an Entry's text as an email address on every edit and shows the result by recolouring the
 * text. The result is published through a read-only bindable IsValid property, so XAML can bind to
 * it but cannot set it.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

using MobileFramework.Configuration;

namespace MobileFramework.Core.Behavior
{
    public class EntryEmailValidator : Behavior<Entry>
    {
        // http://regexlib.com/DisplayPatterns.aspx?cattabindex=0&categoryId=-1&pageIndex=9
        // http://regexlib.com/Search.aspx?tab=all&k=email

        public static string EmailRegex = @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
              @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$";



        /// <summary>
        /// The key is kept private so that only this class can write IsValid. Outside code gets the
        /// read-only IsValidProperty.
        /// </summary>
        private static readonly BindablePropertyKey IsValidPropertyKey =
            BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(Entry), false);

        public static readonly BindableProperty IsValidProperty = IsValidPropertyKey.BindableProperty;

        /// <summary>
        /// Holds the Entry's own colour, taken at the first text change, so a valid address gets
        /// back the colour it had before any error colouring.
        /// </summary>
        private Color? originalTextColor;

        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        private void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            // Empty or null text counts as valid, so a blank field is never shown as an error.
            if (string.IsNullOrEmpty(args.NewTextValue))
            {
                IsValid = true;
            }
            else
            {
                // The 250 ms limit stops a slow match. If the limit is exceeded, Regex.IsMatch
                // throws RegexMatchTimeoutException rather than returning false.
                IsValid = Regex.IsMatch(args.NewTextValue, EmailRegex,
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }

            Entry entry = (Entry)sender;

            if (!originalTextColor.HasValue)
            {
                originalTextColor = entry.TextColor;
            }

            entry.TextColor = IsValid ? originalTextColor.Value : Designer.TextColorError;
        }

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            private set => SetValue(IsValidPropertyKey, value);
        }
    }
}
