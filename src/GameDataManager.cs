using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The store of game values by G_DataType, filled by the game as it runs.
/// </summary>
public static class GameDataManager
{
    private static Dictionary<G_DataType, string> values;
    private static Dictionary<int, Item> costItems;

    /// <summary>
    /// Set by the game once the player has entered the level mode.
    /// </summary>
    public static bool HasEnterLevelMode = false;

    /// <summary>
    /// Set by the game while a run is on.
    /// </summary>
    public static bool CurrentGaming = false;

    public static void Initialize()
    {
        if (values == null)
        {
            values = new Dictionary<G_DataType, string>();
            costItems = new Dictionary<int, Item>();
        }
    }

    public static void setVal(G_DataType type, object value)
    {
        values[type] = Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The trailing flag is passed by some callers and selects nothing.
    /// </summary>
    public static string getValstr(G_DataType type, bool flag = true)
    {
        string value;
        return values.TryGetValue(type, out value) && value != null ? value : "";
    }

    public static int getVali(G_DataType type, bool flag = true)
    {
        int value;
        return int.TryParse(getValstr(type), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    public static float getValf(G_DataType type)
    {
        float value;
        return float.TryParse(getValstr(type), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    /// <summary>
    /// The items used in the current run, by item id.
    /// </summary>
    public static Dictionary<int, Item> getCostItems()
    {
        return costItems;
    }

    public static int getCurrentRoleId()
    {
        return getVali(G_DataType.CurrentRoleId);
    }

    public static int getCurrentPetId()
    {
        return getVali(G_DataType.CurrentPetId);
    }

    public static int getCurrentRiderId()
    {
        return getVali(G_DataType.CurrentRiderId);
    }

    public static int getCurrentSnowboardId()
    {
        return getVali(G_DataType.CurrentSnowboardId);
    }

    public static GameChannel getCurrentChannel()
    {
        string name = getValstr(G_DataType.channelName);
        return name.Length == 0 ? GameChannel.Channel_Default : (GameChannel)Enum.Parse(typeof(GameChannel), name);
    }

    public static void setCurrentChannel(GameChannel channel)
    {
        setVal(G_DataType.channelName, channel.ToString());
    }
}
