/// <summary>
/// Sits on each hero prefab: the copy GameController retrieves (customizeKey is the hero's name)
/// becomes the battle's hero, GameController.playerController, before any Start runs, since
/// GameController's own Start already reads the hero.
/// </summary>
public class PlayerPoolFactory : PoolFactory
{
    public override void OnInstantiatedRetrieve (string customizeKey, string customizeName)
    {
        base.OnInstantiatedRetrieve (customizeKey, customizeName);
        GameController.playerController = GetComponent<PlayerController> ();
    }

    public override void OnPooledRetrieve (string customizeKey)
    {
        base.OnPooledRetrieve (customizeKey);
        GameController.playerController = GetComponent<PlayerController> ();
    }
}
