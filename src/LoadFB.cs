using UnityEngine;
using LitJson;

public class LoadFB : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	// 按钮响应(那个按钮被点击)
	private void FB_ButtonClick(GameObject Obj)
	{
		// Compared by object name, so renaming the button in the scene silently disables this
		// handler.
		if(Obj.name=="Friend_Button")
		{
			Application.LoadLevel("fb");
		}
	}
}
