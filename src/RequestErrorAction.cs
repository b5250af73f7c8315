/// <summary>
/// Choices after a failed request: Retry, Reload, Fail or Url.
/// </summary>
public enum RequestErrorAction
{
	Retry,
	Reload,
	Fail,
	Url
}
