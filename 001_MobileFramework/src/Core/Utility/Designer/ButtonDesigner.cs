/*
 * Applies theme settings from a ThemeDataButton to a Xamarin.Forms Button in two passes:
 * ApplyShapeSize sets border, font, size and margin, and ApplyColor sets background and text
 * colours for the enabled or the disabled state. Each property goes through a PropertyCheck helper
 * with two lambdas. The first writes the design's own value. The second repeats the check against
 * the theme default that Default picks for the given size, with useDefaultIfNull false and no
 * further fallback. Both passes return at once when no design is given.
 */
using Xamarin.Forms;
using MobileFramework.Configuration;
using System;

using MobileFramework.Configuration.Design;

namespace MobileFramework.Core.Utility.Designer
{
    /// <summary>
    /// Holds no instance state; callers share one object through Instance.
    /// </summary>
    public sealed class ButtonDesigner
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the shared instance on the first read of
        /// Instance, and only once even when several threads read it at the same time.
        /// </summary>
        private static readonly Lazy<ButtonDesigner> lazy = new Lazy<ButtonDesigner>(() => new ButtonDesigner());

        public static ButtonDesigner Instance { get { return lazy.Value; } }

        /// <summary>
        /// Picks the theme's fallback design: Micro maps to the theme's Micro entry, and every
        /// other size value maps to Standard. It reads Designer.CurrentTheme on each call, so a
        /// theme switch is seen by the next apply.
        /// </summary>
        public ThemeDataButton Default(ThemeDataButtonSize designerSize)
        {
            if(designerSize == ThemeDataButtonSize.Micro)
            {
                return MobileFramework.Configuration.Designer.CurrentTheme.ButtonSizeDefault.Micro;
            }
            else
            {
                return MobileFramework.Configuration.Designer.CurrentTheme.ButtonSizeDefault.Standard;

            }

        }

