/*
 * View that adds two bindable properties: a Foreground colour that defaults to default(Color), and
 * a Source string that defaults to null. The class itself never reads either value, so any use of
 * them lies with code that consumes this type.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
    public class IconView : View
    {
        public static readonly BindableProperty ForegroundProperty = BindableProperty.Create(
            propertyName: "Foreground",
            returnType: typeof(Color),
            declaringType: typeof(IconView),
            defaultValue: default(Color));

        public Color Foreground
        {
            get { return (Color)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        public static readonly BindableProperty SourceProperty = BindableProperty.Create(
            propertyName: "Source",
            returnType: typeof(string),
            declaringType: typeof(IconView),
            defaultValue: default(string));

        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
    }
}
