/*
 * Shows a PDF in a modal page by placing a ShowPdfWebView, stretched to fill, inside a StackLayout
 * that becomes the page content. The page is its own binding context, so its markup binds to
 * IsVisibleShare, ShareCommand and CloseCommand. Sharing is offered only when the URI type is
 * File. Close dismisses the modal through appEngine.Navigation.
 */
using System;
using Xamarin.Forms;
using MobileFramework.Core.Renderer;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowPdfModal : ContentPageEngine
    {
        public readonly string Uri;
        public readonly UriType UriType;

        private bool _isVisibleShare;
        private Command _ShareCommand;

        private Command _CloseCommand;

        public ShowPdfModal(string uri, UriType uriType = UriType.File)
        {
            Uri = uri;
            UriType = uriType;
            // For example, UriType.File gives true and any other type gives false; the setter
            // raises OnPropertyChanged so bound views update.
            IsVisibleShare = UriType == UriType.File;
            
            // Set before InitializeComponent so the markup's bindings resolve against this page's
            // properties as soon as they are created.
            BindingContext = this;

            InitializeComponent();

            var MainStackLayout = new StackLayout();

            MainStackLayout.Children.Add(new ShowPdfWebView()
            {
                Uri = Uri,
                UriType = UriType,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            });

            // Assigned after InitializeComponent, so it replaces any content the markup set.
            Content = MainStackLayout;
        }

        public bool IsVisibleShare
        {
            get { return _isVisibleShare; }
            set
            {
                _isVisibleShare = value;
                OnPropertyChanged();
            }
        }

        public Command ShareCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same Command
                // instance.
                return _ShareCommand ?? (_ShareCommand = new Command(() =>
                {
                    appEngine.UIHelper.Share(Uri);
                }));
            }
        }

        public Command CloseCommand
        {
            get
            {
                return _CloseCommand ?? (_CloseCommand = new Command(() =>
                {
                    appEngine.Navigation.ModalCloseAsync(null, null);
                }));
            }
        }
	}
}