        /// <summary>
        /// Sets border colour, corner radius, border width, font, font attributes, font family,
        /// font size, width, height and margin, in that order, then reshapes square buttons;
        /// colours are left to ApplyColor. useDefaultIfNull is forwarded to each check on the
        /// design's own value, while the fallback checks always pass false.
        /// </summary>
        public void ApplyShapeSize(Button button, ThemeDataButton design, ThemeDataButtonSize designerSize, ThemeDataButtonShape buttonShape, bool useDefaultIfNull = true)
        {

            // A null design leaves the button untouched; the theme default is not applied in its
            // place either.
            if (design == null)
            {
                return;
            }

            // Fetched once and captured by every fallback lambda below.
            ThemeDataButton standard_design = Default(designerSize);

            bool under_ios = Device.RuntimePlatform == Device.iOS;


            // Every block has the same shape: actionThen writes the design value, and actionElse
            // retries with the standard design's value. That retry passes no actionElse of its
            // own, so no third source is ever tried.
            PropertyCheck.Color(design.ConvertedBorderColor,
            actionThen: (Color x) =>
                    {
                        button.BorderColor = x;
                    },
                    useDefaultIfNull: useDefaultIfNull,
                    actionElse: () =>
                    {
                        // Standard setting
                        PropertyCheck.Color(standard_design.ConvertedBorderColor,
                        actionThen: (Color d) =>
                                {
                                    button.BorderColor = d;
                                }, useDefaultIfNull: false);
                    });

            PropertyCheck.Int(design.BorderRadius,
            actionThen: (int x) =>
                    {
                        button.CornerRadius = x;
                    },
                    useDefaultIfNull: useDefaultIfNull,
                    actionElse: () =>
                    {
                        // Standard setting
                        PropertyCheck.Int(standard_design.BorderRadius,
                        actionThen: (int d) =>
                                {
                                    button.CornerRadius = d;
                                }, useDefaultIfNull: false);
                    });

            PropertyCheck.Double(design.BorderWidth,
            actionThen: (double x) =>
                    {
                        button.BorderWidth = x;
                    },
                    useDefaultIfNull: useDefaultIfNull,
                    actionElse: () =>
                    {
                        // Standard setting
                        PropertyCheck.Double(standard_design.BorderWidth,
                        actionThen: (double d) =>
                                {
                                    button.BorderWidth = d;
                                },
                                useDefaultIfNull: false);
                    });

            // Set font if any
            PropertyCheck.Font(design.ConvertedTextFont,
            actionThen: (Font x) =>
                    {
                        // Font is set before the separate attributes, family and size, so any of
                        // those set below replaces the matching part of it.
                        button.Font = x;
                    },
                    useDefaultIfNull: useDefaultIfNull,
                    actionElse: () =>
                    {
                        // Standard setting
                        PropertyCheck.Font(standard_design.ConvertedTextFont,
                        actionThen: (Font d) =>
                                {
                                    button.Font = d;
                                }, useDefaultIfNull: false);
                    });

            PropertyCheck.FontAttributes(design.TextFontAttributes,
            actionThen: (FontAttributes x) =>
                    {
                        button.FontAttributes = x;
                    },
                    useDefaultIfNull: useDefaultIfNull,
                    actionElse: () =>
                    {
                        // Standard setting
                        PropertyCheck.FontAttributes(standard_design.TextFontAttributes,
                        actionThen: (FontAttributes d) =>
                                {
                                    button.FontAttributes = d;
                                }, useDefaultIfNull: false);
                    });

            PropertyCheck.FontFamily(design.TextFontFamily,
            actionThen: (string x) =>
                    {
                        button.FontFamily = x;
                    },
                    useDefaultIfNull: useDefaultIfNull,
                    actionElse: () =>
                    {
                        // Standard setting
                        PropertyCheck.FontFamily(standard_design.TextFontFamily,
                        actionThen: (string d) =>
                                {
                                    button.FontFamily = d;
                                }, useDefaultIfNull: false);
                    });

            PropertyCheck.Double(design.ConvertedTextFontSize,
            actionThen: (double x) =>
                    {
                        button.FontSize = x;
                    },
                    useDefaultIfNull: useDefaultIfNull,
                    actionElse: () =>
                    {
                        // Standard setting
                        PropertyCheck.Double(standard_design.ConvertedTextFontSize,
                        actionThen: (double d) =>
                                {
                                    button.FontSize = d;
                                }, useDefaultIfNull: false);
                    });

            // Set Size
            PropertyCheck.Double(design.WidthRequest,
            actionThen: (double x) =>
                    {
                        // An explicit width is paired with centred horizontal options, so the
                        // button sits in the middle of spare space instead of stretching over it.
                        button.HorizontalOptions = LayoutOptions.Center;
                        button.WidthRequest = x;
                    },
                    useDefaultIfNull: useDefaultIfNull,
                    actionElse: () =>
                    {
                        // Standard setting
                        PropertyCheck.Double(standard_design.WidthRequest,
                        actionThen: (double d) =>
                                {
                                    button.HorizontalOptions = LayoutOptions.Center;
                                    button.WidthRequest = d;
                                }, useDefaultIfNull: false);
                    });

            PropertyCheck.Double(design.HeightRequest,
            actionThen: (double x) =>
                    {
                        // Same pairing for height: an explicit height centres the button
                        // vertically.
                        button.VerticalOptions = LayoutOptions.Center;
                        button.HeightRequest = x;
                    },
                    useDefaultIfNull: useDefaultIfNull,
                    actionElse: () =>
                    {
                        // Standard setting
                        PropertyCheck.Double(standard_design.HeightRequest,
                        actionThen: (double d) =>
                                {
                                    button.VerticalOptions = LayoutOptions.Center;
                                    button.HeightRequest = d;
                                }, useDefaultIfNull: false);
                    });


            // Runs after both size steps so it copies final values. Square copies the height onto
            // the width, and SquareOversize copies the width onto the height. For example, width
            // 120 and height 40 become 40×40 with Square and 120×120 with SquareOversize; other
            // shapes keep both requests as set.
            if (buttonShape == ThemeDataButtonShape.Square)
            {
                // Square shape, but normalized
                button.WidthRequest = button.HeightRequest;
            }
            else if (buttonShape == ThemeDataButtonShape.SquareOversize)
            {
                // Square shape but not normalized
                button.HeightRequest = button.WidthRequest;
            }

            // Set margin
            PropertyCheck.Thickness(design.ConvertedMargin,
            actionThen: (Thickness x) =>
                    {
                        button.Margin = x;
                    },
                    useDefaultIfNull: useDefaultIfNull,
                    actionElse: () =>
                    {
                        // Standard setting
                        PropertyCheck.Thickness(standard_design.ConvertedMargin,
                        actionThen: (Thickness d) =>
                                {
                                    button.Margin = d;
                                }, useDefaultIfNull: false);
                    });


        }

