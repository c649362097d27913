/// <summary>
/// 世界BOSS排名奖励：名次范围与奖励物品
/// </summary>
public class ChuMoRewardData
{
	/// <summary>
	/// ItemQuantity of item ItemId goes to ranks from rankmin to rankmax.
	/// </summary>
	public int rankmin;
	public int rankmax;
	public int ItemId;
	public int ItemQuantity;
}
