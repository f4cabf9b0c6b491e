/*
 * Extends Editor with bindable styling properties: a disabled color, an optional border color, a
 * border radius and width, and a ThemeDataEntry design record. Their names and defaults match
 * those on EEntry. Each CLR property wraps GetValue/SetValue on its BindableProperty.
 */
using MobileFramework.Configuration.Design;
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
	public class EEditor : Editor
	{
		public static readonly BindableProperty DisabledColorProperty =
		  BindableProperty.Create(nameof(DisabledColor), typeof(Color), typeof(EEditor),
			Color.LightGray);

		public Color DisabledColor
		{
			get => (Color)GetValue(DisabledColorProperty);
			set => SetValue(DisabledColorProperty, value);
		}

		/// <summary>
		/// Color? with no default, so null means no border color has been set.
		/// </summary>
		public static readonly BindableProperty BorderColorProperty =
		  BindableProperty.Create("BorderColor", typeof(Color?), typeof(EEntry));

		public Color? BorderColor
		{
			get => (Color?)GetValue(BorderColorProperty);
			set => SetValue(BorderColorProperty, value);
		}

		/// <summary>
		/// Nullable, but reads 5 rather than null when never set.
		/// </summary>
		public static readonly BindableProperty BorderRadiusProperty =
		  BindableProperty.Create("BorderRadius", typeof(int?), typeof(EEntry), 5);

		public int? BorderRadius
		{
			get => (int?)GetValue(BorderRadiusProperty);
			set => SetValue(BorderRadiusProperty, value);
		}

		/// <summary>
		/// The default must stay the double literal 0.0 to match the declared double type.
		/// </summary>
		public static readonly BindableProperty BorderWidthProperty =
		  BindableProperty.Create("BorderWidth", typeof(double), typeof(EEntry), 0.0);

		public double BorderWidth
		{
			get => (double)GetValue(BorderWidthProperty);
			set => SetValue(BorderWidthProperty, value);
		}

		public static readonly BindableProperty DesignerProperty =
		  BindableProperty.Create("Designer", typeof(ThemeDataEntry),
			typeof(EButton));

		public ThemeDataEntry Designer
		{
			get => (ThemeDataEntry)GetValue(DesignerProperty);
			set => SetValue(DesignerProperty, value);
		}
	}
}
