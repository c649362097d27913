/*
 * Creates one copy of the botton prefab as a child of this object in Awake and names it UI_Button.
 * It points every UIButtonMessage inside that copy at the scene's MessageMain object. After each
 * level load, the copy is hidden in a fixed set of scenes and shown in all others.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour {
	public GameObject botton;

	private GameObject clone;
	public bool firstLoadBotton;

	// Use this for initialization
	void Awake () {
		firstLoadBotton = true;

		if(firstLoadBotton)
		{
			if(botton)
			{
				clone = Instantiate(botton) as GameObject;

				clone.name = "UI_Button";

				clone.transform.parent = this.transform;
				FindUIBM();
				CheakLevelName(Application.loadedLevelName);
				firstLoadBotton = false;
			}
		}
	}

	void OnLevelWasLoaded()
	{
		if(clone)
		{
			CheakLevelName(Application.loadedLevelName);
		}
	}


	private void FindUIBM()
	{
		if(clone)
		{
			UIButtonMessage[] allUI = clone.transform.GetComponentsInChildren<UIButtonMessage>();
			foreach(UIButtonMessage uiBM in allUI)
			{
				uiBM.target = GameObject.Find("MessageMain");
			}
		}
	}

	private void CheakLevelName(string name)
	{
		// The listed scenes hide the copy. Every other scene shows it and binds the targets again,
		// because MessageMain is looked up by name in whichever scene is now loaded.
		switch(name)
		{
			case "LOGO":
			case "LOGO2":
			case "SelectRole":
			case "Loading":
			case "Fight":
			case "denglu":
			case "Battle":
			    clone.SetActive(false);
				break;
			default:
				clone.SetActive(true);
				FindUIBM();
				break;
		}
	}
}
