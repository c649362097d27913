/*
 * Holds four stat labels; the first PannalZuoji to wake becomes the static instance.
 */
using UnityEngine;
public class PannalZuoji : MonoBehaviour
{
	public static PannalZuoji instance;
	public UILabel shanbi;
	public UILabel sudu;
	public UILabel mingzhong;
	public UILabel baojishanghai;
	private void Awake()
	{
		if (PannalZuoji.instance == null)
		{
			PannalZuoji.instance = this;
		}
	}
}
