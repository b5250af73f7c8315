/// <summary>
/// Account choices kept on the server: the name shown on leaderboards and whether to sign in to
/// the platform's game service on start.
/// </summary>
public class AccountSettings
{
    public string displayName;
    public bool autoSignIn;
}
