/*
 * Manages the login loading screen. Update hides the tip once LoadData reports server info.
 * LoadLogin initializes SelectType and loads "denglu", but only when that info is present and
 * ConnectServer.GetLoginAddress returns true.
 */
using UnityEngine;
public class LoadingLogin : MonoBehaviour
{
	public GameObject m_ugoTip;
	private ConnectServer connectServer;
	private LoadData loadData = new LoadData();
	private void Start()
	{
		GameObject dontDestroy = GameObject.Find("DontDestory");
		this.loadData = dontDestroy.GetComponent<LoadData>();
		this.connectServer = dontDestroy.GetComponent<ConnectServer>();
	}
	private void Update()
	{
		if (this.m_ugoTip.activeSelf && this.loadData.m_bIsGetServerInfo)
		{
			this.m_ugoTip.SetActive(false);
		}
	}
	public void LoadLogin()
	{
		if (this.loadData.m_bIsGetServerInfo && this.connectServer.GetLoginAddress())
		{
			SelectType.GetInstance().InitSelectType();
			Application.LoadLevel("denglu");
		}
	}
}
