using MobileFramework.Log;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobileFramework.Core.Utility
{
    /// <summary>
    /// ContentView around an Image that pinch zooms and pans, with a tap toggle.
    /// </summary>
    public class ZoomImageContainer : ContentView
    {


        /* ************************************************************************************************* */
        /* ************************************************************************************************* */
        /* ************************************************************************************************* */
        /* ************************************************************************************************* */

        public static readonly BindableProperty SourceProperty = BindableProperty.Create(
          propertyName: nameof(Source),
          returnType: typeof(ImageSource),
          declaringType: typeof(ZoomImageContainer),
          propertyChanged: (bindable, oldValue, newValue) =>
              ((ZoomImageContainer)bindable).Content = new Image() { Source = (ImageSource)newValue });
        /// <summary>
        /// Each new value replaces Content with a new Image.
        /// </summary>
        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set
            {
                SetValue(SourceProperty, value);
            }
        }



        /* ************************************************************************************************* */

        private double currentScale = 1;
        private double startScale = 1;
        private double xOffset = 0;
        private double yOffset = 0;

        /// <summary>
        /// The tap toggle switches between MIN_SCALE and MAX_SCALE. The pinch handler below uses
        /// only the lower bound 1.
        /// </summary>
        private const double MIN_SCALE = 1;
        private const double MAX_SCALE = 4;
        private const double OVERSHOOT = 0.15;

        /* ************************************************************************************************* */

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            Logger.Instance.Debug(() => "OnPinchUpdated => Status: " + e.Status);
            // The anchor moves to the top-left, so the translation math below measures from that
            // corner.
            if (e.Status == GestureStatus.Started)
            {
                // Store the current scale factor applied to the wrapped user interface element,
                // and zero the components for the center point of the translate transform.
                startScale = Content.Scale;
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }
            if (e.Status == GestureStatus.Running)
            {
                // Calculate the scale factor to be applied.
                currentScale += (e.Scale - 1) * startScale;
                // Never smaller than the original size.
                currentScale = Math.Max(1, currentScale);

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the X pixel coordinate.
                double renderedX = Content.X + xOffset;
                double deltaX = renderedX / Width;
                double deltaWidth = Width / (Content.Width * startScale);
                // ScaleOrigin is relative (0..1). Example: Width 400, rendered X -100 gives deltaX
                // -0.25. With startScale 2, deltaWidth is 0.5, so an origin of 0.5 becomes (0.5 +
                // 0.25) * 0.5 = 0.375.
                double originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the Y pixel coordinate.
                double renderedY = Content.Y + yOffset;
                double deltaY = renderedY / Height;
                double deltaHeight = Height / (Content.Height * startScale);
                double originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                // Calculate the transformed element pixel coordinates.
                double targetX = xOffset - (originX * Content.Width) * (currentScale - startScale);
                double targetY = yOffset - (originY * Content.Height) * (currentScale - startScale);

                // Apply translation based on the change in origin.
                Content.TranslationX = targetX.Clamp(-Content.Width * (currentScale - 1), 0);
                // Both axes are clamped to [-size * (scale - 1), 0]. Example: width 300 at scale 2
                // allows -300..0, so the image edges never come inside the container.
                Content.TranslationY = targetY.Clamp(-Content.Height * (currentScale - 1), 0);

                // Apply scale factor.
                Content.Scale = currentScale;
            }
            // Offsets are stored only on completion, so the next pinch continues from the final
            // pan.
            if (e.Status == GestureStatus.Completed)
            {
                // Store the translation delta's of the wrapped user interface element.
                xOffset = Content.TranslationX;
                yOffset = Content.TranslationY;
            }
        }

        private void OnTapped(object sender, EventArgs e)
        {
            Logger.Instance.Debug(() => "OnTapped");
            // Acts on the container, not Content. When zoomed it animates back to scale 1 and no
            // translation over 250 ms. Otherwise it zooms to 4x anchored at 15% of width and
            // height.
            if (Scale > MIN_SCALE)
            {
                this.ScaleTo(MIN_SCALE, 250, Easing.CubicInOut);
                this.TranslateTo(0, 0, 250, Easing.CubicInOut);
            }
            else
            {
                // Set the AnchorX and AnchorY properties to determine the point from which scaling will occur.
                AnchorX = AnchorY = OVERSHOOT;
                this.ScaleTo(MAX_SCALE, 250, Easing.CubicInOut);
            }
        }

        /* ************************************************************************************************* */

    }
}
