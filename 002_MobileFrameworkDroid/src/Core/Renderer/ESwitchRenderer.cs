/*
 * Renders ESwitch on Android along one of two paths, chosen by
 * OperatingSystemChecker.CheckSystemVersionInverse(BuildVersion.L5). When it holds, the native
 * control is swapped for a plain Android Switch labelled ON/OFF, SwitchColor is copied into
 * OnColor and ThumbColor, and property changes are then ignored. Otherwise Apply copies
 * SwitchColor into OnColor and ThumbColor, and Colorize tints thumb and track from those colors
 * according to the enabled and checked state. The check-change and layout-change handlers repaint
 * the switch, and the first also writes the native state back to IsToggled.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using MobileFramework.Core.Renderer;
using MobileFramework.Design.Xamarin;
using Plugin.CurrentActivity;
using Xamarin.Forms.Platform.Android;
using Switch = Xamarin.Forms.Switch;

[assembly: Xamarin.Forms.ExportRenderer(typeof(ESwitch), typeof(MobileFramework.Droid.Core.Renderer.ESwitchRenderer))]

namespace MobileFramework.Droid.Core.Renderer
{
    public class ESwitchRenderer : Xamarin.Forms.Platform.Android.SwitchRenderer
    {
        public ESwitchRenderer()
                    : this(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity)
        { }

        /// <summary>
        /// Thumb tint for the unchecked state; its track is painted black, or dark gray when
        /// disabled.
        /// </summary>
        readonly Xamarin.Forms.Color offColor = Xamarin.Forms.Color.White;

        public ESwitchRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Switch> e)
        {
            base.OnElementChanged(e);

            if (OperatingSystemChecker.CheckSystemVersionInverse(BuildVersion.L5))
            {
                ESwitch el = Element as ESwitch;
                if (el == null)
                    return;

                var newControl = new Android.Widget.Switch(Context) { TextOn = "ON", TextOff = "OFF" };
                SetNativeControl(newControl);
                Element.OnColor = el.SwitchColor;
                Element.ThumbColor = el.SwitchColor;
                // Returning here skips Apply, Colorize and the event hookups below.
                return;
            }

            if (Control != null)
            {
                // Apply must run before Colorize, because Colorize reads ThumbColor and OnColor,
                // which Apply has just set from SwitchColor.
                Apply();
                Colorize();
                Control.CheckedChange += OnCheckedChange;
                Control.LayoutChange += OnLayoutChange;
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (OperatingSystemChecker.CheckSystemVersionInverse(BuildVersion.L5))
            {
                // gestito nell'override, ricorda sempre di settare la proprieta degli Xamarin => Thumb e OnColor
                // per lo SwitchCompat non posso evitare di Destroy e Attach l'intero control :( per fargli prendere
                // in considerazione il cambio di colori
                return;
            }
            if (e.PropertyName == ESwitch.SwitchColorProperty.PropertyName)
            {
                Apply();
                Colorize();
            }
        }


        void Apply()
        {
            ESwitch el = Element as ESwitch;
            if (el == null)
                return;
            Element.OnColor = el.SwitchColor;
            Element.ThumbColor = el.SwitchColor;
        }

        void Colorize()
        {
            ESwitch el = Element as ESwitch;
            if (el == null)
                return;
            // The thumb is set to the material thumb resource before tinting, and the filters
            // below go onto that drawable.
            Control.SetThumbResource(Resource.Drawable.abc_switch_thumb_material);

            if (el.IsEnabled)
            {
                if (Control.Checked)
                {
                    // Multiply tints the thumb by multiplying its pixels with the color, while
                    // SrcAtop paints the track's opaque pixels in the solid color.
                    Control.ThumbDrawable.SetColorFilter(new PorterDuffColorFilter(el.ThumbColor.ToAndroid(), PorterDuff.Mode.Multiply));
                    Control.TrackDrawable.SetColorFilter(new PorterDuffColorFilter(el.OnColor.ToAndroid(), PorterDuff.Mode.SrcAtop));
                }
                else
                {
                    Control.ThumbDrawable.SetColorFilter(new PorterDuffColorFilter(offColor.ToAndroid(), PorterDuff.Mode.Multiply));
                    Control.TrackDrawable.SetColorFilter(new PorterDuffColorFilter(Xamarin.Forms.Color.Black.ToAndroid(), PorterDuff.Mode.SrcAtop));
                }
            }
            else
            {
                if (Control.Checked)
                {
                    // Disabled states are shown lighter: AddLuminosity raises luminosity by 0.3
                    // for the thumb and 0.2 for the track, so a color at 0.4 gives 0.7 and 0.6;
                    // white is already at full luminosity and stays white.
                    Control.ThumbDrawable.SetColorFilter(new PorterDuffColorFilter(el.ThumbColor.AddLuminosity(0.3).ToAndroid(), PorterDuff.Mode.Multiply));
                    Control.TrackDrawable.SetColorFilter(new PorterDuffColorFilter(el.OnColor.AddLuminosity(0.2).ToAndroid(), PorterDuff.Mode.SrcAtop));
                }
                else
                {
                    Control.ThumbDrawable.SetColorFilter(new PorterDuffColorFilter(offColor.AddLuminosity(0.3).ToAndroid(), PorterDuff.Mode.Multiply));
                    Control.TrackDrawable.SetColorFilter(new PorterDuffColorFilter(Xamarin.Forms.Color.DarkGray.ToAndroid(), PorterDuff.Mode.SrcAtop));
                }
            }
        }

        void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ESwitch el = Element as ESwitch;
            if (el == null)
                return;
            Colorize();
            // The element is updated after repainting, so IsToggled follows the native toggle.
            el.IsToggled = Control.Checked;
        }

        void OnLayoutChange(object sender, Android.Views.View.LayoutChangeEventArgs e)
        {
            Colorize();
        }
    }
}
