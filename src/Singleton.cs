/// <summary>
/// One shared instance of a plain class, created on first use. A subclass declared as
/// Singleton&lt;Itself&gt; reads the same instance through its own name.
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new T();
			}
			return _instance;
		}
	}
}
