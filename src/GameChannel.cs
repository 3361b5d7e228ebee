/// <summary>
/// Distribution channels; getCurrentChannel parses the stored channel name into one,
/// Channel_Default when none is stored.
/// </summary>
public enum GameChannel
{
    Channel_Default = 0,
    Channel_Baidu = 1,
    Channel_Baidu2 = 2,
    Channel_Wandoujia = 3,
    Channel_360 = 4,
    Channel_Tencent = 5,
    Channel_Qq = 6,
    Channel_Letv = 7,
    Channel_UUC = 8,
    Channel_CMMM = 9,
    Channel_PPS = 10,
    Channel_Pure = 11,
    Channel_AnZhi = 12,
    Channel_Momo = 13
}
