/// <summary>
/// Keys of the values in GameDataManager. The numbers are the game's own: UserId is 17 and UserChannel 28.
/// </summary>
public enum G_DataType
{
    scriptDefineSymbol = 1,
    channelName = 2,
    score = 3,
    GameScore = score,
    distance = 4,
    GameDistance = distance,
    rank_running = 5,
    GameType = 6,
    GameStarCount = 7,
    CoinCount = 8,
    UsedMap = 9,
    DynamicRoadName = 10,
    DisPlaceSceneId = 11,
    ReviveCount = 12,
    RevifyGuideFlag = 13,
    RevifyGuidePropType = 14,
    CurrentRoleId = 15,
    CurrentPetId = 16,
    UserId = 17,
    CurrentRiderId = 18,
    CurrentSnowboardId = 19,
    UserChannel = 28,
    G_CHANNEL_ID = UserChannel
}
