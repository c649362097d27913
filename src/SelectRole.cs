/*
 * Drives the role selection scene: the player picks a sex, then a role portrait, then reveals a
 * card. After the card's animation has run for three seconds, the zhuye scene loads. The sex and
 * role handlers receive the clicked button object and record mySex and myTouxiang. Highlighting
 * follows the sprite list of the chosen sex. Shared data comes from the DontDestory object found
 * in Start.
 */
using UnityEngine;
using System.Collections.Generic;
public class SelectRole : MonoBehaviour {	
	public UISprite nan01;
	public UISprite nan02;
	public UISprite nan03;
	public UISprite nv01;
	public UISprite nv02;
	public UISprite nv03;
	
	public Transform anchor;
	
	public Transform xuanzePanel;
	public Transform ChoukaPanel;
	
	public Transform boys;
	public Transform girls;
	
	public UISprite kapai;
	public UISprite kapaikuang;
	
	public Transform Choudao;
	
	
	private List<UISprite> boysSprites=new List<UISprite>();
	private List<UISprite> girlsSprites=new List<UISprite>();
	private List<UISprite> currentSprites=new List<UISprite>();
	
	
	public string myTouxiang;                   //角色形象id，和图片名称一致
	public int mySex;
	public int myCardID;                        //玩家抽取武将的ID
	
	CommonData common;
	LoadData Load_Data;
	
	LocatValue playerValue;
	
	private readonly Color grayColor=new Color(77,77,77,255);
	private readonly Color lightColor=new Color(255,255,255,255);
	float waitTime;
	
	bool waitForZhuye=true;

	void Awake () {
		
		// The lists are built from inspector-assigned sprites, and the boys list is the default
		// until ChooseSex switches it.
		boysSprites=new List<UISprite>(new UISprite[]{nan01,nan02,nan03});
		girlsSprites=new List<UISprite>(new UISprite[]{nv01,nv02,nv03});
		
		
		currentSprites=boysSprites;
		
		myTouxiang = "102";
	}
	// Use this for initialization
	void Start () {
		
		GameObject dontDestory=GameObject.Find("DontDestory");
		common=GameObject.Find("DontDestory").GetComponent<CommonData>();
		Load_Data=GameObject.Find("DontDestory").GetComponent<LoadData>();
		playerValue = dontDestory.GetComponent<LocatValue>();
		
		ReSetBoysAlph();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(waitForZhuye==false)
		{
			// Runs only after CardClicked has started the timer. Once more than 3 seconds have
			// passed, it clears CharactorId, stores FirstLogin as 0 and loads zhuye.
			if(Time.time-waitTime>3){
				common.CharactorId = 0;
				PlayerPrefs.SetInt("FirstLogin", 0);
				Application.LoadLevel("zhuye");
			}
		}
	}
	
	public void ShowGetCard(){
		anchor.transform.gameObject.SetActive(false);
		xuanzePanel.transform.gameObject.SetActive(false);
		ChoukaPanel.transform.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Reads the card for common.CharactorId. The frame sprite name has nStar appended, so a 3-star
	/// card uses dikuang_003.
	/// </summary>
	void CardClicked(){
		Choudao.transform.gameObject.SetActive(true);
		ChoukaPanel.transform.gameObject.SetActive(false);
		
		CardData data=new CardData();
		Load_Data.GetCard(common.CharactorId, out data);
		
		kapaikuang.spriteName="dikuang_00"+data.nStar;
		kapai.spriteName=data.strImg;
		
		Choudao.animation.Play("ChouKa");
		waitTime=Time.time;
		waitForZhuye=false;
	}
	
	void ReSetBoysAlph(){
		nan01.alpha=0.5f;
		nan02.alpha=1;
		nan03.alpha=0.5f;
	}
	
	void ReSetGirlsAlph(){
		nv01.alpha=0.5f;
		nv02.alpha=1;
		nv03.alpha=0.5f;
	}
	
	//点击选择性别
	void ChooseSex(GameObject sexObj)
	{
		// Only the two button names are recognised; any other object changes nothing.
		if (sexObj.name == "btnSelBoy") {
			mySex = 0;
			boys.transform.gameObject.SetActive(true);
			girls.transform.gameObject.SetActive(false);
			
			currentSprites=boysSprites;
			ReSetBoysAlph();
		}
		
		if (sexObj.name == "btnSelGirl") {
			mySex = 1;
			boys.transform.gameObject.SetActive(false);
			girls.transform.gameObject.SetActive(true);
			
			currentSprites=girlsSprites;
			ReSetGirlsAlph();
		}
	}
	
	//点击选择角色
	void ChooseRole(GameObject roleObj)
	{
		
		// The highlight is matched by the Background child's spriteName rather than by object.
		// Every sprite in the current list with that name gets alpha 1 and the rest get 0.4.
		myTouxiang = roleObj.name;
		
		string spriteName=roleObj.transform.FindChild("Background").GetComponent<UISprite>().spriteName;
		
		if(currentSprites!=null){
			foreach(UISprite sprite in currentSprites){
				if(sprite.spriteName==spriteName){
					sprite.alpha=1;
				}else{
					sprite.alpha=0.4f;
				}
			}
		}
		
		Debug.Log(myTouxiang);
	}
	
}
