/// <summary>
/// 卡牌身上的状态：状态ID与层级
/// </summary>
public class BufferInfo
{
	public int nId;
	public int nLV;
}
