/// <summary>
/// A limited-time offer of one store product, on sale for duration seconds once offered.
/// </summary>
public class BundleDefinition
{
    public string name;
    public string displayName;
    public string iconName;
    public string productId;
    public double duration;
}
