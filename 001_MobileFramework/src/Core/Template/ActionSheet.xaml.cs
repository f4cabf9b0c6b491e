/*
 * Defines a reusable view whose children come from its compiled XAML and which exposes bindable
 * properties for a model implementing IActionSheetBinder, a mandatory flag, text colors and font
 * sizes, and icon glyphs, colors and size. The static property fields are created when the type is
 * initialized, so their defaults are read from Designer and FontFamily once; later changes to
 * those static values don't reach properties that are already registered. Every property except
 * Model is registered two-way, so a value changed on the view is written back to its bound source.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MobileFramework.Configuration;
using MobileFramework.Converter;
using MobileFramework.Core.Utility.Binder;


namespace MobileFramework.Core.Template {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ActionSheet : ContentView {

        public ActionSheet () {
            // Builds the XAML-defined children; anything that touches those children must run
            // after this call.
            InitializeComponent ();
        }

        #region Properties

        /// <summary>
        /// No default value is passed, so Model starts as null until a binding or setter supplies
        /// an instance.
        /// </summary>
        public static BindableProperty ModelProperty = BindableProperty.Create (nameof (Model), typeof (IActionSheetBinder), typeof (ActionSheet), default, BindingMode.Default, default, default, default, default, default);

        public IActionSheetBinder Model {
            // The cast succeeds for any stored value because SetValue accepts only values of the
            // registered IActionSheetBinder type; a null model comes back as null.
            get => (IActionSheetBinder)GetValue (ModelProperty);
            set => SetValue (ModelProperty, value);
        }

        /// <summary>
        /// Starts as false, the default for bool; with two-way mode a change made on the view also
        /// updates the bound source.
        /// </summary>
        public static BindableProperty IsMandatoryProperty = BindableProperty.Create (nameof (IsMandatory), typeof (bool), typeof (ActionSheet), default (bool), BindingMode.TwoWay, default, default, default, default, default);

        public bool IsMandatory {
            get => (bool)GetValue (IsMandatoryProperty);
            set => SetValue (IsMandatoryProperty, value);
        }

        /// <summary>
        /// The default color is copied from Designer.TextColorLabel when the field is initialized,
        /// not on each read.
        /// </summary>
        public static BindableProperty TextColorLabelProperty = BindableProperty.Create (nameof (TextColorLabel), typeof (Color), typeof (ActionSheet), Designer.TextColorLabel, BindingMode.TwoWay, default, default, default, default, default);

        public Color TextColorLabel {
            get => (Color)GetValue (TextColorLabelProperty);
            set => SetValue (TextColorLabelProperty, value);
        }

        /// <summary>
        /// Read through the TextFontSizeLabel accessor, which casts the stored value to double.
        /// </summary>
        public static BindableProperty TextFontSizeLabelProperty = BindableProperty.Create (nameof (TextFontSizeLabel), typeof (double), typeof (ListViewFooterWithPaging), Designer.TextFontSizeLabel, BindingMode.TwoWay, default, default, default, default, default);
        public double TextFontSizeLabel {
            get => (double)GetValue (TextFontSizeLabelProperty);
            set => SetValue (TextFontSizeLabelProperty, value);
        }

        /// <summary>
        /// Follows the same pattern as the label color, taking its default from
        /// Designer.TextColorPlaceholder.
        /// </summary>
        public static BindableProperty TextColorPlaceholderProperty = BindableProperty.Create (nameof (TextColorPlaceholder), typeof (Color), typeof (ActionSheet), Designer.TextColorPlaceholder, BindingMode.TwoWay, default, default, default, default, default);
        public Color TextColorPlaceholder {
            get => (Color)GetValue (TextColorPlaceholderProperty);
            set => SetValue (TextColorPlaceholderProperty, value);
        }

        /// <summary>
        /// The default comes from Designer.TextColorFirst and is fixed once this static field is
        /// created.
        /// </summary>
        public static BindableProperty TextColorFirstProperty = BindableProperty.Create (nameof (TextColorFirst), typeof (Color), typeof (ActionSheet), Designer.TextColorFirst, BindingMode.TwoWay, default, default, default, default, default);

        public Color TextColorFirst {
            get => (Color)GetValue (TextColorFirstProperty);
            set => SetValue (TextColorFirstProperty, value);
        }

        /// <summary>
        /// Its default font size is Designer.TextFontSizeFirst, and reads cast the stored value to
        /// double.
        /// </summary>
        public static BindableProperty TextFontSizeFirstProperty = BindableProperty.Create (nameof (TextFontSizeFirst), typeof (double), typeof (ListViewFooterWithPaging), Designer.TextFontSizeFirst, BindingMode.TwoWay, default, default, default, default, default);
        public double TextFontSizeFirst {
            get => (double)GetValue (TextFontSizeFirstProperty);
            set => SetValue (TextFontSizeFirstProperty, value);
        }

        /// <summary>
        /// The default family name is FontFamily.MaterialDesignIcons and can be replaced per
        /// instance.
        /// </summary>
        public static BindableProperty IconFontFamilyProperty = BindableProperty.Create (nameof (IconFontFamily), typeof (string), typeof (ActionSheet), FontFamily.MaterialDesignIcons, BindingMode.TwoWay, default, default, default, default, default);

        public string IconFontFamily {
            get => (string)GetValue (IconFontFamilyProperty);
            set => SetValue (IconFontFamilyProperty, value);
        }

        /// <summary>
        /// The d suffix makes the default 26 a double, matching the registered type; an int literal
        /// here would not match the declared double type.
        /// </summary>
        public static BindableProperty IconSizeProperty = BindableProperty.Create (nameof (IconSize), typeof (double), typeof (ActionSheet), 26d, BindingMode.TwoWay, default, default, default, default, default);

        public double IconSize {
            get => (double)GetValue (IconSizeProperty);
            set => SetValue (IconSizeProperty, value);
        }

        /// <summary>
        /// The default is a fixed escaped string literal; a setter or binding replaces it per
        /// instance.
        /// </summary>
        public static BindableProperty IconSelectorGlyphProperty = BindableProperty.Create (nameof (IconSelectorGlyph), typeof (string), typeof (ActionSheet), "\U000f072e", BindingMode.TwoWay, default, default, default, default, default);

        public string IconSelectorGlyph {
            get => (string)GetValue (IconSelectorGlyphProperty);
            set => SetValue (IconSelectorGlyphProperty, value);
        }

        /// <summary>
        /// Selector, search and applied-filter colors all default to
        /// Designer.ActionIconSuccessColor, but each is a separate property, so setting one leaves
        /// the others unchanged.
        /// </summary>
        public static BindableProperty IconSelectorColorProperty = BindableProperty.Create (nameof (IconSelectorColor), typeof (Color), typeof (ActionSheet), Designer.ActionIconSuccessColor, BindingMode.TwoWay, default, default, default, default, default);
        public Color IconSelectorColor {
            get => (Color)GetValue (IconSelectorColorProperty);
            set => SetValue (IconSelectorColorProperty, value);
        }

        /// <summary>
        /// Like the selector glyph, the default is a fixed escaped string that instances may
        /// override.
        /// </summary>
        public static BindableProperty IconSearchGlyphProperty = BindableProperty.Create (nameof (IconSearchGlyph), typeof (string), typeof (ActionSheet), "\U000f0349", BindingMode.TwoWay, default, default, default, default, default);

        public string IconSearchGlyph {
            get => (string)GetValue (IconSearchGlyphProperty);
            set => SetValue (IconSearchGlyphProperty, value);
        }

        public static BindableProperty IconSearchColorProperty = BindableProperty.Create (nameof (IconSearchColor), typeof (Color), typeof (ActionSheet), Designer.ActionIconSuccessColor, BindingMode.TwoWay, default, default, default, default, default);
        public Color IconSearchColor {
            get => (Color)GetValue (IconSearchColorProperty);
            set => SetValue (IconSearchColorProperty, value);
        }

        /// <summary>
        /// Each glyph property pairs with a color property right after it; changing one never
        /// changes its partner.
        /// </summary>
        public static BindableProperty IconAppliedFilterGlyphProperty = BindableProperty.Create (nameof (IconAppliedFilterGlyph), typeof (string), typeof (ActionSheet), "\U000f0980", BindingMode.TwoWay, default, default, default, default, default);

        public string IconAppliedFilterGlyph {
            get => (string)GetValue (IconAppliedFilterGlyphProperty);
            set => SetValue (IconAppliedFilterGlyphProperty, value);
        }

        public static BindableProperty IconAppliedFilterColorProperty = BindableProperty.Create (nameof (IconAppliedFilterColor), typeof (Color), typeof (ActionSheet), Designer.ActionIconSuccessColor, BindingMode.TwoWay, default, default, default, default, default);
        /// <summary>
        /// Reads cast to Color, which always holds because SetValue accepts only values of the
        /// registered type.
        /// </summary>
        public Color IconAppliedFilterColor {
            get => (Color)GetValue (IconAppliedFilterColorProperty);
            set => SetValue (IconAppliedFilterColorProperty, value);
        }
        #endregion
    }
}