        /// <summary>
        /// Sets BackgroundColor and TextColor from either the enabled pair or the disabled pair of
        /// the design, chosen by enabled. The two pairs never mix within one call, so the method is
        /// called again to switch colours when the button's state changes.
        /// </summary>
        public void ApplyColor(bool enabled, Button button, ThemeDataButton design, ThemeDataButtonSize designerSize, bool useDefaultIfNull = true)
        {
            if (design == null)
            {
                return;
            }

            ThemeDataButton standard_design = Default(designerSize);

            if (enabled)
            {
                PropertyCheck.Color(design.ConvertedBackgroundColor,
                actionThen: (Color x) =>
                        {
                            button.BackgroundColor = x;
                        },
                        useDefaultIfNull: useDefaultIfNull,
                        actionElse: () =>
                        {
                            // STANDARD SETTING
                            PropertyCheck.Color(standard_design.ConvertedBackgroundColor,
                            actionThen: (Color d) =>
                                    {
                                        // Unlike ApplyShapeSize, the colour fallbacks also write
                                        // the theme value back into the design object. The design
                                        // passed in is therefore changed, and a later call reads
                                        // the copied colour as the design's own.
                                        design.ConvertedBackgroundColor = button.BackgroundColor = d;
                                    }, useDefaultIfNull: false);
                        });


                PropertyCheck.Color(design.ConvertedTextColor,
                actionThen: (Color x) =>
                        {
                            button.TextColor = x;
                        },
                        useDefaultIfNull: useDefaultIfNull,
                        actionElse: () =>
                        {
                            // Standard setting
                            PropertyCheck.Color(standard_design.ConvertedTextColor,
                            actionThen: (Color d) =>
                                    {
                                        // Text colour is written back the same way, separately
                                        // from the background.
                                        design.ConvertedTextColor = button.TextColor = d;
                                    }, useDefaultIfNull: false);
                        });
            }
            else
            {
                PropertyCheck.Color(design.ConvertedDisabledBackgroundColor,
                actionThen: (Color x) =>
                        {
                            button.BackgroundColor = x;
                        },
                        useDefaultIfNull: useDefaultIfNull,
                        actionElse: () =>
                        {
                            // STANDARD SETTING
                            PropertyCheck.Color(standard_design.ConvertedDisabledBackgroundColor,
                            actionThen: (Color d) =>
                                    {
                                        // Same write-back for the disabled background. Enabled and
                                        // disabled colours are copied separately, so one call
                                        // fills only the pair it used.
                                        design.ConvertedDisabledBackgroundColor = button.BackgroundColor = d;
                                    }, useDefaultIfNull: false);
                        });

                PropertyCheck.Color(design.ConvertedDisabledTextColor,
                actionThen: (Color x) =>
                        {
                            button.TextColor = x;
                        },
                        useDefaultIfNull: useDefaultIfNull,
                        actionElse: () =>
                        {
                            // Standard setting
                            PropertyCheck.Color(standard_design.ConvertedDisabledTextColor,
                            actionThen: (Color d) =>
                                    {
                                        design.ConvertedDisabledTextColor = button.TextColor = d;
                                    }, useDefaultIfNull: false);
                        });
            }
        }

    }
}
