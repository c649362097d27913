/*
 * Holds five stat labels; the first PannalWuqi to wake is kept as the static instance, and later
 * ones are ignored.
 */
using UnityEngine;
public class PannalWuqi : MonoBehaviour
{
	public static PannalWuqi instance;
	public UILabel wuligongji;
	public UILabel fashugongji;
	public UILabel mingzhong;
	public UILabel baojishanghai;
	public UILabel baojijilv;
	private void Awake()
	{
		if (PannalWuqi.instance == null)
		{
			PannalWuqi.instance = this;
		}
	}
}
