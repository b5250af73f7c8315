// Stands in for Easy Save 2's ES2: a small working replacement keeping each identifier's value as JSON in its own file.
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Saves values by identifier, each in its own file in the default folder, ES2 under
/// Application.persistentDataPath.
/// </summary>
public static class ES2
{
    private static string Folder
    {
        get { return Path.Combine(Application.persistentDataPath, "ES2"); }
    }

    private static string FileFor(string identifier)
    {
        return Path.Combine(Folder, identifier);
    }

    public static void Save<T>(T data, string identifier)
    {
        Directory.CreateDirectory(Folder);
        File.WriteAllText(FileFor(identifier), JsonConvert.SerializeObject(data));
    }

    public static T Load<T>(string identifier)
    {
        return JsonConvert.DeserializeObject<T>(File.ReadAllText(FileFor(identifier)));
    }

    public static bool Exists(string identifier)
    {
        return File.Exists(FileFor(identifier));
    }

    public static void Delete(string identifier)
    {
        File.Delete(FileFor(identifier));
    }

    /// <summary>
    /// Deletes the default folder and everything saved in it.
    /// </summary>
    public static void DeleteDefaultFolder()
    {
        if (Directory.Exists(Folder))
        {
            Directory.Delete(Folder, true);
        }
    }
}
