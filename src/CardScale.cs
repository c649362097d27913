/*
 * Animates one card object's entrance, attack and hit reactions, and keeps the card's list of
 * buffer entries. Callers store an animation's parameters with one of the SetData overloads, which
 * also set nType. On the next frame Update dispatches on nType to ShowCard or one of four
 * coroutines, then resets it to -1, so each SetData call starts at most one animation. The saved
 * position, scale and rotation fields hold the card's resting pose, which ResetTransform tweens
 * back to unless the special flag supplies its own pose. Hit outcomes go to ProcessHit on the
 * FightIng component found during Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CardScale : MonoBehaviour 
{
	/// <summary>
	/// Buffer entries keyed by nId; AddBufferByID refuses an id already present, so each id appears
	/// at most once.
	/// </summary>
	private List<BufferInfo> BufList = new List<BufferInfo>();
	/// <summary>
	/// Level of the buffer recorded by SetCurBuf; -1 until SetCurBuf is called. It is kept apart
	/// from BufList.
	/// </summary>
	private int nCurBufferLV = -1;
	/// <summary>
	/// Resting position that ResetTransform moves back to when bSpecial is false; CardDown
	/// overwrites it with the card's landing spot.
	/// </summary>
	private float fPosX, fPosY, fPosZ;
	private float fScaleX, fScaleY, fScaleZ;
	/// <summary>
	/// Resting rotation stored as four quaternion components and rebuilt by GetLocalRotate.
	/// </summary>
	private float fRotateX, fRotateY, fRotateZ, fRotateW;
	public GameObject fuchenpre;

	private GameObject obj;
	private GameObject Destobj;
	private GameObject ShakeObj;
	private Vector3 DestPos = new Vector3(0, 0, 0);
	/// <summary>
	/// Pending animation code read by Update: 1 ShowCard, 2 ShowCardbyClose, 3 CardDown, 4
	/// ShowCardErupt, 5 ShowActForHit; -1 means nothing pending.
	/// </summary>
	private int nType = -1;
	/// <summary>
	/// Target scale used by ShowCard, ShowCardErupt, ShowCardbyClose and CardDown.
	/// </summary>
	private Vector3 bScale = new Vector3(0, 0, 0);
	private int nCurID;
	private GameObject bufferObj;
	private Vector3 nextpos = new Vector3(0, 0, 0);

	private GameObject leftobj;
	private GameObject rightobj;
	/// <summary>
	/// Squashed scale the attacker takes at the moment of a close strike.
	/// </summary>
	private Vector3 down = new Vector3(0, 0, 0);
	private ResultData hitresult;
	private ActionData Act;
	private SkillData Curskill;

	/// <summary>
	/// When true, ResetTransform uses the vecSpe* pose instead of the saved local fields.
	/// </summary>
	private bool bSpecial = false;
	private Vector3 vecSpePos;
	private Vector3 vecSpeScale;
	private Quaternion vecSpeRotate;

	/// <summary>
	/// When true, ShowCardbyClose deactivates the attacking card after the strike.
	/// </summary>
	private bool bSplit = false;
	

	private FightIng fight;
	private float ftime = 1;

	#region BufferManager
	public void SetCurBuf(int nId, int nLV, GameObject obj)
	{
		nCurID = nId;
		nCurBufferLV = nLV;
		bufferObj = obj;
	}

	public void GetCurBuf(out int nId, out int nLv, out GameObject obj)
	{
		nId = nCurID;
		nLv = nCurBufferLV;
		obj = bufferObj;
	}

	public void GetBufEffect(out GameObject obj)
	{
		obj = bufferObj;
	}

	public int GetCurBufID()
	{
		return nCurID;
	}

	/// <summary>
	/// Returns false and leaves the list unchanged when the id already exists.
	/// </summary>
	public bool AddBufferByID(int Id, int lv)
	{
		if (IsHaveBuf(Id))
			return false;

		BufferInfo Buf = new BufferInfo(); 
		Buf.nId = Id;
		Buf.nLV = lv;
		BufList.Add(Buf);
		return true;
	}

	public bool IsHaveBuf(int nId)
	{
		for (int i = 0; i < BufList.Count; i++) {
			if (nId == BufList [i].nId) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes the first entry with this id. Because ids are unique, that entry is the only one.
	/// </summary>
	public bool DelBufferById(int nId)
	{
		for (int i = 0; i < BufList.Count; i++) {
			if (nId == BufList [i].nId) {
				BufList.RemoveAt (i);
				return true;
			}
		}
		return false;
	}

	//获取等级最高的Buffer.为了判断该卡牌周围是否有高等级的Buffer;
	public int GetMaxLvBuf()
	{
		// Stays -1 for an empty list; for entries with levels 2, 5 and 3 the loop returns 5.
		int nLvMax = -1;
		for (int i = 0; i < BufList.Count; i++) {
			nLvMax = BufList [i].nLV > nLvMax ? BufList [i].nLV : nLvMax;
		}
		return nLvMax;
	}
	#endregion

	#region CardShow
	public void SetIsSpecial(bool bstatus, Vector3 pos, Vector3 scale, Quaternion rotate)
	{
		// The one-argument SetIsSpecial overload only flips this flag and keeps whatever pose was
		// stored here earlier.
		bSpecial = bstatus;
		vecSpePos = pos;
		vecSpeScale = scale;
		vecSpeRotate = rotate;
	}

	public void SetObjForSpecial(GameObject left, GameObject right)
	{
		leftobj = left;
		rightobj = right;
	}

	public void SetIsSpecial(bool bstatus)
	{
		bSpecial = bstatus;
	}

	public void SetLocalPos(float fx, float fy, float fz)
	{
		fPosX = fx;
		fPosY = fy;
		fPosZ = fz;
	}

	public void SetLocalPos(Vector3 pos)
	{
		fPosX = pos.x;
		fPosY = pos.y;
		fPosZ = pos.z;
	}

	public Vector3 GetLocalPos()
	{
		return new Vector3(fPosX, fPosY, fPosZ);
	}

	public Vector3 GetLocalScale()
	{
		return new Vector3(fScaleX, fScaleY, fScaleZ);
	}

	public Quaternion GetLocalRotate()
	{
		return new Quaternion(fRotateX, fRotateY, fRotateZ, fRotateW);
	}

	public void SetLocalScale(float fx, float fy, float fz)
	{
		fScaleX = fx;
		fScaleY = fy;
		fScaleZ = fz;
	}

	public void SetLocalScale(Vector3 scale)
	{
		fScaleX = scale.x;
		fScaleY = scale.y;
		fScaleZ = scale.z;
	}

	public void SetLocalRotate(float fX, float fY, float fZ, float fW)
	{
		fRotateX = fX;
		fRotateY = fY;
		fRotateZ = fZ;
		fRotateW = fW;
	}

	public void SetLocalRotate(Quaternion rotate)
	{
		fRotateX = rotate.x;
		fRotateY = rotate.y;
		fRotateZ = rotate.z;
		fRotateW = rotate.w;
	}

	public void SetFuchenEffect(GameObject obj)
	{
		fuchenpre = obj;
	}

	private void Awake()
	{
		// If no MessageMain object exists, fight stays null.
		GameObject maingo = GameObject.Find("MessageMain");
		if (maingo != null) {
			fight = maingo.GetComponent<FightIng>();
		}
	}

	public void SetShakeObj(GameObject shake)
	{
		ShakeObj = shake;
	}

	public void SetIsSplitAttack(bool bAtt)
	{
		bSplit = bAtt;
	}

	/// <summary>
	/// 设置卡牌出场状态参数
	/// </summary>
	/// <param name="Cur">卡牌</param>
	/// <param name="position">目标位置</param>
	/// <param name="Nextscale">目标缩放</param>
	///  <param name="scale">铺下来的缩放</param>
	/// <param name="nType">动画类型</param>
	public void SetData(GameObject Cur, GameObject tar, Vector3 position, Vector3 NextScale, Vector3 sScale, int type)
	{
		// Stores the entrance data; the type value chooses which animation Update starts on the
		// next frame. nextpos is left unchanged.
		nType = type;
		obj = Cur;
		bScale = NextScale;
		Destobj = tar;
		DestPos = position;
		down = sScale;
	}

	/// <summary>
	/// 设置卡牌出场状态参数
	/// </summary>
	/// <param name="Cur">卡牌</param>
	/// <param name="position">目标位置</param>
	/// <param name="Nextscale">目标缩放</param>
	/// <param name="nType">动画类型</param>
	public void SetData(GameObject Cur, Vector3 nextscale, Vector3 pos, int type)
	{
		// Data for animations that travel to nextpos, used by CardDown (type 3) and ShowCardErupt
		// (type 4).
		nType = type;
		obj = Cur;
		bScale = nextscale;
		nextpos = pos;
	}

	/// <summary>
	/// 设置卡牌攻击状态参数
	/// </summary>
	/// <param name="Cur">主卡牌</param>
	/// <param name="Tar">目标卡牌</param>
	/// <param name="position">主卡牌返回位置</param>
	/// <param name="result">受击结果</param>
	/// <param name="act">主卡和目标卡的Action参数</param>
	/// <param name="Nextscale">主卡牌返回时的缩放</param>
	/// <param name="downScale">卡牌下压时的缩放</param>
	/// <param name="skill">所使用的技能参数</param>
	/// <param name="type">动画类型</param>
	public void SetData(GameObject Cur, GameObject Dest, Vector3 pos, ResultData result, ActionData act, 
							Vector3 Nextscale, Vector3 downScale, SkillData skill, int type)
	{
		// Data for a close attack (type 2): DestPos is where the attacker strikes, and down is its
		// squashed scale.
		hitresult = result;
		nType = type;
		obj = Cur;
		Destobj = Dest;
		bScale = Nextscale;
		DestPos = pos;
		Curskill = skill;
		Act = act;
		down = downScale;
	}

	public void SetData(ResultData result, ActionData actdata, GameObject cur, GameObject tar, SkillData skill, float time, int type)
	{
		// Data for ShowActForHit (type 5).
		hitresult = result;
		Act = actdata;
		obj = cur;
		Destobj = tar;
		Curskill = skill;
		ftime = time;
		nType = type;
	}

	private void ShowCard()
	{
		if (obj == null) {
			// Clearing nType cancels the request when there is no card to animate.
			nType = -1;
			return;
		}
		// obj grows to bScale while this card's own scale eases back to its resting value,
		// starting after a 0.2 s delay.
		TweenScale.Begin(obj, 0.2f, bScale).method = UITweener.Method.EaseInOut;
		ResetTransform(3, 0.2f, 0.2f);
	}

	IEnumerator ShowCardErupt()
	{
		if (obj == null) {
			nType = -1; 
			yield break;
		}
		// Timeline: grow to 2×2 and move to nextpos over 0.2 s, then shrink to bScale from 0.3 s
		// to 0.4 s. The 0.4 s wait ends just as the shrink finishes.
		iTween.ScaleTo(obj, iTween.Hash( 
			"scale", new Vector3(2f, 2f, 1f),
			"time", 0.2f,
			"easetype", iTween.EaseType.easeInExpo
			));
		iTween.MoveTo(obj, nextpos, 0.2f);
		iTween.ScaleTo(obj, iTween.Hash(
			"scale", this.bScale, 
			"time", 0.1f, 
			"delay", 0.3f,
			"easetype", iTween.EaseType.easeInExpo
		));
		yield return new WaitForSeconds(0.4f);
		if (ShakeObj != null) {
			// Shakes the shake target by up to (20, 20, 1) for one second.
			iTween.ShakePosition(ShakeObj, new Vector3(20f, 20f, 1), 1);
		}

		if (fuchenpre != null) {
			// Dust effect spawned 100 units further along z than the card and destroyed after one
			// second.
			GameObject deadeffect = Instantiate(fuchenpre, new Vector3(obj.transform.position.x,
				obj.transform.position.y, obj.transform.position.z + 100), Quaternion.identity) as GameObject;
			if(deadeffect != null)
			{
				deadeffect.SetActive(true);
				Destroy(deadeffect, 1f);
			}
		}

		// The side pieces fly in only when both are set. Each moves 100 units out from the centre,
		// then shakes for a second after a 0.2 s delay.
		if (leftobj != null && rightobj != null) {
			leftobj.SetActive(true);
			rightobj.SetActive(true);
			iTween.MoveTo(leftobj, new Vector3(-100, 0, -100), 0.2f);
			iTween.MoveTo(rightobj, new Vector3(100, 0, -100), 0.2f);
			iTween.ShakePosition(leftobj, iTween.Hash("x", 10f, "y", 10f, "z", 10f, "time",1f, "delay", 0.2f));
			iTween.ShakePosition(rightobj, iTween.Hash("x", 10f, "y", 10f, "z", 10f, "time",1f, "delay", 0.2f));
		}

		// At 1.1 s after the start, each side piece is parked at x = ±750 and hidden.
		yield return new WaitForSeconds(0.7f);

		if (leftobj != null) {
			leftobj.transform.position = new Vector3(-750, 0, -100);
			leftobj.SetActive(false);
		}
		if(rightobj != null)
		{
			rightobj.transform.position = new Vector3(750, 0, -100);
			rightobj.SetActive(false);
		}
	}

	public void SetHitShow(int nSelf)
	{
		// nSelf 0 pushes the card down 50 units; any other value pushes it up 50. After a 0.3 s
		// delay, ResetTransform moves it back over 0.2 s.
		float posy = nSelf == 0 ? -50.0f : 50.0f;
		Vector3 pos = base.gameObject.transform.position;
		iTween.MoveTo(base.gameObject, new Vector3(pos.x, pos.y + posy, pos.z), 0.2f);
		//解决站位问题;
		ResetTransform(2, 0.3f, 0.2f);
	}

	IEnumerator ShowActForHit()
	{
		// The 1.5 s wait delays the hit result and the target's reaction.
		yield return new WaitForSeconds(1.5f);
		//扣血计算飘血 掉血函数自动计算;
		fight.ProcessHit(hitresult, Act, obj, Destobj, Curskill);
		// When bStatus is false, the target pulses. It shrinks by 0.1 in x and y over 0.1 s, then
		// returns to its scale over 0.1 s after a 0.2 s delay.
		if (Destobj != null && hitresult.bStatus == false) {
			Vector3 vec = Destobj.transform.localScale;
			iTween.ScaleTo(Destobj, iTween.Hash("scale", new Vector3(vec.x - 0.1f, vec.y - 0.1f, vec.z), 
				"time", 0.1f,
				"easetype", iTween.EaseType.linear
				));
			iTween.ScaleTo(Destobj, iTween.Hash("scale", vec, "time", 0.1f, "delay", 0.2f,
				"easetype", iTween.EaseType.linear));
		}
	}

	public void ShowMissAction()
	{
		Vector3 pos = base.gameObject.transform.position;
		// Dodges 120 units left over 0.2 s. The position reset back to rest starts 0.15 s in and
		// lasts 0.15 s.
		iTween.MoveTo(base.gameObject, new Vector3(pos.x - 120, pos.y, pos.z), 0.2f);
		ResetTransform(2, 0.15f, 0.15f);
	}

	IEnumerator ShowCardbyClose()
	{
		//1.主卡向前移动一点;
		if(obj != null)
		{
			// Step 1 moves the attacker in z only, to 20 units in front of DestPos, over 0.05 s,
			// keeping its x and y.
			Vector3 localpos = obj.transform.position;
			iTween.MoveTo(obj, iTween.Hash("position", new Vector3(localpos.x, localpos.y, DestPos.z - 20),
				"time", 0.05f,
				"easetype", iTween.EaseType.easeInExpo
				));
			yield return new WaitForSeconds(0.05f) ;
			// Over 0.2 s the attacker scales to bScale, slides to DestPos and tilts to 30°. At 0.3
			// s it snaps to −30° and squashes to down. The 0.4 s wait covers the whole strike.
			iTween.ScaleTo(obj, iTween.Hash("scale", this.bScale, "time", 0.2f,
				"easetype", iTween.EaseType.easeInCubic
				));
			iTween.MoveTo(obj, iTween.Hash("position", new Vector3(DestPos.x, DestPos.y, DestPos.z - 20), "time", 0.2f
				,"easetype", iTween.EaseType.easeInCubic));
			iTween.RotateTo(obj, iTween.Hash("rotation", new Vector3(0, 0, 30), "time", 0.2f,
				"easetype", iTween.EaseType.easeInCubic
				));
			iTween.RotateTo(obj, iTween.Hash("rotation", new Vector3(0, 0, -30), "time", 0.1f,
				"easetype", iTween.EaseType.easeInCubic
				, "delay", 0.3f
				));			
			iTween.ScaleTo(obj, iTween.Hash("scale", down, "time", 0.1f,
				"easetype", iTween.EaseType.easeInCubic, "delay", 0.3f
				));
			yield return new WaitForSeconds(0.4f);

			// When bStatus is false, the target shrinks to half size.
			if (hitresult.bStatus == false && Destobj != null) {
				iTween.ScaleTo(Destobj, new Vector3(0.5f, 0.5f, 1f), 0.2f);
			}

			GameObject deadeffect = Instantiate(fuchenpre, new Vector3(obj.transform.position.x,
				obj.transform.position.y, obj.transform.position.z + 100), Quaternion.identity) as GameObject;
			if(deadeffect != null)
			{
				deadeffect.SetActive(true);
				Destroy(deadeffect, 1f);
			}
			// The hit result is passed on only after the dust effect appears, 0.4 s into the
			// strike.
			fight.ProcessHit(hitresult, Act, obj, Destobj, Curskill);
			yield return new WaitForSeconds(0.2f);
			if(bSplit)
				obj.SetActive(false);

			// The attacker returns to its full resting pose over 0.1 s. The target's scale is
			// reset through its own CardScale component.
			ResetTransform(0, 0.1f, 0);

			if(Destobj != null)
				Destobj.GetComponent<CardScale>().ResetTransform(3, 0.1f, 0);
		}
	}

	public void SetShowCloseHit(Vector3 hitscale)
	{
		iTween.ScaleTo(base.gameObject, hitscale, 0.2f);
		ResetTransform(3, 0.2f, 0.3f); 
	}

	/// <summary>
	/// Part selector: 0 resets rotation, position and scale; 1 rotation only; 2 position only; 3
	/// scale only; any other value does nothing. This parameter hides the nType field.
	/// </summary>
	public void ResetTransform(int nType, float ftime, float delay)
	{
		//Rotation
		if (nType == 1 || nType == 0) {
			if (bSpecial) {
				iTween.RotateTo(base.gameObject, iTween.Hash("rotation", vecSpeRotate, "time", ftime, "delay", delay,
					"easetype", iTween.EaseType.linear
					));
			} else {
				iTween.RotateTo(base.gameObject, iTween.Hash("rotation", GetLocalRotate().eulerAngles,
					"time", ftime, "delay", delay,
					"easetype", iTween.EaseType.linear));
			}
		}
		//Position
		if ( nType == 2 || nType == 0 ) {
			if (bSpecial) {
				iTween.MoveTo(base.gameObject, iTween.Hash("position", vecSpePos, "time", ftime, "delay", delay,
					"easetype", iTween.EaseType.linear));
			} else {
				iTween.MoveTo(base.gameObject, iTween.Hash("position", new Vector3(fPosX, fPosY, fPosZ),
					"time", ftime, "delay", delay,
					"easetype", iTween.EaseType.linear));
			}
		}
		//Scale
		if (nType == 3 || nType == 0) {
			if (bSpecial) {
				iTween.ScaleTo(base.gameObject, iTween.Hash("scale", vecSpeScale, "time", ftime, "delay", delay,
					"easetype", iTween.EaseType.linear));
			} else {
				iTween.ScaleTo(base.gameObject, iTween.Hash("scale", GetLocalScale(), "time", ftime, "delay", delay,
					"easetype", iTween.EaseType.linear));
			}
		}
	}

	IEnumerator CardDown()
	{
		if (obj != null) {
			// Snaps nextpos.x to one of three columns: below −10 becomes −250, above 10 becomes
			// 250, and between them becomes 0. For example, 37 becomes 250. Exactly −10 or 10
			// stays as it is.
			if(this.nextpos.x < -10)
				this.nextpos.x = -250;
			if(this.nextpos.x > 10)
				this.nextpos.x = 250;
			if(this.nextpos.x > -10 && this.nextpos.x < 10)
				this.nextpos.x = 0;
			// Dust effect spawned 100 units nearer along z. It travels with the card to nextpos
			// and is destroyed once the 0.3 s move ends.
			GameObject fucheneffect = Instantiate(fuchenpre, new Vector3(obj.transform.position.x,
				obj.transform.position.y, obj.transform.position.z - 100), Quaternion.identity) as GameObject;
			if(fucheneffect != null)
				fucheneffect.SetActive(true);

			iTween.ScaleTo(base.gameObject, iTween.Hash("scale", bScale, "time", 0.3f,
				"easetype", iTween.EaseType.linear));
			iTween.MoveTo(obj, iTween.Hash("position", nextpos, "time", 0.3f,
				"easetype", iTween.EaseType.linear));
			iTween.MoveTo(fucheneffect, iTween.Hash("position", nextpos, "time", 0.3f,
				"easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.3f);
			Destroy(fucheneffect);
			//计算坐标scale
			SetLocalPos(nextpos);
			// Sets obj exactly on nextpos after the tween.
			obj.transform.position = nextpos;
			SetLocalScale(base.gameObject.transform.localScale);
			SetLocalRotate(base.gameObject.transform.rotation);
		}
		else{
			nType = -1;
		}
	}

	#endregion

	void Update()
	{ 
		// Runs the pending animation once. Coroutines continue on their own across later frames.
		if (nType != -1) {
			switch (nType) {
			case 1:
				ShowCard();
				break;
			case 2:
				StartCoroutine(ShowCardbyClose());
				break;
			case 3:
				StartCoroutine(CardDown());
				break;
			case 4:
				StartCoroutine(ShowCardErupt());
				break;
			case 5:
				StartCoroutine(ShowActForHit());
				break;
			}
			// Clearing the code stops the same coroutine from being started again on the next
			// frame.
			nType = -1;
		}
	}
}
