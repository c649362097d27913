/*
 * Sets the title sprite, once at start, to the name given by the current stage id from
 * CommonData.GetCurFBID.
 */
using UnityEngine;

public class FBtitle : MonoBehaviour {

    public CommonData cdata;
    
	public UISprite Title;
	
	void Start ()
    {
        cdata = GameObject.Find("DontDestory").GetComponent<CommonData>();
        Title.spriteName = cdata.GetCurFBID().ToString();
    }
	
	void Update ()
	{
	}
}
