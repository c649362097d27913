/*
 * Opens or closes the help box and picks which of its two pages, lian or sheng, is visible;
 * BangZhuBox opens it with the pages unchanged.
 */
using UnityEngine;

public class HelpBoxCtr : MonoBehaviour {
	
	public GameObject bangZhuBox;
	public GameObject lian;
	public GameObject sheng;
	
	void BangZhuBox()
	{
		bangZhuBox.SetActive (true);
	}
	void LianHua()
	{
		bangZhuBox.SetActive (true);
		lian.SetActive (true);
		sheng.SetActive (false);
	}
	void ShengXing()
	{
		bangZhuBox.SetActive (true);
		lian.SetActive (false);
		sheng.SetActive (true);
	}
	
	void CloseBangZhuBox()
	{
		bangZhuBox.SetActive (false);
	}
}
