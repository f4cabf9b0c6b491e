/*
 * Code-behind for a XAML-compiled toast view that exposes its background colour, text colour, font
 * size, message and shadow flag as bindable properties. The markup and callers can set or bind
 * these values.
 */
using MobileFramework.Configuration;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MandatoryFieldToast : ContentView
    {
        /// <summary>
        /// Each registration names the CLR wrapper, fixes the value type, gives a default and makes
        /// bindings two-way by default, so a view-side change flows back to the bound source.
        /// </summary>
        public static BindableProperty ToastBackgroundColorProperty = BindableProperty.Create(nameof(ToastBackgroundColor), typeof(Color), typeof(MandatoryFieldToast), Color.Yellow, BindingMode.TwoWay);
        public static BindableProperty ToastTextColorProperty = BindableProperty.Create(nameof(ToastTextColor), typeof(Color), typeof(MandatoryFieldToast), Color.Black, BindingMode.TwoWay);
        /// <summary>
        /// The default font size is read from Designer.TextFontSizeLabel once, when the static
        /// fields initialise.
        /// </summary>
        public static BindableProperty ToastFontSizeProperty = BindableProperty.Create(nameof(ToastFontSize), typeof(double), typeof(MandatoryFieldToast), Designer.TextFontSizeLabel, BindingMode.TwoWay);
        /// <summary>
        /// The empty-string default means ToastMessage reads "" until it is set.
        /// </summary>
        public static BindableProperty ToastMessageProperty = BindableProperty.Create(nameof(ToastMessage), typeof(string), typeof(MandatoryFieldToast), "", BindingMode.TwoWay);
        public static BindableProperty ToastHasShadowProperty = BindableProperty.Create(nameof(ToastHasShadow), typeof(bool), typeof(MandatoryFieldToast), false, BindingMode.TwoWay);

        public MandatoryFieldToast()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The wrappers store nothing themselves; each reads or writes through GetValue/SetValue
        /// and casts to the registered type.
        /// </summary>
        public Color ToastBackgroundColor {
            get { return (Color)GetValue(ToastBackgroundColorProperty); }
            set { SetValue(ToastBackgroundColorProperty, value); }
        }

        public Color ToastTextColor {
            get { return (Color)GetValue(ToastTextColorProperty); }
            set { SetValue(ToastTextColorProperty, value); }
        }

        public double ToastFontSize {
            get { return (double)GetValue(ToastFontSizeProperty); }
            set { SetValue(ToastFontSizeProperty, value); }
        }

        public string ToastMessage {
            get { return (string)GetValue(ToastMessageProperty); }
            set { SetValue(ToastMessageProperty, value); }
        }

        public bool ToastHasShadow {
            get { return (bool)GetValue(ToastHasShadowProperty); }
            set { SetValue(ToastHasShadowProperty, value); }
        }
    }
}
