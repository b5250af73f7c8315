/// <summary>
/// One state of a controller's state machine (GameState, PlayerState). The controller runs the
/// current state's FixedUpdate and Update, and calls Exit on the old state and Enter on the new
/// one when its State changes.
/// </summary>
public class ControllerState<C>
{
    public C controller;
    public string stateName;

    public ControllerState (C controller)
    {
        this.controller = controller;
        stateName = GetType ().Name;
    }

    public string StateName {
        get {return stateName;}
    }

    public virtual void Enter ()
    {
    }

    public virtual void Exit ()
    {
    }

    public virtual void FixedUpdate ()
    {
    }

    public virtual void Update ()
    {
    }
}
