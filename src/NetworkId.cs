/// <summary>
/// Network identifiers: unknown, local, googlePlus, gameCenter and facebook.
/// </summary>
public enum NetworkId
{
	unknown, local, googlePlus, gameCenter, facebook
}
