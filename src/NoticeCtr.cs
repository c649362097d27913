/*
 * Scrolls a broadcast notice across the screen. Each frame it checks CommonData for a pending
 * notice of type 3, puts the text on the attached label, consumes the notice, and moves the label
 * left from fStartX at fSpeed with iTween. After each pass, LoopAnima restarts the move until
 * MaxLoopTime passes have run, then clears the label and resets the count.
 */
using UnityEngine;

public class NoticeCtr : MonoBehaviour {

    UILabel Notice;

    public float fStartX;
    public float fSpeed;
    public int MaxLoopTime = 10;
    int nCurLoopTime = 0;
    Vector3 BeginPos;
    Vector3 EndPos;
    CommonData common = null;
    int nLen = 0;
    void Awake()
    {
        GameObject dg = GameObject.Find("DontDestory");
        if(dg!=null)
            common = dg.GetComponent<CommonData>();
        Notice = gameObject.GetComponent<UILabel>();
        Vector3 vOrgPos = gameObject.transform.position;
        BeginPos = new Vector3(fStartX, vOrgPos.y, vOrgPos.z);
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (common != null && Notice!=null)
        {
            if (common.IsNotice() == true && common.NoticeType == 3)
            {
                string str = common.GetNotice();
                nLen = str.Length;
                // The end point moves further left for longer text: fStartX 800 with 10 characters
                // gives 800 - 500 - 1000 = -700.
                float fEndX = fStartX - 50 * nLen - 1000;
                EndPos = new Vector3(fEndX, BeginPos.y, BeginPos.z);
                Notice.text = str;
                BeginToMove();
                common.SetNotice("", false);
            }
        }
	}
    void BeginToMove()
    {
        gameObject.transform.position = BeginPos;
        // Each pass jumps back to the start, waits 1 s, then moves at a constant speed and calls
        // LoopAnima on this object when done.
        iTween.MoveTo(gameObject, iTween.Hash("position", EndPos, "speed", fSpeed, "easetype", iTween.EaseType.linear, "oncomplete", "LoopAnima", "oncompletetarget", gameObject, "delay", 1.0f));
    }
    void LoopAnima()
    {
        nCurLoopTime++;
        if (nCurLoopTime < MaxLoopTime)
        {
            BeginToMove();
        }
        else
        {
            nCurLoopTime = 0;
            Notice.text = "";
        }
    }
}
