// Stand-in for the Easy Save 2 (ES2) saving library: only what src/ calls, written from its callers.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// Saves values by identifier, as JSON in one file under Application.persistentDataPath.
/// </summary>
public static class ES2
{
    private const string FILE_NAME = "ES2.json";
    private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };

    public static bool Exists(string a_identifier)
    {
        return ReadAll().ContainsKey(a_identifier);
    }

    public static void Save<T>(T a_value, string a_identifier)
    {
        Dictionary<string, JsonElement> l_values = ReadAll();
        l_values[a_identifier] = JsonSerializer.SerializeToElement(a_value, s_options);

        string l_path = GetPath();
        File.WriteAllText(l_path, JsonSerializer.Serialize(l_values, s_options));
    }

    /// <summary>
    /// Throws KeyNotFoundException when nothing was saved under a_identifier.
    /// </summary>
    public static T Load<T>(string a_identifier)
    {
        JsonElement l_value;
        if (!ReadAll().TryGetValue(a_identifier, out l_value))
        {
            throw new KeyNotFoundException("ES2: nothing saved under \"" + a_identifier + "\".");
        }
        return l_value.Deserialize<T>(s_options);
    }

    private static string GetPath()
    {
        return Path.Combine(UnityEngine.Application.persistentDataPath, FILE_NAME);
    }

    private static Dictionary<string, JsonElement> ReadAll()
    {
        string l_path = GetPath();
        if (!File.Exists(l_path))
        {
            return new Dictionary<string, JsonElement>();
        }
        return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(l_path), s_options);
    }
}
