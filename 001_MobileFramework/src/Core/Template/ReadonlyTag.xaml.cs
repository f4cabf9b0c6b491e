/*
 * A content view for a read-only tag that exposes its text colour and its icon's font family, size
 * and glyph as bindable properties, so they can be set from bindings or styles. The constructor
 * loads the compiled XAML layout and then applies the shared window background colour.
 */
using MobileFramework.Configuration;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReadonlyTag : ContentView
    {
        /// <summary>
        /// Defaults to Designer.NeutralColor, and TwoWay mode means a binding on this property also
        /// pushes changes back to its source unless the binding sets another mode.
        /// </summary>
        public static BindableProperty TextColorProperty = BindableProperty.Create(propertyName: nameof(TextColor),
                                                                returnType: typeof(Color),
                                                                declaringType: typeof(ListViewFooterWithPaging),
                                                                defaultValue: Designer.NeutralColor,
                                                                defaultBindingMode: BindingMode.TwoWay);
        public static BindableProperty IconFontFamilyProperty = BindableProperty.Create(propertyName: nameof(IconFontFamily),
                                                        returnType: typeof(string),
                                                        declaringType: typeof(ListViewFooterWithPaging),
                                                        defaultValue: FontFamily.MaterialDesignIcons,
                                                        defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The default is written as 26.0 because the declared return type is double, and
        /// Xamarin.Forms rejects a default value whose type does not match that return type.
        /// </summary>
        public static BindableProperty IconFontSizeProperty = BindableProperty.Create(propertyName: nameof(IconFontSize),
                                                                                returnType: typeof(double),
                                                                                declaringType: typeof(ListViewFooterWithPaging),
                                                                                defaultValue: 26.0,
                                                                                defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// The default glyph is one character stored as a UTF-16 surrogate pair.
        /// </summary>
        public static BindableProperty GlyphProperty = BindableProperty.Create(propertyName: nameof(Glyph),
                                                                        returnType: typeof(string),
                                                                        declaringType: typeof(ListViewFooterWithPaging),
                                                                        defaultValue: "\uDB81\uDC47",
                                                                        defaultBindingMode: BindingMode.TwoWay);
        public ReadonlyTag()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so it replaces any background colour the XAML
            // layout set.
            BackgroundColor = Designer.WindowsBackgroundColor;
        }

        /// <summary>
        /// Each wrapper reads and writes through its BindableProperty, so bindings, styles and
        /// direct assignments all see the same value. The getter's cast relies on the return type
        /// given when that property was created.
        /// </summary>
        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        public string IconFontFamily
        {
            get { return (string)GetValue(IconFontFamilyProperty); }
            set { SetValue(IconFontFamilyProperty, value); }
        }

        public double IconFontSize
        {
            get { return (double)GetValue(IconFontSizeProperty); }
            set { SetValue(IconFontSizeProperty, value); }
        }

        public string Glyph
        {
            get { return (string)GetValue(GlyphProperty); }
            set { SetValue(GlyphProperty, value); }
        }
    }
}
