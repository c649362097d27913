/*
 * Holds one card slot's icon sprite, frame sprite and bag index (default -1).
 */
using UnityEngine;

public class HifoCard : MonoBehaviour {
    public UISprite m_usIcon;
    public UISprite m_usKuang;
    public int m_nBagIndex = -1;
}
