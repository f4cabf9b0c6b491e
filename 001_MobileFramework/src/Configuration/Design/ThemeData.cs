using System.Runtime.Serialization;
using static MobileFramework.Configuration.Designer;
using Xamarin.Forms;
using Newtonsoft.Json;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Design
{
    /// <summary> Apparence data class </summary>
    [DataContract]
    public class ThemeData
    {
        /// <summary> Appearence </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Apparence Apparence { get; set; }

        /// <summary> App theme configuration </summary>
        [DataMember]
        public ThemeDataApp App { get; set; }

        /// <summary> Entry theme configuration </summary>
        [DataMember]
        public ThemeDataEntry Entry { get; set; }

        /// <summary> Entry theme button default sizes configuration </summary>
        [DataMember]
        public ThemeDataButtonSizeDefault ButtonSizeDefault { get; set; }

        /// <summary> Entry theme button default configuration </summary>
        [DataMember]
        public ThemeDataButton ButtonDefault { get; set; }

        /// <summary> Entry theme button neutral configuration </summary>
        [DataMember]
        public ThemeDataButton ButtonNeutral { get; set; }

        /// <summary> Entry theme button primary configuration </summary>
        [DataMember]
        public ThemeDataButton ButtonPrimary { get; set; }

        /// <summary> Entry theme button danger configuration </summary>
        [DataMember]
        public ThemeDataButton ButtonDanger { get; set; }

        /// <summary> Entry theme button success configuration </summary>
        [DataMember]
        public ThemeDataButton ButtonSuccess { get; set; }

        /// <summary> Entry theme button fake configuration </summary>
        [DataMember]
        public ThemeDataButton ButtonFake { get; set; }

        /// <summary> Grid theme configuration </summary>
        [DataMember]
        public ThemeDataGrid Grid { get; set; }

        /// <summary> Action icon label color for pdf action </summary>
        [DataMember]
        public string ActionIconPDFColor
        {
            set
            {
                // These string properties are write-only: JSON feeds them, and code reads the
                // Converted* counterpart. Invalid or missing text falls back to red.
                ConvertedActionIconPDFColor = Support.ConvertToValidColor(value, Color.Red);
            }
        }

        /// <summary> Action icon label color for pdf action </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedActionIconPDFColor { get; internal set; }

        /// <summary> Action icon label color for defualt action </summary>
        [DataMember]
        public string ActionIconDefaultColor
        {
            set
            {
                ConvertedActionIconDefaultColor = Support.ConvertToValidColor(value, Color.Red);
            }
        }

        /// <summary> Action icon label color for defualt action </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedActionIconDefaultColor { get; internal set; }

        /// <summary> Action icon label color for negativa action </summary>
        [DataMember]
        public string ActionIconDangerColor
        {
            set
            {
                ConvertedActionIconDangerColor = Support.ConvertToValidColor(value, Color.Red);
            }
        }

        /// <summary> Action icon label color for negativa action </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedActionIconDangerColor { get; internal set; }

        /// <summary> Action icon label color for positive action </summary>
        [DataMember]
        public string ActionIconPrimaryColor
        {
            set
            {
                ConvertedActionIconPrimaryColor = Support.ConvertToValidColor(value, Color.Red);
            }
        }

        /// <summary> Action icon label color for positive action </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedActionIconPrimaryColor { get; internal set; }

        /// <summary> Action icon label color for fake action </summary>
        [DataMember]
        public string ActionIconFakeColor
        {
            set
            {
                // Unlike the other action icon colours, the fake action falls back to purple.
                ConvertedActionIconFakeColor = Support.ConvertToValidColor(value, Color.Purple);
            }
        }

        /// <summary> Action icon label color for fake action </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedActionIconFakeColor { get; internal set; }

        /// <summary> Action icon label color for neutral action </summary>
        [DataMember]
        public string ActionIconNeutralColor
        {
            set
            {
                ConvertedActionIconNeutralColor = Support.ConvertToValidColor(value, Color.Red);
            }
        }

        /// <summary> Action icon label color for neutral action </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedActionIconNeutralColor { get; internal set; }

        /// <summary> Action icon label color for success action </summary>
        [DataMember]
        public string ActionIconSuccessColor
        {
            set
            {
                ConvertedActionIconSuccessColor = Support.ConvertToValidColor(value, Color.Red);
            }
        }

        /// <summary> Action icon label color for success action </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedActionIconSuccessColor { get; internal set; }

        /// <summary> Color positive  </summary>
        [DataMember]
        public string PositiveColor
        {
            set
            {
                // The Converted* property also starts at POSITIVE, so when the JSON omits the key
                // the default is still used.
                ConvertedPositiveColor = Support.ConvertToValidColor(value, POSITIVE);
            }
        }

        /// <summary> Color positive  </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedPositiveColor { get; internal set; } = POSITIVE;

        /// <summary> Rosso negativo color </summary>
        [DataMember]
        public string NegativeColor
        {
            set
            {
                ConvertedNegativeColor = Support.ConvertToValidColor(value, NEGATIVE);
            }
        }

        /// <summary> Rosso negativo color </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedNegativeColor { get; internal set; } = NEGATIVE;

        /// <summary> warning color </summary>
        [DataMember]
        public string WarningColor
        {
            set
            {
                ConvertedWarningColor = Support.ConvertToValidColor(value, WARNING);
            }
        }

        /// <summary> Warning color </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedWarningColor { get; internal set; } = WARNING;

        /// <summary> neutral color </summary>
        [DataMember]
        public string NeutralColor
        {
            set
            {
                ConvertedNeutralColor = Support.ConvertToValidColor(value, NEUTRAL);
            }
        }

        /// <summary> neutral color </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedNeutralColor { get; internal set; } = NEUTRAL;

        /// <summary> Postive color </summary>
        /// <remarks> FromHex("#4fc427") </remarks>
        static Color POSITIVE = Color.FromHex("#4fc427");

        /// <summary> Negative color </summary>
        /// <remarks> FromHex("#db0000") </remarks>
        static Color NEGATIVE = Color.FromHex("#db0000");

        /// <summary> Warning color </summary>
        /// <remarks> FromHex("#ffe111") </remarks>
        static Color WARNING = Color.FromHex("#ffe111");

        /// <summary> Neuutral color </summary>
        /// <remarks> FromHex("#808080") </remarks>
        static Color NEUTRAL = Color.FromHex("#808080");

    }

    /// <summary>  Default theme setting for App </summary>
    [Preserve( AllMembers = true )]
    [DataContract]
    public class ThemeDataApp
    {
        /// <summary> First text font size </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public double ConvertedFirstTextFontSize  { get; set; } = Support.FontSizeDefault;
        
        /// <summary> Label text font size </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public double ConvertedLabelTextFontSize  { get; set; } = Support.FontSizeDefault;
        
        /// <summary> Label font attribute </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public FontAttributes ConvertedLabelTextFontAttribute { get; set; } = FontAttributes.Bold;
        
        /// <summary> Error text font size </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public double ConvertedErrorTextFontSize  { get; set; } = Support.FontSizeDefault;
        
        /// <summary> Link text font size </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public double ConvertedLinkTextFontSize { get; set; } = Support.FontSizeDefault;

        /// <summary> Link font attribute </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public FontAttributes ConvertedLinkTextFontAttribute { get; set; } = FontAttributes.Italic;

        /// <summary> Entry heigth request </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public double ConvertedEntryHeigthRequest { get; set; } = -1;

        /// <summary> List' label font size </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public double ConvertedListTextFontSize { get; set; } = Support.FontSizeDefault;

        /// <summary>
        /// The menu objects are created up front so they are never null when the JSON leaves them
        /// out; a menu given in the JSON replaces them.
        /// </summary>
        public ThemeDataApp()
        {
            this.MainMenu = new ThemeDataMainMenu();
            this.FlyoutMenu = new ThemeDataFlyoutMenu();
        }

        /// <summary> Colore primario </summary>
        [DataMember]
        public string PrimaryColor
        {
            set
            {
                // Converted colours without an initializer stay at default(Color) when their key
                // is missing, because the fallback is applied only inside the setter.
                ConvertedPrimaryColor = Support.ConvertToValidColor(value, Color.Black);
            }
        }

        /// <summary> Colore primario </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedPrimaryColor { get; set; }

        /// <summary> Colore primario scuro </summary>
        [DataMember]
        public string PrimaryDarkColor
        {
            set
            {
                ConvertedPrimaryDarkColor = Support.ConvertToValidColor(value, Color.Black);
            }
        }

        /// <summary> Colore primario scuro </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedPrimaryDarkColor { get; set; }

        /// <summary> Colore testo primario </summary>
        [DataMember]
        public string PrimaryTextColor
        {
            set
            {
                ConvertedPrimaryTextColor = Support.ConvertToValidColor(value, Color.Yellow);
            }
        }

        /// <summary> Colore testo primario </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedPrimaryTextColor { get; set; }

        /// <summary> Colore testo primario disabilitato </summary>
        [DataMember]
        public string PrimaryDisabledTextColor
        {
            set
            {
                ConvertedPrimaryDisabledTextColor = Support.ConvertToValidColor(value, Color.Gray);
            }
        }

        /// <summary> Colore testo primario disabilitato </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedPrimaryDisabledTextColor { get; set; }

        /// <summary> Colore accento </summary>
        [DataMember]
        public string AccentColor
        {
            set
            {
                ConvertedAccentColor = Support.ConvertToValidColor(value, Color.Black);
            }
        }

        /// <summary> Colore accento </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedAccentColor { get; set; }

        /// <summary> Background color for Windows app </summary>
        [DataMember]
        public string WindowsBackgroundColor
        {
            set
            {
                ConvertedWindowsBackgroundColor = Support.ConvertToValidColor(value, Color.Black);
            }
        }

        /// <summary> Background color for Windows app </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedWindowsBackgroundColor { get; set; }

        /// <summary> Colore background barra di stato </summary>
        [DataMember]
        public string StatusBarColor
        {
            set
            {
                ConvertedStatusBarColor = Support.ConvertToValidColor(value, Color.Black);
            }
        }

        /// <summary> Colore background barra di stato </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedStatusBarColor { get; set; }

        /// <summary> Colore background barra di navigazione </summary>
        [DataMember]
        public string NavigationBarColor
        {
            set
            {
                ConvertedNavigationBarColor = Support.ConvertToValidColor(value, Color.Black);
            }
        }

        /// <summary>  Colore background barra di navigazione </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedNavigationBarColor { get; set; }

        /// <summary> Colore background barra di splash </summary>
        [DataMember]
        public string SplashBackgroundColor
        {
            set
            {
                ConvertedSplashBackgroundColor = Support.ConvertToValidColor(value, Color.Fuchsia);
            }
        }

        /// <summary> Colore background barra di splash </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedSplashBackgroundColor { get; set; }

        /// <summary> Colore background loading </summary>
        [DataMember]
        public string LoadingBackgroundColor
        {
            set
            {
                // No fallback is given here, so the nullable colour is left null when the value
                // cannot be read, letting callers tell it apart from a set colour.
                ConvertedLoadingBackgroundColor = Support.ConvertToValidColor(value);
            }
        }

        /// <summary> Colore background dell'area di loading </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color? ConvertedLoadingBackgroundColor { get; set; }
        
        /// <summary> Colore in primo piano dell'area di loading </summary>
        [DataMember]
        public string LoadingForegroundColor
        {
            set
            {
                ConvertedLoadingForegroundColor = Support.ConvertToValidColor(value);
            }
        }

        /// <summary> Colore in primo piano dell'area di loading </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color? ConvertedLoadingForegroundColor { get; set; }
        
        /// <summary> Colore ombra dell'area di loading </summary>
        [DataMember]
        public string LoadingShadowColor
        {
            set
            {
                ConvertedLoadingShadowColor = Support.ConvertToValidColor(value);
            }
        }

        /// <summary> Colore ombra dell'area di loading </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color? ConvertedLoadingShadowColor { get; set; }

        /// <summary> Colore primo livello di testo </summary>
        [DataMember]
        public string FirstTextColor
        {
            set
            {
                ConvertedFirstTextColor = Support.ConvertToValidColor(value, Color.DarkViolet);
            }
        }

        /// <summary> Colore primo livello di testo </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedFirstTextColor { get; internal set; }

        /// <summary> Dimensione del font del testo A </summary>
        [DataMember]
        public string FirstTextFontSize
        {
            set
            {
                // An unreadable size falls back to FontSizeDefault, the same value the Converted
                // property starts with.
                ConvertedFirstTextFontSize = Support.ConvertToValidFontSize(value, Support.FontSizeDefault);
            }
        }

        /// <summary> Stile del font del testo A </summary>
        [DataMember]
        public string FirstTextFontAttribute
        {
            set
            {
                // Its fallback is None, but ConvertedFirstTextFontAttribute has no initializer, so
                // it is also None when the key is missing.
                ConvertedFirstTextFontAttribute = Support.ConvertToValidFontAttributeSize(value, FontAttributes.None);
            }
        }
        /// <summary> Stile del font del testo A </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public FontAttributes ConvertedFirstTextFontAttribute { get ; set; }

        /// <summary> Colore del testo come etichetta </summary>
        [DataMember]
        public string LabelTextColor
        {
            set
            {
                ConvertedLabelTextColor = Support.ConvertToValidColor(value, Color.Chocolate);
            }
        }

        /// <summary> Colore del testo come etichetta </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedLabelTextColor { get; internal set; }

        /// <summary> Dimensione del font del testo label </summary>
        [DataMember]
        public string LabelTextFontSize
        {
            set
            {
                ConvertedLabelTextFontSize = Support.ConvertToValidFontSize(value, Support.FontSizeDefault);
            }
        }

        /// <summary> Stile del font del testo label </summary>
        [DataMember]
        public string LabelTextFontAttribute
        {
            set
            {
                // Fallback Bold matches the initializer of ConvertedLabelTextFontAttribute, so a
                // missing key and an invalid one give the same result.
                ConvertedLabelTextFontAttribute = Support.ConvertToValidFontAttributeSize(value, FontAttributes.Bold);
            }
        }

        /// <summary>  Colore del testo come errore </summary>
        [DataMember]
        public string ErrorTextColor
        {
            set
            {
                ConvertedErrorTextColor = Support.ConvertToValidColor(value, Color.Salmon);
            }
        }

        /// <summary> Colore del testo come errore </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedErrorTextColor { get; internal set; }

        /// <summary> Dimensione del font del testo error </summary>
        [DataMember]
        public string ErrorTextFontSize
        {
            set
            {
                ConvertedErrorTextFontSize = Support.ConvertToValidFontSize(value, Support.FontSizeDefault);
            }
        }

        /// <summary> Stile del font del testo error </summary>
        [DataMember]
        public string ErrorTextFontAttribute
        {
            set
            {
                ConvertedErrorTextFontAttribute = Support.ConvertToValidFontAttributeSize(value, FontAttributes.None);
            }
        }
        /// <summary> Stile del font del testo error </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public FontAttributes ConvertedErrorTextFontAttribute { get; set; }

        /// <summary> Colore del testo come link </summary>
        [DataMember]
        public string LinkTextColor
        {
            set
            {
                ConvertedLinkTextColor = Support.ConvertToValidColor(value, Color.Black);
            }
        }

        /// <summary> Colore del testo come link </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedLinkTextColor { get; internal set; }

        /// <summary> Dimensione del font del testo link </summary>
        [DataMember]
        public string LinkTextFontSize
        {
            set
            {
                ConvertedLinkTextFontSize = Support.ConvertToValidFontSize(value, Support.FontSizeDefault);
            }
        }

        /// <summary> Stile del font del testo link </summary>
        [DataMember]
        public string LinkTextFontAttribute
        {
            set
            {
                // Fallback Italic matches the initializer of ConvertedLinkTextFontAttribute.
                ConvertedLinkTextFontAttribute = Support.ConvertToValidFontAttributeSize(value, FontAttributes.Italic);

            }
        }

        /// <summary> Master menu style </summary>
        [DataMember]
        public ThemeDataMainMenu MainMenu { get; set; }

        /// <summary> Flyout menu style </summary>
        [DataMember]
        public ThemeDataFlyoutMenu FlyoutMenu { get; set; }

        /// <summary> Entry heigth request </summary>
        [DataMember]
        public double EntryHeigthRequest
        {
            set
            {
                // Copied unchecked; the initial -1 is kept only when the JSON omits this key.
                ConvertedEntryHeigthRequest = value;
            }
        }

        /// <summary> List' label font size </summary>
        [DataMember]
        public string ListTextFontSize
        {
            set
            {
                ConvertedListTextFontSize = Support.ConvertToValidFontSize(value, Support.FontSizeDefault);
            }
        }

        /// <summary> line color </summary>
        [DataMember]
        public string LineColor
        {
            set
            {
                ConvertedLineColor = Support.ConvertToValidColor(value, Color.Black);
            }
        }       

        /// <summary> line color </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public Color ConvertedLineColor { get; internal set; }
    }

    /// <summary> Theme data button default size </summary>
    [Preserve( AllMembers = true )]
    [DataContract]
    public class ThemeDataButtonSizeDefault
    {
        /// <summary> Theme data button default </summary>
        [DataMember]
        public ThemeDataButtonDefault Standard { get; set; }

        /// <summary> Theme data button </summary>
        [DataMember]
        public ThemeDataButtonDefault Micro { get; set; }
    }

    /// <summary> Theme data button default </summary>
    [Preserve( AllMembers = true )]
    [DataContract]
    public class ThemeDataButtonDefault : ThemeDataButton
    {

    }
}
