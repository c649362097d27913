/*
 * Runs a step-by-step tutorial that walks the player through the game's scenes, with the current
 * step number saved in PlayerPrefs under "sequence" and the on/off flag under "XinShouYinDao".
 * StateNewcomer is re-run when a level loads, after a timed retry, or when a highlighted control
 * that carries an added Press component fires; it runs the step saved in PlayerPrefs. A step acts
 * only if the loaded scene matches that step. When it acts, it disables the colliders of every
 * other object tagged "Buttons", places a bouncing arrow beside the target, shows a dialog with
 * the step's message, and advances the counter before saving it. At most one arrow and one dialog
 * exist at a time, because AddArrows and AddDialog each destroy the previous instance first. On
 * start, an unfinished tutorial is rolled back to a checkpoint, and CloseWizard or the dialog's
 * skip button restores every collider and clears the flag.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
public class XinShouYinDao : MonoBehaviour
{
    /// <summary>
    /// Working copy of the saved step number: loaded from PlayerPrefs at the top of each
    /// StateNewcomer run and written back at its end, so edits made elsewhere only stick if that
    /// method saves afterwards.
    /// </summary>
    public int sequence;
    /// <summary>
    /// Prefabs cloned for the guide arrow and the message dialog; AddArrows and AddDialog use them.
    /// </summary>
    public GameObject arrows, dialog;
    /// <summary>
    /// The live arrow and dialog clones; each Add method replaces these, so only the newest of each
    /// stays on screen.
    /// </summary>
    private GameObject cArrows, cDialog;
    private HinfoLvUpControl hinfoLv;
    private CommonData com_data;
    private LoadData loadData;
    /// <summary>
    /// Scene names compared against Application.loadedLevelName to decide whether the saved step
    /// belongs to the scene now open; ScenesName fills them in.
    /// </summary>
    string zhuye, fb, hinfo, gate, battle, fightBalance, hupgrade, hupgrade2, herolvup, hdeploy, beibao, ronglian, battlebefore;
    public string juexing;
    /// <summary>
    /// Completion flags set by DisplayBossMessage once gate positions 0–7, 0–11 or 0–13 (skipping
    /// 10) are complete; they are only ever set to true and never cleared, so they last for the
    /// life of this component.
    /// </summary>
    private bool can_8, can_14, can_12;
    /// <summary>
    /// The scene names must be filled in before any step runs. If the tutorial is still active, the
    /// saved step is rolled back to its checkpoint, but Start itself does not run a step.
    /// </summary>
    private void Start()
    {
        ScenesName();
        loadData = GetComponent<LoadData>();
        // The flag is compared as the string "true", so any other value, including a missing key,
        // counts as off.
        if (PlayerPrefs.GetString("XinShouYinDao") == "true")
        {
            WizardInitialize();
        }
    }
    private void ScenesName()
    {
        zhuye = "zhuye"; hinfo = "Hinfo"; fb = "fb"; gate = "Gate"; battle = "Battle"; battlebefore = "battlebefore";
        fightBalance = "FightBalance"; hupgrade = "Hupgrade2"; hupgrade2 = "Hupgrade2"; herolvup = "herolvup"; hdeploy = "Hdeploy"; beibao = "beibao"; ronglian = "Ronglian";
        juexing = "Juexing";
    }
    /// <summary>
    /// Run all State New comer
    /// </summary>
    public IEnumerator StateNewcomer()
    {
        // A zero-second wait still suspends until a later frame. As a result, a StartCoroutine
        // call that starts this method returns before any step runs, and a run that restarts
        // itself from inside the switch can save the new step before the restarted run reads it.
        yield return new WaitForSeconds(0f);
        if (PlayerPrefs.GetString("XinShouYinDao") == "true")
        {
            // Re-read from PlayerPrefs rather than trusting the field, so a retry or a button
            // press always resumes from the last saved step.
            sequence = PlayerPrefs.GetInt("sequence");
            // Each case guards on the scene name; in the wrong scene nothing happens and the same
            // number is saved back, so the step waits for the next scene load or trigger. Numbers
            // with no case, such as 42 and 53, fall to default and stall the tutorial there.
            switch (sequence)
            {
                // Step 0 on the home scene: only the object named "1" keeps its collider, and the
                // arrow sits 200 units above the target's "Face" child and bounces 100 units down
                // and back.
                case 0:
                    if (Application.loadedLevelName == zhuye)
                    {
                        EnabledButtons("Buttons", "1");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Homepage/TopPanel/1"), "Face", new Vector3(0, 200, 0),
                                      new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao0].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 1:
                    if (Application.loadedLevelName == hinfo)
                    {
                        EnabledButtons("Buttons", "0");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/UItexture/Panel/Hinfo/GridePanel/Grid/0"), "Sprite (tuodongtiao)",
                        new Vector3(-300, 0, 0), new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao1].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 2:
                    if (Application.loadedLevelName == zhuye)
                    {
                        EnabledButtons("Buttons", "2");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Homepage/TopPanel/2"), "Face", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao2].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 3:
                    if (Application.loadedLevelName == hinfo)
                    {
                        // The first child of the hero grid is used whatever it is named, so the
                        // grid must already have at least one child when this runs or GetChild
                        // throws.
                        GameObject grid = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/yingxiongzhuye/Hinduiyuan/GridePanel/Grid");
                        Transform cParent = grid.transform.GetChild(0);
                        string cName = cParent.name;
                        // Besides enabling the checkbox under that child, this attaches a Press
                        // component that calls StateNewcomer again on click. The next step
                        // therefore runs inside the same scene instead of waiting for a level
                        // load.
                        EnabledButtonsMessage("Buttons", "Checkbox", cName, MessageSwitch.On, Press.Trigger.OnClick);
                        AddArrows(cParent.gameObject, "Checkbox", new Vector3(-300, 0, 0),
                        new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao3].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 4:
                    if (Application.loadedLevelName == hinfo)
                    {
                        EnabledButtons("Buttons", "Button_sure");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/yingxiongzhuye/Hinduiyuan/TopPanel"), "Button_sure", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao4].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 5:
                    if (Application.loadedLevelName == zhuye)
                    {
                        EnabledButtons("Buttons", "Button_FB");
                        AddArrows(GameObject.Find("DontDestory/UI_Button/Buttons_Camera/Anchor/Buttons/Button_FB"), "Background_1",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao5].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 6:
                    if (Application.loadedLevelName == fb)
                    {                        
                        // The dungeon list may not be built yet when the scene loads; until its
                        // first entry exists, this re-runs the step every 0.5 s without advancing.
                        if (GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Fb/fubenxuanze/GridePanel/Grid/0"))
                        {
                            EnabledButtons("Buttons", "0");
                            AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Fb/fubenxuanze/GridePanel/Grid/0"), "Sprite (longwang)",
                        new Vector3(-300, 0, 0), new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                            AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao6].Content, 0, 0);
                            sequence++;
                        }
                        else
                        {
                            StartCoroutine(StartOverTime(0.5f));
                        }
                    }
                    break;
                case 7:
                    if (Application.loadedLevelName == gate)
                    {
                        if (GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Gate/60000/Guanka/2/0/OB"))
                        {
                            // Only the stage button named "0" under a parent named "2" is enabled,
                            // and pressing it (OnPress, not click) re-runs the tutorial for step
                            // 8.
                            EnabledButtonsMessage("Buttons", "0","2", MessageSwitch.On, Press.Trigger.OnPress);
                            AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Gate/60000/Guanka/2/0/OB"), "Sprite(dikuang)", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                            AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao7].Content, 0, 30);
                            sequence++;
                        }
                        else
                        {
                            StartCoroutine(StartOverTime(.5f));
                        }
                    }
                    break;
                case 8:
                    if (Application.loadedLevelName == gate)
                    {
                        // An empty name enables nothing, so every tagged object with a collider is
                        // disabled while the stage description is highlighted.
                        EnabledButtons("Buttons", string.Empty);
                        AddArrows(GameObject.Find("Messagebox/guankashuoming"), "Sprite (biaotiditu)", new Vector3(-300, 0, 0),
                        new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao8].Content, 0, 52);
                        // The arrow shrinks to nothing after 2.5 s; then the 3-second timer
                        // re-runs StateNewcomer, by which time step 9 has been saved, so step 9
                        // follows without any input.
                        iTween.ScaleTo(cArrows, iTween.Hash("delay", 2.5f
                            , "time", 0.5f
                            , "scale", Vector3.zero));
                        StartCoroutine(StartOverTime(3));
                        sequence++;
                    }
                    break;
                case 9:
                    if (Application.loadedLevelName == gate)
                    {
                        EnabledButtons("Buttons", "Button_zhandou");
                        AddArrows(GameObject.Find("Messagebox/guankashuoming"), "Button_zhandou", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao9].Content, 0, 52);
                        sequence++;
                    }
                    break;
                case 10:
                    if (Application.loadedLevelName == battlebefore)
                    {
                        // Restores the three buttons of the stage message box before locking the
                        // rest. The "Card" and "Sort" tagged objects are then all disabled through
                        // their empty-name calls.
                        CancelMessageBox();
                        // A null parent name makes EnabledButtonsMessage match on the name
                        // "Button2" alone.
                        EnabledButtonsMessage("Buttons", "Button2", null, MessageSwitch.On, Press.Trigger.OnClick);
                        EnabledButtons("Card", string.Empty);
                        EnabledButtons("Sort", string.Empty);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao10].Content, 0, 0);
                        // The extra -5000 on z in the offset pushes this arrow far toward the
                        // camera compared with the others.
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/battlebf/juanzhou"), "Button2", new Vector3(0, 200, -5000),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        sequence++;
                    }
                    break;
                case 11:
                    if (Application.loadedLevelName == battlebefore)
                    {
                        EnabledButtons("Buttons", "Button_jinruzhandou");                        
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao11].Content, 0, 20);                        
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/battlebf"), "Button_jinruzhandou", new Vector3(0, 200, 0),
                                        new Vector3(0, -100, 0), Quaternion.identity);
                        sequence++;
                    }
                    break;
                case 12:
                    if (Application.loadedLevelName == fightBalance)
                    {
                        EnabledButtons("Buttons", "zhandoujiesuan");
                        // Only a dialog is shown here; AddArrows is not called, so no new arrow is
                        // placed for this step.
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao12].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 13:
                    if (Application.loadedLevelName == gate)
                    {
                        EnabledButtons("Buttons", "Button_HomePage");
                        AddArrows(GameObject.Find("DontDestory/UI_Button/Buttons_Camera/Anchor/Buttons/Button_HomePage"), "Background_1", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao13].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 14:
                    if (Application.loadedLevelName == zhuye)
                    {
                        EnabledButtons("Buttons", "3");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Homepage/TopPanel/3"), "Face",
                            new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao14].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 15:
                    if (Application.loadedLevelName == hinfo)
                    {
                        EnabledButtonsMessage("Buttons", "Checkbox", "2", MessageSwitch.On, Press.Trigger.OnClick);
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/yingxiongzhuye/Hinduiyuan/GridePanel/Grid/2"), "Checkbox", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao15].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 16:
                    if (Application.loadedLevelName == hinfo)
                    {
                        EnabledButtons("Buttons", "Button_sure");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/yingxiongzhuye/Hinduiyuan/TopPanel"), "Button_sure", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao16].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 17:
                    if (Application.loadedLevelName == zhuye)
                    {
                        EnabledButtons("Buttons", "Button_FB");
                        AddArrows(GameObject.Find("DontDestory/UI_Button/Buttons_Camera/Anchor/Buttons/Button_FB"), "Background_1",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao17].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 18:
                    if (Application.loadedLevelName == fb)
                    {                       
                        if (GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Fb/fubenxuanze/GridePanel/Grid/0"))
                        {
                            // The arrow from the previous step is removed before the new one is
                            // placed; AddArrows also does this itself.
                            DestroyArrows();
                            EnabledButtons("Buttons", "0");
                            AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Fb/fubenxuanze/GridePanel/Grid/0"), "Sprite (longwang)",
                        new Vector3(-300, 0, 0), new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                            AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao18].Content, 0, 0);
                            sequence++;
                        }
                        else
                        {
                            StartCoroutine(StartOverTime(0.5f));
                        }
                    }
                    break;
                case 19:
                    if (Application.loadedLevelName == gate)
                    {
                        if (GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Gate/60000/Guanka/2/1/OB"))
                        {
                            DestroyArrows();
                        EnabledButtonsMessage("Buttons", "1", "2", MessageSwitch.On, Press.Trigger.OnPress);
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Gate/60000/Guanka/2/1/OB"), "Sprite(dikuang)", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao19].Content, 0, 0);
                        sequence++;
                    }
                    else
                    {
                        StartCoroutine(StartOverTime(0.5f));
                    }
                    }
                    break;
                case 20:
                    if (Application.loadedLevelName == gate)
                    {
                        EnabledButtons("Buttons", "Button_zhandou");
                        AddArrows(GameObject.Find("Messagebox/guankashuoming"), "Button_zhandou", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao20].Content, 0, 52);
                        sequence++;
                    }
                    break;
                case 21:
                    if (Application.loadedLevelName == battlebefore)
                    {                        
                        CancelMessageBox();
                        // Unlike the plain variant, this keeps Button1, Button2 and Button3
                        // clickable alongside the fight button.
                        battlebeforeEnabledButtons("Buttons", "Button_jinruzhandou");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/battlebf"), "Button_jinruzhandou", new Vector3(0, 200, 0),
                                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao21].Content, 0, 52);
                        // Re-enables Button1–3 again after the arrow and dialog are added.
                        UlockBattleBeforeButton();
                        sequence++;
                    }
                    break;
                case 22:
                    if (Application.loadedLevelName == fightBalance)
                    {
                        EnabledButtons("Buttons", "zhandoujiesuan");
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao22].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 23:
                    if (Application.loadedLevelName == gate)
                    {
                        if (GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Gate/60000/Guanka/2/2/OB"))
                        {
                            EnabledButtonsMessage("Buttons", "2", "2", MessageSwitch.On, Press.Trigger.OnPress);
                            AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Gate/60000/Guanka/2/2/OB"), "Sprite(dikuang)",
                                new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                            AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao23].Content, 0, 0);
                            sequence++;
                        }
                        else
                        {
                            StartCoroutine(StartOverTime(0.5f));
                        }
                    }
                    break;
                case 24:
                    if (Application.loadedLevelName == gate)
                    {
                        EnabledButtons("Buttons", "Button_zhandou");
                        AddArrows(GameObject.Find("Messagebox/guankashuoming"), "Button_zhandou", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao24].Content, 0, 52);
                        sequence++;
                    }
                    break;
                case 25:
                    if (Application.loadedLevelName == battlebefore)
                    {
                        CancelMessageBox();
                        battlebeforeEnabledButtons("Buttons", "Button_jinruzhandou");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/battlebf"), "Button_jinruzhandou", new Vector3(0, 200, 0),
                                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao25].Content, 0, 52);
                        UlockBattleBeforeButton();
                        sequence++;
                    }
                    break;
                case 26:
                    if (Application.loadedLevelName == fightBalance)
                    {
                        EnabledButtons("Buttons", "Button_HomePage");
                        UlockBattleBeforeButton();
                        AddArrows(GameObject.Find("DontDestory/UI_Button/Buttons_Camera/Anchor/Buttons/Button_HomePage"), "Background_1", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao26].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 27:
                    if (Application.loadedLevelName == zhuye)
                    {
                        EnabledButtons("Buttons", "Button_lvup");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Homepage/TopPanel/Button_lvup"), "Background",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao27].Content, 0, 30);
                        sequence++;
                    }
                    break;
                case 28:
                    if (Application.loadedLevelName == hupgrade)
                    {
                        // No collider filtering at this step, so colliders stay as the previous
                        // step left them.
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/herolvup/kapai"), "Sprite_kapai",
                        new Vector3(-300, 0, 0), new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao28].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 29:
                    if (Application.loadedLevelName == hinfo)
                    {
                        EnabledButtons("Buttons", "0");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/UItexture/Panel/Hinfo/GridePanel/Grid/0"), "Sprite (tuodongtiao)",
                        new Vector3(-300, 0, 0), new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao29].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 30:
                    if (Application.loadedLevelName == hupgrade)
                    {
                        EnabledButtons("Buttons", "touxiang1");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/herolvup/touxiang1"), "Sprite (yxdiwen)", new Vector3(-300, 0, 0),
                        new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao30].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 31:
                    if (Application.loadedLevelName == beibao)
                    {
                        // Waits 0.3 s before reading the bag's card grid, whose first child must
                        // exist by then or GetChild throws.
                        yield return new WaitForSeconds(0.3f);
                        GameObject grid = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Bag/Card/GridePanel/Grid");
                        Transform cParent = grid.transform.GetChild(0);
                        string cName = cParent.name;
                        EnabledButtonsMessage("Buttons", "Checkbox", cName, MessageSwitch.On, Press.Trigger.OnClick);
                        AddArrows(cParent.gameObject, "Checkbox", new Vector3(-300, 0, 0),
                        new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao31].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 32:
                    if (Application.loadedLevelName == beibao)
                    {
                        EnabledButtons("Buttons", "Button_queding");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Bag/TopPanel"), "Button_queding",
                            new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao32].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 33:
                    if (Application.loadedLevelName == hupgrade)
                    {
                        // The level-up button is matched by its parent's name, the same "herolvup"
                        // text held in the scene-name fields.
                        EnabledButtonsMessage("Buttons", "Button_shengji", herolvup, MessageSwitch.On, Press.Trigger.OnPress);
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/herolvup/Button_shengji"), "Sprite (fh1)",
                            new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao33].Content, 0, 30);
                        sequence++;
                    }
                    break;
                case 34:
                    if (Application.loadedLevelName == hupgrade)
                    {
                        EnabledButtons("Buttons", "Button_FB");
                        // Re-enables every collider and removes the arrow and dialog without
                        // clearing the tutorial flag, and this happens after Button_FB was singled
                        // out just before. The dialog and arrow added next then appear over a
                        // fully unlocked screen.
                        CleraWizard();
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao34].Content, 0, 0);
                        AddArrows(GameObject.Find("DontDestory/UI_Button/Buttons_Camera/Anchor/Buttons/Button_FB"), "Background_1",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        // The arrow toward the dungeon button disappears after 2 s while the step
                        // still advances.
                        StartCoroutine(DestroyArrowsLater(2f));
                        sequence++;
                    }
                    break;
                case 35:
                    if (Application.loadedLevelName == gate)
                    {

                        // Step 35 moves on only once gate positions 0–7 are all complete. Until
                        // then the step stays at 35, DisplayBossMessage may show a hint, and each
                        // later gate load checks again.
                        DisplayBossMessage();
                        // On success the new step is saved and a fresh run started; because that
                        // run first yields, this run reaches the final save with the same value
                        // before step 36 executes.
                        if (can_8)
                        {
                            sequence++;
                            PlayerPrefs.SetInt("sequence", sequence);
                            StartCoroutine(StateNewcomer());
                        }
                    }
                    break;
                case 36:
                    if (Application.loadedLevelName == gate)
                    {
                        if (GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Gate/60000/Guanka/1/8/OB"))
                        {
                            EnabledButtonsMessage("Buttons", "8", "1", MessageSwitch.On, Press.Trigger.OnPress);
                            AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Gate/60000/Guanka/1/8/OB"), "Sprite(dikuang)",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                            // Any hint dialog this creates is replaced right away, because
                            // AddDialog destroys the current dialog first.
                            DisplayBossMessage();
                            AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao35].Content, 0, 52);
                            // Scrolls the gate panel with ID 60000 to a y of -4000 so the
                            // highlighted stage is in view.
                            SpringPlans(60000, -4000);
                            sequence++;
                        }
                        else
                        {
                            StartCoroutine(StartOverTime(0.5f));
                        }
                    }
                    break;
                case 37:
                    if (Application.loadedLevelName == gate)
                    {
                        // No dialog call here, so the previous step's dialog text stays visible.
                        EnabledButtons("Buttons", "Button_zhandou");
                        AddArrows(GameObject.Find("Messagebox/guankashuoming"), "Button_zhandou", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        sequence++;
                    }
                    break;
                case 38:
                    if (Application.loadedLevelName == battlebefore)
                    {
                        battlebeforeEnabledButtons("Buttons", "Button_jinruzhandou");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/battlebf"), "Button_jinruzhandou", new Vector3(0, 200, 0),
                                        new Vector3(0, -100, 0), Quaternion.identity);
                        UlockBattleBeforeButton();
                        sequence++;                        
                    }
                    break;
                case 39:
                    if (Application.loadedLevelName == fightBalance)
                    {
                        CancelMessageBox();
                        EnabledButtons("Buttons", "Button_HomePage");
                        AddArrows(GameObject.Find("DontDestory/UI_Button/Buttons_Camera/Anchor/Buttons/Button_HomePage"), "Background_1", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao36].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 40:
                    if (Application.loadedLevelName == zhuye)
                    {
                        EnabledButtons("Buttons", "Button_hero");                        
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Homepage/TopPanel/Button_hero"), "Background",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao37].Content, 0, 30);
                        sequence++;
                    }
                    break;
                case 41:
                    if (Application.loadedLevelName == beibao)
                    {
                        GameObject grid = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Bag/Card/GridePanel/Grid");
                        Transform cParent = grid.transform.GetChild(0);
                        string cName = cParent.name;
                        EnabledButtons("Buttons", cParent.gameObject.name);
                        AddArrows(cParent.gameObject, "Sprite (tuodongtiao)", new Vector3(-300, 0, 0),
                        new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao28].Content, 0, 0);
                        // No case exists for 42, so this jumps by two to reach step 43.
                        sequence += 2;
                    }
                    break;
                //State 43
                case 43:
                    if (Application.loadedLevelName == hdeploy)
                    {
                        // The weapon button lives under "Anchor/Hdeploy", not "PanelXMB", so the
                        // path differs from the other scenes.
                        EnabledButtons("Buttons", "Button_wuqi");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/Hdeploy/Hero/Hdeploy/Button_wuqi"), "Background", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao39].Content, 0, 30);
                        sequence++;
                    }
                    break;
                case 44:
                    if (Application.loadedLevelName == beibao)
                    {
                        GameObject grid = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Bag/Equipment/GridePanel/Grid");
                        Transform cParent = grid.transform.GetChild(0);
                        string cName = cParent.name;
                        EnabledButtons("Buttons", cName);
                        // The arrow starts 200 units to the left and bounces a further 100 left,
                        // unlike the usual 300-left, 100-right pattern.
                        AddArrows(cParent.gameObject, "Sprite (tuodongtiao)", new Vector3(-200, 0, 0),
                        new Vector3(-100, 0, 0), Quaternion.Euler(0, 0, 90));
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao40].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 45:
                    if (Application.loadedLevelName == hdeploy)
                    {
                        EnabledButtons("Buttons", "Button_FB");
                        AddArrows(GameObject.Find("DontDestory/UI_Button/Buttons_Camera/Anchor/Buttons/Button_FB"), "Background_1",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao41].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 46:
                    if (Application.loadedLevelName == fb)
                    {
                        if (GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Fb/fubenxuanze/GridePanel/Grid/0"))
                        {                            
                            EnabledButtons("Buttons", "0");
                            AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Fb/fubenxuanze/GridePanel/Grid/0"), "Sprite (longwang)",
                        new Vector3(-300, 0, 0), new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                            AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao42].Content, 0, 0);
                            sequence++;
                        }
                        else
                        {
                            StartCoroutine(StartOverTime(0.5f));
                        }
                    }
                    break;
                case 47:
                    if (Application.loadedLevelName == gate)
                    {
                        if (GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Gate/60000/Guanka/1/8/OB"))
                        {                            
                            EnabledButtonsMessage("Buttons", "8", "1", MessageSwitch.On, Press.Trigger.OnPress);
                            AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Gate/60000/Guanka/1/8/OB"), "Sprite(dikuang)",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                            AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao43].Content, 0, 0);
                            SpringPlans(60000, -3700);
                            sequence++;
                        }
                        else
                        {
                            StartCoroutine(StartOverTime(0.5f));
                        }
                    }
                    break;
                case 48:
                    if (Application.loadedLevelName == gate)
                    {
                        EnabledButtons("Buttons", "Button_zhandou");
                        AddArrows(GameObject.Find("Messagebox/guankashuoming"), "Button_zhandou", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        sequence++;
                    }
                    break;
                case 49:
                    if (Application.loadedLevelName == battlebefore)
                    {
                        CancelMessageBox();
                        battlebeforeEnabledButtons("Buttons", "Button_jinruzhandou");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/battlebf"), "Button_jinruzhandou", new Vector3(-300, 0, 0),
                            new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                        UlockBattleBeforeButton();
                        sequence++;
                    }
                    break;
                case 50:
                    if (Application.loadedLevelName == gate)
                    {
                        // This step waits on a flag kept by LoadData. While it is false the hint
                        // dialog is shown again on each gate load; once it is true the step
                        // advances and restarts itself, as in step 35.
                        if (loadData.DuMuQiao)
                        {
                            sequence++;
                            PlayerPrefs.SetInt("sequence", sequence);
                            StartCoroutine(StateNewcomer());
                        }
                        else
                        {
                            AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao66].Content, 0, 52);
                        }
                    }
                    break;
                case 51:
                    if (Application.loadedLevelName == gate)
                    {
                        EnabledButtons("Buttons", "Button_HomePage");
                        AddArrows(GameObject.Find("DontDestory/UI_Button/Buttons_Camera/Anchor/Buttons/Button_HomePage"), "Background_1",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao46].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 52:
                    if (Application.loadedLevelName == zhuye)
                    {
                        EnabledButtons("Buttons", "Button_hero");                        
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Homepage/TopPanel/Button_hero"), "Sprite (hero)",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao47].Content, 0, 52);
                        // The double increment lands on 54, since there is no case 53.
                        sequence++;
                        sequence++;
                    }
                    break;
                case 54:
                    if (Application.loadedLevelName == beibao)
                    {
                        GameObject grid = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Bag/Card/GridePanel/Grid");
                        Transform cParent = null;
                        // Unity defers Destroy until the end of the frame, so the child count and
                        // indices stay stable while this loop removes cards.
                        for (int i = 0; i < grid.transform.GetChildCount(); i++)
                        {
                            Transform cItem = grid.transform.GetChild(i);
                            try
                            {
                                // Keeps only cards whose "Face" sprite is "kapai_002" and whose
                                // level label reads "5". Any other card is destroyed, and the grid
                                // is asked to reposition.
                                if (cItem.FindChild("Face").GetComponent<UISprite>().spriteName != "kapai_002" || cItem.FindChild("Label(LV)").GetComponent<UILabel>().text != "5")
                                {
                                    Destroy(cItem.gameObject);
                                    grid.GetComponent<UIGrid>().Reposition();
                                    grid.GetComponent<UIGrid>().repositionNow = true;
                                }
                                else if (cParent == null)
                                {
                                    cParent = cItem;
                                }
                            }
                            catch
                            {
                                // If a card lacks either child, the lookup throws; the card is
                                // then logged and kept, not destroyed or chosen.
                                Debug.Log("Find Tangsheng Error!!!!!!");
                            }

                        }
                        // The first surviving match becomes the target. With none, the step jumps
                        // to 69, skipping the rest of the card tutorial.
                        if (cParent != null)
                        {
                            EnabledButtons("Buttons", cParent.name);
                            AddArrows(cParent.gameObject, "Sprite (tuodongtiao)", new Vector3(-300, 0, 0),
                            new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                            AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao59].Content, 0, 0);
                            sequence++;
                            grid.GetComponent<UIGrid>().repositionNow = true;
                        }
                        else
                        {
                            sequence = 69;
                        }
                    }
                    break;
                case 55:
                    if (Application.loadedLevelName == hdeploy)
                    {
                        EnabledButtons("Buttons", "Button_czjn");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/Hdeploy/Hero/Hdeploy/Button_czjn"), "Sprite (czjn)",
                            new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao50].Content, 0, 30);
                        sequence++;
                    }
                    break;
                //Juexing 
                case 56:
                    if (Application.loadedLevelName == juexing)
                    {
                        // The guide targets "Sprite_skill1" under a parent named "skill2", and the
                        // arrow is attached to that same "skill2" object.
                        EnabledButtonsMessage("Buttons", "Sprite_skill1", "skill2", MessageSwitch.On, Press.Trigger.OnPress);
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/juexing/jinengjuexing/Hdeploy/skill2"), "Sprite_skill1", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao51].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 57:
                    if (Application.loadedLevelName == juexing)
                    {
                        EnabledButtons("Buttons", "kapai");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/juexing/Jiemiantu/kapai"), "Sprite_biankuang", new Vector3(0, 200, 0),
                        new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao52].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 58:
                    if (Application.loadedLevelName == beibao)
                    {
                        GameObject grid = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Bag/Card/GridePanel/Grid");
                        Transform cParent = grid.transform.GetChild(0);
                        string cName = cParent.name;
                        EnabledButtons("Buttons", cName);
                        AddArrows(cParent.gameObject, "Sprite (tuodongtiao)", new Vector3(-300, 0, 0),
                        new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao53].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 59:
                    if (Application.loadedLevelName == juexing)
                    {
                        EnabledButtonsMessage("Buttons", "Button_czjn", "Jiemiantu", MessageSwitch.On, Press.Trigger.OnClick);
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/juexing/Jiemiantu/Button_czjn"), "Sprite (czjn)",
                            new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao54].Content, 0, 52);
                        sequence++;
                    }
                    break;
                case 60:
                    if (Application.loadedLevelName == juexing)
                    {
                        EnabledButtons("Buttons", "Button_HomePage");
                        AddArrows(GameObject.Find("DontDestory/UI_Button/Buttons_Camera/Anchor/Buttons/Button_HomePage"), "Background_1",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao55].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 61:
                    if (Application.loadedLevelName == zhuye)
                    {
                        EnabledButtons("Buttons", "Button_ronglian");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Homepage/TopPanel/Button_ronglian"), "Sprite (ronglian)",

                            new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao56].Content, 0, 52);
                        sequence++;
                    }
                    break;
                case 62:
                    if (Application.loadedLevelName == ronglian)
                    {
                        EnabledButtonsMessage("Buttons", "Button_shengxing", ronglian, MessageSwitch.On, Press.Trigger.OnClick);
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/ronglian/Ronglian/Button_shengxing"), "Sprite (shengxing)",
                             new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao57].Content, 0, 52);
                        sequence++;
                    }
                    break;
                case 63:
                    if (Application.loadedLevelName == ronglian)
                    {
                        EnabledButtons("Buttons", "kapai");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/shengxing/shengxingChild/kapai"), "Sprite_kapai",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao58].Content, 0, 52);
                        sequence++;
                    }
                    break;
                case 64:
                    if (Application.loadedLevelName == hinfo)
                    {
                        GameObject grid = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/UItexture/Panel/Hinfo/GridePanel/Grid");

                        Transform cParent = null;
                        // This loop stops one short of the child count, so the grid's last child
                        // is never checked or removed; otherwise the filter matches the bag
                        // version but reads "Sprite_touxiang" and "Label_lv".
                        for (int i = 0; i < grid.transform.GetChildCount() - 1; i++)
                        {
                            Transform cItem = grid.transform.GetChild(i);
                            try
                            {
                                if (cItem.FindChild("Sprite_touxiang").GetComponent<UISprite>().spriteName != "kapai_002" || cItem.FindChild("Label_lv").GetComponent<UILabel>().text != "5")
                                {
                                    Destroy(cItem.gameObject);
                                    grid.GetComponent<UIGrid>().Reposition();
                                }
                                else if (cParent == null)
                                {
                                    cParent = cItem;
                                }
                            }
                            catch
                            {
                                Debug.Log("Find Tangsheng Error!!!!!!");
                            }

                        }
                        if (cParent != null)
                        {
                            EnabledButtons("Buttons", cParent.name);
                            AddArrows(cParent.gameObject, "Sprite (tuodongtiao)", new Vector3(-300, 0, 0),
                            new Vector3(100, 0, 0), Quaternion.Euler(0, 0, 90));
                            AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao59].Content, 0, 0);
                            sequence++;
                            grid.GetComponent<UIGrid>().repositionNow = true;
                        }
                        else
                        {
                            sequence = 69;
                        }
                    }
                    break;
                case 65:
                    if (Application.loadedLevelName == ronglian)
                    {
                        EnabledButtons("Buttons", "Button_hero");
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/shengxing/shengxingChild/U1/Button_hero"), "Background",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao60].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 66:
                    if (Application.loadedLevelName == beibao)
                    {
                        GameObject grid = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Bag/daoju/GridePanel/Grid");
                        Transform cParent = grid.transform.GetChild(0);
                        string cName = cParent.name;
                        // Only the arrow and dialog are set; colliders keep whatever state the
                        // previous step left.
                        AddArrows(cParent.gameObject, "Sprite (tuodongtiao)", new Vector3(-200, 0, 0),
                        new Vector3(-100, 0, 0), Quaternion.Euler(0, 0, 90));
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao61].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 67:
                    if (Application.loadedLevelName == ronglian)
                    {
                        // The target is matched by name and by a parent named "shengxingChild",
                        // and it re-runs the tutorial on click.
                        EnabledButtonsMessage("Buttons", "Button_shengxing", "shengxingChild", MessageSwitch.On, Press.Trigger.OnClick);
                        AddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/shengxing/shengxingChild"),
                        "Button_shengxing", new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao62].Content, 0, 30);
                        sequence++;
                    }
                    break;
                case 68:
                    if (Application.loadedLevelName == ronglian)
                    {
                        EnabledButtons("Buttons", "Button_HomePage");
                        AddArrows(GameObject.Find("DontDestory/UI_Button/Buttons_Camera/Anchor/Buttons/Button_HomePage"), "Background_1",
                        new Vector3(0, 200, 0), new Vector3(0, -100, 0), Quaternion.identity);
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao63].Content, 0, 0);
                        sequence++;
                    }
                    break;
                case 69:
                    if (Application.loadedLevelName == zhuye)
                    {
                        DestroyArrows();
                        AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao64].Content, 0, 0);
                        sequence++;
                    }
                    break;               
                case 70:
                    // The last step has no scene guard: whichever scene is open, it removes the
                    // arrow and shuts the tutorial, clearing the saved flag.
                    DestroyArrows(); CloseWizard();
                    break;
                default:
                    break;
            }
            // Runs for every step, even when the scene did not match, so the saved value always
            // equals the field after a run.
            PlayerPrefs.SetInt("sequence", sequence);
        }
    }

    /// <summary>
    /// Enableds the buttons.
    /// </summary>
    /// <param name="Tag">Tag.</param>
    /// <param name="EnableButtonName">Enable button name.</param>
    private void EnabledButtons(string Tag, string EnableButtonName)
    {
        // An empty tag array simply does nothing. Every tagged object must have a parent and a
        // grandparent, because the check below reads both.
        GameObject[] cButton = GameObject.FindGameObjectsWithTag(Tag);
        foreach (GameObject cItem in cButton)
        {

            // The named object's collider is enabled, and other objects with a collider are
            // disabled. Objects without one are skipped, which also skips the grandparent check
            // below.
            if (cItem.name == EnableButtonName)
            {
                cItem.GetComponent<BoxCollider>().enabled = true;
            }
            else if (cItem.GetComponent<BoxCollider>())
            {
                cItem.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                continue;
            }
            // Anything whose grandparent is named "xuanze" ends up disabled, even the named
            // target.
            if (cItem.transform.parent.parent.name == "xuanze")
            {
                cItem.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {

            }
        }
    }
    /// <summary>
    /// Same filtering as EnabledButtons, but Button1–3 also stay enabled and there is no "xuanze"
    /// rule.
    /// </summary>
    private void battlebeforeEnabledButtons(string Tag, string EnableButtonName)
    {
        GameObject[] cButton = GameObject.FindGameObjectsWithTag(Tag);
        foreach (GameObject cItem in cButton)
        {

            // Matching objects are assumed to have a BoxCollider; if one lacks it, GetComponent
            // returns null and the enable throws.
            if (cItem.name == EnableButtonName || cItem.name == "Button1" || cItem.name == "Button2" || cItem.name == "Button3")
            {
                cItem.GetComponent<BoxCollider>().enabled = true;
            }
            else if (cItem.GetComponent<BoxCollider>())
            {
                cItem.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                continue;
            }
        }
    }
    private void EnabledButtonsMessage(string Tag, string EnableButtonName, string ParentName, MessageSwitch message, Press.Trigger trigger)
    {
        GameObject[] cButton = GameObject.FindGameObjectsWithTag(Tag);
        foreach (GameObject cItem in cButton)
        {

            // With a parent name given, a target must match both its own name and its direct
            // parent's name. This lets one of several same-named checkboxes in a grid be picked.
            if (ParentName != null)
            {
                if (cItem.name == EnableButtonName && cItem.transform.parent.name == ParentName)
                {
                    cItem.GetComponent<BoxCollider>().enabled = true;
                    if (message == MessageSwitch.On)
                    {
                        // The added Press component calls StateNewcomer on the object named
                        // "DontDestory" when the chosen trigger fires. This is how in-scene steps
                        // advance, and each call adds another Press.
                        Press p = cItem.AddComponent<Press>();
                        p.target = GameObject.Find("DontDestory");
                        p.functionName = "StateNewcomer";
                        p.trigger = trigger;
                    }
                }
                else if (cItem.GetComponent<BoxCollider>())
                {
                    cItem.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    // An object with no BoxCollider ends the whole scan, so objects later in the
                    // array keep their current collider state.
                    break;
                }
                if (cItem.transform.parent.parent.name == "xuanze")
                {
                    cItem.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {

                }
            }
            else
            {
                // With no parent name only the object name is matched, and the same early exit on
                // a colliderless object applies.
                if (cItem.name == EnableButtonName)
                {
                    cItem.GetComponent<BoxCollider>().enabled = true;
                    if (message == MessageSwitch.On)
                    {
                        Press p = cItem.AddComponent<Press>();
                        p.target = GameObject.Find("DontDestory");
                        p.functionName = "StateNewcomer";
                        p.trigger = trigger;
                    }
                }
                else if (cItem.GetComponent<BoxCollider>() != null)
                {
                    cItem.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Adds the arrows.
    /// </summary>
    /// <param name="Parent">Parent.</param>
    /// <param name="Target">Target.</param>
    /// <param name="Position">Position.</param>
    /// <param name="MovePosition">Move position.</param>
    /// <param name="Rotation">Rotation.</param>
    private void AddArrows(GameObject Parent, string Target, Vector3 Position, Vector3 MovePosition, Quaternion Rotation)
    {
        // Any previous arrow is removed first, so at most one exists.
        DestroyArrows();
        cArrows = Instantiate(arrows) as GameObject;
        // Target must name a direct child of Parent; if it is missing, parentTransform is null and
        // the position line below throws.
        Transform parentTransform = Parent.transform.FindChild(Target);
        cArrows.name = arrows.name;
        // The target's local x and y are used as a world position, z is forced to -500, and the
        // offset is added. For example, a child at local (40, -10) with offset (0, 200, 0) puts
        // the arrow at (40, 190, -500).
        cArrows.transform.position = new Vector3(parentTransform.localPosition.x, parentTransform.localPosition.y, -500) + Position;
        // Assigning transform.parent keeps the world position just set, so the arrow does not jump
        // when attached.
        cArrows.transform.parent = Parent.transform;
        cArrows.transform.localScale = Vector3.one;
        // Pops in from zero scale over half a second.
        iTween.ScaleFrom(cArrows, Vector3.zero, 0.5f);
        cArrows.transform.localRotation = Rotation;
        // A ping-pong tween moves between the starting position and that position plus
        // MovePosition. With the example above and (0, -100, 0), it bounces between y 190 and y
        // 90.
        TweenPosition moveArrows = cArrows.AddComponent<TweenPosition>();
        moveArrows.method = UITweener.Method.EaseInOut;
        moveArrows.style = UITweener.Style.PingPong;
        moveArrows.from = cArrows.transform.position;
        moveArrows.to = cArrows.transform.position + MovePosition;
    }
    /// <summary>
    /// Adds the dialog.
    /// </summary>
    /// <param name="writing">Writing.</param>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    private void AddDialog(string writing, int x, int y)
    {
        DestroyDialog();
        // Both coordinates are scaled by 10000 to match the tiny scale UIStretch gives the group.
        // Only y is used afterwards, since the dialog's x is fixed at -10000.
        x *= 10000;
        y *= 10000;
        cDialog = Instantiate(dialog) as GameObject;
        cDialog.name = dialog.name;
        GameObject dialogGroup = new GameObject();
        // A new "DialogGroup" is created under the UI anchor on every call; DestroyDialog removes
        // only the dialog inside it.
        dialogGroup.transform.parent = GameObject.Find("UI Root (2D)/Camera/Anchor").transform;
        dialogGroup.transform.localPosition = Vector3.zero;
        dialogGroup.name = "DialogGroup";
        // Stretches the group on both axes to a small fraction of the UI camera's view, which is
        // why the dialog's local offsets run into the hundreds of thousands.
        UIStretch uiStretch = dialogGroup.AddComponent<UIStretch>();
        uiStretch.style = UIStretch.Style.Both;
        uiStretch.relativeSize.x = 0.0016f;
        uiStretch.relativeSize.y = 0.0011f;
        uiStretch.uiCamera = GameObject.Find("UI Root (2D)/Camera").camera;
        cDialog.transform.parent = dialogGroup.transform;
        // Vertical placement is y·10000 − 200000: y 0 gives -200000, y 30 gives 100000, and y 52
        // gives 320000.
        cDialog.transform.localPosition = new Vector3(-10000, y - 200000, -500);
        DialogText(writing);
        // The dialog prefab must have a "Button_skip" child with a UIButtonMessage; pressing it
        // ends the whole tutorial through CloseWizard.
        UIButtonMessage buttonMessage = cDialog.transform.FindChild("Button_skip").GetComponent<UIButtonMessage>();
        buttonMessage.target = this.gameObject;
        buttonMessage.functionName = "CloseWizard";

    }
    /// <summary>
    /// Dialogs the text.
    /// </summary>
    /// <param name="writing">Writing.</param>
    private void DialogText(string writing)
    {
        cDialog.transform.FindChild("Lbl_neirong").GetComponent<UILabel>().text = writing;
        // Text is revealed 20 characters per second, so a 60-character message takes about 3 s to
        // appear.
        cDialog.transform.FindChild("Lbl_neirong").gameObject.AddComponent<TypewriterEffect>().charsPerSecond = 20;
    }
    /// <summary>
    /// Starts the over time.
    /// </summary>
    /// <returns>The over time.</returns>
    /// <param name="time">Time.</param>
    private IEnumerator StartOverTime(float time)
    {
        // Delays a retry of the same step, used while a scene's UI is still being built, or to
        // chain into the next step.
        yield return new WaitForSeconds(time);
        StartCoroutine(StateNewcomer());
    }
    /// <summary>
    /// Unity calls this after each level load, and every saved step gets its chance to run here.
    /// </summary>
    private void OnLevelWasLoaded()
    {
        StartCoroutine(StateNewcomer());
    }
    /// <summary>
    /// Destroies the arrows.
    /// </summary>
    private void DestroyArrows()
    {
        // Destroying a null or already destroyed arrow is harmless, so this can be called at any
        // time.
        Destroy(cArrows);
    }
    /// <summary>
    /// Removes the arrow that is current after the delay, which may be a newer one than when this
    /// coroutine started.
    /// </summary>
    private IEnumerator DestroyArrowsLater(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(cArrows);
    }
    /// <summary>
    /// Destroies the dialog.
    /// </summary>
    private void DestroyDialog()
    {
        Destroy(cDialog);
    }

    /// <summary>
    /// Displas the boss message.
    /// </summary>
    void DisplayBossMessage()
    {
        // The LoadData and CommonData components are looked up on this same object, and the gate
        // controller on "MessageMain". Without the gate object, its controller or LoadData, the
        // method returns without changing anything.
        LoadData cLoadData = this.GetComponent<LoadData>();
        GameObject mGate = GameObject.Find("MessageMain");
        CommonData com_Data = this.GetComponent<CommonData>();
        GateControl GateControl = mGate != null ? mGate.GetComponent<GateControl>() : null;
        FBData cFbData = new FBData();

        if (mGate == null || GateControl == null || cLoadData == null)
        {
            return;
        }

        if (com_Data != null)
        {
            cLoadData.GetFB(com_Data.GetCurFBID(), out cFbData);
            // Only gate 60000 is checked; any other current dungeon leaves the flags and dialog as
            // they are.
            if (cFbData.nFBID == 60000)
            {
                bool b8_Com = true;
                // Stops at the first incomplete position among 0–7; can_8 becomes true only if all
                // eight are complete.
                for (int PosIndex = 0; PosIndex < 8; PosIndex++)
                {
                    if (GateControl.IsComplete(PosIndex)) continue;

                    b8_Com = false;
                    break;
                }
                if (b8_Com)
                {
                    can_8 = true;
                }
                // This loop runs all twelve positions without breaking, giving the same
                // all-or-nothing result as the others.
                bool b12_Com = true;
                for (int PosIndex = 0; PosIndex < 12; PosIndex++)
                {
                    if (GateControl.IsComplete(PosIndex)) continue;

                    b12_Com = false;
                }
                if (b12_Com)
                {
                    can_12 = true;
                }

                // Position 10 is skipped, so can_14 needs 0–9, 11, 12 and 13 complete.
                bool b14_Com = true;
                for (int PosIndex = 0; PosIndex < 14; PosIndex++)
                {
                    if (PosIndex == 10) continue;
                    if (GateControl.IsComplete(PosIndex)) continue;

                    b14_Com = false;
                    break;
                }
                if (b14_Com)
                {
                    can_14 = true;
                }

                // When not all of 0–7 are done, the first incomplete position from 4 to 7 picks
                // the hint's scroll target. For example, with 0–4 complete and 5 not, it scrolls
                // to -3000. If only positions 0–3 are incomplete, no hint appears.
                if (!b8_Com)
                {
                    for (int PosIndex = 4; PosIndex < 8; PosIndex++)
                    {
                        if (!GateControl.IsComplete(PosIndex))
                        {
                            switch (PosIndex)
                            {
                                case 4:
                                    AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao65].Content, 0, 55);
                                    SpringPlans(60000, -3200);
                                    break;
                                case 5:
                                    AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao65].Content, 0, 55);
                                    SpringPlans(60000, -3000);
                                    break;
                                case 6:
                                    AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao65].Content, 0, 55);
                                    SpringPlans(60000, -3700);
                                    break;
                                case 7:
                                    AddDialog(loadData.MsgBoxInfoList[MsgBoxInfo.XinShouYinDao65].Content, 0, 55);
                                    SpringPlans(60000, -3900);
                                    break;
                                default:
                                    break;

                            }
                            // Returns after the first incomplete position, so only one hint is
                            // shown.
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scrolls the gate panel for the given ID toward a vertical offset with NGUI's SpringPanel.
    /// The component is added if absent and reused otherwise, and it keeps its current x and z
    /// target.
    /// </summary>
    private void SpringPlans(int guankaID, int Yoffect)
    {
        GameObject mGuankaGO = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Gate/" + guankaID.ToString());
        // The gate object must exist at that path, or mGuankaGO is null and GetComponent throws.
        SpringPanel mSpringPanel = mGuankaGO.GetComponent<SpringPanel>();
        if (mSpringPanel == null)
        {
            mSpringPanel = mGuankaGO.AddComponent<SpringPanel>();
        }
        mSpringPanel.target.y = Yoffect;
        mSpringPanel.strength = 5.0f;
    }
    /// <summary>
    /// Closes the wizard.
    /// </summary>
    public void CloseWizard()
    {
        // Every "Buttons" object that has a collider is re-enabled; any exception is swallowed so
        // the cleanup goes on.
        try
        {
            GameObject[] cButton = GameObject.FindGameObjectsWithTag("Buttons");
            if (cButton != null)
            {
                foreach (GameObject cItem in cButton)
                {
                    if (cItem.GetComponent<BoxCollider>())
                        cItem.GetComponent<BoxCollider>().enabled = true;
                }
            }

        }
        catch (Exception)
        {
        }
        // "Sort" and "Card" objects are assumed to have colliders. If one lacks it, the exception
        // ends that loop, so later objects with that tag stay disabled.
        try
        {
            GameObject[] cSort = GameObject.FindGameObjectsWithTag("Sort");
            if (cSort != null)
            {
                foreach (GameObject cItem in cSort)
                {
                    cItem.GetComponent<BoxCollider>().enabled = true;
                }
            }

        }
        catch (Exception)
        {
        }
        try
        {
            GameObject[] cCard = GameObject.FindGameObjectsWithTag("Card");
            if (cCard != null)
            {
                foreach (GameObject cItem in cCard)
                {
                    cItem.GetComponent<BoxCollider>().enabled = true;
                }
            }

        }
        catch (Exception)
        {
        }
        // CancelMessageBox needs the "Messagebox" object in the scene, and it runs before the flag
        // is cleared below.
        DestroyArrows(); DestroyDialog(); CancelMessageBox();
        // Clearing the flag stops every later StateNewcomer run and the rollback in Start; the
        // saved step number itself is kept.
        PlayerPrefs.SetString("XinShouYinDao", "false");
    }
    /// <summary>
    /// Cleras the wizard.
    /// </summary>
    private void CleraWizard()
    {
        // Performs the same collider and arrow/dialog cleanup as CloseWizard but leaves the flag
        // on, so the tutorial continues at its next step.
        try
        {
            GameObject[] cButton = GameObject.FindGameObjectsWithTag("Buttons");
            if (cButton != null)
            {
                foreach (GameObject cItem in cButton)
                {
                    if (cItem.GetComponent<BoxCollider>())
                        cItem.GetComponent<BoxCollider>().enabled = true;
                }
            }

        }
        catch (Exception)
        {
        }
        try
        {
            GameObject[] cSort = GameObject.FindGameObjectsWithTag("Sort");
            if (cSort != null)
            {
                foreach (GameObject cItem in cSort)
                {
                    cItem.GetComponent<BoxCollider>().enabled = true;
                }
            }

        }
        catch (Exception)
        {
        }
        try
        {
            GameObject[] cCard = GameObject.FindGameObjectsWithTag("Card");
            if (cCard != null)
            {
                foreach (GameObject cItem in cCard)
                {
                    cItem.GetComponent<BoxCollider>().enabled = true;
                }
            }

        }
        catch (Exception)
        {
        }
        DestroyArrows(); DestroyDialog(); CancelMessageBox();
    }
    /// <summary>
    /// News the wizard.
    /// </summary>
    public void NewWizard()
    {
        // Turns the tutorial on and starts it from step 0; the first step runs on the next level
        // load or call to StateNewcomer.
        PlayerPrefs.SetString("XinShouYinDao", "true");
        PlayerPrefs.SetInt("sequence", 0);
    }
    /// <summary>
    /// Wizards the initialize.
    /// </summary>
    public void WizardInitialize()
    {
        // Rolls an unfinished step back to the start of its block, so a restart never resumes
        // mid-sequence. For example, a saved 23 becomes 14, and a saved 45 becomes 40.
        switch (PlayerPrefs.GetInt("sequence"))
        {
            // Checkpoints are 0, 2, 5, 14, 27, 40, 52 and 61; 70 and anything above are left as
            // they are.
            case 0:
            case 1:
            case 2:
                PlayerPrefs.SetInt("sequence", 0);
                break;
            case 3:
            case 4:
                PlayerPrefs.SetInt("sequence", 2);
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
                PlayerPrefs.SetInt("sequence", 5);
                break;
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
                PlayerPrefs.SetInt("sequence", 14);
                break;
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 33:
            case 34:
            case 35:
            case 36:
            case 37:
            case 38:
            case 39:
            case 40:
                PlayerPrefs.SetInt("sequence", 27);
                break;
            case 41:
            case 42:
            case 43:
            case 44:
            case 45:
            case 46:
            case 47:
            case 48:
            case 49:
            case 50:
            case 51:
            case 52:
                PlayerPrefs.SetInt("sequence", 40);
                break;
            case 53:
            case 54:
            case 55:
            case 56:
            case 57:
            case 58:
            case 59:
            case 60:
            case 61:
                PlayerPrefs.SetInt("sequence", 52);
                break;
            case 62:
            case 63:
            case 64:
            case 65:
            case 66:
            case 67:
            case 68:
            case 69:
                PlayerPrefs.SetInt("sequence", 61);
                break;
            case 70:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Picks the grid child with the highest local y, starting from child 0, and enables only
    /// "Button_hero" under that child, with a click that re-runs the tutorial.
    /// </summary>
    private IEnumerator Fix36()
    {
        yield return new WaitForSeconds(0.0f);
        EnabledButtons("Buttons", string.Empty);
        GameObject grid = GameObject.Find("UI Root (2D)Camera/Anchor/PanelXMB/CardItems/GridePanel/Grid");
        int number = grid.transform.GetChildCount();
        string topName = grid.transform.GetChild(0).name;
        // With an empty grid, GetChild(0) throws before the loop, so at least one card is needed.
        float maxY = grid.transform.GetChild(0).localPosition.y;
        for (int i = 0; i < number; i++)
        {
            float y = grid.transform.GetChild(i).localPosition.y;
            if (maxY < y)
            {
                topName = grid.transform.GetChild(i).name;
                maxY = y;
            }
        }
        // Every other tagged object was already disabled by the empty-name call at the start.
        EnabledButtonsMessage("Buttons", "Button_hero", topName, MessageSwitch.On, Press.Trigger.OnClick);
    }
    /// <summary>
    /// After a short wait this branches on the hero card count: with none, the step skips six ahead
    /// and the wizard closes; otherwise it advances by one. Neither branch saves the result to
    /// PlayerPrefs.
    /// </summary>
    IEnumerator Fix37()
    {
        yield return new WaitForSeconds(0.1f);
        // hinfoLv must have been assigned before this runs.
        if (hinfoLv.allHinfoCards.Count == 0)
        {
            sequence += 6;
            CloseWizard();
        }
        else
        {
            sequence++;
        }
    }
    /// <summary>
    /// Ulocks the battle before button.
    /// </summary>
    private void UlockBattleBeforeButton()
    {
        // Only re-enables Button1–3 and disables nothing, so it is used after the filtering calls
        // to add those three back.
        GameObject[] cButton = GameObject.FindGameObjectsWithTag("Buttons");
        foreach (GameObject cItem in cButton)
        {
            if (cItem.name == "Button1" || cItem.name == "Button2" || cItem.name == "Button3")
            {
                cItem.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }
    /// <summary>
    /// Re-enables the buttons of the stage message box.
    /// </summary>
    private void CancelMessageBox()
    {
        // Expects "Messagebox" with a "guankashuoming" child holding the close, sweep and fight
        // buttons, each with a BoxCollider; any missing piece makes this throw.
        GameObject messageBox = GameObject.Find("Messagebox");
        Transform messageParent = messageBox.transform.FindChild("guankashuoming");
        Transform messageClose = messageParent.FindChild("Button_guanbi");
        Transform messageSweep = messageParent.FindChild("Button_saodang");
        Transform messageFight = messageParent.FindChild("Button_zhandou");
        messageClose.GetComponent<BoxCollider>().enabled = true;
        messageSweep.GetComponent<BoxCollider>().enabled = true;
        messageFight.GetComponent<BoxCollider>().enabled = true;
    }
    /// <summary>
    /// On makes EnabledButtonsMessage attach a Press that re-runs the tutorial; Off only enables
    /// the collider.
    /// </summary>
    private enum MessageSwitch
    {
        On, Off
    }
}
