/*
 * Exposes an info panel's sprites, labels and three sub-panels through a static instance. Only the
 * first instance to wake registers itself and sets obj. CloseXinXi hides the panel.
 */
using UnityEngine;
public class PannalPinZhi : MonoBehaviour
{
	public static PannalPinZhi instance;
	public GameObject obj;
	public UISprite pinZhi;
	public UISprite Icon;
	public UILabel xuQiuLV;
	public UILabel wuQiLV;
	public UILabel miaoshu;
	public UILabel mingzi;
	public GameObject xinxiwuqi;
	public GameObject xinxifangju;
	public GameObject xinxizuoji;
	private void Awake()
	{
		if (PannalPinZhi.instance == null)
		{
			PannalPinZhi.instance = this;
			this.obj = base.gameObject;
		}
	}
	private void CloseXinXi()
	{
		base.gameObject.SetActive(false);
	}
}
