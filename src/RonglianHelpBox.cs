/*
 * Button handlers for one help popup: each opener shows the shared box with one of its two pages,
 * star-up or smelting, and the close handler hides the whole box.
 */
using UnityEngine;

public class RonglianHelpBox : MonoBehaviour
{	
	public GameObject helpBox;
	public GameObject shengXing;
	public GameObject lianHua;

	void ShengXingBox()
	{
		helpBox.gameObject.SetActive (true);
		shengXing.gameObject.SetActive (true);

		lianHua.gameObject.SetActive (false);
	}

	void RongLianBox()
	{
		helpBox.gameObject.SetActive (true);
		shengXing.gameObject.SetActive (false);

		lianHua.gameObject.SetActive (true);
	}

	void RongLianBoxClose()
	{
		helpBox.gameObject.SetActive (false);
	}
}
