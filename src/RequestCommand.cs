/// <summary>
/// A request to the game's server. The server reads its public fields, sent as JSON under the
/// class's name.
/// </summary>
public abstract class RequestCommand
{
}
