/// <summary>
/// A target's answer to an attack: dealDamage says the hit lands; preserveOrder keeps the
/// attacker in its current state instead of swapping after the hit.
/// </summary>
public struct ResolveAttackResponse
{
    public bool dealDamage;
    public bool preserveOrder;

    public ResolveAttackResponse (bool dealDamage, bool preserveOrder)
    {
        this.dealDamage = dealDamage;
        this.preserveOrder = preserveOrder;
    }
}
