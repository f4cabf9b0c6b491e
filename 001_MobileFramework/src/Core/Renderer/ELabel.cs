/*
 * Adds a bindable JustifyText flag to Label, false by default and stored through
 * GetValue/SetValue.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
	public class ELabel : Label
	{
		public static readonly BindableProperty JustifyTextProperty =
		  BindableProperty.Create("JustifyText", typeof(bool),
			typeof(ELabel), false);

		public bool JustifyText
		{
			get => (bool)GetValue(JustifyTextProperty);
			set => SetValue(JustifyTextProperty, value);
		}
	}
}
