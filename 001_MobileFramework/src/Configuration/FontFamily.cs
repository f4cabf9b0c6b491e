namespace MobileFramework.Configuration
{
    /// <summary> Font awesome Font family </summary>
    public class FontFamily
    {
        /// <summary> <para> Initialize enumerator configurator </para> <para> 1. Initialize material design icons </para> <para> 2. Initialize font awesome </para> </summary>
        public static void Initialize()
        {
            // Copies the markup constants into the public properties; until this runs, all four
            // properties are null.
            MaterialDesignIcons = MaterialDesignIconsMakrup;
            FontawesomeBrand = FontawesomeBrandMakrup;
            FontawesomeRegular = FontawesomeRegularMakrup;
            // Each value is the short prefix of its icon set ("mdi", "fab", "far", "fas"), and
            // Initialize can be called again without harm because it only reassigns the same
            // constants.
            FontawesomeSolid = FontawesomeSolidMakrup;
        }

        /// <summary> Material desgin icons </summary>
        public static string MaterialDesignIcons { get; private set; }

        /// <summary> Font awesome brand </summary>
        public static string FontawesomeBrand { get; private set; }

        /// <summary> Font awesome Regular </summary>
        public static string FontawesomeRegular { get; private set; }

        /// <summary> Font awesome Solid </summary>
        public static string FontawesomeSolid { get; private set; }

        /// <summary> Cost Material Design Icons </summary>
        internal const string MaterialDesignIconsMakrup = "mdi";

        /// <summary> Cost fa-brands </summary>
        internal const string FontawesomeBrandMakrup = "fab";

        /// <summary> Cost fa-regular </summary>
        internal const string FontawesomeRegularMakrup = "far";

        /// <summary> Cost fa-solid </summary>
        internal const string FontawesomeSolidMakrup = "fas";
    }
}
