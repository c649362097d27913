/// <summary>
/// Describes one game server through private fields behind Java-style get/set pairs, and adds
/// shared static codes for payment methods and server status. Payment methods are bit flags that
/// combine into the single payType mask, and checkPaypal tests that mask against one or more flags.
/// The setters store values exactly as given, with no range or consistency checks.
/// </summary>
public class ServerInfo
{
    private string name;
    private string ip;
    private int port;
    private int capacity;
    private int payType;
    private int playerNums;
    private int onlineNums;
    private string language;
    private int status;
    private int svrId;
    private string cfg;


  /// <summary>
  /// Each pay type is a distinct power of two (1, 2, 4, 8), so several can be OR-ed into one mask:
  /// Paypal plus AilPay gives 1 | 4 = 5.
  /// </summary>
  public static int PayType_Paypal = 1;
  public static int PaypType_Gfan = 2;
  public static int PayType_AilPay = 4;
  public static int PayType_91 = 1<<3;

  /// <summary>
  /// Status codes are plain sequential values, not flags, so a server holds exactly one of them at
  /// a time.
  /// </summary>
  public static int Status_Normal = 1;
  public static int Status_Maintenance = 2;
  public static int Status_StopReg = 3;
  public static int Status_Close = 4;
  public static int Status_ForDevelopment = 5;

    public string getCfg()
    {
        return cfg;
    }
    public void setCfg(string cfg)
    {
        this.cfg = cfg;
    }

    public int getSvrId()
    {
        return svrId;
    }

    public void setSvrId(int svrId)
    {
        this.svrId = svrId;
    }

    public string getName()
    {
        return name;
    }

    public void setName(string name)
    {
        this.name = name;
    }
    public string getIp()
    {
        return ip;
    }

    public void setIp(string ip)
    {
        this.ip = ip;
    }
    public int getPort()
    {
        return port;
    }

    public void setPort(int port)
    {
        this.port = port;
    }
    public int getCapacity()
    {
        return capacity;
    }

    public void setCapacity(int capacity)
    {
        this.capacity = capacity;
    }

    /// <summary>
    /// Expects the OR-combined mask of the PayType flags above.
    /// </summary>
    public void setPayType(int payType)
    {
        this.payType = payType;
    }

    public int getPayType()
    {
        return payType;
    }

    /// <summary>
    /// True only when every bit of curPay is set in payType: with payType 5, curPay 4 gives 5 &amp;
    /// 4 = 4, so true, and curPay 2 gives 0, so false; curPay 0 always returns true.
    /// </summary>
    public bool checkPaypal(int curPay)
    {
        if ((payType & curPay) == curPay)
            return true;

        return false;
    }

    public void setPlayerNums(int playerNums)
    {
        this.playerNums = playerNums;
    }

    public int getPlayerNums()
    {
        return playerNums;
    }

    public void setOnlineNums(int onlineNums)
    {
        this.onlineNums = onlineNums;
    }

    public int getOnlineNums()
    {
        return onlineNums;
    }

    public void setLanguage(string language)
    {
        this.language = language;
    }

    public string getLanguage()
    {
        return language;
    }

    public void setStatus(int status)
    {
        this.status = status;
    }

    public int getStatus()
    {
        return status;
    }
}
