/*
 * Keeps an Editor's text from growing past MaxLength by watching TextChanged while the behavior is
 * attached and trimming the text whenever it is too long.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace MobileFramework.Core.Behavior
{
    public class EditorLengthValidator : Behavior<Editor>
    {
        public int MaxLength
        {
            set;
            get;
        }

        protected override void OnAttachedTo(Editor editor)
        {
            base.OnAttachedTo(editor);
            editor.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(Editor editor)
        {
            base.OnDetachingFrom(editor);
            editor.TextChanged -= OnEntryTextChanged;
        }

        private void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var editor = (Editor)sender;

            // Only the final character is dropped, so typing one character past MaxLength 5 turns
            // "hello!" into "hello". A MaxLength of 0, the default, allows no text at all.
            if (editor.Text != null && editor.Text.Length > MaxLength)
            {
                string text = editor.Text;

                text = text.Remove(text.Length - 1);

                editor.Text = text;
            }
        }
    }
}
