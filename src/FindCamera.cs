/*
 * Points this object's UIStretch at the camera on DontDestory's UI_Button/Buttons_Camera child,
 * and sets it again whenever that reference becomes null.
 */
using UnityEngine;

public class FindCamera : MonoBehaviour {
    private GameObject dontdestry;
    private Transform nCamera;
    private UIStretch uiStretch;
	// Use this for initialization
	void Start () {
        dontdestry = GameObject.Find("DontDestory");
        nCamera = dontdestry.transform.FindChild("UI_Button/Buttons_Camera");
        uiStretch = GetComponent<UIStretch>();
        uiStretch.uiCamera = nCamera.camera;
	}
	
	// Update is called once per frame
	void Update () {
        if (null == uiStretch.uiCamera)
        {
            uiStretch.uiCamera = nCamera.camera;
        }
	}
}
