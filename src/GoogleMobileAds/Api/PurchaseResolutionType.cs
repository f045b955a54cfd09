/*
 * Outcomes a custom purchase can be resolved with: failure, success, cancelled, invalid product.
 */
namespace GoogleMobileAds.Api
{
    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }
}
