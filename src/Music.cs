/*
 * Switches between the ListMusic objects named "MainMusic" and "BattleMusic" according to the
 * loaded scene, and turns every entry off while the PlayerPrefs key "music_stop" is 1. Update
 * checks each frame and reapplies only when the scene name differs from the last one handled.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using System;


public class Music : MonoBehaviour
{
	//两层根据设置控制播放暂停，主界面和战斗界面，需反映出来
    private SystemSetting sys_set;
    /// <summary>
    /// Name of the scene whose music was last applied.
    /// </summary>
    private string strLevelName;
    public List<GameObject> ListMusic = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        foreach (GameObject gx in ListMusic)
        {
            if (gx.transform.name == "MainMusic")
            {
                // GetInt returns 0 for a key that was never set, so main music is on by default.
                if (PlayerPrefs.GetInt("music_stop") == 1)
                {
                    gx.SetActive(false);
                }
                else
                {
                    gx.SetActive(true);
                }
            }
            else
            {
                gx.SetActive(false);
            }
        }

        strLevelName = Application.loadedLevelName;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("music_stop") == 1)
        {
            foreach (GameObject gx in ListMusic)
            {
                gx.SetActive(false);
            }

            // Clearing the name makes the next frame after unmuting see a difference and switch
            // the music back on.
            strLevelName = String.Empty;
            return;
        }

        if (Application.loadedLevelName != strLevelName)
        {
            switch (Application.loadedLevelName)
            {
                // "Fight" and "Battle" play BattleMusic, and any other scene plays MainMusic.
                case "Fight":
                case "Battle":
                    foreach (GameObject gx in ListMusic)
                    {
                        if (gx.transform.name == "BattleMusic")
                        {
                            gx.SetActive(true);
                        }
                        else
                        {
                            gx.SetActive(false);
                        }
                    }
                    break;

                default:
                    foreach (GameObject gx in ListMusic)
                    {
                        if (gx.transform.name == "MainMusic")
                        {
                            gx.SetActive(true);
                        }
                        else
                        {
                            gx.SetActive(false);
                        }
                    }

                    break;
            }

            strLevelName = Application.loadedLevelName;
        }
    }
}
