/*
 * Shows the dark theme configuration as indented JSON. The page binds to itself, and its File text
 * is filled in a deferred action after construction.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MobileFramework.Configuration;
using MobileFramework.Engine.Service;

using Newtonsoft.Json;
using static MobileFramework.Configuration.Designer;

using static MobileFramework.Engine.AppEngine;

namespace MobileFramework.Core.Bootcamp
{
    public partial class ThemeJsonDarkDataPage : ContentPageEngine
    {
        public string File { get; set; }

        public ThemeJsonDarkDataPage()
        {
            IconImageSource = new FontImageSource() { FontFamily = Configuration.FontFamily.MaterialDesignIcons, Glyph = "\udb81\udd94" };
            InitializeComponent();
            BindingContext = this;

            // File is an auto-property with no notification of its own, so the explicit
            // OnPropertyChanged is what makes the bound view refresh. The delay here is zero.
            AsyncAction(TimeSpan.FromMilliseconds(0), () => {
                File = JsonConvert.SerializeObject(DesignData.DarkThemeConfig, Newtonsoft.Json.Formatting.Indented);
                OnPropertyChanged("File");

            });
        }
    }
}
