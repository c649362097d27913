using UnityEngine;
using LitJson;

public class ServerId : MonoBehaviour {
	
	public int selectServerNumber;//选择的服务器编号
	public JsonData jdCounduct;//服务器数据
	private string ip;
	private int port;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Only server 1 sets an address; numbers 2 to 6 and any other value leave ip and port
	/// unchanged.
	/// </summary>
	public void SelectSever(){
		switch(selectServerNumber)
		{
		case 1:
			this.ip = "192.168.1.194";
			this.port= 53000;
			break;
		case 2:
	
			break;
		case 3:

			break;
		case 4:

			break;
		case 5:

			break;
		case 6:

			break;

		}
	}
}
