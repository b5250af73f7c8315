/// <summary>
/// Tells the server a tutorial step with a tracking id started (started true) or was completed.
/// </summary>
public class TutorialTrackCommand : RequestCommand
{
    public string trackId;

    public bool started;

    public TutorialTrackCommand(string trackId, bool started)
    {
        this.trackId = trackId;
        this.started = started;
    }
}
