// Stand-in for Easy Save 2 (ES2): each key is a text file of that name in Application.persistentDataPath.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2
{
    static string PathOf(string key)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        return Path.Combine(Application.persistentDataPath, key);
    }

    public static bool Exists(string key) => File.Exists(PathOf(key));

    public static void Save<T>(T data, string key) => File.WriteAllText(PathOf(key), Convert.ToString(data, CultureInfo.InvariantCulture));

    public static T Load<T>(string key) => (T)Convert.ChangeType(File.ReadAllText(PathOf(key)), typeof(T), CultureInfo.InvariantCulture);
}
