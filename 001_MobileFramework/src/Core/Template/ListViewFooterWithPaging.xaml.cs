/*
 * A footer view for a list with paging, built from compiled XAML and exposed through bindable
 * properties. A consumer supplies an IListViewFooterModel through Model and can restyle the footer
 * through its text color, font sizes, icon font family, glyph strings, an optional DateFrom value
 * and the ShowDateFrom and ShowRefresh flags. The constructor loads the XAML and then applies the
 * background color. Most properties bind two-way by default, so changes made inside the view flow
 * back to a bound source.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListViewFooterWithPaging : ContentView
    {
        /// <summary>
        /// Each new instance reads Configuration.Designer.PrimaryColor when it is constructed. The
        /// defaults of the static properties below are read only once, when the static fields are
        /// initialized.
        /// </summary>
        public ListViewFooterWithPaging()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so it replaces any BackgroundColor the XAML
            // sets on the root.
            this.BackgroundColor = Configuration.Designer.PrimaryColor;
        }

        /// <summary>
        /// No binding mode is given here, so Model uses the one-way default, unlike the other
        /// properties. It is null until set or bound.
        /// </summary>
        public static BindableProperty ModelProperty = BindableProperty.Create(nameof(Model), typeof(Core.ViewModel.IListViewFooterModel), typeof(ListViewFooterWithPaging), default(Core.ViewModel.IListViewFooterModel));
        public Core.ViewModel.IListViewFooterModel Model
        {
            get { return (Core.ViewModel.IListViewFooterModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        /// <summary>
        /// This default, like the others taken from Configuration, is captured once at type
        /// initialization. Later changes to Configuration do not affect it.
        /// </summary>
        public static BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ListViewFooterWithPaging), Configuration.Designer.PrimaryTextColor, BindingMode.TwoWay);
        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public static BindableProperty IconFontFamilyProperty = BindableProperty.Create(nameof(IconFontFamily), typeof(string), typeof(ListViewFooterWithPaging), Configuration.FontFamily.MaterialDesignIcons, BindingMode.TwoWay);
        public string IconFontFamily
        {
            get { return (string)GetValue(IconFontFamilyProperty); }
            set { SetValue(IconFontFamilyProperty, value); }
        }

        /// <summary>
        /// The default is written as the double literal 20d because BindableProperty.Create checks
        /// that the default value fits the declared type, and a plain int 20 would not match
        /// double.
        /// </summary>
        public static BindableProperty IconFontSizeProperty = BindableProperty.Create(nameof(IconFontSize), typeof(double), typeof(ListViewFooterWithPaging), 20d, BindingMode.TwoWay);
        public double IconFontSize
        {
            get { return (double)GetValue(IconFontSizeProperty); }
            set { SetValue(IconFontSizeProperty, value); }
        }

        /// <summary>
        /// The glyph defaults are escaped strings for use with an icon font. Each instance can
        /// replace them through binding or assignment.
        /// </summary>
        public static BindableProperty GlyphFirstPageProperty = BindableProperty.Create(nameof(GlyphFirstPage), typeof(string), typeof(ListViewFooterWithPaging), "\uDB81\uDF93", BindingMode.TwoWay);
        public string GlyphFirstPage
        {
            get { return (string)GetValue(GlyphFirstPageProperty); }
            set { SetValue(GlyphFirstPageProperty, value); }
        }

        public static BindableProperty GlyphBeforePageProperty = BindableProperty.Create(nameof(GlyphBeforePage), typeof(string), typeof(ListViewFooterWithPaging), "\uDB80\uDC4D", BindingMode.TwoWay);
        public string GlyphBeforePage
        {
            get { return (string)GetValue(GlyphBeforePageProperty); }
            set { SetValue(GlyphBeforePageProperty, value); }
        }

        public static BindableProperty GlyphNextPageProperty = BindableProperty.Create(nameof(GlyphNextPage), typeof(string), typeof(ListViewFooterWithPaging), "\uDB80\uDC54", BindingMode.TwoWay);
        public string GlyphNextPage
        {
            get { return (string)GetValue(GlyphNextPageProperty); }
            set { SetValue(GlyphNextPageProperty, value); }
        }

        public static BindableProperty GlyphLastPageProperty = BindableProperty.Create(nameof(GlyphLastPage), typeof(string), typeof(ListViewFooterWithPaging), "\uDB81\uDF94", BindingMode.TwoWay);
        public string GlyphLastPage
        {
            get { return (string)GetValue(GlyphLastPageProperty); }
            set { SetValue(GlyphLastPageProperty, value); }
        }

        public static BindableProperty GlyphRefreshPageProperty = BindableProperty.Create(nameof(GlyphRefreshPage), typeof(string), typeof(ListViewFooterWithPaging), "\uDB81\uDC50", BindingMode.TwoWay);
        public string GlyphRefreshPage
        {
            get { return (string)GetValue(GlyphRefreshPageProperty); }
            set { SetValue(GlyphRefreshPageProperty, value); }
        }

        /// <summary>
        /// The label font size default comes from Configuration.Designer.TextFontSizeLabel, while
        /// IconFontSize has its own fixed default of 20.
        /// </summary>
        public static BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(ListViewFooterWithPaging), Configuration.Designer.TextFontSizeLabel, BindingMode.TwoWay);
        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        /// <summary>
        /// The value is nullable and defaults to null, and two-way binding lets a value chosen in
        /// the view reach the source.
        /// </summary>
        public static BindableProperty DateFromProperty = BindableProperty.Create(nameof(DateFrom), typeof(DateTime?), typeof(ListViewFooterWithPaging), default(DateTime?), BindingMode.TwoWay);
        public DateTime? DateFrom
        {
            get { return (DateTime?)GetValue(DateFromProperty); }
            set { SetValue(DateFromProperty, value); }
        }

        /// <summary>
        /// Defaults to false, so the DateFrom part is hidden unless a consumer turns it on.
        /// </summary>
        public static BindableProperty ShowDateFromProperty = BindableProperty.Create(nameof(ShowDateFrom), typeof(bool), typeof(ListViewFooterWithPaging), false, BindingMode.TwoWay);
        public bool ShowDateFrom
        {
            get { return (bool)GetValue(ShowDateFromProperty); }
            set { SetValue(ShowDateFromProperty, value); }
        }

        /// <summary>
        /// Defaults to true, the opposite of ShowDateFrom, so refresh is shown unless a consumer
        /// turns it off.
        /// </summary>
        public static BindableProperty ShowRefreshProperty = BindableProperty.Create(nameof(ShowRefresh), typeof(bool), typeof(ListViewFooterWithPaging), true, BindingMode.TwoWay);
        public bool ShowRefresh
        {
            get { return (bool)GetValue(ShowRefreshProperty); }
            set { SetValue(ShowRefreshProperty, value); }
        }
    }
}
