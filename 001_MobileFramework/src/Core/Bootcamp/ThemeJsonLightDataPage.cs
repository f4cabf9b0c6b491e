/*
 * Shows the light theme configuration as indented JSON, binding the page to itself and filling
 * File after a short delay.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MobileFramework.Configuration;
using MobileFramework.Engine.Service;
using static MobileFramework.Configuration.Designer;

using Newtonsoft.Json;
using static MobileFramework.Engine.AppEngine;

namespace MobileFramework.Core.Bootcamp
{
    public partial class ThemeJsonLightDataPage : ContentPageEngine
    {
        public string File { get; set; }

        public ThemeJsonLightDataPage()
        {
            IconImageSource = new FontImageSource() { FontFamily = Configuration.FontFamily.MaterialDesignIcons, Glyph = "\udb81\udd99" };
            InitializeComponent();

            BindingContext = this;

            // Serialization runs 500 ms after construction, so File stays null until then. The
            // explicit OnPropertyChanged tells bindings the auto-property has changed.
            AsyncAction(TimeSpan.FromMilliseconds(500), () => {
                File = JsonConvert.SerializeObject(DesignData.LightThemeConfig, Newtonsoft.Json.Formatting.Indented);
                OnPropertyChanged("File");
                
            });
        }
    }
}
