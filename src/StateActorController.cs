/// <summary>
/// An actor run by states, as StateControlledMonoBehavior: FixedUpdate and Update go to the
/// current state, and setting State, even to the state already current, exits the old state,
/// enters the new one and raises OnEnter.
/// </summary>
public class StateActorController<S, C> : ActorController where S : ControllerState<C>
{
    public event VoidDelegate OnEnter = delegate { };

    private S _state;

    public S State {
        get {return _state;}
        set {
            if (_state != null)
                _state.Exit ();

            _state = value;
            _state.Enter ();
            OnEnter ();
        }
    }

    protected override void FixedUpdate ()
    {
        base.FixedUpdate ();

        if (_state != null)
            _state.FixedUpdate ();
    }

    protected virtual void Update ()
    {
        if (_state != null)
            _state.Update ();
    }
}
