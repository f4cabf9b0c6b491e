/*
 * A content view that exposes six bindable properties for a title's text, glyph, font family, font
 * size, color and padding, so a page can set or bind them from markup or code. Each property
 * returns a default from the configuration classes or a fixed value until something sets it. The
 * constructor loads the view's markup and then applies a background color from the shared Designer
 * settings.
 */
using MobileFramework.Configuration;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetupViewTitle : ContentView
    {
        /// <summary>
        /// The default padding is 5 on the left and right and 2 on the top and bottom. Every
        /// property here is TwoWay, so a binding that has no explicit mode writes changes back to
        /// its source. No validation or change callbacks are registered, so any value of the
        /// declared type is accepted.
        /// </summary>
        public static BindableProperty TitlePaddingProperty = BindableProperty.Create(nameof(TitlePadding), typeof(Thickness), typeof(SetupViewTitle),
                                       new Thickness(5, 2, 5, 2), BindingMode.TwoWay, null, null, null, null);

        public static BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SetupViewTitle),
                                       string.Empty, BindingMode.TwoWay, null, null, null, null);

        public static BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SetupViewTitle),
                                   Designer.WindowsBackgroundColor, BindingMode.TwoWay, null, null, null, null);

        /// <summary>
        /// The full name is needed because inside this class the FontFamily property would hide the
        /// configuration type of the same name.
        /// </summary>
        public static BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(SetupViewTitle),
                                         MobileFramework.Configuration.FontFamily.MaterialDesignIcons, BindingMode.TwoWay, null, null, null, null);

        public static BindableProperty GlyphProperty = BindableProperty.Create(nameof(Glyph), typeof(string), typeof(SetupViewTitle),
                                       string.Empty, BindingMode.TwoWay, null, null, null, null);

        public static BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(SetupViewTitle),
                                       Designer.TextFontSizeLabel, BindingMode.TwoWay, null, null, null, null);

        public SetupViewTitle()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so it replaces any background the markup
            // assigns to the view itself.
            this.BackgroundColor = Designer.TextColorLabel;
        }

        /// <summary>
        /// Each wrapper casts GetValue to the type registered for its property and returns that
        /// property's default until a value is set.
        /// </summary>
        public Thickness TitlePadding
        { get { return (Thickness)GetValue(TitlePaddingProperty); } set { SetValue(TitlePaddingProperty, value); } }

        public string Title
        { get { return (string)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }

        public Color TextColor
        { get { return (Color)GetValue(TextColorProperty); } set { SetValue(TextColorProperty, value); } }

        public string FontFamily
        { get { return (string)GetValue(FontFamilyProperty); } set { SetValue(FontFamilyProperty, value); } }

        public string Glyph
        { get { return (string)GetValue(GlyphProperty); } set { SetValue(GlyphProperty, value); } }

        public double FontSize
        { get { return (double)GetValue(FontSizeProperty); } set { SetValue(FontSizeProperty, value); } }
    }
}
