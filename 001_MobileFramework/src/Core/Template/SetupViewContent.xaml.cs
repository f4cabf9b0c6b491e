/*
 * Exposes four bindable properties (title text, glyph and the title bar's two colours) that the
 * XAML binds to; each CLR property below only wraps GetValue and SetValue on its field.
 */
using MobileFramework.Configuration;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetupViewContent : ContentView
    {
        /// <summary>
        /// A settings panel: a SetupViewTitle bar (glyph and title) above the panel's Content,
        /// which the control template shows through its ContentPresenter.
        /// </summary>
        public static BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SetupViewContent),
                                       string.Empty, BindingMode.OneWay, null, null, null, null);

        public static BindableProperty TitleGlyphProperty = BindableProperty.Create(nameof(TitleGlyph), typeof(string), typeof(SetupViewContent),
                                       string.Empty, BindingMode.OneWay, null, null, null, null);

        /// <summary>
        /// The bar's background defaults to the label text colour and its text (next property) to
        /// the window background, so the bar shows in inverted colours; both defaults are read
        /// once, when the static fields are first initialized.
        /// </summary>
        public static BindableProperty TitleBackgroundColorProperty = BindableProperty.Create(nameof(TitleBackgroundColor), typeof(Color), typeof(SetupViewContent),
                                       Designer.TextColorLabel, BindingMode.OneWay, null, null, null, null);

        public static BindableProperty TitleTextColorProperty = BindableProperty.Create(nameof(TitleTextColor), typeof(Color), typeof(SetupViewContent),
                                       Designer.WindowsBackgroundColor, BindingMode.OneWay, null, null, null, null);

        public SetupViewContent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting Title through this wrapper or its property gives the same result, since both go
        /// through SetValue; an unset Title reads as the empty string default.
        /// </summary>
        public string Title
        { get { return (string)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }

        public string TitleGlyph
        { get { return (string)GetValue(TitleGlyphProperty); } set { SetValue(TitleGlyphProperty, value); } }

        /// <summary>
        /// The cast is safe because the property's declared type and default are Color.
        /// </summary>
        public Color TitleBackgroundColor
        { get { return (Color)GetValue(TitleBackgroundColorProperty); } set { SetValue(TitleBackgroundColorProperty, value); } }

        public Color TitleTextColor
        { get { return (Color)GetValue(TitleTextColorProperty); } set { SetValue(TitleTextColorProperty, value); } }
    }
}
