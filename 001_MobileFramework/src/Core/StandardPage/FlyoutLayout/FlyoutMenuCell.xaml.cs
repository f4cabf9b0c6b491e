/*
 * Row view for one flyout entry. When its binding context changes, it takes the item's size and
 * color overrides or falls back to Designer defaults. It then adds to singleLine either a
 * one-unit-high horizontal line or an icon followed by a title label. A spacer adds no children,
 * so only padding and height shape its row. GotoCommand navigates to the service named by the item
 * passed as its parameter, wrapped in DoubleClick's check.
 */
using MobileFramework.Configuration;
using static MobileFramework.Configuration.Designer;
using MobileFramework.Core.Utility;
using MobileFramework.Engine;
using MobileFramework.Engine.Picture;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage.FlyoutLayout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FlyoutMenuCell : ViewCell
	{

		public FlyoutMenuCell ()
		{
			InitializeComponent ();
		}

        IFlyoutMenuItem item = null;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The binding context is expected to be an IFlyoutMenuItem.
            item = BindingContext as IFlyoutMenuItem;

            // Item values win and null falls back to Designer. For example, IconSize null with a
            // Designer size of 24 gives 24.
            var size = item.IconSize ?? Designer.FlyoutMenuIconSize;
            var iconColor = item.IconColor ?? Designer.FlyoutMenuIconColor;

            var textSize = item.TextFontSize ?? Designer.FlyoutMenuTextFontSize;
            var textColor = item.TextColor ?? Designer.FlyoutMenuTextColor;

            singleLine.Padding = new Thickness(5.0, 5.0, 5.0, 5.0);

            // Heights are applied only when set. A line entry sets both heights, while a spacer
            // sets only the minimum.
            if (item.MinHeight != null)
                singleLine.MinimumHeightRequest = (int)item.MinHeight;

            if (item.HeightRequest != null)
                singleLine.HeightRequest = (int)item.HeightRequest;

            if (item.BackgorundColor != null)
                singleLine.BackgroundColor = (Color)item.BackgorundColor;

            // Spacer entries add no children.
            if (item.Spacer is false)
            {
                if (item.Line is true)
                {
                    // The separator uses the text color and stays centered vertically in the row.
                    var box = new BoxView
                    {
                        Color = textColor,
                        Margin = 0,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 1
                    };

                    singleLine.Children.Add(box);
                }
                else
                {
                    // An entry without a picture paints a DummyPicture, so the icon column is
                    // still filled.
                    var icon = item.Picture ?? new DummyPicture();
                    var image = PictureSupport.Instance.Paint(icon, size, size , iconColor, null, 20, 20);
                    singleLine.Children.Add(image);
                    // Tail truncation keeps long titles on one line.
                    var titleLabel = new Label
                    {
                        TextColor = textColor,
                        FontSize = textSize,
                        Text = item.Title,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        HorizontalTextAlignment = TextAlignment.Start,
                        LineBreakMode = LineBreakMode.TailTruncation
                    };
                    singleLine.Children.Add(titleLabel);
                }
            }
        }

        /// <summary>
        /// The command is created on first access and reused afterwards.
        /// </summary>
        private Command _commandGoto = null;
        public Command GotoCommand => (_commandGoto ?? (_commandGoto = new Command(x =>
        {
            DoubleClick.Instance.CheckAutoSetOff(() =>
                {
                    // The command parameter is cast to the menu item, and navigation goes by its
                    // service's name.
                    var item = (IFlyoutMenuItem)x;
                    AppEngine.Instance.Navigation.GoTo(item.Service.Name);
                });
        })));
    }
}
