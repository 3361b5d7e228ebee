/*
 * Enumerations shared across SDK, logging and payment code: SDK kinds, log types, pay reasons and
 * positions, logged game modes, note dialog sources and reasons, and pay label types.
 */
using UnityEngine;

public enum SDKType
{
	None = 0,
	Qihoo = 1,
	Baidu=2,
	WanDouJia=3,
	QQ=4,
	PPS=5,
	AnZhi=6,
	Momo=7,
	LeTV=8,
	Mi=9
}
internal enum SDKLogType
{
	/// <summary>
	/// Values are explicit and not contiguous; 4 and 9 are not used.
	/// </summary>
	死亡日志=1,
	消费日志=2,
	计费日志=3,
	产出日志=5,
	临时日志=6,
	点击日志=7,
	页面跳转日志=8,
	界面展示日志=10
}
public enum PayReason{
	Buy = 1,//买礼包和购买功能
	Unlock_Level = 2,//解锁关卡
	Upgrade_Weapon = 3,//升级武器
	Upgrade_Role = 4//升级人物
}

public enum PayPos{
	UnDefine = -2,
	None = -1,
    AD = 1,//大转盘套餐
    选人界面 = 2,
    武器界面 = 3,
    宠物界面 = 4,
    坐骑界面 = 5,
    换肤界面 =6,
	选关界面 = 7,
    关前推送界面 = 8,
    结算推送界面 = 9,
    升级界面 = 10,
    游戏中升级界面 = 11,
    商店界面 = 12,
    十连抽界面 = 13,
    大转盘界面 = 14,
    VIP界面 = 15,
    运行界面=16,
    死亡复活界面=17,
    提升能力界面=18,
    账号升级界面 = 19,
    掉落礼包 = 20,
    大礼包界面 = 21,
    关卡结算界面 = 22,
    翻牌界面 = 23,
    结束重新开始游戏界面 = 24,  
    游戏自定义开始 = 30,
}

public enum LogGameModel{
	主界面=0,
	无尽模式=1,
	冒险模式=2,
	竞技场模式=3
}

//对话框来源
public enum NOTE_FROM
{
	GET_CD_KEY=0,//激活码
	OPEN_RANK,//排行榜
	GET_RANK_DATA,//返回排行榜数据，0没数据
	OPEN_GAME_CENTER//打开游戏中心
}
//对话框弹出原因
public enum NOTE_REASON
{
	NO_NET = 0//没网了
}

/// <summary>
/// UIPayLabel.BindData switches on these to choose the price lookup.
/// </summary>
public enum PayLabelType{
    购买物品 = 1,
    升级物品 = 2,
    一键升级物品 = 3,
    大礼包 = 4
}
