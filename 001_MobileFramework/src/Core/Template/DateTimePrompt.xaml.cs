/*
 * Defines a Xamarin.Forms ContentView for a date-and-time prompt, with its visual tree built from
 * compiled XAML and its look set through bindable properties. Model carries a
 * DateTimePromptBinder, and the other properties hold the label colour and size, the placeholder
 * colour, the colour and size of the first text, and the icon font, size, glyphs and colours. Most
 * defaults come from Designer or FontFamily, while the icon size and glyphs are literals.
 */
using System.ComponentModel;
using MobileFramework.Configuration;
using MobileFramework.Core.Utility.Binder;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DateTimePrompt : ContentView
    {
        #region [Properties]

        /// <summary>
        /// Model defaults to null, so its getter returns null until a caller or binding supplies a
        /// binder. The cast in the getter accepts null, and no binding mode is passed, so Xamarin's
        /// default of OneWay applies.
        /// </summary>
        public static readonly BindableProperty ModelProperty = BindableProperty.Create(nameof(Model), typeof(DateTimePromptBinder), typeof(DateTimePrompt), default(DateTimePromptBinder));
        public DateTimePromptBinder Model
        {
            get => (DateTimePromptBinder)GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }

        /// <summary>
        /// IsMandatory defaults to false and is OneWay, so a bound source can set it, but changes
        /// made on this view are never pushed back to that source.
        /// </summary>
        public static readonly BindableProperty IsMandatoryProperty = BindableProperty.Create(nameof(IsMandatory), typeof(bool), typeof(DateTimePrompt), false, BindingMode.OneWay);
        public bool IsMandatory
        {
            get => (bool)GetValue(IsMandatoryProperty);
            set => SetValue(IsMandatoryProperty, value);
        }
        
        /// <summary>
        /// A Designer value used as a default is read once, when this static field is initialized.
        /// Later changes to Designer therefore do not alter the default that new prompts receive.
        /// </summary>
        public static readonly BindableProperty TextColorLabelProperty = BindableProperty.Create(nameof(TextColorLabel), typeof(Color), typeof(DateTimePrompt), Designer.TextColorLabel, BindingMode.OneWay);
        public Color TextColorLabel
        {
            get => (Color)GetValue(TextColorLabelProperty);
            set => SetValue(TextColorLabelProperty, value);
        }
        
        public static readonly BindableProperty TextFontSizeLabelProperty = BindableProperty.Create(nameof(TextFontSizeLabel), typeof(double), typeof(ListViewFooterWithPaging), Designer.TextFontSizeLabel, BindingMode.OneWay);
        public double TextFontSizeLabel
        {
            get => (double)GetValue(TextFontSizeLabelProperty);
            set => SetValue(TextFontSizeLabelProperty, value);
        }
        
        /// <summary>
        /// The placeholder colour is kept apart from the label colour, so each can be themed or
        /// bound on its own.
        /// </summary>
        public static readonly BindableProperty TextColorPlaceholderProperty = BindableProperty.Create(nameof(TextColorPlaceholder), typeof(Color), typeof(DateTimePrompt), Designer.TextColorPlaceholder, BindingMode.OneWay);
        public Color TextColorPlaceholder
        {
            get => (Color)GetValue(TextColorPlaceholderProperty);
            set => SetValue(TextColorPlaceholderProperty, value);
        }
        
        public static readonly BindableProperty TextColorFirstProperty = BindableProperty.Create(nameof(TextColorFirst), typeof(Color), typeof(DateTimePrompt), Designer.TextColorFirst, BindingMode.OneWay);
        public Color TextColorFirst
        {
            get => (Color)GetValue(TextColorFirstProperty);
            set => SetValue(TextColorFirstProperty, value);
        }
        
        public static readonly BindableProperty TextFontSizeFirstProperty = BindableProperty.Create(nameof(TextFontSizeFirst), typeof(double), typeof(ListViewFooterWithPaging), Designer.TextFontSizeFirst, BindingMode.OneWay);
        public double TextFontSizeFirst
        {
            get => (double)GetValue(TextFontSizeFirstProperty);
            set => SetValue(TextFontSizeFirstProperty, value);
        }
        
        /// <summary>
        /// IconFontFamily is a plain string. Its default comes from FontFamily.MaterialDesignIcons
        /// when the type is first initialized.
        /// </summary>
        public static readonly BindableProperty IconFontFamilyProperty = BindableProperty.Create(nameof(IconFontFamily), typeof(string), typeof(DateTimePrompt), FontFamily.MaterialDesignIcons, BindingMode.OneWay);
        public string IconFontFamily
        {
            get => (string)GetValue(IconFontFamilyProperty);
            set => SetValue(IconFontFamilyProperty, value);
        }

        /// <summary>
        /// The default must be written as the double 26.0 rather than the integer 26. Xamarin
        /// checks the default value against the declared double type when registering, and a boxed
        /// int fails that check.
        /// </summary>
        public static readonly BindableProperty IconSizeProperty = BindableProperty.Create(nameof(IconSize), typeof(double), typeof(DateTimePrompt), 26.0, BindingMode.OneWay);
        public double IconSize
        {
            get => (double)GetValue(IconSizeProperty);
            set => SetValue(IconSizeProperty, value);
        }

        /// <summary>
        /// The default glyph is a fixed string. Setting IconDateSelectorGlyph replaces it
        /// completely, with no merging or fallback to the default.
        /// </summary>
        public static readonly BindableProperty IconDateSelectorGlyphProperty = BindableProperty.Create(nameof(IconDateSelectorGlyph), typeof(string), typeof(DateTimePrompt), "\udb85\udd7b", BindingMode.OneWay);
        public string IconDateSelectorGlyph
        {
            get => (string)GetValue(IconDateSelectorGlyphProperty);
            set => SetValue(IconDateSelectorGlyphProperty, value);
        }

        /// <summary>
        /// The date, time and cancel icon colours all default to Designer.ActionIconSuccessColor.
        /// All three look the same unless one of them is set on its own.
        /// </summary>
        public static readonly BindableProperty IconDateSelectorColorProperty =
            BindableProperty.Create(nameof(IconDateSelectorColor), typeof(Color), typeof(DateTimePrompt), Designer.ActionIconSuccessColor, BindingMode.OneWay);

        public Color IconDateSelectorColor
        {
            get => (Color)GetValue(IconDateSelectorColorProperty);
            set => SetValue(IconDateSelectorColorProperty, value);
        }

        /// <summary>
        /// Like the date glyph, this default is a fixed literal that any assigned string replaces.
        /// </summary>
        public static readonly BindableProperty IconTimeSelectorGlyphProperty = BindableProperty.Create(nameof(IconTimeSelectorGlyph), typeof(string), typeof(DateTimePrompt), "\udb82\udd54", BindingMode.OneWay);
        public string IconTimeSelectorGlyph
        {
            get => (string)GetValue(IconTimeSelectorGlyphProperty);
            set => SetValue(IconTimeSelectorGlyphProperty, value);
        }

        public static readonly BindableProperty IconTimeSelectorColorProperty =
            BindableProperty.Create(nameof(IconTimeSelectorColor), typeof(Color), typeof(DateTimePrompt), Designer.ActionIconSuccessColor, BindingMode.OneWay);

        public Color IconTimeSelectorColor
        {
            get => (Color)GetValue(IconTimeSelectorColorProperty);
            set => SetValue(IconTimeSelectorColorProperty, value);
        }

        /// <summary>
        /// The cancel glyph follows the same rule: a fixed literal default that any assigned string
        /// replaces.
        /// </summary>
        public static readonly BindableProperty IconCancelSelectorGlyphProperty = BindableProperty.Create(nameof(IconCancelSelectorGlyph), typeof(string), typeof(DateTimePrompt), "\udb80\udd56", BindingMode.OneWay);
        public string IconCancelSelectorGlyph
        {
            get => (string)GetValue(IconCancelSelectorGlyphProperty);
            set => SetValue(IconCancelSelectorGlyphProperty, value);
        }

        public static readonly BindableProperty IconCancelSelectorColorProperty =
            BindableProperty.Create(nameof(IconCancelSelectorColor), typeof(Color), typeof(DateTimePrompt), Designer.ActionIconSuccessColor, BindingMode.OneWay);

        public Color IconCancelSelectorColor
        {
            get => (Color)GetValue(IconCancelSelectorColorProperty);
            set => SetValue(IconCancelSelectorColorProperty, value);
        }

        #endregion

        #region [Constructor]

        /// <summary>
        /// InitializeComponent builds the XAML-defined children. XamlCompilation means that XAML
        /// was compiled at build time rather than parsed at runtime. Property defaults already
        /// apply before this call, because they come from the static registrations.
        /// </summary>
        public DateTimePrompt()
        {
            InitializeComponent();
        }

        #endregion
    }
}
