/*
 * Each frame, this hides any of the four frame objects whose paired sprite shows
 * "zhuangbeisuodiwen". It never shows them again, so a frame stays hidden even after its sprite
 * changes back.
 */
using UnityEngine;

public class MsgWuPing : MonoBehaviour
{
    public GameObject wuPingkuang1;
    public GameObject wuPingkuang2;
    public GameObject wuPingkuang3;
    public GameObject wuPingkuang4;
 
    public UISprite wuPing1;
    public UISprite wuPing2;
    public UISprite wuPing3;
    public UISprite wuPing4;
    void Start()
    {

    }
    void Update()
    {
        if (wuPing1.spriteName == "zhuangbeisuodiwen")
        {
            wuPingkuang1.SetActive(false);
        }
        if (wuPing2.spriteName == "zhuangbeisuodiwen")
        {
            wuPingkuang2.SetActive(false);
        }
        if (wuPing3.spriteName == "zhuangbeisuodiwen")
        {
            wuPingkuang3.SetActive(false);
        }
        if (wuPing4.spriteName == "zhuangbeisuodiwen")
        {
            wuPingkuang4.SetActive(false);
        }
    }
}
