/*
 * One-letter string codes for order status values.
 */
namespace Module.TypesConstants
{
    public class OrderStatus
    {
        public const string ACQUISITO = "A";
        public const string MOVER = "M";
        public const string VIAGGIO = "V";
    }
}
