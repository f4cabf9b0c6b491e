/*
 * A Xamarin.Forms view, compiled from XAML, that exposes five bindable properties: button colour,
 * text colour, glyph text, font family and command. Each CLR property only casts GetValue or
 * passes to SetValue on its BindableProperty, so values from code, styles and bindings share one
 * store.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FloatingButton : ContentView
    {
        public FloatingButton()
        {
            // Builds the child elements from the XAML compiled at build time; it must run before
            // any named element is used.
            InitializeComponent();
        }

        /// <summary>
        /// The name string must match the CLR property name so XAML bindings resolve; unset buttons
        /// are red.
        /// </summary>
        public static BindableProperty ButtonColorProperty = BindableProperty.Create(
           propertyName: "ButtonColor",
           returnType: typeof(Color),
           declaringType: typeof(FloatingButton),
           defaultValue: Color.Red);

        /// <summary>
        /// The default is read once, when the static field is created, so later changes to the
        /// configuration value do not reach this default.
        /// </summary>
        public static BindableProperty TextColorProperty = BindableProperty.Create(
           propertyName: "TextColor",
           returnType: typeof(Color),
           declaringType: typeof(FloatingButton),
           defaultValue: Configuration.Designer.PrimaryTextColor);

        /// <summary>
        /// The default is one character written as a UTF-16 surrogate pair, drawn with the default
        /// icon font below.
        /// </summary>
        public static BindableProperty GlyphProperty = BindableProperty.Create(
            propertyName: "Glyph",
            returnType: typeof(string),
            declaringType: typeof(FloatingButton),
            defaultValue: "\uDB81\uDC15");

        public static BindableProperty FontFamilyProperty = BindableProperty.Create(
            propertyName: "FontFamily",
            returnType: typeof(string),
            declaringType: typeof(FloatingButton),
            defaultValue: Configuration.FontFamily.MaterialDesignIcons);

        /// <summary>
        /// With no default value, Command stays null until assigned, and only Command instances fit
        /// this type.
        /// </summary>
        public static BindableProperty CommandProperty = BindableProperty.Create(
            propertyName: "Command",
            returnType: typeof(Command),
            declaringType: typeof(FloatingButton));

        /// <summary>
        /// SetValue raises change notifications, which is how bound views see new values.
        /// </summary>
        public Color ButtonColor
        {
            get { return (Color)GetValue(ButtonColorProperty); }
            set { SetValue(ButtonColorProperty, value); }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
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
