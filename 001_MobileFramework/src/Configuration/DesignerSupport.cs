using MobileFramework.Log;
using MobileFramework.Core.Utility.Designer;
using System;
using MobileFramework.Configuration.Design;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Application = Xamarin.Forms.Application;

namespace MobileFramework.Configuration
{
    [Preserve(AllMembers = true)]
    public class DesignerSupport
    {
        private readonly ILogger logger;

        public DesignerSupport()
        {
            logger = Logger.Instance;
        }

        public const string IMAGE_BASE = "Resources.Images";

        public double FontSizeDefault { get; private set; } = Device.GetNamedSize(NamedSize.Default, typeof(Label));
        public double FontSizeMicro { get; private set; } = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
        public double FontSizeSmall { get; private set; } = Device.GetNamedSize(NamedSize.Small, typeof(Label));
        public double FontSizeMedium { get; private set; } = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
        public double FontSizeLarge { get; private set; } = Device.GetNamedSize(NamedSize.Large, typeof(Label));


        /*###########################################
          # CONVERTER
          ############################################*/
        #region CONVERTER

        private readonly ColorTypeConverter ColorConverter = new ColorTypeConverter();
        private readonly FontSizeConverter FontSizeConverter = new FontSizeConverter();
        private readonly FontTypeConverter FontTypeConverter = new FontTypeConverter();
        private readonly FontAttributesConverter FontAttributesConverter = new FontAttributesConverter();


        /// <summary>
        /// Convert a hex string to a Color.
        /// </summary>
        /// <param name="color">Hex color to convert.</param>
        /// <returns>The value <c>Color</c> or <c>null</c> if empty.</returns>
        public Color? FromHex(string color)
        {
            if (string.IsNullOrWhiteSpace(color))
            {
                return null;
            }
            else
            {
                return Color.FromHex(color);
            }
        }

        public Color ThemeSwitch(Func<Color> light, Func<Color> dark)
        {
            if (Designer.DesignData.CurrentThemeData.Apparence == Apparence.Dark) return dark.Invoke();
            else return light.Invoke();
        }
        public Color ThemeSwitch(Func<Color?> light, Func<Color?> dark)
        {
            if (Designer.DesignData.CurrentThemeData.Apparence == Apparence.Dark) return dark.Invoke() ?? Color.Default;
            else return light.Invoke() ?? Color.Default;
        }
        public Color WorkaroundColor(Color? color, Color? defaultColor, Color workaroundColor )
            => color ?? defaultColor ?? workaroundColor;

        /// <summary>
        /// Convert a Color without problem, return always a valid value.
        /// </summary>
        /// <param name="value">Color to convert.</param>
        /// <returns>The value <c>Color</c> or <c>Color.Transparent</c>.</returns>
        public Color ConvertToValidColor(string value, Color _default)
        {
            if (value == null) return _default;
            if (string.IsNullOrWhiteSpace(value) || "Transparent".Equals(value, StringComparison.InvariantCultureIgnoreCase) || value.Equals("#")) return Color.Transparent;
            try
            {
                return (Color)ColorConverter.ConvertFromInvariantString(value);
            }
            catch (System.Exception ex)
            {
                logger.Error(() => "\n------------------------------------------------------------------------------------------------------------------------------------\n" +
                            "Error converting Color value '" + value + "'" +
                            "\n------------------------------------------------------------------------------------------------------------------------------------", ex, false);
                return Color.Fuchsia;
            }
        }

        /// <summary>
        /// Convert a Color without problem, return always a valid value.
        /// </summary>
        /// <param name="value">Color to convert.</param>
        /// <returns>The value <c>Color</c> or <c>Color.Transparent</c>.</returns>
        public Color? ConvertToValidColor(string value)
        {
            if (value == null) return null;
            if (string.IsNullOrWhiteSpace(value) || "Transparent".Equals(value, StringComparison.InvariantCultureIgnoreCase) || value.Equals("#")) return Color.Transparent;
            try
            {
                return (Color)ColorConverter.ConvertFromInvariantString(value);
            }
            catch (System.Exception ex)
            {
                logger.Error(() => "\n------------------------------------------------------------------------------------------------------------------------------------\n" +
                            "Error converting Color value '" + value + "'" +
                            "\n------------------------------------------------------------------------------------------------------------------------------------", ex, false);
                return Color.Fuchsia;
            }

        }

