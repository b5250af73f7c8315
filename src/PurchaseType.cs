/// <summary>
/// How a store product is provisioned: items at once, a day pass, or a limited-time bundle.
/// </summary>
public enum PurchaseType
{
	consumable, dayPass, bundle
}
