/*
 * Holds four stat labels; the first PannalFangju to wake becomes the static instance.
 */
using UnityEngine;
public class PannalFangju : MonoBehaviour
{
	public static PannalFangju instance;
	public UILabel wulifangyu;
	public UILabel fashufangyu;
	public UILabel shengming;
	public UILabel shanbi;
	private void Awake()
	{
		if (PannalFangju.instance == null)
		{
			PannalFangju.instance = this;
		}
	}
}
