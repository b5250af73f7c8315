/// <summary>
/// Cached data object holding only the data version number.
/// </summary>
public class SystemConstants : CacheData<SystemConstants>
{   
    public int dataVersion;
}
