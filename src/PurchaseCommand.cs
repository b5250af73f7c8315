/// <summary>
/// Tells the server the player bought an item price, and where in the game (category).
/// </summary>
public class PurchaseCommand : RequestCommand
{
    public string itemPriceId;

    public string category;
}
