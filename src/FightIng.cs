/*
 * Plays back a battle whose outcome is already stored in a FightData record, turning each recorded
 * round, action and result into card animations, effects, floating numbers and sounds. Awake fills
 * a name-keyed effect table and reads the record from the shared CommonData component. Fighting
 * attaches passive effects to their owners and then runs each round through RoundFight, which
 * plays buffer ticks and then every action group through one of the two ActFight overloads. Each
 * hit on a target ends in ProcessHit, which applies buffs and then SetHitShow for the number, HP
 * bar and death effect. FinishBattle removes the passive effects, shows the result panel and
 * changes scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FightIng : MonoBehaviour
{
	LoadData myData;
	GameObject GameMain;
	FightControl contrl;
	CommonData common;
	/// <summary>
	/// Maps an effect name to its prefab: every GameObject under the resource folder by its name,
	/// plus "die", "yan" and "load" for the inspector prefabs; skills refer to effects by these
	/// names, and Add throws if a name is already present.
	/// </summary>
	private Dictionary<string, GameObject> EffectList = new Dictionary<string, GameObject>();
	/// <summary>
	/// Owner id to the passive effect instance parented under that member; SetDieEffectShow removes
	/// an entry when its owner dies and EndFight clears the rest.
	/// </summary>
	private Dictionary<int, GameObject> PassiveList = new Dictionary<int, GameObject>();
	UnityEngine.Object[] Effect;

	public GameObject FightInfo;
	public GameObject RoundCtrl;
	public GameObject FightWin;				// 战斗胜利
	public GameObject FightFail;			// 战斗失败
	/// <summary>
	/// Indexed by the camp number from GetCampByPos, so it holds one gathering point for each side.
	/// </summary>
	public Vector3[] vecCenter = new Vector3[2];
	public GameObject shakeTar;
	public GameObject CardFather;
	public GameObject leftFont;
	public GameObject rightFont;
	public GameObject diePre;				// 卡片死亡效果
	public GameObject yanPre;				// 烟雾
	public GameObject loadPre;              // 出场烟雾
	/// <summary>
	/// Effect lifetimes are mostly fEffectTime * fSpeed, which is 1 * 1 = 1 second with the values
	/// set in Awake.
	/// </summary>
	private float fEffectTime = 1f;
	private float fSpeed = 1f;			// 特效消失时间
	/// <summary>
	/// These three fields are shared scratch slots: each skill lookup overwrites them, and
	/// ProcessHit also writes EffectHit, so they are only valid right after the lookup that filled
	/// them.
	/// </summary>
	private GameObject EffectRls;
	private GameObject EffectTrc;
	private GameObject EffectHit;
	public FightData fightdata = new FightData();
	private int nCurRound;
	public Vector3 cameshake = new Vector3(10, 10, 1);		// 摄像机震动参数
	public Vector3 cardshake = new Vector3(10, 10, 1);		// 卡片震动参数
	public AudioClip m_mHit;			// 被击中
	public AudioClip m_mBaoFa;			// 暴发回合
	public AudioClip m_mYuanCheng;			// 远程
	/// <summary>
	/// Set to true by the burst ActFight for the whole group and read by the single-action ActFight
	/// to pick larger scales and shorter pauses.
	/// </summary>
	bool bSpecialAct = false;			// 是否为暴发效果
	bool m_bIsFinishedAction = false;	// 动作1回合完结
	public AudioSource audio;
	void Awake ()
	{
		fEffectTime = 1f;
		fSpeed = 1f;
		// Requires a scene object named "DontDestory" carrying CommonData and LoadData; without it
		// the GetComponent calls below fail.
		GameMain = GameObject.Find ("DontDestory");
		common = GameMain.GetComponent<CommonData> ();
		myData = GameMain.GetComponent<LoadData> ();
		contrl = gameObject.GetComponent<FightControl> ();
		GameMain.GetComponent<CommonData> ().GetFightData (out fightdata);
        nCurRound = 1;
        common.ShowBox = false;
		Effect = Resources.LoadAll ("xiyoudou_tx/zhandoutexiao");
		
		if (Effect != null) {
			// Each loaded asset is cast to GameObject, so any other asset type in that folder
			// makes the loop throw.
			foreach (GameObject curt in Effect) {
				EffectList.Add (curt.transform.name, curt);
			}
			
			if (diePre != null) {
				EffectList.Add ("die", diePre);
			}
			
			if (yanPre != null) {
				EffectList.Add ("yan", yanPre);
			}
            if (loadPre != null)
            {
                EffectList.Add("load", loadPre);
            }
		}
        common.ShowBox = false;
	}
	
	public bool IsWin ()
	{
		// A missing record counts as a loss; only nWin equal to 1 is a win.
		if (fightdata == null) {
			return false;
		}
		
		if (fightdata.nWin == 1) {
			return true;
		} else {
			return false;
		}
	}
	
	// 刷新回合数
	void RfreshRound ()
	{
		if (RoundCtrl == null) {
			return;
		}
		
		// The maximum is fixed text, so round 3 shows "3 / 30" whatever the real round count is.
		string strRounD = nCurRound.ToString () + " / 30";
		RoundCtrl.GetComponent<UILabel> ().text = strRounD;
	}
	
	/// <summary>
	/// Order matters: hit sound, then a miss ends early with a MISS label, then the hit effect,
	/// then the number, HP bar and death check; a value of zero stops after the hit effect, so
	/// neither the HP bar nor the death check runs for it.
	/// </summary>
	public void SetHitShow (ResultData data, GameObject obj, GameObject hit)
	{
		
		if (obj == null || data == null) {
			return;
		}

		AddMusic (m_mHit);
		if (data.bStatus) {
			SetShowHitInfo (obj, "MISS", false);
			obj.GetComponent<CardScale> ().ShowMissAction ();
			return;
		}

		SetHitEffect (obj, hit);
		string strInfo = string.Empty;
		if (data.nValue == 0) {
			return;
		}
		bool bStat = true;
		// A positive value is a heal shown green with a plus sign, for example 20 becomes "+20"; a
		// negative one such as -35 shows as "-35" in red.
		if (data.nValue > 0) {
			strInfo = "+" + data.nValue.ToString ();
			bStat = true;
		} else {
			strInfo = data.nValue.ToString ();
			bStat = false;
		}
		
		SetShowHitInfo (obj, strInfo, bStat);		
		// fLifePer is written directly as the fill amount of the HP/HP_value child, so it is
		// expected to be a fraction from 0 to 1.
		obj.transform.FindChild ("HP").FindChild ("HP_value").GetComponent<UIFilledSprite> ().fillAmount = data.fLifePer;
		StartCoroutine (SetDieEffectShow (data, obj));
	}
	
	/// <summary>
	/// Does all its work before the single yield, so it completes within one frame; it only acts
	/// when the result marks the target as dead.
	/// </summary>
	IEnumerator SetDieEffectShow (ResultData data, GameObject obj)
	{
		if (data.bIsDie) {
			GameObject effectobj;
			// The dead member's id is the same key Fighting used for its owner, so its passive
			// effect fades out with the card.
			if (PassiveList.TryGetValue (data.nID, out effectobj)) {
				Destroy (effectobj, fEffectTime * fSpeed);
				PassiveList.Remove (data.nID);
			}
			
			EffectList.TryGetValue ("die", out effectobj);
			if (effectobj != null) {
				// The death effect is placed at z -150, tilted 270 degrees about x and removed
				// after 5 seconds, while the card fades to zero alpha over 1 second and is
				// destroyed at the same moment.
				GameObject deadeffect = Instantiate (effectobj, new Vector3 (obj.transform.position.x, obj.transform.position.y, -150), Quaternion.identity) as GameObject;
				if (deadeffect != null) {
					deadeffect.name = "dead!!!";
					deadeffect.transform.Rotate (new Vector3 (270, 0, 0));
					deadeffect.SetActive (true);
					Destroy (deadeffect, 5f);
				}
			}
			TweenAlpha.Begin (obj, 1, 0);
			Destroy (obj, 1f);
		}
		
		yield return 0;
	}
	
	private void SetHitEffect (GameObject obj, GameObject Hit)
	{
		if (obj == null || Hit == null) {
			return;
		}

		// Spawned 60 units nearer the camera than the target and parented to the target's parent
		// rather than to the target, then removed after one effect lifetime.
		GameObject effectobj = Instantiate (Hit, new Vector3 (obj.transform.position.x, obj.transform.position.y,  obj.transform.position.z-60), Quaternion.identity) as GameObject;
		if (effectobj) {
			effectobj.name = "hitshow";
			effectobj.SetActive (true);
			effectobj.transform.parent = obj.transform.parent;
			Destroy (effectobj, fEffectTime * fSpeed);
		}
	}
		
	public void SetShowHitInfo (GameObject obj, string strInfo, bool bAdd)
	{
		if (obj == null || FightInfo == null) {
			return;
		}
		
		// The label starts 80 units left of the card at z -150 and rises 100 units over one effect
		// lifetime, being destroyed as the move ends.
		Vector3 curPos = obj.transform.position;
		Vector3 nextPos = new Vector3 (curPos.x - 80, curPos.y + 100, curPos.z);
		GameObject curObj = Instantiate (FightInfo, new Vector3 (curPos.x - 80, curPos.y, -150), Quaternion.identity) as GameObject;
		if (curObj) {
			curObj.name = "hitinfo";
			curObj.transform.FindChild ("Label_zhandoushuzhi").GetComponent<UILabel> ().text = strInfo;
			if (bAdd) {
				curObj.transform.FindChild ("Label_zhandoushuzhi").GetComponent<UILabel> ().color = new Color (0, 255, 0, 1);
			} else {
				curObj.transform.FindChild ("Label_zhandoushuzhi").GetComponent<UILabel> ().color = new Color (255, 0, 0, 1);
			}
			curObj.SetActive (true);
			iTween.MoveTo (curObj, nextPos, fEffectTime * fSpeed);
			Destroy (curObj, fEffectTime * fSpeed);
		}
	}
	
	// 战斗循环
	public IEnumerator Fighting (FightData data)
	{
        // A null record skips the battle and loads the "Gate" scene; otherwise all passives are
        // attached first and then every round plays in list order, each waiting for the previous
        // one to finish.
        if (data != null)
        {
            // 被动添加效果
            for (int i = 0; i < data.PassiveList.Count; ++i)
            {
                StateData Passive = data.PassiveList[i] as StateData;
                if (Passive == null)
                {
                    continue;
                }

                GameObject Member;
                contrl.GetMemberById(Passive.nOwnerID, out Member);

                if (Member == null)
                {
                    continue;
                }

                for (int n = 0; n < Passive.SkillList.Count; ++n)
                {
                    int  nID = (int)Passive.SkillList[n];
                    SkillData skill = new SkillData();
                    myData.GetSkillByID(nID, out skill);
                    if (skill == null)
                    {
                        continue;
                    }

                    // Only the hit effect is used here: it is the one attached to the owner as a
                    // lasting aura, and "0" in a skill field means no effect.
                    EffectRls = null;
                    EffectHit = null;
                    if (skill.strRls != "0")
                    {
                        EffectList.TryGetValue(skill.strRls, out EffectRls);
                    }
                    if (skill.strHit != "0")
                    {
                        EffectList.TryGetValue(skill.strHit, out EffectHit);
                    }

                    // Only one passive effect per owner is kept: SetDieEffectShow and EndFight look it
                    // up by that owner id, so a later passive with a hit effect shows none.
                    if (EffectHit && !PassiveList.ContainsKey(Passive.nOwnerID))    // 挂在自己身上
                    {
                        // Placed 20 units in front of the member and parented to it so the aura
                        // follows the card while it moves.
                        GameObject CurEffect = Instantiate(EffectHit, new Vector3(Member.transform.position.x, Member.transform.position.y, Member.transform.position.z - 20f), Quaternion.identity) as GameObject;
                        if (CurEffect)
                        {
                            CurEffect.name = skill.strHit;
                            CurEffect.transform.parent = Member.transform;
                            CurEffect.SetActive(true);
                            PassiveList.Add(Passive.nOwnerID, CurEffect);
                        }
                    }
                }

            }

            for (int i = 0; i < data.RoundList.Count; ++i)
            {
                // The round number is stored before refreshing so the label shows the round that
                // is about to play.
                nCurRound = i + 1;
                RfreshRound();
                Respones Round = data.RoundList[i] as Respones;
                yield return StartCoroutine(RoundFight(Round));
            }

            // Only the state is marked as ended here; the result panel and scene change belong to
            // FinishBattle.
            contrl.battleState = FightControl.BattleState.end;
        }
        else
            Application.LoadLevel("Gate");
	}
	
	IEnumerator RoundFight (Respones round)
	{
		if (round == null) {
			yield break;
		}
		
		// Buffer entries play before any action of the round; a result with bStatus set means buff
		// nID was removed, otherwise it is a value tick shown through SetHitShow with no hit
		// effect.
		for (int i = 0; i < round.BufferList.Count; ++i) {
			StateData data = round.BufferList [i] as StateData;
			GameObject mem;
			contrl.GetMemberById (data.nOwnerID, out mem);
			
			if (mem == null) {
				continue;
			}
			
			for (int n = 0; n < data.SkillList.Count; ++n) {
				ResultData result = data.SkillList [n] as ResultData;
				
				int nbuf = result.nID;
				if (result.bStatus) {
					CardScale scr = mem.GetComponent<CardScale> ();
					if (scr == null) {
						continue;
					}
					Delbuffer (nbuf, mem, scr.GetCurBufID ());
				} else {
					SetHitShow (result, mem, null);
				}
			}
		}
		
		foreach (KeyValuePair<int, ArrayList> temp in round.ActionList) {
			ArrayList actList = temp.Value;			
			// A group with several actions is played as one burst by the list overload; a single
			// action goes straight to the per-action overload, and empty groups are skipped.
			if (actList.Count == 0) {
				continue;
			} else if (actList.Count > 1) {
				yield return StartCoroutine (ActFight (temp.Value));
			} else if (actList.Count == 1) {
				yield return StartCoroutine (ActFight ((ActionData)temp.Value [0]));
			}
		}
		
	}
	
	/// <summary>
	/// Plays one action: optional wind-up, release effect, then every target by one of three paths
	/// (close-range charge, split copies, or ranged or in-place hit), then drain effect, self value
	/// and a pause.
	/// </summary>
	IEnumerator ActFight (ActionData Act)
	{
		GameObject obj;
		contrl.GetMemberById (Act.nAttackID, out obj);
		
		SkillData skill = new SkillData ();
		myData.GetSkillByID (Act.nSkillID, out skill);
		
		// Nothing plays when the attacker is gone or the skill cannot be found.
		if (obj != null && skill != null) {
			EffectHit = null;
			EffectRls = null;
			EffectTrc = null;
			
			if (skill != null) {
				if (skill.strRls != "0") {
					EffectList.TryGetValue (skill.strRls, out EffectRls);
				}
				if (skill.strTrc != "0") {
					EffectList.TryGetValue (skill.strTrc, out EffectTrc);
				}
				if (skill.strHit != "0") {
					EffectList.TryGetValue (skill.strHit, out EffectHit);
				}
			}
			
			
			// The attacker's resting transform is captured before any animation so that split
			// copies created later start from it rather than from a mid-animation pose.
			CardScale MainScri = obj.GetComponent<CardScale> ();
			ArrayList Childlist = new ArrayList ();
			Vector3 MainPos = MainScri.GetLocalPos ();
			Vector3 MainScale = MainScri.GetLocalScale ();
			Quaternion MainRotate = MainScri.GetLocalRotate ();
	
			// Every skill type except 1 gets a wind-up: x and y scale grow by 0.2, say 1.0 to 1.2,
			// followed by a 0.4 second wait.
			if (obj != null && skill.nType != 1) {
				Vector3 localscale = obj.transform.localScale;
				Vector3 nextscale = new Vector3 (localscale.x + 2f / 10, localscale.y + 2f / 10, localscale.z);
				MainScri.SetData (obj, nextscale, Vector3.zero, 1);
				yield return new WaitForSeconds (4f / 10);
			}

			// With fDrains equal to zero the release effect plays at the start; a positive fDrains
			// moves it to after the targets instead.
			if (EffectRls && skill.fDrains == 0) {
				GameObject CurEffect = Instantiate (EffectRls, new Vector3 (obj.transform.position.x, obj.transform.position.y, -150f), Quaternion.identity) as GameObject;
				if (CurEffect) {
					CurEffect.transform.parent = obj.transform;
					CurEffect.name = skill.strRls;
					CurEffect.SetActive (true);
					Destroy (CurEffect, fEffectTime * fSpeed);	
				}
			}
			
			for (int n = 0; n < Act.TargetList.Count; ++n) {
				ResultData result = Act.TargetList [n] as ResultData;
				GameObject tar;
				contrl.GetMemberById (result.nID, out tar);
				
				if (tar == null) {
					continue;
				}	
				int nPos = contrl.GetCampByPos (result.nID);
				
				// Only the first target of a close-range skill charges; later targets of the same
				// skill fall through to the split or ranged branches below.
				if (n == 0 && skill.bClose) {
					// 优先
					if (obj != null) {
						Vector3 localscale = obj.transform.localScale;
						Vector3 bScale, sScale;
						Vector3 position;
						// Against several targets the attacker goes to its camp's center point,
						// grown by 0.4 during a burst or set to a fixed 1.2 otherwise; against one
						// target it moves to that target's position pulled 10 units toward the
						// camera.
						if (Act.TargetList.Count > 1) {
							if (bSpecialAct) {
								bScale = new Vector3 (localscale.x + 0.4f, localscale.y + 0.4f, 1);
								sScale = new Vector3 (localscale.x - 0.2f, localscale.y - 0.2f, 1);
							} else {
								bScale = new Vector3 (1.2f, 1.2f, 1);
								sScale = localscale;
							}
							position = vecCenter [nPos];
							
						} else {
		
							bScale = new Vector3 (localscale.x + 2f / 10, localscale.y + 2f/ 10 , 1);
							sScale = new Vector3 (0.4f, 0.4f, 0.4f);
							position = tar.GetComponent<CardScale> ().GetLocalPos ();
							position.z -= 10;
						}
						obj.GetComponent<CardScale> ().SetFuchenEffect (yanPre);
						obj.GetComponent<CardScale> ().SetData (obj, tar, position, result, Act, bScale, sScale, skill, 2);
						// Each close-range charge waits 0.65 seconds before the loop moves on.
						yield return new WaitForSeconds (6.5f/10);
					}
					
				} else if (skill.bFenShen) {
					// The first target is hit by the attacker itself; each further target gets a
					// copy placed at the saved resting transform and marked as a split attack, and
					// copies are kept in Childlist for removal at the end.
					GameObject src = null;					
					if (n == 0) {
						src = obj;
					} else {
						src = Instantiate (obj, obj.transform.position, Quaternion.identity) as GameObject;
						if (src != null) {
							CardScale childscr = src.GetComponent<CardScale> ();
							childscr.SetLocalPos (MainPos);
							childscr.SetLocalRotate (MainRotate);
							childscr.SetLocalScale (MainScale);
							childscr.SetIsSplitAttack (true);
							childscr.SetFuchenEffect (yanPre);
							Childlist.Add (src);
						}
					}
					
					if (src == null) {
						continue;
					}
					
					Vector3 localscale = src.transform.localScale;
					Vector3 bScale = new Vector3 (localscale.x + 0.2f, localscale.y + 0.2f, 1);
					Vector3 sScale = new Vector3 (0.4f, 0.4f, 1);
					Vector3 position = tar.GetComponent<CardScale> ().GetLocalPos ();
					position.z -= 10;
					
					// No wait follows, so all split copies attack at the same time.
					src.GetComponent<CardScale> ().SetData (src, tar, position, result, Act, bScale, sScale, skill, 2);
	
				} else {
					if (skill != null) {
						// Ranged when a trace effect is set and the target is not the attacker:
						// the projectile flies for 0.4 seconds and is removed at 0.5, while the
						// target shrinks by 0.1 from 0.4 seconds on; iTween calls ProcessHit at
						// that moment with a HitPrams bundle, and a second tween restores the
						// scale at 0.5 seconds.
						if (skill.strTrc != "0" && Act.nAttackID != result.nID) {
							AddMusic(m_mYuanCheng);
							if (EffectTrc) {
								GameObject CurEffect = Instantiate (EffectTrc, new Vector3 (obj.transform.position.x, obj.transform.position.y, -150), Quaternion.identity) as GameObject;
								if (CurEffect) {
									CurEffect.name = skill.strTrc;
									iTween.MoveTo(CurEffect, iTween.Hash("position",new Vector3(tar.transform.position.x,tar.transform.position.y,tar.transform.position.z-1)
									                                     ,"time", 4f/10,"easetype",iTween.EaseType.linear));
									Destroy (CurEffect, 5f/10);	
									Vector3 localScale = tar.transform.localScale;
									iTween.ScaleTo(tar,iTween.Hash(
										"scale",new Vector3(localScale.x-0.1f,localScale.y-0.1f,1),
										"time",1f/10,
										"delay", 4f/10,
										"easetype",iTween.EaseType.linear,
										"onstart","ProcessHit",
										"onstarttarget", this.gameObject,
										"onstartparams",new HitPrams(result,Act,obj,tar,skill)));
									iTween.ScaleTo(tar,iTween.Hash(
										"scale",localScale,
										"time",1f/10,
										"delay", 5f/10,
										"easetype",iTween.EaseType.linear));
	
								}
							}
						} else {
							// Without a trace, or when hitting itself, the target reacts and the
							// hit resolves at once.
							tar.GetComponent<CardScale>().SetHitShow(nPos);
							ProcessHit(result, Act, obj, tar, skill);
						}
					}
				}
				
			}
			
			// Closing pause: 0.7 seconds after split attacks, 0.2 seconds after other non-close
			// skills, and none after close-range ones since they already waited per charge.
			if (!skill.bClose && skill.bFenShen) {
				yield return new WaitForSeconds (7f/10);			
			} else if (!skill.bClose) {
				yield return new WaitForSeconds (0.2f);			
			}
			
			// Drain skills play their release effect on the attacker only after the targets are
			// resolved.
			if (skill.fDrains > 0) {
				EffectList.TryGetValue (skill.strRls, out EffectRls);
				if (EffectRls != null) {
					GameObject CurEffect = Instantiate (EffectRls, new Vector3 (obj.transform.position.x, obj.transform.position.y, obj.transform.position.z - 1), Quaternion.identity) as GameObject;
					if (CurEffect) {
						CurEffect.name = skill.strRls;
						CurEffect.transform.parent = obj.transform;
						CurEffect.SetActive (true);
						Destroy (CurEffect, fEffectTime * fSpeed);	
					}
				}
			}
			
			// The attacker's own change uses the same format as a target's, for example 15 shows
			// "+15" in green, and updates the attacker's HP bar from fSelfLifePer.
			if (Act.nSelfValue != 0) {
				string strInfo = string.Empty;
				bool bAdd = true;
				if (Act.nSelfValue > 0) {
					strInfo = "+" + Act.nSelfValue.ToString ();
				} else {
					bAdd = false;
					strInfo = Act.nSelfValue.ToString ();
				}
				
				obj.transform.FindChild ("HP").FindChild ("HP_value").GetComponent<UIFilledSprite> ().fillAmount = Act.fSelfLifePer;
				SetShowHitInfo (obj, strInfo, bAdd);
			}
			
			// Actions inside a burst pause 0.2 seconds instead of 0.4 seconds.
			if (bSpecialAct) {
				yield return new WaitForSeconds (2f / 10);
			} else {
				yield return new WaitForSeconds (4f / 10);
			}
			
			for (int i = 0; i < Childlist.Count; ++i) {
				Destroy ((GameObject)Childlist [i]);
			}
			Childlist.Clear ();
		}
	}
	
	/// <summary>
	/// Plays a group of actions by one attacker as a burst: intro effects, a move to the camp
	/// center, a one second pause, then each action in order through the single-action overload.
	/// </summary>
	IEnumerator ActFight (ArrayList ActList)
	{		
		if (ActList != null && ActList.Count > 0) {
			ActionData data = ActList [0] as ActionData;		
			int nAttID = data.nAttackID;
			GameObject obj = null;		
			contrl.GetMemberById (nAttID, out obj);
			
			if (obj != null) {
				int nPos = contrl.GetCampByPos (nAttID);
				Vector3 local = obj.transform.localScale;
				Vector3 next = new Vector3 (local.x + 2f / 10, local.y + 2f / 10, local.z);
				
				GameObject Acteffect = null;
				GameObject cureffect = null;
				GameObject blackeffect = null;
				// "gbao" is attached to the attacker and "black" appears at the prefab's own
				// position; both last fEffectTime only, without the fSpeed factor.
				EffectList.TryGetValue ("gbao", out Acteffect);
				if (Acteffect != null) {
					cureffect = Instantiate (Acteffect, new Vector3 (obj.transform.position.x, obj.transform.position.y, obj.transform.position.z), Quaternion.identity) as GameObject;
					if (cureffect != null) {
						cureffect.transform.parent = obj.transform;
						cureffect.SetActive (true);
						Destroy (cureffect, fEffectTime);
					}
				}
				EffectList.TryGetValue ("black", out Acteffect);
				
				if (Acteffect != null) {
					blackeffect = Instantiate (Acteffect, Acteffect.transform.position, Quaternion.identity) as GameObject;
					if (blackeffect != null) {
						blackeffect.transform.Rotate (new Vector3 (270, 0, 0));
						blackeffect.SetActive (true);
						Destroy (blackeffect, fEffectTime);
					}
				}
				CardScale scr = obj.GetComponent<CardScale> ();
				// Set before any action plays so every action of the group, except the last, uses
				// burst scales and timings.
				bSpecialAct = true;
				if (scr != null) {
					scr.SetObjForSpecial (leftFont, rightFont);
					scr.SetShakeObj (shakeTar);
					scr.SetFuchenEffect (yanPre);
					scr.SetData (obj, next, vecCenter [nPos], 4);
					scr.SetIsSpecial (true, vecCenter [nPos], next, obj.transform.localRotation);
					AddMusic (m_mBaoFa);
				}
				yield return new WaitForSeconds (1);
				SkillData skill = null;
	
				for (int i = 0; i < ActList.Count; ++i) {
					// Before the last action the burst flag is cleared so it plays with normal
					// timing; if its skill is close-range, special mode is switched off first so
					// that action starts from a normal pose. A last action whose skill cannot be
					// found is not played at all.
					if (i == ActList.Count - 1) {
						ActionData actdata = ActList [i] as ActionData;						
						myData.GetSkillByID (actdata.nSkillID, out skill);
						if (skill == null) {
							continue;
						}
						bSpecialAct = false;
						
						if (skill.bClose) {
							obj.GetComponent<CardScale> ().SetIsSpecial (false);
						}
					}
					yield return StartCoroutine (ActFight ((ActionData)ActList [i]));
				}
				
				// For a non-close last skill the attacker leaves special mode and resets its
				// transform over 0.2 seconds; when the last skill was not found, no reset happens.
				bSpecialAct = false;
				if (skill != null && !skill.bClose) {
					obj.GetComponent<CardScale> ().SetIsSpecial (false);
					obj.GetComponent<CardScale> ().ResetTransform (0, 2f/10, 0);
				}
				
				yield return new WaitForSeconds (3f / 10);
				
			}
		}
		
	}
	
	/// <summary>
	/// Removes one buff and, when it was the buff currently shown, replaces its effect with the one
	/// for the highest-level remaining buff; that buff becomes current even when no effect prefab
	/// is found for it.
	/// </summary>
	private void Delbuffer (int ndel, GameObject des, int nCurBuf)
	{
		if (des == null) {
			return;
		}
		
		CardScale scr = des.GetComponent<CardScale> ();
		
		scr.DelBufferById (ndel);
		if (ndel == nCurBuf) // 当前已有buffer被删除
		{
			GameObject curbuffer = null;
			scr.GetBufEffect (out curbuffer);
			if (curbuffer != null) {
				Destroy (curbuffer);
			}
			int maxbuffer = scr.GetMaxLvBuf ();
			int maxlv = myData.GetStatusLv (maxbuffer);
			string strEffect = myData.GetStatusEffect (maxbuffer);
			EffectList.TryGetValue (strEffect, out curbuffer);
			GameObject CurEffect = null;
			if (curbuffer != null) {
				float x = des.transform.position.x;
				float y = des.transform.position.y;
				CurEffect = Instantiate (curbuffer, new Vector3 (x, y, des.transform.position.z - 1f), Quaternion.identity) as GameObject;
				if (CurEffect) {
					CurEffect.name = maxbuffer.ToString ();
					CurEffect.transform.parent = des.transform;
					CurEffect.SetActive (true);
				}
			}
			scr.SetCurBuf (maxbuffer, maxlv, CurEffect);
		}
	}

	
	
	/// <summary>
	/// All deletions run before any addition, so a result that removes and adds buffs ends showing
	/// the added one when its level is high enough.
	/// </summary>
	private void ProcessBuffer (ResultData result, GameObject des)
	{
		CardScale scr = des.GetComponent<CardScale> ();
		GameObject curbuffer = null;
		if (result.DelBuf.Count > 0 && des != null) {
			for (int i = 0; i < result.DelBuf.Count; ++i) {
				Delbuffer ((int)result.DelBuf [i], des, scr.GetCurBufID ());
			}
		}
		
		if (result.AddBuf.Count > 0 && des != null && scr != null) {
			for (int i = 0; i < result.AddBuf.Count; ++i) {
				int addbuf = (int)result.AddBuf [i];
				int nLv = myData.GetStatusLv (addbuf);
				// A level of -1 marks an unknown status, and that buff is skipped.
				if (nLv == -1) {
					continue;
				}
				
				GameObject curobj = null;
				int ncurlv = -1;
				int curbuf = -1;
				scr.GetCurBuf (out curbuf, out ncurlv, out curobj);
				if (!scr.IsHaveBuf (addbuf)) {
					scr.AddBufferByID (addbuf, nLv);
				}
	
				// Only a strictly higher level replaces the shown effect: with the current buff at
				// level 2, a level 3 buff takes over the display while another level 2 buff is
				// recorded but not shown.
				if (nLv > ncurlv) {
					string strEffect = myData.GetStatusEffect (addbuf);
					Debug.Log (strEffect);
					// An effect name of "0" returns from the whole method, so any buffs after it
					// in AddBuf are not processed.
					if (strEffect == "0") {
						return;
					}
					if (EffectList.TryGetValue (strEffect, out curbuffer)) {
						if (curbuffer != null && curobj != null) {
							Destroy (curobj);
						}
						
						Debug.Log (strEffect);
						float x = des.transform.position.x;
						float y = des.transform.position.y;
						// The buff effect sits 50 units in front of the card and is parented to
						// it; the previous effect is destroyed only when the new prefab exists.
						GameObject CurEffect = Instantiate (curbuffer, new Vector3 (x, y, des.transform.position.z - 50f), Quaternion.identity) as GameObject;
						if (CurEffect) {
							CurEffect.name = addbuf.ToString ();
							CurEffect.transform.parent = des.transform;
							CurEffect.SetActive (true);
						}
						scr.SetCurBuf (addbuf, nLv, CurEffect);
					} else {
						Debug.Log ("Error.........");
					}
				}
			}
		}
	}

	/// <summary>
	/// Called by iTween's onstart callback for ranged hits, with the arguments packed in HitPrams;
	/// otherwise it matches the five-argument overload.
	/// </summary>
	public void ProcessHit (HitPrams data)
	{

		// A miss on another card stops after the MISS label and miss animation; a miss on the
		// attacker itself still goes on to buffs and SetHitShow.
		if (data.result.bStatus) {
			SetShowHitInfo (data.tar, "MISS", false);
			if (data.Act.nAttackID!= data.result.nID){
				data.tar.GetComponent<CardScale> ().ShowMissAction ();	
				return;
			}
		}
		
		ProcessBuffer (data.result, data.tar);
		// Reloads the shared EffectHit slot from the skill, since other lookups may have
		// overwritten it since the action began.
		EffectList.TryGetValue (data.skill.strHit, out EffectHit);
		
		SetHitShow (data.result, data.tar, EffectHit);
	}

	public void ProcessHit (ResultData result, ActionData Act, GameObject obj, GameObject tar, SkillData skill)
	{
		if (result.bStatus) {
			SetShowHitInfo (tar, "MISS", false);
			if (Act.nAttackID != result.nID) {
				tar.GetComponent<CardScale> ().ShowMissAction ();
				return;
			}
		}
		
		ProcessBuffer (result, tar);
		EffectList.TryGetValue (skill.strHit, out EffectHit);
		
		SetHitShow (result, tar, EffectHit);
	}

	// 战斗结束
	public IEnumerator FinishBattle (FightData data)
	{
		// Passive effects are removed first; nWin 1 shows the win panel, 0 shows the fail panel
		// and any other value shows neither. After 5 seconds fight type 2 loads "qiangduo" and
		// sets a flag on CommonData, and every other type loads "FightBalance".
		EndFight ();
		if (data.nWin == 1 && FightWin != null) {
			FightWin.SetActive (true);
		}
		
		if (data.nWin == 0 && FightFail != null) {
			FightFail.SetActive (true);
		}

		yield return new WaitForSeconds (5f);
		if (common.GetFightType () == 2) {
			Application.LoadLevel ("qiangduo");
			common.SetIsCanQDJieSuan (true);
		} else {
			Application.LoadLevel ("FightBalance");
		}
	}
	
	void EndFight ()
	{
		foreach (KeyValuePair<int, GameObject> temp in PassiveList) {
			// Effects of dead members may already be destroyed, and destroyed Unity objects
			// compare equal to null, so they are skipped.
			if (temp.Value == null) {
				continue;
			}
			Destroy (temp.Value);
		}
		
		// Cleared after the loop because changing the dictionary inside the foreach would throw.
		PassiveList.Clear ();
	}
	
	/// <summary>
	/// Gives the point just above the card's Sprite_touxiang child, or -1, -1 for a missing card;
	/// for example a card at y 0 with scale 1 and a sprite y scale of 100 gives 0 + 100 / 2 * 1 + 2
	/// = 52.
	/// </summary>
	private void GetEffectPos (GameObject obj, out float x, out float y)
	{
		if (obj == null) {
			x = -1;
			y = -1;
			return;
		}
		
		Vector3 local = obj.transform.localScale;
		Vector3 minesprite = obj.transform.FindChild ("Sprite_touxiang").localScale;
		x = obj.transform.position.x;
		y = obj.transform.position.y + minesprite.y / 2 * local.y;
		y = y + 2;
	}
	
	private void AddMusic (AudioClip _audioClip)
	{
		//判断是否播放
		if (PlayerPrefs.GetInt ("effect_stop") == 1) {
			return;
		} else {
			// After the one-shot clip, Play also starts whatever clip is assigned to the source
			// itself.
			audio.PlayOneShot (_audioClip);
			audio.Play ();
		}
	}
}
