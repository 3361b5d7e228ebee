/// <summary>
/// 面板名称，与设计文档中拟定的面板ID保持一致
/// </summary>
public class PanelType 
{
    /// <summary>
    /// Panel name matching the id given in the design spec.
    /// </summary>
    public const string Rank_UI = "RankUI";
}
