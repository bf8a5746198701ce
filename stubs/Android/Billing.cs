// Stand-in for Xamarin.InAppBilling: its product and purchase records as plain data. There is no
// store behind it here, so nothing is ever purchased.
namespace Xamarin.InAppBilling
{
    public class Product
    {
        public string ProductId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Price { get; set; }
    }

    public class Purchase
    {
        public string ProductId { get; set; }
    }
}
