/*
 * Persistent controller for a set of pop-up boxes. Each box is a serializable nested object
 * holding a root GameObject, labels, sprites and UIButtonMessage buttons. The ShowMessageBox
 * overloads hide every box, then fill and show the one chosen by MessageBoxEnum. A button is wired
 * by giving its UIButtonMessage a target object and a function name; when no callback is passed,
 * the button calls ExitClick on this object, which hides all boxes. Update hides the error and
 * reward boxes two seconds after their countdown starts, and loading a different level hides any
 * open box.
 */
using UnityEngine;

public class MessageBoxCtr : MonoBehaviour
{
    #region inner
    /// <summary>
    /// Base for every box: shared default sprite names, the countdown state used for auto-hiding,
    /// and the helper that points a button at a callback.
    /// </summary>
    public abstract class MsgBoxF
    {
        protected readonly string IconDefault = "zhuangbeisuodiwen";
        protected readonly string QualityDefault = "xioyudouicon_01";
        /// <summary>
        /// Seconds isKeepTime waits when it is given a negative time.
        /// </summary>
        protected readonly int KeepTime = 2;

        protected float StartTime;
        protected bool IsStartToDisappear;

        public string Name;
        public MessageBoxEnum ID;
        public GameObject MsgBoxMainObj;
        public BoxCollider StopClick;

        protected void StartToDisappear()
        {
            StartTime = Time.time;
            IsStartToDisappear = true;
        }

