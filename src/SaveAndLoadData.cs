using System.IO;
using Newtonsoft.Json;

/// <summary>
/// Reads and writes an object as JSON at a full file path. A missing file loads as the type's
/// default value.
/// </summary>
public static class SaveAndLoadData
{
    public static T Load<T>(string path)
    {
        if (!File.Exists(path))
        {
            return default(T);
        }
        return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
    }

    public static void Save(object obj, string path)
    {
        File.WriteAllText(path, JsonConvert.SerializeObject(obj));
    }
}
