/*
 * Checks how RankManager and CompetitionManager turn a finished run into stored records, device
 * calls and player-facing messages, and how they parse leaderboard replies. Replies are registered
 * with Reply before Start, and each named request gets that text back. The tests then inspect the
 * recorded device calls, the strings passed to the display callback and the fields left on the
 * managers. Records are kept in PlayerPrefs, so a test can seed them before Start or read them
 * back after a restart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RankTests : Scene
{
    /// <summary>
    /// A time of 90061 seconds is 1 day (86400) plus 3661, which is 1 hour and 1 minute with one
    /// second over, so overTime reads 1天1时1分; myrank gives rank 3, and the rank list holds two
    /// entries.
    /// </summary>
    const string RankJson = "{\"status\":1,\"data\":{\"time\":90061,\"count\":321,\"images\":\"http://img/event.png\","
        + "\"myrank\":{\"score\":900,\"rank\":3},\"rank\":[{\"uid\":\"u1\",\"nickname\":\"阿狸\",\"score\":2000,\"rank\":1},"
        + "{\"uid\":\"u2\",\"nickname\":\"小白\",\"score\":1500,\"rank\":2}]}}";

    [Fact]
    public void NewRecordIsSubmittedAndItsBeatRateComesFromTheServer()
    {
        // The reply 88_120 is split at the underscore into the beaten percentage and the points
        // still missing to first place; both appear in the second message.
        Reply("getBeatRat", "88_120");
        Start("qq");
        RankManager rank = RankManager.instance;
        GameDataManager.setVal(G_DataType.score, 1500);
        DynamicData.RunDistance = 800;
        var shown = new List<string>();

        // Dying shows a connecting message first and leaves MaxScore and MaxDistance at the run's
        // 1500 and 800; the game-over call then requests the beat rate and submits the score.
        rank.HandlePlayerScoreOnDie(shown.Add);
        Assert.Equal(new[] { 1500f, 800f }, new[] { rank.MaxScore, rank.MaxDistance });
        rank.HandlePlayerScoreOnGameOver(1500);

        Assert.Equal(new[] { "[000000]网络连接中...[-]", "[000000]你已经超过了全国[ff0000]88[-]的玩家。\n距离第一名还差120积分。" }, shown);
        Assert.Contains("com.dorteza.aldenia.api.AldeniaSDKAPI.getBeatRat(1500, \"Aldenia\", \"onGotBeatRat\")", AndroidDevice.calls);
        Assert.Contains("com.dorteza.aldenia.api.AldeniaSDKAPI.addRankData(1500)", AndroidDevice.calls);
        Assert.Equal(1500, rank.highestScore);
        Assert.Equal(800, rank.highestDistance);
    }

    [Fact]
    public void TieIsSubmittedButEstimatedOnTheDeviceAndNoNetworkSaysSo()
    {
        Start("qq");
        RankManager rank = RankManager.instance;
        // Saving 1000 first makes this run's 1000 a tie rather than a new record.
        rank.SaveScore(1000);
        PlayerPrefs.SetInt("beat_percent", 50);
        PlayerPrefs.SetInt("beat_leaveScore", 30000);
        GameDataManager.setVal(G_DataType.score, 1000);
        DynamicData.RunDistance = 0;
        var shown = new List<string>();

        // A tie is submitted exactly once, even across two game-over calls, but the rate is worked
        // out on the device without a server request: 1000 / 600 is 1.666..., formatted to two
        // places as 1.67 percent. The lower 999 leaves MaxScore at 1000.
        rank.HandlePlayerScoreOnDie(shown.Add);
        rank.HandlePlayerScoreOnGameOver(1000);
        rank.HandlePlayerScoreOnGameOver(999);

        Assert.Equal("[000000]恭喜你成功打败全国[ff0000]" + string.Format("{0:f2}", 1000 / 600f) + "%的玩家。", shown[1]);
        Assert.DoesNotContain(AndroidDevice.calls, c => c.Contains("getBeatRat"));
        Assert.Single(AndroidDevice.calls, c => c.Contains("addRankData"));
        Assert.Equal(1000f, rank.MaxScore);

        // Without a network, the die call shows only the failure message.
        Application.internetReachability = NetworkReachability.NotReachable;
        shown.Clear();
        rank.HandlePlayerScoreOnDie(shown.Add);
        Assert.Equal(new[] { "[000000]网络不通!\n无法获取您的排行信息！[-]" }, shown);
    }

    [Fact]
    public void DailyRecordResetsOnAnotherDateWithTheSameDayOfMonth()
    {
        // The saved day is one month back, so the 5000 record belongs to another date and must
        // read as 0 after start.
        PlayerPrefs.SetInt("highestScoreDay", int.Parse(DateTime.Now.AddMonths(-1).ToString("yyyyMMdd")));
        PlayerPrefs.SetString("highestScore", MD5Code.Encode("5000"));
        Start("qq");
        Assert.Equal(0, RankManager.instance.highestScore);

        // A record saved today survives a restart of the scene.
        RankManager.instance.SaveScore(700);
        EngineLoop.Reset();
        Start("qq");
        Assert.Equal(700, RankManager.instance.highestScore);
    }

    [Fact]
    public void EventLeaderboardIsParsedFromTheReply()
    {
        Reply("getGameRank", RankJson);
        Start("qq");
        RankManager rank = RankManager.instance;
        bool called = false;

        // The callback runs and the fields hold the parsed reply; with my rank present, nothing is
        // submitted.
        rank.GetGameRank(() => called = true);

        Assert.True(called);
        Assert.Equal("1天1时1分", rank.overTime);
        Assert.Equal("321", rank.userCount);
        Assert.Equal("http://img/event.png", rank.imageUrl);
        Assert.Equal(3, rank.mUserInfo.rank);
        Assert.Equal("900", rank.mUserInfo.score);
        Assert.Equal(new[] { "阿狸", "小白" }, Array.ConvertAll(rank.rankUsersInfo, u => u.nickName));
        Assert.Equal(2, rank.rankUsersInfo[1].rank);
        Assert.DoesNotContain(AndroidDevice.calls, c => c.Contains("addRankData"));
        // Under a minute formats as an empty string. 7259 seconds is 2 hours (7200) plus 59
        // seconds, giving 0天2时0分 with the seconds dropped.
        Assert.Equal("", rank.GetTimeFormatStr(59));
        Assert.Equal("0天2时0分", rank.GetTimeFormatStr(7259));
    }

    [Fact]
    public void LeaderboardWithoutMyRankSubmitsTheDailyRecord()
    {
        // With myrank replaced by false, the saved 1200 record is submitted and mUserInfo is not
        // marked as the player.
        Reply("getGameRank", RankJson.Replace("{\"score\":900,\"rank\":3}", "false"));
        Start("qq");
        RankManager.instance.SaveScore(1200);

        RankManager.instance.GetGameRank(() => { });

        Assert.Contains("com.dorteza.aldenia.api.AldeniaSDKAPI.addRankData(1200)", AndroidDevice.calls);
        Assert.False(RankManager.instance.mUserInfo.mySelf);
    }

    [Fact]
    public void CompetitionIsFetchedAndUploadedRanksMergeIntoIt()
    {
        Reply("getZhengBaiSaiT", "{\"status\":1,\"data\":{\"time\":3600,\"id\":\"c7\",\"images\":\"http://img/c.png\",\"title\":\"争霸赛\","
            + "\"myrank\":{\"score\":300,\"rank\":9},\"rank\":[{\"uid\":\"u1\",\"nickname\":\"阿狸\",\"score\":990,\"rank\":1}]}}");
        Reply("addScoreT", "{\"status\":\"1\",\"data\":{\"myrank\":{\"score\":1750,\"rank\":2},"
            + "\"rank\":[{\"uid\":\"u1\",\"nickname\":\"阿狸\",\"score\":1990,\"rank\":1},{\"uid\":\"me\",\"nickname\":\"我\",\"score\":1750,\"rank\":2}]}}");
        Start("qq");
        CompetitionManager competition = CompetitionManager.Instance;
        CompetitionData fetched = null, uploaded = null;
        // The uploaded totalScore of 1750 follows from the running score of 1000 with the 0.5 and
        // 0.25 arguments, and a RunTime of 61.7 is sent as the whole number 61.
        GameDataManager.setVal(G_DataType.rank_running, 1000);
        DynamicData.RunTime = 61.7f;

        competition.getCompetitionData(d => fetched = d);
        competition.addCompetitionData(d => uploaded = d, 0.5f, 0.25f, 0);

        // The upload's reply is merged into the object already fetched, so both callbacks receive
        // one instance, now holding rank 2 and the new top score 1990.
        Assert.Same(fetched, uploaded);
        Assert.Equal("争霸赛", uploaded.title);
        Assert.Equal(3600, uploaded.overTime);
        Assert.Equal(2, uploaded.mRankInfo.rank);
        Assert.Equal("1990", uploaded.otherRankInfos[0].score);
        string sent = AndroidDevice.calls.Find(c => c.Contains("addScoreT"));
        Assert.Contains("\"totalScore\":1750", sent);
        Assert.Contains("\"totalTime\":61", sent);
        Assert.EndsWith("\"Zhengbasai\", \"onGotRankDataAfterUpload\")", sent);
    }

    [Fact]
    public void CompetitionIsNullForAnEmptyReplyOrAnotherStatus()
    {
        Start("qq");
        // The first item is a marker that must stay in place, so the two nulls that follow prove
        // that an empty reply and a status of 0 each append exactly one null.
        var results = new List<CompetitionData> { new CompetitionData() };
        foreach (string reply in new[] { "", "{\"status\":0}" })
        {
            Reply("getZhengBaiSaiT", reply);
            CompetitionManager.Instance.getCompetitionData(results.Add);
        }
        Assert.Equal(new CompetitionData[] { results[0], null, null }, results);
    }
}
