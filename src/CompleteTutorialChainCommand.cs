/// <summary>
/// Request that carries the name of a battle tutorial chain the player has finished.
/// </summary>
public class CompleteTutorialChainCommand : RequestCommand
{
    public string chainName;

    public CompleteTutorialChainCommand(string chainName)
    {
        this.chainName = chainName;
    }
}
