using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Data kept on the device as JSON through SecurePlayerPrefs, under the name of its class T. With
/// nothing stored, Load gives the default shipped in Resources under that name, or a new T.
/// </summary>
public class CacheData<T> where T : CacheData<T>, new()
{
    private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
    {
        Converters = { new TypeNameDictionaryConverter() }
    };

    public static T Load()
    {
        string json = SecurePlayerPrefs.GetString(typeof(T).Name, null);
        if (json == null)
        {
            TextAsset textAsset = Resources.Load<TextAsset>(typeof(T).Name);
            if (textAsset != null)
            {
                json = textAsset.text;
            }
        }
        if (string.IsNullOrEmpty(json))
        {
            return new T();
        }
        return JsonConvert.DeserializeObject<T>(json, SerializerSettings);
    }

    public void Save()
    {
        SecurePlayerPrefs.SetString(typeof(T).Name, JsonConvert.SerializeObject(this, SerializerSettings));
    }
}
