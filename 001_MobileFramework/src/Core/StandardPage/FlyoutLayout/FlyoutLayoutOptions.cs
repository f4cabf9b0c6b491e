/*
 * Holds the settable options for a flyout layout. The avatar pictures start as icon-font glyphs,
 * and the avatar color starts from Designer.FlyoutMenuAvatarColor, read when each instance is
 * created; a caller can replace any of them.
 */
using MobileFramework.Configuration;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Picture;
using MobileFramework.Engine.TypeEnum;
using MobileFramework.Localization;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace MobileFramework.Core.StandardPage.FlyoutLayout
{
    public class FlyoutLayoutOptions
    {
        public IServiceDescriptor FirstDetailService { get; set; }

        public FlyoutLayoutBehavior FlyoutLayoutBehavior { get; set; }

        public Type FlyoutMenuType { get; set; }

        public ImageSource FlyoutMenuBackgroundImage { get; set; }

        /// <summary>
        /// Builds one header text line from the user info and a dictionary of extra values;
        /// FlyoutMenuLine2 below has the same shape.
        /// </summary>
        public Func<UserInfoStandard, Dictionary<string, object>, string> FlyoutMenuLine1 { get; set; }

        public Func<UserInfoStandard, Dictionary<string, object>, string> FlyoutMenuLine2 { get; set; }

        public IPicture FlyoutMenuAvatarAnonymous { get; set; } = new PictureFont(FontFamily.MaterialDesignIcons, "\uDB85\uDE9D");

        public IPicture FlyoutMenuAvatarMan { get; set; } = new PictureFont(FontFamily.MaterialDesignIcons, "\uDB81\uDE43");

        public IPicture FlyoutMenuAvatarWoman { get; set; } = new PictureFont(FontFamily.MaterialDesignIcons, "\uDB84\uDC77");

        /// <summary>
        /// Nullable, so a caller can set it to no color at all.
        /// </summary>
        public Color? FlyoutMenuAvatarColor { get; set; } = Designer.FlyoutMenuAvatarColor;
    }
}
