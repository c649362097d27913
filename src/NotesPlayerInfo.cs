/*
 * Holds player values taken before a battle (level, money, experience, full experience), the scene
 * to return to from the battle report, a login-complete flag and a ZhanDouBefore reference. Each
 * property only reads or writes its backing field, with no checks.
 */
using UnityEngine;

public class NotesPlayerInfo : MonoBehaviour
{
	private int beforeLevel;
	private int beforeMoney;
	private int beforeExp;
	private int beforeFullExp;
	private string currentSceneName;//当前场景名字(记录进入战斗场景前的场景名字，供战报中退出时使用)
	private bool isLoginOnComplete;//登录是否完成
	private ZhanDouBefore zhandouBefore;

	public string CurrentSceneName
	{
		get { return currentSceneName; }
		set { currentSceneName = value; }
	}

	public bool IsLoginOnComplete
	{
		get { return isLoginOnComplete; }
		set { isLoginOnComplete = value; }
	}

	public int BeforeFullExp
	{
		get { return beforeFullExp; }
		set { beforeFullExp = value; }
	}

	public int BeforeLevel
	{
		get { return beforeLevel; }
		set { beforeLevel = value; }
	}

	public int BeforeExp
	{
		get { return beforeExp; }
		set { beforeExp = value; }
	}

	public int BeforeMoney
	{
		get { return beforeMoney; }
		set { beforeMoney = value; }
	}

	public ZhanDouBefore ZhandouBefore
	{
		get { return zhandouBefore; }
		set { zhandouBefore = value; }
	}
}
