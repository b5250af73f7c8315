/// <summary>
/// Tells the server the player bought the hero's upsell mystery.
/// </summary>
public class PurchaseHeroUpsellMysteryCommand : RequestCommand
{
    public string heroName;

    public string mysteryName;
}
