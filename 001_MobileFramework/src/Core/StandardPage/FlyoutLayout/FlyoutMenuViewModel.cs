/*
 * Builds the state behind a flyout menu: a header for either the signed-in user or an anonymous
 * visitor, an avatar, two text lines, an optional background image and the menu items. The generic
 * base does all the work in its constructor, from FlyoutLayoutOptions and appEngine;
 * FlyoutMenuViewModel only ties it to FlyoutMenuPage. After construction, ChangeAvatarCommand
 * cycles the user's sex, saves it as a preference and redraws the avatar through
 * AvatarWithUserInfo.
 */
using System.Collections.ObjectModel;
using MobileFramework.Core.ViewModel;
using MobileFramework.Database.EntityService.Preferences;
using MobileFramework.Engine;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Picture;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileFramework.Core.StandardPage.FlyoutLayout
{
  public class FlyoutMenuViewModel : FlyoutMenuViewModelBase<FlyoutMenuPage>
  {
    public FlyoutMenuViewModel(FlyoutLayoutOptions options, FlyoutMenuPage page)
      : base(options, page)
    {
    }
  }

  public abstract class FlyoutMenuViewModelBase<TPage> : ContentPageViewModelBase<TPage> where TPage : Page
  {
    public readonly FlyoutLayoutOptions Options;

    #region Properties

    public UserInfoStandard UserInfo { get; set; }

    #region ItemList

    public ObservableCollection<IFlyoutMenuItem> ItemList { get; set; } =
      new ObservableCollection<IFlyoutMenuItem>();

    #endregion

    #region ShowHeaderWithUserInfo

    public bool ShowHeaderWithUserInfo
    {
      get => BindingGet<bool>();
      set => BindingSet(value);
    }

    #endregion

    #region ShowHeaderAnonymous

    public bool ShowHeaderAnonymous
    {
      get => BindingGet<bool>();
      set => BindingSet(value);
    }

    #endregion

    #region Avatar

    public ImageSource Avatar
    {
      get => BindingGet<ImageSource>();
      set => BindingSet(value);
    }

    #endregion

    #region Line1

    public string Line1
    {
      get => BindingGet<string>();
      set => BindingSet(value);
    }

    #endregion

    #region Line2

    public string Line2
    {
      get => BindingGet<string>();
      set => BindingSet(value);
    }

    #endregion

    #region BackgroundImage

    /// <summary>
    /// Plain auto-properties whose setters raise no change event; only the constructor sets them.
    /// </summary>
    public bool ShowBackgroundImage { get; set; }

    public ImageSource BackgroundImage { get; set; }

    #endregion

    #endregion

    public FlyoutMenuViewModelBase(FlyoutLayoutOptions options, TPage page) : base(page)
    {
      UserInfo = appEngine.AuthService.UserInfo;
      // Falls back to the last custom login data when no current one is set; it feeds the Line1
      // and Line2 delegates.
      var custom = appEngine.AuthService.LoginInfo.Custom ??
                   appEngine.AuthService.LoginInfo.LastCustom;
      Options = options;
      if (appEngine.IsLogged)
      {
        ShowHeaderWithUserInfo = true;
        ShowHeaderAnonymous = false;

        Avatar = AvatarWithUserInfo();
        // When the option delegates are set, they build each line from the user and the custom
        // data; otherwise the full name and the email are shown.
        Line1 = (options.FlyoutMenuLine1 != null)
          ? options.FlyoutMenuLine1(UserInfo, custom)
          : UserInfo.FullName;
        Line2 = (options.FlyoutMenuLine2 != null)
          ? options.FlyoutMenuLine2(UserInfo, custom)
          : UserInfo.Email;
      }
      else
      {
        ShowHeaderWithUserInfo = false;
        ShowHeaderAnonymous = true;

        // Without an anonymous icon, Avatar is not assigned here.
        if (options.FlyoutMenuAvatarAnonymous != null)
          Avatar = PictureSupport.Instance.Paint(options.FlyoutMenuAvatarAnonymous, 100, 100,
            options.FlyoutMenuAvatarColor).Source;

        Line1 = "";
        Line2 = "";
      }

      BackgroundImage = options.FlyoutMenuBackgroundImage;
      ShowBackgroundImage = options.FlyoutMenuBackgroundImage != null;

      // The menu items are copied one by one from the engine's list, then a change notification is
      // raised for ItemList.
      ItemList.Clear();
      appEngine.FlyoutMenu.ItemList.ForEach(x => ItemList.Add(x));
      OnPropertyChanged(nameof(ItemList));
    }

    #region ChangeAvatarCommand

    public Command ChangeAvatarCommand => BindedCommand(() =>
    {
      // Has no effect when nobody is logged in.
      if (appEngine.IsLogged == false)
        return;

      // Cycles MALE to FEMALE to ANONYMOUS and back to MALE; any other value restarts at MALE.
      if (UserInfo.Sex == UserInfoStandard.MALE)
        UserInfo.Sex = UserInfoStandard.FEMALE;
      else if (UserInfo.Sex == UserInfoStandard.FEMALE)
        UserInfo.Sex = UserInfoStandard.ANONYMOUS;
      else
        UserInfo.Sex = UserInfoStandard.MALE;

      // The new choice is stored under PREFERENCE_SEX before the avatar is redrawn.
      appEngine.DatabaseContextCollection.UserController.Preferences.Set(
        UserInfoStandard.PREFERENCE_SEX, UserInfo.Sex);

      Avatar = AvatarWithUserInfo();
    });

    #endregion

    /// <summary>
    /// Paints the configured icon for the user's sex at 100 by 100 in FlyoutMenuAvatarColor. If
    /// that sex has no icon configured, or the value matches none of the three,
    /// UserInfo.AvatarImage is returned; for example, FEMALE with no FlyoutMenuAvatarWoman gives
    /// AvatarImage.
    /// </summary>
    private ImageSource AvatarWithUserInfo()
    {
      if (UserInfo.Sex == UserInfoStandard.MALE && Options.FlyoutMenuAvatarMan != null)
        return PictureSupport.Instance.Paint(Options.FlyoutMenuAvatarMan, 100, 100,
          Options.FlyoutMenuAvatarColor).Source;

      if (UserInfo.Sex == UserInfoStandard.FEMALE && Options.FlyoutMenuAvatarWoman != null)
        return PictureSupport.Instance.Paint(Options.FlyoutMenuAvatarWoman, 100, 100,
          Options.FlyoutMenuAvatarColor).Source;

      if (UserInfo.Sex == UserInfoStandard.ANONYMOUS && Options.FlyoutMenuAvatarAnonymous != null)
        return PictureSupport.Instance.Paint(Options.FlyoutMenuAvatarAnonymous, 100, 100,
          Options.FlyoutMenuAvatarColor).Source;

      return UserInfo.AvatarImage;
    }
  }
}
