using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using MobileFramework.Configuration.Design;
using MobileFramework.Core.Renderer;
using MobileFramework.Core.Utility.Designer;
using MobileFramework.Log;
using Plugin.CurrentActivity;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(EEditor), typeof(MobileFramework.Droid.Core.Renderer.EEditorRender))]

namespace MobileFramework.Droid.Core.Renderer
{
    /// <summary>
    /// Renderer entry
    /// </summary>
    public class EEditorRender : EditorRenderer
    {
        /// <summary>
        /// The cache placeholder. This variable is used for restoring correctly placeholder
        /// </summary>
        private string cachePlaceholder;

        /// <summary>
        /// Initializes a new instance of the <see cref="EEditorRender"/> class.
        /// </summary>
        public EEditorRender() : base(CrossCurrentActivity.Current.Activity) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EEditorRender"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public EEditorRender(Context context) : base(context) { }

        /// <summary>
        /// Called when [element property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        /// <inheritdoc/>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Control is null until the native EditText exists; changes arriving before that are
            // skipped here and covered by OnElementChanged.
            if (Control != null)
            {
                if (e.PropertyName == EEditor.DesignerProperty.PropertyName)
                {
                    ApplyDesigner();
                }

                // Placeholder and text color are recomputed together because enabling or disabling
                // the field changes both the hint and the text color.
                if (e.PropertyName == EEditor.PlaceholderColorProperty.PropertyName || e.PropertyName == EEditor.DisabledColorProperty.PropertyName ||
                    e.PropertyName == EEditor.IsEnabledProperty.PropertyName)
                {
                    SetPlaceholder();
                    SetColors();
                }
            }
        }

        /// <summary>
        /// Triggered when [element changed].
        /// </summary>
        /// <param name="e">The <see cref="ElementChangedEventArgs{Editor}" /> instance containing the event data.</param>
        /// <inheritdoc/>
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                // Order matters: ApplyDesigner writes PlaceholderColor and DisabledColor onto the
                // element before SetPlaceholder and SetColors read them.
                ApplyDesigner();
                SetPlaceholder();
                SetColors();

                // Bind focus
                EditText.FocusChange += (sender, ee) =>
                {
                    // if not designer continue
                    if (!(Element is EEditor element))
                    {
                        // Element is read when focus changes, not when the handler is attached, so
                        // the check uses the element current at that moment.
                        return;
                    }

                    // set local vars
                    var designer = element.Designer;
                    if (designer == null)
                    {
                        return;
                    }

                    // check if has focus
                    if (ee.HasFocus)
                    {
                        // Focus swaps the background tint between the focus and normal designer
                        // colors; a color without a value leaves the current tint as it is.
                        if (designer.ConvertedTintFocusColor.HasValue)
                        {
                            Control.BackgroundTintList = ColorStateList.ValueOf(designer.ConvertedTintFocusColor.Value.ToAndroid());
                        }
                    }
                    // set normal color
                    else
                    {
                        if (designer.ConvertedTintColor.HasValue)
                        {
                            Control.BackgroundTintList = ColorStateList.ValueOf(designer.ConvertedTintColor.Value.ToAndroid());
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Applies the designer.
        /// </summary>
        private void ApplyDesigner()
        {
            // Setting appareance
            if (!(Element is EEditor element))
            {
                return;
            }

            if (element.Designer != null)
            {
                // set local vars
                var designer = element.Designer;

                // Background and text color are copied only when the designer has them, so element
                // values set elsewhere survive a partial designer.
                if (designer.ConvertedBackgroundColor.HasValue)
                {
                    element.BackgroundColor = designer.ConvertedBackgroundColor.Value;
                }

                if (designer.ConvertedTextColor.HasValue)
                {
                    element.TextColor = designer.ConvertedTextColor.Value;
                }

                // These two are assigned without a check, so the designer always overrides
                // placeholder and disabled colors set on the element.
                element.PlaceholderColor = designer.ConvertedPlaceholderTextColor;
                element.DisabledColor = designer.ConvertedDisabledTextColor;

                PropertyCheck.FontAttributes(designer.TextFontAttributes, x => element.FontAttributes = x);
                PropertyCheck.FontFamily(designer.TextFontFamily, x => element.FontFamily = x);
                PropertyCheck.Double(designer.ConvertedTextFontSize, x => element.FontSize = x);

                // This sets the initial unfocused tint; the focus handler switches it afterwards.
                if (designer.ConvertedTintColor.HasValue)
                {
                    Control.BackgroundTintList = ColorStateList.ValueOf(designer.ConvertedTintColor.Value.ToAndroid());
                }
            }
        }

        /// <summary>
        /// Sets the placeholder.
        /// </summary>
        private void SetPlaceholder()
        {
            // get element
            if (!(Element is EEditor element))
            {
                return;
            }

            // Customize placeholder
            Control.Hint = element.Placeholder;
            Control.SetHintTextColor(element.PlaceholderColor.ToAndroid());
            // SetPadding takes pixels, so this is 15 px on every side, applied again each time the
            // placeholder is refreshed.
            Control.SetPadding(15, 15, 15, 15);

            // Save and restaura placeholder if is disable the field
            if (element.IsEnabled)
            {
                // Disabling moves the placeholder into cachePlaceholder and clears it on the
                // element; enabling restores it once. E.g. with "Notes": disabled gives cache
                // "Notes" and Placeholder null, and re-enabled gives Placeholder "Notes" and cache
                // null.
                if (cachePlaceholder != null)
                {
                    element.Placeholder = cachePlaceholder;
                    cachePlaceholder = null;
                }
            }
            else
            {
                cachePlaceholder = element.Placeholder;
                element.Placeholder = null;
            }
        }

        /// <summary>
        /// Sets the colors.
        /// </summary>
        private void SetColors()
        {
            // get element
            if (!(Element is EEditor element))
            {
                return;
            }

            // if is disabled set disabled color
            if (!(Element.IsEnabled))
            {
                // Only the disabled state sets the text color here; when enabled, the color from
                // the base renderer or ApplyDesigner stays in place.
                Control.SetTextColor(element.DisabledColor.ToAndroid());
            }
        }
    }
}
