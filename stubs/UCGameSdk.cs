// Stand-in for the UC platform SDK (UCGameSdk), the sign-in and pay service of the UC app store.
// It never signs anybody in and never takes a payment: each call only logs that the SDK is not available.
using UnityEngine;

public static class UCGameSdk
{
	static void NotAvailable(string call)
	{
		Debug.Log("UCGameSdk." + call + ": the UC SDK is not available here; nothing was done.");
	}

	public static void exitSDK()
	{
		NotAvailable("exitSDK");
	}

	public static void initSDK(bool debugMode, int logLevel, int cpId, int gameId, int serverId, string serverName, bool enablePayHistory, bool enableLogout)
	{
		NotAvailable("initSDK");
	}

	public static void login(bool enableGameAccount, string gameAccountTitle)
	{
		NotAvailable("login");
	}

	public static void pay(bool allowContinuousPay, float amount, int serverId, string roleId, string roleName, string grade, string customInfo)
	{
		NotAvailable("pay");
	}

	public static void setLogLevel(int logLevel)
	{
		NotAvailable("setLogLevel");
	}

	public static void setOrientation(int orientation)
	{
		NotAvailable("setOrientation");
	}
}
