namespace MobileFramework.Localization
{
    /// <summary>
    /// Keys of the app's UI texts that the framework translates through I18n (the app's resources hold the values).
    /// </summary>
    public static class AppUIResource
    {
        public const string TITLE_SHOW_APPLICATION = nameof(TITLE_SHOW_APPLICATION);
        public const string TITLE_OPEN_DOCUMENT = nameof(TITLE_OPEN_DOCUMENT);
        public const string MESSAGE_ERROR_OPEN_DOCUMENT = nameof(MESSAGE_ERROR_OPEN_DOCUMENT);
        public const string MESSAGE_ERROR_OPEN_SETTINGS = nameof(MESSAGE_ERROR_OPEN_SETTINGS);
        public const string BUTTON_CLOSE = nameof(BUTTON_CLOSE);
    }
}
