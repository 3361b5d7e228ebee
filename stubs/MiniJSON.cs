// Stand-in for MiniJSON, which no registry serves: the same surface, with the parsing and writing
// handed on to LitJson. Objects come back as Dictionary<string, object>, arrays as List<object>,
// numbers as long or double; malformed text gives null.
using System.Collections.Generic;
using LitJson;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            try
            {
                return ToObject(JsonMapper.ToObject(json));
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToObject(JsonData data)
        {
            if (data == null) return null;
            if (data.IsObject)
            {
                var dict = new Dictionary<string, object>();
                foreach (string key in data.Keys) dict[key] = ToObject(data[key]);
                return dict;
            }
            if (data.IsArray)
            {
                var list = new List<object>();
                for (int i = 0; i < data.Count; i++) list.Add(ToObject(data[i]));
                return list;
            }
            if (data.IsString) return (string)data;
            if (data.IsBoolean) return (bool)data;
            if (data.IsDouble) return (double)data;
            return data.IsInt ? (int)data : (long)data;
        }

        public static string Serialize(object obj)
        {
            return JsonMapper.ToJson(obj);
        }
    }
}
