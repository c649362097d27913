/*
 * Sets up the stage-select screen for an event. On wake it sets the player's ZhandouBefore to
 * HuoDong and caches components from the persistent DontDestory object. It then reskins three
 * stage icons and the title according to CommonData.instance.HuoDongString. Only four strings are
 * recognized; any other value leaves the sprites and scales as they were set in the scene.
 */
using UnityEngine;
public class ActiveButton : MonoBehaviour
{
	public int FBid;
	private CommonData CData;
	private GameObject GameMain;
	private LoadData MyData;
	private GameObject MsgMain;
	private LocatValue playerValue;
	private int CurID;
	public GameObject easyIcon;
	public GameObject hardIcon;
	public GameObject hillIcon;
	public GameObject SceneTitle;
	/// <summary>
	/// CurID stays -1 when DontDestory has no CommonData component. The four checks are separate
	/// ifs, but they compare one string against different values, so at most one branch runs.
	/// Example: a HuoDongString of "zuoqibq" gives all three icons the sprite "zuoqibq" at scale
	/// 782 by 276, and the title gets "xianjiazuoqibt".
	/// </summary>
	private void Awake()
	{
		GameMain = GameObject.Find("DontDestory");
		// Writes ZhanDouBefore.HuoDong onto the shared NotesPlayerInfo, so the value is in place
		// as soon as this screen wakes.
		GameMain.GetComponent<NotesPlayerInfo>().ZhandouBefore = ZhanDouBefore.HuoDong;
		MyData = GameMain.GetComponent<LoadData>();
		CurID = -1;
		this.CData = GameMain.GetComponent<CommonData>();
		MsgMain = GameObject.Find("MessageMain");
		if (this.CData != null)
		{
			CurID = this.CData.GetCurFBID();
		}
		this.playerValue = GameMain.GetComponent<LocatValue>();
		// The skin is chosen from CommonData.instance, not from the CData field found above. Each
		// branch sets the scale to 782 by 276 with z of 0 together with the sprite.
		if (CommonData.instance.HuoDongString == "pantaoyuanbq")
		{
			this.easyIcon.GetComponent<UISprite>().spriteName = "pantaoyuanbq";
			this.easyIcon.transform.localScale = new Vector3(782f, 276f, 0f);
			this.hardIcon.GetComponent<UISprite>().spriteName = "pantaoyuanbq";
			this.hardIcon.transform.localScale = new Vector3(782f, 276f, 0f);
			Debug.Log(this.hillIcon.GetComponent<UISprite>().spriteName);
			this.hillIcon.GetComponent<UISprite>().spriteName = "pantaoyuanbq";
			this.hillIcon.transform.localScale = new Vector3(782f, 276f, 0f);
			this.SceneTitle.GetComponent<UISprite>().spriteName = "pantaoyuanbt";
		}
		if (CommonData.instance.HuoDongString == "wuzhuangguanbq")
		{
			this.easyIcon.GetComponent<UISprite>().spriteName = "wuzhuangguanbq";
			this.easyIcon.transform.localScale = new Vector3(782f, 276f, 0f);
			this.hardIcon.GetComponent<UISprite>().spriteName = "wuzhuangguanbq";
			this.hardIcon.transform.localScale = new Vector3(782f, 276f, 0f);
			this.hillIcon.GetComponent<UISprite>().spriteName = "wuzhuangguanbq";
			this.hillIcon.transform.localScale = new Vector3(782f, 276f, 0f);
			this.SceneTitle.GetComponent<UISprite>().spriteName = "wuzhuangguanbt";
		}
		if (CommonData.instance.HuoDongString == "zuoqibq")
		{
			this.easyIcon.GetComponent<UISprite>().spriteName = "zuoqibq";
			this.easyIcon.transform.localScale = new Vector3(782f, 276f, 0f);
			this.hardIcon.GetComponent<UISprite>().spriteName = "zuoqibq";
			this.hardIcon.transform.localScale = new Vector3(782f, 276f, 0f);
			this.hillIcon.GetComponent<UISprite>().spriteName = "zuoqibq";
			this.hillIcon.transform.localScale = new Vector3(782f, 276f, 0f);
			this.SceneTitle.GetComponent<UISprite>().spriteName = "xianjiazuoqibt";
		}
		// Unlike the other three values, this one gives each icon its own sprite (liangren,
		// sanren, wuren), and the title sprite matches the string itself.
		if (CommonData.instance.HuoDongString == "wuzhonghuiju")
		{
			this.easyIcon.GetComponent<UISprite>().spriteName = "liangren";
			this.easyIcon.transform.localScale = new Vector3(782f, 276f, 0f);
			this.hardIcon.GetComponent<UISprite>().spriteName = "sanren";
			this.hardIcon.transform.localScale = new Vector3(782f, 276f, 0f);
			this.hillIcon.GetComponent<UISprite>().spriteName = "wuren";
			this.hillIcon.transform.localScale = new Vector3(782f, 276f, 0f);
			this.SceneTitle.GetComponent<UISprite>().spriteName = "wuzhonghuiju";
		}
	}
}
