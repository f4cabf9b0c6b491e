// Stand-in for Xamarin.Forms.Platform.Android: the activity that hosts a Forms app, colour conversion, drawable
// lookup, the renderer/effect bases 002 derives from and the attribute that registers its renderers. Called
// members only: no renderer is ever created here, since the headless platform (Headless.cs) draws nothing.
using System.ComponentModel;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>Hosts the Forms application: start, sleep and resume follow the activity; back goes to the pages.</summary>
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        Xamarin.Forms.Application application;
        bool started, paused;

        protected void LoadApplication(Xamarin.Forms.Application app)
        {
            application = app;
            Xamarin.Forms.Application.SetCurrentApplication(app);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (!started) application?.SendStart();
            started = true;
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (paused) application?.SendResume();
            paused = false;
        }

        protected override void OnPause()
        {
            paused = true;
            application?.SendSleep();
            base.OnPause();
        }

        public override void OnBackPressed()
        {
            if (!Forms.SendBackButtonPressed()) base.OnBackPressed();
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self)
            => self.IsDefault ? new global::Android.Graphics.Color(0) : new global::Android.Graphics.Color((byte)(self.R * 255), (byte)(self.G * 255), (byte)(self.B * 255), (byte)(self.A * 255));
    }

    public static class ResourceManager
    {
        /// <summary>
        /// Any name gives a new blank Drawable here, where the Forms platform resolves the name
        /// against the app's drawable resources.
        /// </summary>
        public static global::Android.Graphics.Drawables.Drawable GetDrawable(Context context, string name) => new global::Android.Graphics.Drawables.Drawable();
    }

    public class ElementChangedEventArgs<TElement> : System.EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { Context = context; }
        public TElement Element { get; private set; }
        protected Context Context { get; }
        protected bool AutoPackage { get; set; } = true;
        /// <summary>
        /// Nothing here ever sets Element or calls these hooks. A Forms renderer calls
        /// OnElementChanged when its element is set and OnElementPropertyChanged on each property
        /// change of that element.
        /// </summary>
        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
        protected virtual void Dispose(bool disposing) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context) { }
        public TNativeView Control { get; private set; }
        /// <summary>
        /// The Forms platform also adds the native control to the renderer's view group; this stub
        /// only stores it in Control.
        /// </summary>
        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    public class EntryRenderer : ViewRenderer<Entry, global::Android.Widget.EditText>
    {
        public EntryRenderer(Context context) : base(context) { }
        protected global::Android.Widget.EditText EditText => Control;
    }

    public class EditorRenderer : ViewRenderer<Editor, global::Android.Widget.EditText>
    {
        public EditorRenderer(Context context) : base(context) { }
        protected global::Android.Widget.EditText EditText => Control;
    }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button> { public ButtonRenderer(Context context) : base(context) { } }
    public class DatePickerRenderer : ViewRenderer<DatePicker, global::Android.Widget.EditText> { public DatePickerRenderer(Context context) : base(context) { } }
    public class TimePickerRenderer : ViewRenderer<TimePicker, global::Android.Widget.EditText> { public TimePickerRenderer(Context context) : base(context) { } }
    public class PickerRenderer : ViewRenderer<Picker, global::Android.Widget.EditText> { public PickerRenderer(Context context) : base(context) { } }
    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView> { public LabelRenderer(Context context) : base(context) { } }
    public class SwitchRenderer : ViewRenderer<Switch, global::Android.Widget.Switch> { public SwitchRenderer(Context context) : base(context) { } }
    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView> { public WebViewRenderer(Context context) : base(context) { } }

    public abstract class PlatformEffect : PlatformEffect<global::Android.Views.ViewGroup, global::Android.Views.View> { }
}

namespace Xamarin.Forms
{
    /// <summary>Registers a renderer for an element (read by the platform's registrar, which the headless one has not).</summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(System.Type handler, System.Type target) : base(handler, target) { }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
    {
        public NavigationPageRenderer(Context context) : base(context) { }
        protected virtual Task<bool> OnPushAsync(Page page, bool animated) => Task.FromResult(true);
        protected virtual Task<bool> OnPopViewAsync(Page page, bool animated) => Task.FromResult(true);
    }
}