        /// <summary>
        /// Returns true once the object is active, a countdown was started, and at least _time
        /// seconds have passed since StartToDisappear. It then clears the flag, so later calls
        /// return false until the next start. A null object falls back to MsgBoxMainObj and a
        /// negative time to KeepTime. Example: started at 10.0 with _time 2, a frame at 11.9 gives
        /// false and one at 12.0 gives true.
        /// </summary>
        protected bool isKeepTime(GameObject _obj, int _time)
        {
            if (_obj == null)
            {
                _obj = MsgBoxMainObj;
            }
            if (_time < 0)
            {
                _time = KeepTime;
            }
            if (_obj.activeSelf && IsStartToDisappear && (Time.time - StartTime) >= _time)
            {
                IsStartToDisappear = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A null button is left alone and reported as false.
        /// </summary>
        protected bool SetButtonMsg(UIButtonMessage _btnMsg, GameObject _tar, string _strFun)
        {
            if (_btnMsg != null)
            {
                _btnMsg.target = _tar;
                _btnMsg.functionName = _strFun;
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Box with a content label, an optional icon and buttons; the buy, error, HZ, gift, use, sure
    /// and connect-network boxes are all this type.
    /// </summary>
    [System.Serializable]
    public class MsgBoxC_Tips : MsgBoxF
    {
        public UILabel Content;
        public UISprite Icon;
        public UIButtonMessage[] Btn;

        /// <summary>
        /// Multi-button form. It shows the box before wiring the buttons and starts no countdown.
        /// Buttons are wired only when all three arrays are non-null and _tar and _funcName have
        /// the same length. A pair with a null target or an empty name is skipped, so that button
        /// keeps its earlier target. Btn needs at least as many entries as _tar.
        /// </summary>
        public void Set(string _content, string _icon, GameObject[] _tar, string[] _funcName)
        {
            if (Content != null)
            {
                Content.text = _content;
            }
            if (Icon != null)
            {
                Icon.spriteName = _icon;
            }
            MsgBoxMainObj.SetActive(true);

            if (Btn == null || _tar == null || _funcName == null || _tar.Length != _funcName.Length)
                return;
            for (int i = 0; i < _tar.Length; ++i)
            {
                if (_tar[i] != null && !string.IsNullOrEmpty(_funcName[i]))
                    SetButtonMsg(Btn[i], _tar[i], _funcName[i]);
            }
        }

        /// <summary>
        /// Single-button form: wires only Btn[0] and starts the countdown, so the box hides itself
        /// only if its ToDisappear is polled.
        /// </summary>
        public void Set(string _content, string _icon, GameObject _tar, string _funcName)
        {
            if (Content != null)
            {
                Content.text = _content;
            }
            if (Icon != null)
            {
                Icon.spriteName = _icon;
            }
            if (Btn[0] != null)
            {
                SetButtonMsg(Btn[0], _tar, _funcName);
            }
            StartToDisappear();
            MsgBoxMainObj.SetActive(true);
        }

        public void Disappear()
        {
            MsgBoxMainObj.SetActive(false);
        }

        /// <summary>
        /// Polled every frame for the error box; hides the box once isKeepTime reports that the
        /// time has passed.
        /// </summary>
        public void ToDisappear(int _time)
        {
            if (isKeepTime(MsgBoxMainObj, _time))
            {
                Disappear();
            }
        }
    }
    /// <summary>
    /// Box showing a row of reward icons with counts.
    /// </summary>
    [System.Serializable]
    public class MsgBoxC_Reward : MsgBoxF
    {
        public UISprite[] Icon;
        public UILabel[] IconNum;

        /// <summary>
        /// Clears every slot, then fills one slot per icon with "x" plus the count; for example
        /// icon "gold" with count 5 gets the label "x5". When the two input arrays differ in
        /// length, it returns after clearing, without showing the box or starting the countdown.
        /// The Icon and IconNum arrays need at least as many slots as the input.
        /// </summary>
        public void Set(string[] _icon, int[] _iconNum)
        {
            string prefix = "x";
            Clear();
            if (_icon.Length != _iconNum.Length)
                return;
            for (int i = 0; i < _icon.Length; ++i)
            {
                Icon[i].spriteName = _icon[i];
                string arrStr = prefix + _iconNum[i];
                IconNum[i].text = arrStr;
            }
            StartToDisappear();
            MsgBoxMainObj.SetActive(true);
        }

        public void Disappear()
        {
            MsgBoxMainObj.SetActive(false);
        }

        public void ToDisappear(int _time)
        {
            if (isKeepTime(MsgBoxMainObj, _time))
            {
                Disappear();
            }
        }

        /// <summary>
        /// Resets the slots only when both slot arrays have the same length.
        /// </summary>
        private void Clear()
        {
            if (Icon.Length != IconNum.Length)
                return;
            for (int i = 0; i < Icon.Length; ++i)
            {
                Icon[i].spriteName = string.Empty;
                IconNum[i].text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Box for a hidden level: reward slots, a time label, and a fight button.
    /// </summary>
    [System.Serializable]
    public class MsgBoxC_HideLevel : MsgBoxF
    {
        public UISprite[] Icon;
        public UILabel[] IconNum;
        public UILabel Time;
        public UIButtonMessage FightBtn;
        public UIButtonMessage CloseBtn;

        /// <summary>
        /// Fills slots like the reward box, then sets the time label and the fight button. It
        /// starts no countdown, so the box stays open until DisappearHideLevel or the next show
        /// call.
        /// </summary>
        public void Set(string[] _icon, int[] _iconNum, string _time, GameObject _funcTarget, string _funcName)
        {
            string prefix = "x";
            Clear();
            if (_icon.Length != _iconNum.Length)
                return;
            for (int i = 0; i < _icon.Length; ++i)
            {
                Icon[i].spriteName = _icon[i];
                string arrStr = prefix + _iconNum[i];
                IconNum[i].text = arrStr;
            }
            Time.text = _time.ToString();
            SetButtonMsg(FightBtn, _funcTarget, _funcName);
            MsgBoxMainObj.SetActive(true);
            Debug.Log("msgbox hidelevel set");
        }

        public void Disappear()
        {
            MsgBoxMainObj.SetActive(false);
            Debug.Log("msgbox hidelevel disappear");
        }

        /// <summary>
        /// Resets each slot to the default icon at 210×210 scale and clears its count.
        /// </summary>
        private void Clear()
        {
            if (Icon.Length != IconNum.Length)
                return;
            for (int i = 0; i < Icon.Length; ++i)
            {
                Icon[i].spriteName = IconDefault;
                Icon[i].gameObject.transform.localScale = new Vector3(210, 210, 1);
                IconNum[i].text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Box for level details, with fight and mop-up buttons and three reward slots.
    /// </summary>
    [System.Serializable]
    public class MsgBoxC_LevelInfo : MsgBoxF
    {
        public UILabel JQ;
        public UILabel m_ulLeftTimes;
        public UILabel Content;
        public UISprite[] Icon;
        public UISprite[] background;
        public UIButtonMessage MopUpBtn;
        public UIButtonMessage FightBtn;

        /// <summary>
        /// Reads exactly three entries of list, _icon, Icon and background. A list value of 0 hides
        /// that slot and its background, and 1 to 4 pick the background ICON_01 to ICON_04. Any
        /// other nonzero value shows the slot with its previous background sprite. Example: list
        /// {2,0,4} shows slots 0 and 2 on ICON_02 and ICON_04 and hides slot 1. When _icon is null,
        /// no slot is touched.
        /// </summary>
        public void Set(int[] list, string[] _icon, int _jq, string _content, GameObject _tar, string _Fight_funcName,string _MopUp_funcName,int _leftTimes)
        {
            Clear();
            JQ.text = _jq.ToString();
            Content.text = _content;
            m_ulLeftTimes.text = _leftTimes.ToString();

            if (_icon != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (list[i] == 0)
                    {
                        Icon[i].gameObject.SetActive(false);
                        background[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        Icon[i].spriteName = _icon[i];
                        
                        Icon[i].gameObject.SetActive(true);
                        background[i].gameObject.SetActive(true);
                        
                        switch (list[i])
                        {
                            case 0: background[i].spriteName = "xioyudouicon_01"; break;
                            case 1: background[i].spriteName = "ICON_01"; break;
                            case 2: background[i].spriteName = "ICON_02"; break;
                            case 3: background[i].spriteName = "ICON_03"; break;
                            case 4: background[i].spriteName = "ICON_04"; break;
                            default: break;
                        }
                    }
                }
            }
            // Both buttons call the same target, each with its own function name.
            SetButtonMsg(FightBtn, _tar, _Fight_funcName);
            SetButtonMsg(MopUpBtn, _tar, _MopUp_funcName);

            MsgBoxMainObj.SetActive(true);
        }

        public void Disappear()
        {
            MsgBoxMainObj.SetActive(false);
        }

        /// <summary>
        /// Resets the JQ and content labels and sets the icons to the default at 104×104 scale; the
        /// remaining-times label is not reset here.
        /// </summary>
        public void Clear()
        {
            JQ.text = string.Empty;
            Content.text = string.Empty;
            for (int i = 0; i < Icon.Length; ++i)
            {
                Icon[i].spriteName = IconDefault;
                Icon[i].gameObject.transform.localScale = new Vector3(104, 104, 1);
            }
        }
    }
    #endregion
    public MsgBoxC_HideLevel HideLevelMsgBox;
    public MsgBoxC_Reward RewardMsgBox;
    public MsgBoxC_Tips BuyMsgBox;
    public MsgBoxC_Tips ErrorMsgBox;
    public MsgBoxC_Tips HZMsgBox;
    public MsgBoxC_Tips GiftMsgBox;
    public MsgBoxC_Tips UseMsgBox;
    public MsgBoxC_Tips SureMsgBox;
    public MsgBoxC_Tips ConnectNetMsgBox;
    public MsgBoxC_LevelInfo LevelInfoMsgBox;

    public GameObject GameMainObj;

    /// <summary>
    /// -1 until OnLevelWasLoaded first records a level index.
    /// </summary>
    private int mSceneName_ = -1;
    private int mSceneName { 
        get
        {
            return mSceneName_;
        }
        set
        {
            // Boxes close only when the level index changes; the first load counts as a change
            // from -1.
            if (value != mSceneName_)
            {
                if (MsgBoxIsActive()) SetMessageBoxActive(false);
                mSceneName_ = value;
            }
        }
    }
    void OnLevelWasLoaded(int _level)
    {
        mSceneName = _level;
    }

    void Awake()
    {
        // Keeps the controller across scene loads and starts with every box hidden.
        GameObject.DontDestroyOnLoad(gameObject);
        SetMessageBoxActive(false);
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Hides all boxes before filling the level-info box.
    /// </summary>
    public void ShowMessageBoxInGate(int[] list,string[] _icon, int nStrength, string strInfo, GameObject Tar, string strFun,string strFun1,int leftTimes)
    {
        ExitClick();
        LevelInfoMsgBox.Set(list,_icon, nStrength, strInfo, Tar, strFun,strFun1,leftTimes);
    }

    /// <summary>
    /// No target or function is passed, so the button falls back to ExitClick.
    /// </summary>
    public void ShowMessageBox(MessageBoxEnum nType, string strInfo)
    {
        ShowMessageBox(nType, strInfo, null, null);
    }

    public void ShowMessageBox(MessageBoxEnum nType, string strInfo, GameObject Tar, string strFun)
    {
        // Hides every box first, so only the chosen one shows. Type_Achievement reuses
        // ErrorMsgBox, and a type with no case leaves all boxes hidden.
        ExitClick();
        string strFunExitClick = "ExitClick";
        switch (nType)
        {
            case MessageBoxEnum.Type_Buy:
                if (Tar == null || string.IsNullOrEmpty(strFun)) BuyMsgBox.Set(strInfo, null, gameObject, strFunExitClick);
                else BuyMsgBox.Set(strInfo, null, Tar, strFun);
                break;
            case MessageBoxEnum.Type_Error:
                if (Tar == null || string.IsNullOrEmpty(strFun)) ErrorMsgBox.Set(strInfo, null, gameObject, strFunExitClick);
                else ErrorMsgBox.Set(strInfo, null, Tar, strFun);
                break;
			case MessageBoxEnum.Type_Sure:
                if (Tar == null || string.IsNullOrEmpty(strFun)) SureMsgBox.Set(strInfo, null, gameObject, strFunExitClick);
                else SureMsgBox.Set(strInfo, null, Tar, strFun);
				break;
            case MessageBoxEnum.Type_Use:
                if (Tar == null || string.IsNullOrEmpty(strFun)) UseMsgBox.Set(strInfo, null, gameObject, strFunExitClick);
                else UseMsgBox.Set(strInfo, null, Tar, strFun);
                break;
            case MessageBoxEnum.Type_Achievement:
                if (Tar == null || string.IsNullOrEmpty(strFun)) ErrorMsgBox.Set(strInfo, null, gameObject, strFunExitClick);
                else ErrorMsgBox.Set(strInfo, null, Tar, strFun);
                break;
            case MessageBoxEnum.Type_ConNet:
                if (Tar == null || string.IsNullOrEmpty(strFun)) ConnectNetMsgBox.Set(strInfo, null, gameObject, strFunExitClick);
                else ConnectNetMsgBox.Set(strInfo, null, Tar, strFun);
                break;

            default: break;
        }
    }

    /// <summary>
    /// Only Type_HZ shows a box; any other type just hides everything. Its two buttons are wired
    /// through the array form, so it has no auto-hide.
    /// </summary>
    public void ShowMessageBox(MessageBoxEnum _Type, string _strInfo, GameObject _tar0, string _strFun0, GameObject _tar1, string _strFun1)
    {
        ExitClick();
        if (_Type == MessageBoxEnum.Type_HZ)
        {
            GameObject[] tarObjArr = { _tar0, _tar1 };
            string[] funArr = { _strFun0, _strFun1 };
            HZMsgBox.Set(_strInfo, null, tarObjArr, funArr);
        }
    }

    /// <summary>
    /// The reward and hide-level boxes open without first hiding the others.
    /// </summary>
    public void ShowReward(string[] _icon, int[] _iconNum)
    {
        RewardMsgBox.Set(_icon, _iconNum);
    }

    /// <summary>
    /// Hides the reward box, then every box.
    /// </summary>
    public void DisappearReward()
    {
        RewardMsgBox.Disappear();
        SetMessageBoxActive(false);
    }

    public void ShowHideLevel(string[] _icon, int[] _iconNum, string _time, GameObject _funcTarget, string _funcName)
    {
        HideLevelMsgBox.Set(_icon, _iconNum, _time, _funcTarget, _funcName);
    }

    public void DisappearHideLevel()
    {
        HideLevelMsgBox.Disappear();
        SetMessageBoxActive(false);
    }

    /// <summary>
    /// Sets every box root to the same state, so true opens all ten at once. The controller object
    /// is then kept active so that Update keeps running.
    /// </summary>
    public void CloseAllBox(bool _b)
    {
        HideLevelMsgBox.MsgBoxMainObj.SetActive(_b);
        RewardMsgBox.MsgBoxMainObj.SetActive(_b);
        BuyMsgBox.MsgBoxMainObj.SetActive(_b);
        ErrorMsgBox.MsgBoxMainObj.SetActive(_b);
        HZMsgBox.MsgBoxMainObj.SetActive(_b);
        GiftMsgBox.MsgBoxMainObj.SetActive(_b);
        UseMsgBox.MsgBoxMainObj.SetActive(_b);
		SureMsgBox.MsgBoxMainObj.SetActive(_b);
        LevelInfoMsgBox.MsgBoxMainObj.SetActive(_b);
        ConnectNetMsgBox.MsgBoxMainObj.SetActive(_b);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Checks nine boxes; ConnectNetMsgBox is not among them.
    /// </summary>
    public bool MsgBoxIsActive()
    {
        if (HideLevelMsgBox.MsgBoxMainObj.activeSelf
            || RewardMsgBox.MsgBoxMainObj.activeSelf
            || BuyMsgBox.MsgBoxMainObj.activeSelf
            || ErrorMsgBox.MsgBoxMainObj.activeSelf
            || HZMsgBox.MsgBoxMainObj.activeSelf
            || GiftMsgBox.MsgBoxMainObj.activeSelf
            || UseMsgBox.MsgBoxMainObj.activeSelf
            || SureMsgBox.MsgBoxMainObj.activeSelf
            || LevelInfoMsgBox.MsgBoxMainObj.activeSelf)
            return true;
        return false;
    }

    public void SetMessageBoxActive(bool bAct)
    {
        CloseAllBox(bAct);
    }

    public void ExitClick()
    {
        SetMessageBoxActive(false);
    }

    void Update()
    {
        // Only these two boxes are polled, each with a two-second wait. The other single-button
        // boxes also start a countdown but stay open.
        ErrorMsgBox.ToDisappear(2);
        RewardMsgBox.ToDisappear(2);
    }
}
