/*
 * Static settings for starting the UC SDK: IDs, server details, log level, orientation and UI
 * options, together with mutable runtime flags.
 */
using UnityEngine;
using LitJson;



public static class UCConfig{
	public static bool debugMode = false;
	
	/*-------初始化参数---------*/
	public static int cpid = 0;//在UC SDK管理后台申请的CP ID
	public static int gameid = 0;//在UC SDK管理后台申请的游戏唯一ID
	public static int serverid = 2024;
	public static string servername = "测试服";//游戏不支持分区，设置为空；游戏支付支持分区，需要传入区服信息
	
	public static int logLevel = 2;//0：debug，可显示所有4个级别的日志（开发调试时建议设置）；1：info，info及以上级别的日志会输出上来；2：warn，warn及以上级别的日志会输出；3：error，仅error级别的日志会输出；4：silence，SilenceLevel，关闭所有调试日志
	public static int orientation = 1;//屏幕方向【PORTRAIT:竖屏、LANDSCAPE:横屏】

	public static bool enablePayHistory = true;//游戏是否能查询充值记录
	public static bool enableLogout = true;//是否显示退出账号按钮
	
	/// <summary>
	/// Runtime state rather than configuration: it records init success, retry attempts and login
	/// status.
	/// </summary>
	public static bool inited = false;
	public static int initRetryTimes = 0;
	
	public static bool logined = false;
}
