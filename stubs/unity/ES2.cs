// Small working replacement for the Easy Save 2 plugin (ES2, ES2Reader, ES2Writer): each file holds its tags
// as JSON under Application.persistentDataPath; a path "file?tag=name" names one tag of a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    internal static string FullPath(string path) => Path.Combine(Application.persistentDataPath, path.Split("?tag=")[0]);

    internal static Dictionary<string, string> Tags(string path) =>
        File.Exists(FullPath(path)) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FullPath(path))) : new Dictionary<string, string>();

    static string Tag(string path) => path.Split("?tag=") is var parts && parts.Length > 1 ? parts[1] : null;

    public static bool Exists(string path) => Tag(path) == null ? File.Exists(FullPath(path)) : Tags(path).ContainsKey(Tag(path));

    public static T Load<T>(string path) => ES2Reader.Create(path).Read<T>(Tag(path));

    public static void Delete(string path) => File.Delete(FullPath(path));
}

public class ES2Reader : IDisposable
{
    Dictionary<string, string> tags;

    public static ES2Reader Create(string path) => new ES2Reader { tags = ES2.Tags(path) };

    public T Read<T>(string tag) => (T)Convert.ChangeType(tags[tag], typeof(T));

    public void Dispose() { }
}

// Save keeps the tags that the file holds already and replaces those written.
public class ES2Writer : IDisposable
{
    string path;
    Dictionary<string, string> tags;

    public static ES2Writer Create(string path) => new ES2Writer { path = path, tags = ES2.Tags(path) };

    public void Write<T>(T value, string tag) => tags[tag] = Convert.ToString(value);

    public void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(ES2.FullPath(path)));
        File.WriteAllText(ES2.FullPath(path), JsonSerializer.Serialize(tags));
    }

    public void Dispose() { }
}
