/*
 * Key string for the setting that shows canceled orders.
 */
namespace Module.TypesConstants
{
    public class OrderSettingsKey
    {
        public const string SHOW_CANCELED = "app-order-show-canceled";
    }
}
