/// <summary>
/// A phase of the battle run by GameController (initializing, on, over). The flags say what the
/// phase allows: GameOn lets the hero act, ShowHud shows the battle HUD, GameOver ends the level.
/// </summary>
public class GameState : ControllerState<GameController>
{
    public GameState (GameController controller) : base (controller)
    {
    }

    public virtual bool GameOn {
        get {return false;}
    }

    public virtual bool GameOver {
        get {return false;}
    }

    public virtual bool ShowHud {
        get {return false;}
    }
}
