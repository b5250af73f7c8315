/// <summary>
/// The server's answer to one request.
/// </summary>
public class RequestResponse
{
}
