/*
 * Loads a "localize" config made of channel-tagged key/value lists and answers string lookups,
 * falling back from the user's channel to a default channel and then to a value the caller passes.
 * The static constructor fills two maps once, on first use of the class: one from the entries
 * whose channel equals the user channel read from GameDataManager, and one from the entries of the
 * default channel. GetString reads only these maps, so a later change to the config or to the user
 * channel is not seen until the program restarts. CreateDefault writes a sample config with two
 * channels. CreateResCls reads the same config and generates a Res class with one string constant
 * per distinct key.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;


public class LocalizeManager
{

    /// <summary>
    /// 
    /// 
    /// <channel>
    ///    <key></key> <value></value>
    /// </channel>
    /// 
    /// </summary>

    static Dictionary<string, string> mLocalizeMap = new Dictionary<string, string>();
    /// <summary>
    /// Filled only from entries of DefaultChannel, and only when the user's channel differs from
    /// it; otherwise those entries go into mLocalizeMap instead.
    /// </summary>
    static Dictionary<string, string> mDefaultLocalizeMap = new Dictionary<string, string>();

    /// <summary>
    /// Entries tagged with this channel act as the fallback table for every other channel.
    /// </summary>
    private const string DefaultChannel = "9999999";
    public static void CreateDefault()
    {
        List<Localize> localies = new List<Localize>();
        Localize locali = new Localize();
        locali.channel = "0002160";
        locali.items = new List<LocalizeItem>();
        // Each sample item keeps the empty key and value defaults, so the written file gives the
        // layout to fill in rather than real strings.
        locali.items.Add(new LocalizeItem());
        locali.items.Add(new LocalizeItem());
        localies.Add(locali);

        locali = new Localize();
        locali.channel = DefaultChannel;
        locali.items = new List<LocalizeItem>();
        locali.items.Add(new LocalizeItem());
        locali.items.Add(new LocalizeItem());
        localies.Add(locali);
        // Overwrites the "localize" config with the two sample channels.
        FileUtil.writeConfigToFile<List<Localize>>("localize", localies, false);

    }

    public static void CreateResCls(string clsPath)
    {
        List<Localize> localies = new List<Localize>();
        // If loading leaves the list null, no keys are collected and Res.cs is written with an
        // empty class body.
        FileUtil.loadConfig<List<Localize>>("localize", ref localies,null,false);
        List<string> _keys = new List<string>();
        if (localies != null)
        {
            for (int i = 0,ilen= localies.Count; i < ilen; i++)
            {
                for (int j = 0, jlen = localies[i].items.Count; j < jlen; j++)
                {
                    // Keys repeated across channels are emitted once, in first-seen order; for
                    // example, channels with keys [a,b] and [b,c] give a, b, c.
                    if (!_keys.Contains(localies[i].items[j].key))
                    {
                        _keys.Add(localies[i].items[j].key);
                    }
                }
            }
        }

        string path = clsPath + "/Res.cs";
        //创建文件 
        FileInfo t = new FileInfo(path);
        // The existing Res.cs is replaced, not appended to.
        if (t.Exists)
        {
            File.Delete(path);
        }

        FileStream fs = new FileStream(path, System.IO.FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);

        //开始写入 
        sw.WriteLine("public class Res {\n");

        for (int i = 0, ilen = _keys.Count; i < ilen; i++)
        {
            var key = _keys[i];
            // Each key is used both as the constant's name and as its value, so keys must be valid
            // C# identifiers for the generated file to compile.
            sw.WriteLine("		public const string " + key + " = \"" + key + "\";\n");

        }

        sw.WriteLine("}");

        //关闭流 
        sw.Close();
        fs.Close();
    }

    static LocalizeManager()
    {
        List<Localize> localies = new List<Localize>();
        FileUtil.loadConfig<List<Localize>>("localize", ref localies, null, false);
        // The channel is read once here, so the maps match the channel in effect when the class
        // was first used.
        string  channel = GameDataManager.getValstr(G_DataType.UserChannel);
        if (localies != null)
        {
            for (int i = 0,ilen= localies.Count; i < ilen; i++)
            {
                Localize localize = localies[i];
                if (localize.channel.Equals(channel))
                {
                    for (int j = 0,jlen=localize.items.Count; j < jlen; j++)
                    {
                        var item = localize.items[j];
                        // Within the matching channel, the first occurrence of a key wins and
                        // later duplicates are ignored.
                        if (!mLocalizeMap.ContainsKey(item.key))
                        {
                            mLocalizeMap.Add(item.key, item.value);
                        }
                    }
                }
                else if (localize.channel.Equals(DefaultChannel))
                {
                    for (int j = 0, jlen = localize.items.Count; j < jlen; j++)
                    {
                        var item = localize.items[j];
                        if (!mDefaultLocalizeMap.ContainsKey(item.key))
                        {
                            mDefaultLocalizeMap.Add(item.key, item.value);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Tries the user channel, then the default channel, then defaultVal; for example, if key "a"
    /// maps to "" in the user map and to "Hi" in the default map, the result is "Hi".
    /// </summary>
    public static string GetString(string key,string defaultVal)
    {

        string value = "";
        if (mLocalizeMap.ContainsKey(key))
        {
            value  = mLocalizeMap[key];
        }

        // A user-channel entry with an empty value counts as missing, so an empty translation
        // falls through to the default.
        if (string.IsNullOrEmpty(value)&& mDefaultLocalizeMap.ContainsKey(key))
        {
            value = mDefaultLocalizeMap[key];
        }

        // If neither map holds a non-empty value, the caller's value is returned, even when it is
        // null or empty.
        if (string.IsNullOrEmpty(value) )
        {
            value = defaultVal;
        }

        return value;
    }
    
}


[System.Serializable]
public class Localize
{
    public string channel = "";
    public List<LocalizeItem> items;
}

public class LocalizeItem
{
    public string key = "";
    public string value="";
}
