/*
 * Defines a reusable content view that exposes a filter model and the colors, icon font and icon
 * size used for its bar and separator as bindable properties, so each can be set from code, XAML
 * or a binding. Every CLR property is a thin wrapper that reads and writes through GetValue and
 * SetValue on its matching static BindableProperty. Values never assigned fall back to defaults
 * taken from Designer and FontFamily. The constructor builds the compiled XAML and then applies
 * the window background color.
 */
using MobileFramework.Configuration;
using MobileFramework.Core.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListViewFilterContainer : ContentView
    {
        /// <summary>
        /// No default value is given, so Model stays null until it is assigned or bound, and its
        /// getter's cast passes that null through.
        /// </summary>
        public static BindableProperty ModelProperty =
            BindableProperty.Create(
                                propertyName: nameof(ListViewFilterContainer.Model),
                                returnType: typeof(IListViewFilterModel),
                                declaringType: typeof(ListViewFilterContainer)
            );

        /// <summary>
        /// Each defaultValue expression runs once, when the static field is initialized, so the
        /// default stays fixed for the life of the type.
        /// </summary>
        public static BindableProperty BarBackgroundColorProperty =
            BindableProperty.Create(
                                    propertyName: nameof(ListViewFilterContainer.BarBackgroundColor),
                                    returnType: typeof(Color),
                                    declaringType: typeof(ListViewFilterContainer),
                                    defaultValue: Designer.PrimaryColor
                ); 

        public static BindableProperty BarTextColorProperty =
            BindableProperty.Create(
                                    propertyName: nameof(ListViewFilterContainer.BarTextColor),
                                    returnType: typeof(Color),
                                    declaringType: typeof(ListViewFilterContainer),
                                    defaultValue: Designer.PrimaryTextColor
                );

        public static BindableProperty IconFontFamilyProperty =
            BindableProperty.Create(
                                    propertyName: nameof(ListViewFilterContainer.IconFontFamily),
                                    returnType: typeof(string),
                                    declaringType: typeof(ListViewFilterContainer),
                                    defaultValue: FontFamily.MaterialDesignIcons
                );

        /// <summary>
        /// The literal is 26d because the getter unboxes with a (double) cast, and unboxing a boxed
        /// int as double would throw.
        /// </summary>
        public static BindableProperty IconFontSizeProperty =
            BindableProperty.Create(
                                    propertyName: nameof(ListViewFilterContainer.IconFontSize),
                                    returnType: typeof(double),
                                    declaringType: typeof(ListViewFilterContainer),
                                    defaultValue: 26d
                );

        /// <summary>
        /// The separator shares Designer.PrimaryColor with the bar background by default, so both
        /// match unless one is set.
        /// </summary>
        public static BindableProperty SeparatorBackgroundColorProperty =
            BindableProperty.Create(
                                    propertyName: nameof(ListViewFilterContainer.SeparatorBackgroundColor),
                                    returnType: typeof(Color),
                                    declaringType: typeof(ListViewFilterContainer),
                                    defaultValue: Designer.PrimaryColor
                );

        public ListViewFilterContainer()
        {
            // InitializeComponent must run first so the XAML-defined content exists before any
            // further setup is applied.
            InitializeComponent();

            // Because this assignment follows InitializeComponent, it replaces any BackgroundColor
            // the XAML may have set on this view.
            this.BackgroundColor = Designer.WindowsBackgroundColor;
        }

        public IListViewFilterModel Model
        {
            // The cast is unchecked at compile time, so a value of another type stored under this
            // key fails here when read.
            get { return (IListViewFilterModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public Color BarBackgroundColor
        {
            get { return (Color)GetValue(BarBackgroundColorProperty); }
            set { SetValue(BarBackgroundColorProperty, value); }
        }

        public Color BarTextColor
        {
            get { return (Color)GetValue(BarTextColorProperty); }
            set { SetValue(BarTextColorProperty, value); }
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

        public Color SeparatorBackgroundColor
        {
            get { return (Color)GetValue(SeparatorBackgroundColorProperty); }
            set { SetValue(SeparatorBackgroundColorProperty, value); }
        }
    }
}