        /// <summary>
        /// Convert a FontSize without problem, return always a valid value.
        /// </summary>
        /// <param name="value">FontSize to convert.</param>
        /// <returns>The value <c>FontSize</c> or <c>Default value</c>.</returns>
        public double ConvertToValidFontSize(string value, double _default)
        {

            if (string.IsNullOrWhiteSpace(value)) return _default;
            try
            {
                return (double)FontSizeConverter.ConvertFromInvariantString(value);
            }
            catch (Exception ex)
            {
                logger.Error(() => "\n------------------------------------------------------------------------------------------------------------------------------------\n" +
                            "Error converting FontSize value '" + value + "'" +
                            "\n------------------------------------------------------------------------------------------------------------------------------------", ex, false);
                return FontSizeDefault;
            }
        }

        /// <summary>
        /// Convert a FontType without problem.
        /// </summary>
        /// <param name="value">FontType to convert.</param>
        /// <returns>The value <c>Font</c> or <c>null</c> if arror.</returns>
        public Font? ConvertToValidFontType(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return null;
            try
            {
                return (Font)FontTypeConverter.ConvertFromInvariantString(value);
            }
            catch (Exception ex)
            {
                logger.Error(() => "\n------------------------------------------------------------------------------------------------------------------------------------\n" +
                          "Error converting Font value '" + value + "'" +
                          "\n------------------------------------------------------------------------------------------------------------------------------------", ex, false);
                return null;
            }
        }

        /// <summary>
        /// Convert a FontAttributeSize without problem, return always a valid value.
        /// </summary>
        /// <param name="value">FontAttributeSize to convert.</param>
        /// <param name="_default">FontAttributeSize default.</param>
        /// <returns>The value <c>FontAttributeSize</c> or <c>None</c>.</returns>
        public FontAttributes ConvertToValidFontAttributeSize(string value, FontAttributes _default)
        {
            if (string.IsNullOrWhiteSpace(value)) return _default;
            try
            {
                return (FontAttributes)FontAttributesConverter.ConvertFromInvariantString(value);
            }
            catch (Exception ex)
            {
                logger.Error(() => "\n------------------------------------------------------------------------------------------------------------------------------------\n" +
                            "Error converting FontAttribute value '" + value + "'" +
                            "\n------------------------------------------------------------------------------------------------------------------------------------", ex, false);
                return FontAttributes.None;
            }
        }
        #endregion
        /*###########################################
          # END CONVERTER
          ############################################*/

        /*###########################################
          # DESIGNER
          ############################################*/
        #region DESIGNER
        public ButtonDesigner ButtonDesigner => ButtonDesigner.Instance;
        #endregion
        /*###########################################
          # END DESIGNER
          ############################################*/

        /*###########################################
          # RESOURCE
          ############################################*/
        #region RESOURCE
        public ImageSource GetImageFromAppResource(string resourceName, bool check = false)
        {
            return GetImageFromResource(Config.Project.Namespace, IMAGE_BASE + "." + resourceName, Config.Project.Assembly, check);
        }
        public ImageSource GetImageFromModuleResource(string _namespace, string resourceName, System.Reflection.Assembly assembly, bool check = false)
        {
            return GetImageFromResource(_namespace, IMAGE_BASE + "." + resourceName, assembly, check);
        }
        public ImageSource GetImageFromModuleResource(string resourceName, System.Reflection.Assembly assembly, bool check = false)
        {
            return GetImageFromResource("Module", IMAGE_BASE + "." + resourceName, assembly, check);
        }
        public ImageSource GetImageFromModuleResource(string resourceName, System.Type type, bool check = false)
        {
            return GetImageFromResource("Module", IMAGE_BASE + "." + resourceName, type.GetTypeInfo().Assembly, check);
        }

