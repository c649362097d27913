using UnityEngine;

/// <summary>
/// 阵型格子上的成员：卡牌ID与其显示物体
/// </summary>
public class memberData
{
	public int nID;
	public GameObject obj;
}
