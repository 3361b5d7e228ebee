/// <summary>
/// Plain data for one competition: identity, title, overTime, image URL, rankings and the start
/// data sent to the server.
/// </summary>
public class CompetitionData {
    public string id = "";
    public string title = "";
    public int overTime = 0;
    public string imgURL = "";

    //返回对战的排名信息
    public AldeniaUserInfo[] otherRankInfos;

    //返回对战的我的排名信息
    public AldeniaUserInfo mRankInfo;

    //开始对战，返回给服务器使用的
    public string serverData;

}