        public ImageSource GetImageFromResource(string _namespace, string resourceName, System.Reflection.Assembly assembly, bool check = false)
        {

            string completeResourceName = _namespace + "." + resourceName;

            foreach (string res in assembly.GetManifestResourceNames())
            {
                if (completeResourceName.Contains(res))
                {
                    return ImageSource.FromResource(completeResourceName, assembly);
                }
            }

            if (Config.IsDebug)
            {
                logger.Warn(() => "Not found resource: '" + completeResourceName + "'");
                Designer.Support.PrintResourceName(assembly);
            }
            if (check)
            {
                return DefaultResourceCatalogue.Instance.ErrorPlaceholder;
            }
            else
            {
                return ImageSource.FromResource(completeResourceName, assembly);
            }
        }
        #endregion
        /*###########################################
          # END RESOURCE
          ############################################*/




        public void PrintResourceName(System.Reflection.Assembly assembly = null)
        {
            if (assembly == null) assembly = GetType().GetTypeInfo().Assembly;
            logger.Debug(() => "Get embedded resources for assembly: " + assembly.FullName);
            foreach (string res in assembly.GetManifestResourceNames())
            {
                logger.Debug(() => "Found resource: " + res);
            }
            logger.Debug(() => "------------------------------------\n");
        }

        //----------------------------------------------------
        //StaticDesign
        //----------------------------------------------------
        #region StaticDesign

        #region PATTERN
        public ThemeDataButton Clone(ThemeDataButton source, ThemeDataButtonSize designerSize)
        {
            var target = (ThemeDataButton)source.Clone();

            var _default = ButtonDesigner.Instance.Default(designerSize);

            PropertyDefault.Color(target.ConvertedBorderColor,         () => target.ConvertedBorderColor = _default.ConvertedBorderColor);
            PropertyDefault.Int  (target.BorderRadius,                 () => target.BorderRadius = _default.BorderRadius);
            PropertyDefault.Double(target.BorderWidth,                 () => target.BorderWidth = _default.BorderWidth);
            PropertyDefault.Color(target.ConvertedBackgroundColor, () => target.ConvertedBackgroundColor = _default.ConvertedBackgroundColor);
            PropertyDefault.Color(target.ConvertedTextColor,           () => target.ConvertedTextColor = _default.ConvertedTextColor);
            PropertyDefault.Color(target.ConvertedDisabledBackgroundColor,        () => target.ConvertedDisabledBackgroundColor = _default.ConvertedDisabledBackgroundColor);
            PropertyDefault.Color(target.ConvertedDisabledTextColor,       () => target.ConvertedDisabledTextColor = _default.ConvertedDisabledTextColor);

            PropertyDefault.Font(target.ConvertedTextFont,             () => target.ConvertedTextFont = _default.ConvertedTextFont);
            PropertyDefault.FontAttributes(target.TextFontAttributes,  () => target.TextFontAttributes = _default.TextFontAttributes);
            PropertyDefault.FontFamily(target.TextFontFamily,          () => target.TextFontFamily = _default.TextFontFamily);
            PropertyDefault.Double(target.ConvertedTextFontSize,       () => target.ConvertedTextFontSize = _default.ConvertedTextFontSize);
            PropertyDefault.Double(target.HeightRequest,               () => target.HeightRequest = _default.HeightRequest);
            PropertyDefault.Double(target.WidthRequest,                () => target.WidthRequest = _default.WidthRequest);
            PropertyDefault.Double(target.HeightRequest,               () => target.HeightRequest = _default.HeightRequest);
            return target;
        }
        #endregion

        #endregion

    }
}
