/*
 * Returns a new Google payment object on every call.
 */
namespace GALDETRO.Platform.Payment
{
    public static class GetCurrentPayment
    {
        public static IPayment CurrentPayment()
        {
            return new GooglePayment();
        }
    }
}
