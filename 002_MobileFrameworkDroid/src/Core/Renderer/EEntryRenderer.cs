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

[assembly: ExportRenderer(typeof(EEntry), typeof(MobileFramework.Droid.Core.Renderer.EEntryRenderer))]

namespace MobileFramework.Droid.Core.Renderer
{
    /// <summary>
    /// Renderer Forms Entry
    /// </summary>
    public class EEntryRenderer : EntryRenderer
    {
        /// <summary>
        /// The cache placeholder. This variable is used for restoring correctly placeholder
        /// </summary>
        private string cachePlaceholder;

        /// <summary>
        /// Initializes a new instance of the <see cref="EEntryRenderer"/> class.
        /// </summary>
        public EEntryRenderer() : base(CrossCurrentActivity.Current.Activity) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EEntryRenderer"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public EEntryRenderer(Context context) : base(context) { }

        /// <summary>
        /// Called when [element property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        /// <inheritdoc/>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Propagation
            base.OnElementPropertyChanged(sender, e);

            // Control is null until the native EditText is created; property changes before then
            // are ignored here and handled by OnElementChanged.
            if (Control != null)
            {
                // Follow changues for apply designer
                if (e.PropertyName == EEntry.DesignerProperty.PropertyName)
                {
                    ApplyDesigner();
                }

                // ReadOnly other controls
                if (e.PropertyName == EEntry.PlaceholderColorProperty.PropertyName || e.PropertyName == EEntry.DisabledColorProperty.PropertyName ||
                    e.PropertyName == EEntry.IsEnabledProperty.PropertyName)
                {
                    SetPlaceholder();
                    SetColors();
                }
            }
        }

        /// <summary>
        /// Triggered when [element changed].
        /// </summary>
        /// <param name="e">The <see cref="ElementChangedEventArgs{Entry}" /> instance containing the event data.</param>
        /// <inheritdoc/>
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            // Propagation
            base.OnElementChanged(e);

            // Nothing is styled while Control is null; the designer, placeholder and colors are
            // applied in full once the native view exists.
            if (Control != null)
            {
                // Aply default properties
                ApplyDesigner();
                // Runs after ApplyDesigner because it reads the PlaceholderColor and DisabledColor
                // just copied from the designer.
                SetPlaceholder();
                SetColors();

                // Bind focus
                EditText.FocusChange += (sender, ee) =>
                {
                    // if not designer continue
                    if (!(Element is EEntry element))
                    {
                        // Element is read when the focus event fires, so a plain Entry or an
                        // element without a designer leaves the tint unchanged.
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
                        // Gaining focus uses the focus tint and losing it restores the normal
                        // tint; a color without a value keeps the current tint.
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
            if (!(Element is EEntry element))
            {
                return;
            }
            else
            {
                var margin = element.Margin;

                if (element.Designer != null)
                {
                    // set local vars
                    var designer = element.Designer;

                    // Optional designer colors are copied only when present, so values already on
                    // the element are kept when the designer leaves them unset.
                    if (designer.ConvertedBackgroundColor.HasValue)
                    {
                        element.BackgroundColor = designer.ConvertedBackgroundColor.Value;
                    }

                    if (designer.ConvertedTextColor.HasValue)
                    {
                        element.TextColor = designer.ConvertedTextColor.Value;
                    }

                    // Placeholder and disabled colors are assigned without a check, so the
                    // designer always overrides what the element had.
                    element.PlaceholderColor = designer.ConvertedPlaceholderTextColor;
                    element.DisabledColor = designer.ConvertedDisabledTextColor;

                    PropertyCheck.FontAttributes(designer.TextFontAttributes, x => element.FontAttributes = x);
                    PropertyCheck.FontFamily(designer.TextFontFamily, x => element.FontFamily = x);
                    PropertyCheck.Double(designer.ConvertedTextFontSize, x => element.FontSize = x);

                    // The tint is set on the native control as the starting unfocused tint; the
                    // focus handler changes it afterwards.
                    if (designer.ConvertedTintColor.HasValue)
                    {
                        Control.BackgroundTintList = ColorStateList.ValueOf(designer.ConvertedTintColor.Value.ToAndroid());
                    }
                }
            }
        }

        /// <summary>
        /// Sets the placeholder.
        /// </summary>
        private void SetPlaceholder()
        {
            // get element
            if (!(Element is EEntry element))
            {
                return;
            }

            // Customize placeholder
            Control.Hint = element.Placeholder;
            Control.SetHintTextColor(element.PlaceholderColor.ToAndroid());

            // Save and restaura placeholder if is disable the field
            if (element.IsEnabled)
            {
                // Restores the placeholder saved while the field was disabled, then clears the
                // cache so a later enable does not restore it again.
                if (cachePlaceholder != null)
                {
                    element.Placeholder = cachePlaceholder;
                    cachePlaceholder = null;
                }
            }
            else
            {
                // While the field is disabled the placeholder is kept in cachePlaceholder and
                // removed from the element. E.g. "Email" becomes null until IsEnabled is true
                // again.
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
            if (!(Element is EEntry element))
            {
                return;
            }

            // if is disabled set disabled color
            if (!(element.IsEnabled))
            {
                // Only the disabled state sets a text color; an enabled field keeps the color set
                // by the base renderer or ApplyDesigner.
                Control.SetTextColor(element.DisabledColor.ToAndroid());
            }
        }
    }
}
