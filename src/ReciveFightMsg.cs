/*
 * Turns the server's battle-result JSON into a FightData tree and hands it to the rest of the
 * game. FightMsg is subscribed to MsgReceipt's fight event in Awake and removed in OnDestroy. It
 * clears the single reused FightData; fills in the win flag, passive skills, drops, and each
 * round's buffers and actions; then passes the result to CommonData and starts the battle through
 * BattleControl. The plain classes above are the containers: rounds hold buffer states and actions
 * grouped by attacker, and actions hold per-target results.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class StateData
{
	public int nOwnerID;
	/// <summary>
	/// In PassiveList entries this holds skill IDs as ints; in a round's BufferList it holds one
	/// ResultData per buffer.
	/// </summary>
	public ArrayList SkillList = new ArrayList();//ResultData structure 
}

public class ResultData
{
	public int nID;
	/// <summary>
	/// Set from "Del" for buffers and from "Miss" for targets. When it is true, the life, value and
	/// death fields keep their defaults.
	/// </summary>
	public bool bStatus;
	public float fLifePer;
	public int nValue;
	public bool bIsDie;
	
	public ArrayList DelBuf = new ArrayList();
	public ArrayList AddBuf = new ArrayList();
}

public class ActionData
{	
	public int nAttackID;
	public int nSkillID;
	public int nSelfValue;
	public float fSelfLifePer;
	public bool bDie;
	public ArrayList TargetList = new ArrayList();//ResultData structure     
}

public class ActionDatas
{
	public ArrayList ActData = new ArrayList();//ActionData Structure 
}

public class Respones
{
	public ArrayList BufferList = new ArrayList();//StateData Structure 
	/// <summary>
	/// Actions are grouped by attacker ID, and each list keeps the order in which that attacker's
	/// actions arrived.
	/// </summary>
	public Dictionary <int,ArrayList>ActionList = new Dictionary <int,ArrayList>();//key 攻击者ID values ActionData list 
}

public class FightData
{
	public int nWin;
	public ArrayList PassiveList = new ArrayList();//StateData
	public ArrayList RoundList = new ArrayList();//Respones
	public List<DropData> DropList = new List<DropData>();// Send drop 
}

public class ReciveFightMsg : MonoBehaviour {

	GameObject GameMain = null;
	
	MsgReceipt MainMsgRecive;
	CommonData common;
	FightData fightData = new FightData();
	BattleControl ctrl;
	void Awake()
	{
		GameMain = GameObject.Find("DontDestory");
		MainMsgRecive = GameMain.GetComponent<MsgReceipt>();		
		if (MainMsgRecive) 
		{
			MainMsgRecive.ReciveFightMsg+=FightMsg;
		}
		
		if(GameMain)
		{
			common = GameMain.GetComponent<CommonData>();
		}
		
		ctrl = gameObject.GetComponent<BattleControl>();
	}
	
	void ClearFightData()
	{
		// nWin stays -1 until a parsed message sets it, and the lists are cleared so a new message
		// never appends to the previous battle.
		fightData.nWin = -1;
		fightData.PassiveList.Clear();
		fightData.RoundList.Clear();
		fightData.DropList.Clear();
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}

	/// <summary>
	/// Hands out the same FightData instance that this component refills, so a later message
	/// changes what earlier callers hold.
	/// </summary>
	public void GetFightData(out FightData data)
	{
		data = fightData;
		return ;
	}
	
	void FightMsg(JsonData msg)
	{
		// Locking serializes overlapping calls, so two messages cannot interleave their writes to
		// the shared fightData.
		lock(this)
		{
			if(null == msg)
			{
				return ;
			}
			
			// A nonzero isOk leaves the previous fightData untouched, since this return comes
			// before ClearFightData.
			if(0 != int.Parse(msg["isOk"].ToString()))
			{
				return ;
			}
			
			ClearFightData();
			
			fightData.nWin = int.Parse(msg["Win"].ToString());
			
			common.GetRobResult(fightData.nWin);
			/// Passive states
			JsonData passive = msg["Passive"];
			if(null != passive)
			{
				for(int i = 0; i < passive.Count; i++)
				{
					JsonData pass = passive[i];
					StateData passData = new StateData();
					
					passData.nOwnerID = int.Parse(pass["OID"].ToString());
					
					JsonData sks = pass["SID"];
					for(int a = 0; a < sks.Count; a++)
					{
						int nSkillID = int.Parse(sks[a].ToString());
						
						passData.SkillList.Add(nSkillID);
					}
					
					fightData.PassiveList.Add(passData);
				}
			}
			
			/// materials dropped
			JsonData drops = msg["Drops"];
			if(null != drops && drops.Count > 0)
			{
				for(int d = 0; d < drops.Count; d++)
				{
					DropData dropdata = new DropData();
					dropdata.Type = int.Parse(drops[d]["Type"].ToString());
					dropdata.nID = int.Parse(drops[d]["Value1"].ToString());
					fightData.DropList.Add(dropdata);
				}
			}
			
			/// The status of all role
			JsonData respos = msg["Respones"];
			if(null != respos)
			{
				for(int i = 0; i < respos.Count; i++)
				{
					JsonData resp = respos[i];
					Respones respData = new Respones();
					
					/// Launch buffer status
					JsonData buffers = resp["Buffer"];
					if(null != buffers)
					{
						for(int j = 0; j < buffers.Count; j++)
						{
							JsonData buffer = buffers[j];
							StateData temp = new StateData();						
							temp.nOwnerID = int.Parse(buffer["OID"].ToString());
							
							JsonData allbufs = buffer["BFs"];
							for (int n = 0; n < allbufs.Count; n++)
							{
								JsonData bufData = allbufs[n];
								ResultData Data = new ResultData();
								
								Data.nID = int.Parse(bufData["BID"].ToString());
								
								int nDel = int.Parse(bufData["Del"].ToString());
								// Any nonzero Del marks the buffer as removed. Otherwise Per is a
								// whole percentage, so 75 becomes fLifePer 0.75, and HP and Die
								// are read alongside it.
								Data.bStatus = (nDel == 0? false : true);
								
								if (Data.bStatus)
								{
									temp.SkillList.Add(Data);
								}
								else
								{
									int nPer = int.Parse(bufData["Per"].ToString());
									Data.fLifePer = (nPer/100.0f);
									Data.nValue = int.Parse(bufData["HP"].ToString());
									
									nDel = int.Parse(bufData["Die"].ToString());
									Data.bIsDie = (nDel == 0? false : true);
									
									temp.SkillList.Add(Data);
								}									
							}
							
							respData.BufferList.Add(temp);
						}
					}
				
					/// all the action
					JsonData actions = resp["Actions"];
					if(null != actions)
					{
						for(int n = 0; n < actions.Count; n++)
						{
							JsonData action = actions[n];
							ActionData aActionData = new ActionData();
							aActionData.nAttackID = int.Parse(action["AId"].ToString());
							aActionData.nSkillID = int.Parse(action["SId"].ToString());
							aActionData.nSelfValue = int.Parse(action["HP"].ToString());
							
							// The attacker's own Per and Die are read only when HP is above zero;
							// otherwise fSelfLifePer stays 0 and bDie stays false.
							if(aActionData.nSelfValue > 0)
							{
								int nLifePer = int.Parse(action["Per"].ToString());
								aActionData.fSelfLifePer = (nLifePer/100.0f);
								
								int nDie = int.Parse(action["Die"].ToString());
								aActionData.bDie = (nDie == 0? false : true);
							}
														
							JsonData tars = action["tar"];
							if(null != tars)
							{
								for(int x = 0; x < tars.Count; x++)
								{
									JsonData tar = tars[x];
									ResultData targetData = new ResultData();								

									targetData.nID = int.Parse(tar["DId"].ToString());
									
									int nMiss = int.Parse(tar["Miss"].ToString());
									targetData.bStatus = (nMiss == 0? false : true);
									
									if(targetData.bStatus)//Missed
									{
										aActionData.TargetList.Add(targetData);
									}
									else
									{
										// For a hit, Per 40 gives fLifePer 0.4, and the DB and AB
										// arrays list buffer IDs removed from and added to that
										// target.
										int nLifePer = int.Parse(tar["Per"].ToString());
										targetData.fLifePer = (nLifePer/100.0f);
										targetData.nValue = int.Parse(tar["HP"].ToString());
									
										nMiss = int.Parse(tar["Die"].ToString());
										targetData.bIsDie = (nMiss == 0? false : true);
									
										JsonData delBufData = tar["DB"];
										if(null != delBufData && delBufData.Count > 0)
										{
											for(int y = 0; y < delBufData.Count; y++)
											{
												int delbufID = int.Parse(delBufData[y].ToString());
												targetData.DelBuf.Add(delbufID);
											}
										}
									
										JsonData addBufData = tar["AB"];
										if(null != addBufData && addBufData.Count > 0)
										{
											for(int y = 0; y < addBufData.Count; y++)
											{
												int addbufID = int.Parse(addBufData[y].ToString());
												targetData.AddBuf.Add(addbufID);
											}
										}
										
										aActionData.TargetList.Add(targetData);
									}									
								}
							}	
													
							// An attacker's first action creates its list, and later actions from
							// the same attacker are appended. For example, attacker 3 acting twice
							// in one round yields one key with two entries.
							if(respData.ActionList.ContainsKey(aActionData.nAttackID))
							{
								ArrayList act = null;
								respData.ActionList.TryGetValue(aActionData.nAttackID,out act);
								if(null != act)
								{
									act.Add(aActionData);
								}
							}
							else
							{
								ArrayList act = new ArrayList();
								act.Add(aActionData);
								respData.ActionList.Add(aActionData.nAttackID,act);
							}							
						}
					}					
					fightData.RoundList.Add(respData);
				}
			}
			
			// These calls run only after every round is parsed, so SetIsFight(1) is issued after
			// CommonData already holds the complete result.
			common.SetFightDrop(fightData.DropList);
			common.SetFightData(fightData);
			ctrl.SetIsFight(1);
		}
	}
	
	void OnDestroy()
	{
		if (MainMsgRecive) 
		{
			// Unsubscribing stops the receiver from calling FightMsg on this destroyed component.
			MainMsgRecive.ReciveFightMsg-=FightMsg;
		}
	}
}
