/*
 * Three billing item markers; None, the first, is the default.
 */
namespace library.root.billingItem {
    public enum BillingItemMarker {
        None, Hot, Hit
    }
}
