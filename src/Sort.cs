/*
 * Lets the player rearrange a formation in two presses: a first press on a Card selects it and
 * spawns a highlight effect, and a second press either swaps it with another Card or moves it into
 * an empty Sort slot. Slot numbers come from parsing the integer names of the cards' parent
 * objects. Each change is reported to BattleControl.ChangeFormation, keeps CommonData's
 * team-leader slot following the moved card, and animates with iTween. During the half-second
 * move, the Notouch overlay blocks further presses.
 */
using UnityEngine;
using System.Collections;

public class Sort : MonoBehaviour {
	
	public GameObject SelEffect;
	
	public Transform card;
	
	GameObject origin;

	BattleControl control;
	
	CommonData common;
	
	public bool bSel;
	
	public GameObject selobj;
	
	public GameObject Notouch;
	
	/// <summary>
	/// Finds the collaborators by scene object name, and hides Notouch so that presses reach the
	/// cards at the start.
	/// </summary>
	void Awake(){
		
		GameObject o = GameObject.Find("MessageMain");
		control = o.GetComponent<BattleControl>();
			

		
		GameObject t = GameObject.Find("DontDestory");
		
		if(t != null){
			common = t.GetComponent<CommonData>();
		}
		
		if(Notouch != null){
			Notouch.SetActive(false);
		}
		
	}
	
	// Use this for initialization
	void Start () {
		
		card = null;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void PositionClick(GameObject ClickSet)
	{

	}
	

	/// <summary>
	/// The 0.5 s delay matches the iTween move time, so the overlay lifts only after the cards have
	/// settled.
	/// </summary>
	IEnumerator IsNotouch(bool btouch)
	{
		yield return new WaitForSeconds(0.5f);
		
		Notouch.SetActive(btouch);
	}
	
	void PositonPress(GameObject pressSet)
	{
		// bSel true means an earlier press stored a card in card, so this press picks the
		// destination.
		if(bSel)
		{
			if(pressSet.transform.tag == "Card")
			{
			
				Notouch.SetActive(true);
				
				StartCoroutine(IsNotouch(false));
				
				
				// Slots are identified by parent names: a parent named "3" gives 3, and a
				// non-numeric name throws a FormatException.
				int nCradID = int.Parse(card.parent.name);
				int nPressID = int.Parse(pressSet.transform.parent.name);
				
				// Pressing the selected card again returns without a swap, and the selection stays
				// active.
				if(nCradID == nPressID)
					return ;

				control.ChangeFormation(nPressID, nCradID);
				
				// Leadership follows the card: if the leader in slot 2 swaps into slot 5, the
				// leader becomes 5, and if the pressed card led, it takes the selected card's old
				// slot.
				if(nCradID == common.GetTeamLeader())
				{
					common.SetTeamLeader(nPressID);
				}
				else if(nPressID == common.GetTeamLeader())
				{
					common.SetTeamLeader(nCradID);
				}
			
			
				// The old parent is saved before reparenting, because the pressed card must move
				// into it afterwards.
				origin = card.parent.gameObject;
				
			    Debug.Log(card.name);
				
				card.parent = pressSet.transform.parent.transform;
				Vector3 pos = pressSet.transform.parent.transform.position;
				// Only x and y are moved, so each card keeps its own depth.
				pos.z = card.position.z;

				iTween.MoveTo(card.gameObject, pos, 0.5f);
					
				pressSet.transform.parent = origin.transform;
				
				pos = origin.transform.position;
				pos.z = pressSet.transform.position.z;
				iTween.MoveTo(pressSet.transform.gameObject, pos, 0.5f);
								
				card = null;
				
				bSel = false;
				
				if(selobj != null)
				{
					Destroy(selobj);
				}
				
			}
			else if(pressSet.transform.tag == "Sort")
			{
				
				Notouch.SetActive(true);
				
				StartCoroutine(IsNotouch(false));
				
				// The target slot is empty, so only the selected card's leader status has to move
				// with it.
				int nCradID = int.Parse(card.parent.name);
				int nPressID = int.Parse(pressSet.transform.parent.name);
				

				control.ChangeFormation(nPressID, nCradID);
				
				if(nCradID == common.GetTeamLeader())
				{
					common.SetTeamLeader(nPressID);
				}
				
				
				card.parent = pressSet.transform.parent.transform;
				Vector3 pos = pressSet.transform.parent.transform.position;
				pos.z = card.position.z;
				iTween.MoveTo(card.gameObject, pos, 0.5f);
				bSel = false;
				
				if(selobj != null)
				{
					Destroy(selobj);
				}
			}
				
		}
		else
		{

		
			
			if(pressSet.transform.tag == "Card")
			{
				if(SelEffect != null)
				{
				
					// The highlight is placed at the card's position, offset by -10 on z.
					selobj = Instantiate(SelEffect,new Vector3(pressSet.transform.position.x,pressSet.transform.position.y,pressSet.transform.position.z-10),Quaternion.identity) as GameObject;
				}
				
				card = pressSet.transform;
				
				bSel = true;
			}
		}
	}
}
