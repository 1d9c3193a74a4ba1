// Stand-in for MiniJSON's hashtable helpers: the JSON text is written and read by LitJson.
using System.Collections;
using System.Linq;
using LitJson;

public static class MiniJsonExtensions
{
    public static string toJson(this Hashtable hashTable) { return JsonMapper.ToJson(hashTable); }

    public static Hashtable hashtableFromJson(this string json) { return (Hashtable)Decode(JsonMapper.ToObject(json)); }

    static object Decode(JsonData json)
    {
        if (json == null) return null;
        if (json.IsObject)
        {
            var table = new Hashtable();
            foreach (var key in json.Keys) table[key] = Decode(json[key]);
            return table;
        }
        if (json.IsArray) return new ArrayList(Enumerable.Range(0, json.Count).Select(i => Decode(json[i])).ToArray());
        if (json.IsString) return (string)json;
        if (json.IsBoolean) return (bool)json;
        // Whole numbers come back as int or long here; MiniJSON makes every number a double.
        if (json.IsInt) return (int)json;
        if (json.IsLong) return (long)json;
        return (double)json;
    }
}
