/*
 * Preference key names, each paired with a default value. Keys and DefaultValues use matching
 * constant names, so adding a setting needs an entry in both classes.
 */
namespace Module.TypesConstants
{
    public class Preference
    {
        public class Keys
        {
            public const string AUTOREFRESH_ENABLED = "autorefresh.enabled";
            public const string AUTOREFRESH_MINUTES = "autorefresh.minute";
            public const string PHOTO_SIZE = "photo.size";
            public const string COMPRESSION_QUALITY = "camera.quality";
        }
        public class DefaultValues
        {
            public const bool AUTOREFRESH_ENABLED = true;
            public const int AUTOREFRESH_MINUTES = 5;
            public const int PHOTO_SIZE = 1;
            public const int COMPRESSION_QUALITY = 90;
        }
    }
}
