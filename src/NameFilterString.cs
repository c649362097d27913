/*
 * Watches a name-entry label every frame. When its text changes and contains any phrase loaded
 * from a JSON text asset, it shows an error box whose button calls ClearName to strip that phrase.
 * Start must run first: it caches CommonData and LoadData from the persistent "DontDestory" object
 * and fills NameFilterList from the asset's "FilterString" array, keyed by array index.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class NameFilterString : MonoBehaviour {
	#region 成员变量
	public TextAsset TextNameFilter;          //名字过滤资源
	public Dictionary<int, string> NameFilterList = new Dictionary<int, string>();		//保存名字过滤规则

	public GameObject inputName;

	private string tempName;
	private CommonData common;
	private LoadData loadData;
	private string FilterName;
	#endregion

	#region public方法
	#endregion

	#region private方法
	// Use this for initialization
	void Start ()
	{
		GameObject dontDestory = GameObject.Find("DontDestory");
		common = dontDestory.GetComponent<CommonData>();
		loadData = dontDestory.GetComponent<LoadData>();
		LoadNameFilterText();
		tempName = inputName.GetComponent<UILabel>().text;
	}
	
	// Update is called once per frame
	void Update ()
	{
		OnInput();
	}

	/// <summary>
	/// 输入字符过滤
	/// </summary>
	void OnInput()
	{
		string input = inputName.GetComponent<UILabel>().text;
		// Any "|" in the text drops the last character before comparing; for example "abc|"
		// becomes "abc".
		if(input.Contains("|"))
			input = input.Substring(0,input.Length-1);
		if(tempName != input)
		{
			tempName = input;
			// Stops at the first matching phrase, and FilterName keeps it for ClearName.
			for(int i = 0; i < NameFilterList.Count; ++i)
			{
				FilterName = NameFilterList[i];
				if(input.Contains(FilterName))
				{
					//提示消息后才进行清除输入
					if( common != null && common.msgBoxCtr != null)
					{
						common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,
						                                loadData.MsgBoxInfoList[MsgBoxInfo.FeiFaChar].Content,gameObject, "ClearName");	
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// 清除输入
	/// </summary>
	void ClearName()
	{
		common.msgBoxCtr.SetMessageBoxActive(false);
		// Removes every occurrence of the remembered phrase from the text as it was when the match
		// was found.
		string tempName1 = tempName.Replace(FilterName, string.Empty);
		inputName.GetComponent<UILabel>().text = tempName1;
	}

	/// <summary>
	/// 从JSON格式文本加载名字过滤字符
	/// </summary>
	void LoadNameFilterText()
	{
		JsonData items = JsonMapper.ToObject(TextNameFilter.text);
		JsonData itemdate = items["FilterString"] as JsonData;
		AddNameFilterString(ref itemdate);
	}

	/// <summary>
	/// 把需要过滤的字符添加到字典中
	/// </summary>
	/// <param name="NameFilterData"></param>
	void AddNameFilterString(ref JsonData NameFilterData)
	{
		if(NameFilterData == null)
			return;
		NameFilterList.Clear();
		for (int i=0; i<NameFilterData.Count; ++i) 
		{
			JsonData temp = NameFilterData[i];
			if(temp == null)
				continue;
			// Each array element must carry a "String" key.
			string Str = temp["String"].ToString();
			NameFilterList.Add(i, Str);	
		}
	}
	#endregion
}
