/*
 * String code constants, one for each order insert mode. DEFAULT maps to "N".
 */
namespace Module.TypesConstants
{
    public class OrderInsertModeType
    {
        public const string NUOVO_VOICEORDER = "C";
        public const string ORDINI_FISSI = "F";
        public const string MANUALE = "M";
        public const string MOBILE = "MO";
        public const string DEFAULT = "N";
        public const string VOICEORDER = "V";
    }
}
