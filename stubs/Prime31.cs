// Stand-in for Prime31's Google billing plugin: only the member that src/ reads. Billing answers
// unpaid here: nothing in the project makes a purchase, and only a test builds a GooglePurchase.
namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
    }
}
