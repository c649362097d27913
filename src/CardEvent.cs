/*
 * When ShowSelect runs, it passes true to the linked PumpCard's MakeCardCanPump.
 */
using UnityEngine;

public class CardEvent : MonoBehaviour
{
    public PumpCard m_pumpCard;

    private void ShowSelect()
    {
        m_pumpCard.MakeCardCanPump(true);
    }
}
