/*
 * Defines a reusable Xamarin.Forms content view whose colors, glyph, font and tap command are set
 * through six bindable properties. Each static BindableProperty field holds the registered type
 * and default value, and the matching CLR property reads or writes it through GetValue and
 * SetValue, casting to that type. Every property defaults to two-way binding, so a value changed
 * on the view is pushed back to its bound source.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FloatingButtonHalo : ContentView
    {
        /// <summary>
        /// Starts as transparent, while the button defaults to red and its text to yellow.
        /// </summary>
        public static BindableProperty HaloColorProperty = BindableProperty.Create(propertyName:nameof(HaloColor), returnType: typeof(Color), declaringType:typeof(FloatingButtonHalo), defaultValue: Color.Transparent, defaultBindingMode: BindingMode.TwoWay);
        public static BindableProperty ButtonColorProperty = BindableProperty.Create(propertyName: nameof(ButtonColor), returnType: typeof(Color), declaringType: typeof(FloatingButtonHalo), defaultValue: Color.Red, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// Registered under the name TextColor, so bindings and change notifications use that name
        /// rather than the field's name.
        /// </summary>
        public static BindableProperty ButtonTextColorProperty = BindableProperty.Create(propertyName: nameof(TextColor), returnType: typeof(Color), declaringType: typeof(FloatingButtonHalo), defaultValue: Color.Yellow, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// Glyph and font family default to empty strings, not null.
        /// </summary>
        public static BindableProperty GlyphProperty = BindableProperty.Create(propertyName: nameof(Glyph), returnType: typeof(string), declaringType: typeof(FloatingButtonHalo), defaultValue: string.Empty, defaultBindingMode: BindingMode.TwoWay);
        public static BindableProperty FontFamilyProperty = BindableProperty.Create(propertyName: nameof(FontFamily), returnType: typeof(string), declaringType: typeof(FloatingButtonHalo), defaultValue: string.Empty, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// Defaults to null, so the getter returns null until a command is set.
        /// </summary>
        public static BindableProperty CommandProperty = BindableProperty.Create(propertyName: nameof(Command), returnType: typeof(Command), declaringType: typeof(FloatingButtonHalo), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);


        /// <summary>
        /// Creates a new instance of the <see cref="FloatingButtonHalo"/> class.
        /// </summary>
        public FloatingButtonHalo()
        {
			// Loads the XAML layout compiled at build time, as the XamlCompilation attribute asks.
			InitializeComponent();
        }

        public Color HaloColor
        {
            get { return (Color)GetValue(HaloColorProperty); }
            set { SetValue(HaloColorProperty, value); }
        }
        public Color ButtonColor
        {
            get { return (Color)GetValue(ButtonColorProperty); }
            set { SetValue(ButtonColorProperty, value); }
        }
        public Color TextColor
        {
            // Backed by ButtonTextColorProperty, although the property is named TextColor.
            get { return (Color)GetValue(ButtonTextColorProperty); }
            set { SetValue(ButtonTextColorProperty, value); }
        }

        public string Glyph
        {
            get { return (string)GetValue(GlyphProperty); }
            set { SetValue(GlyphProperty, value); }
        }

        public string FontFamily
        {
            get { return (string)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        public Command Command
        {
            get { return (Command)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
    }
}
