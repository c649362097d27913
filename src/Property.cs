/// <summary>
/// 装备属性
/// </summary>
public class Property
{
	/// <summary>
	/// Equipment type as EquipData.nType holds it: 1 weapon, 2 armour (3 is a mount).
	/// </summary>
	public enum EquipType
	{
		Wuqi = 1,       //武器
		Zhuangbei = 2,  //防具
	}
}
