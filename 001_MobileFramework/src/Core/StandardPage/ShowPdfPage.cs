/*
 * Shows a PDF as a plain, non-modal page: a zero-padding StackLayout holding a stretched
 * ShowPdfWebView, with no share or close commands.
 */
using System;
using Xamarin.Forms;
using MobileFramework.Core.Renderer;
using Newtonsoft.Json;

namespace MobileFramework.Core.StandardPage
{
    public class ShowPdfPage : ContentPage
    {
        public ShowPdfPage(string uri, UriType type = UriType.File)
        {
            Padding = new Thickness(0, 0, 0, 0);

            var MainStackLayout = new StackLayout();

            MainStackLayout.Children.Add(new ShowPdfWebView()
            {
                Uri = uri,
                UriType = type,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            });

            Content = MainStackLayout;
        }
    }
}
