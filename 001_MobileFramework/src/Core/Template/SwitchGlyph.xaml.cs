/*
 * Defines a XAML-backed content view that exposes bindable settings for a glyph switch. These are
 * a two-way toggled flag and three one-way state flags (negative, positive, neutral), each paired
 * with a glyph string and a colour, plus icon size, font family and switch colour. Each CLR
 * property is a thin wrapper over GetValue/SetValue, so values set in markup, by binding or in
 * code all land in the same bindable store. The constructor only loads the compiled XAML.
 */
using MobileFramework.Configuration;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;

namespace MobileFramework.Core.Template
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SwitchGlyph : ContentView
	{
		/// <summary>
		/// TwoWay is used only here, so a change made by the view itself flows back to the bound
		/// source; the other properties are one-way inputs.
		/// </summary>
		public static BindableProperty IsToggledProperty =
			BindableProperty.Create("IsToggled", typeof(bool), typeof(SwitchGlyph), null, BindingMode.TwoWay);
		public bool IsToggled
		{
			// GetValue returns object, so the cast unboxes the stored bool; the string name given
			// to Create must match this property name for XAML bindings to resolve.
			get => (bool) GetValue(IsToggledProperty);
			set => SetValue(IsToggledProperty, value);
		}
		
		
		/// <summary>
		/// Each state flag has its own glyph and colour pair, and the three flags are set
		/// independently rather than as one enumeration.
		/// </summary>
		public static BindableProperty IsNegativeProperty =
			BindableProperty.Create("IsNegative", typeof(bool), typeof(SwitchGlyph), false, BindingMode.OneWay);
		public bool IsNegative
		{
			get => (bool) GetValue(IsNegativeProperty);
			set => SetValue(IsNegativeProperty, value);
		}

		/// <summary>
		/// The default glyph is a code point given as a string literal, so it only renders as an
		/// icon under the matching icon font set by FontFamily.
		/// </summary>
		public static BindableProperty NegativeGlyphProperty =
			BindableProperty.Create("NegativeGlyph", typeof(string), typeof(SwitchGlyph), "\U000F11EE", BindingMode.OneWay);
		public string NegativeGlyph
		{
			get => (string) GetValue(NegativeGlyphProperty);
			set => SetValue(NegativeGlyphProperty, value);
		}
		
		/// <summary>
		/// Designer.NegativeColor is read once, when the static fields are initialized, and becomes
		/// the default for every instance.
		/// </summary>
		public static BindableProperty NegativeColorProperty =
			BindableProperty.Create("NegativeColor", typeof(Color), typeof(SwitchGlyph), Designer.NegativeColor, BindingMode.OneWay);
		public Color NegativeColor
		{
			get => (Color) GetValue(NegativeColorProperty);
			set => SetValue(NegativeColorProperty, value);
		}
		
		
		
		public static BindableProperty IsPositiveProperty =
			BindableProperty.Create("IsPositive", typeof(bool), typeof(SwitchGlyph), false, BindingMode.OneWay);
		public bool IsPositive
		{
			get => (bool) GetValue(IsPositiveProperty);
			set => SetValue(IsPositiveProperty, value);
		}
		
		public static BindableProperty PositiveGlyphProperty =
			BindableProperty.Create("PositiveGlyph", typeof(string), typeof(SwitchGlyph), "\U000F0134", BindingMode.OneWay);
		public string PositiveGlyph
		{
			get => (string) GetValue(PositiveGlyphProperty);
			set => SetValue(PositiveGlyphProperty, value);
		}
		
		public static BindableProperty PositiveColorProperty =
			BindableProperty.Create("PositiveColor", typeof(Color), typeof(SwitchGlyph), Designer.PositiveColor, BindingMode.OneWay);
		public Color PositiveColor
		{
			get => (Color) GetValue(PositiveColorProperty);
			set => SetValue(PositiveColorProperty, value);
		}
		
		
		
		
		
		public static BindableProperty IsNeutralProperty =
			BindableProperty.Create("IsNeutral", typeof(bool), typeof(SwitchGlyph), false, BindingMode.OneWay);
		public bool IsNeutral
		{
			get => (bool) GetValue(IsNeutralProperty);
			set => SetValue(IsNeutralProperty, value);
		}

		public static BindableProperty NeutralGlyphProperty =
			BindableProperty.Create("NeutralGlyph", typeof(string), typeof(SwitchGlyph), "\U000F0130", BindingMode.OneWay);
		public string NeutralGlyph
		{
			get => (string) GetValue(NeutralGlyphProperty);
			set => SetValue(NeutralGlyphProperty, value);
		}
		
		public static BindableProperty NeutralColorProperty =
			BindableProperty.Create("NeutralColor", typeof(Color), typeof(SwitchGlyph), Designer.NeutralColor, BindingMode.OneWay);
		public Color NeutralColor
		{
			get => (Color) GetValue(NeutralColorProperty);
			set => SetValue(NeutralColorProperty, value);
		}
		
		
		
		
		
		/// <summary>
		/// The default is written as 26.0 so that it is a double, matching the declared return
		/// type.
		/// </summary>
		public static BindableProperty IconSizeProperty =
			BindableProperty.Create("IconSize", typeof(double), typeof(SwitchGlyph), 26.0, BindingMode.OneWay);
		public double IconSize
		{
			get => (double) GetValue(IconSizeProperty);
			set => SetValue(IconSizeProperty, value);
		}
		
		
		
		
		/// <summary>
		/// The Configuration prefix is needed because, inside this class, a bare FontFamily name
		/// would resolve to the property below.
		/// </summary>
		public static BindableProperty FontFamilyProperty =
			BindableProperty.Create("FontFamily", typeof(string), typeof(SwitchGlyph), Configuration.FontFamily.MaterialDesignIcons, BindingMode.OneWay);
		public string FontFamily
		{
			get => (string) GetValue(FontFamilyProperty);
			set => SetValue(FontFamilyProperty, value);
		}
		
		
		
		
		
		public static BindableProperty SwitchColorProperty =
			BindableProperty.Create("SwitchColor", typeof(Color), typeof(SwitchGlyph), Designer.ActionIconSuccessColor, BindingMode.OneWay);
		public Color SwitchColor
		{
			get => (Color) GetValue(SwitchColorProperty);
			set => SetValue(SwitchColorProperty, value);
		}

		public SwitchGlyph()
		{
			// InitializeComponent loads the compiled XAML for this view, so it has to run before
			// the layout it defines exists.
			InitializeComponent();
		}
	}
}
