/*
 * Moves an effect object toward a target transform each frame and destroys it half a second after
 * Start.
 */
using UnityEngine;
using System.Collections;

public class EffectLottery : MonoBehaviour
{
    public Transform m_trTarget;                //卡牌存储背包
    Vector3 m_vStartPosition;                   //开始位置
    void Start()
    {
        m_vStartPosition = transform.position;
        StartCoroutine(DestroyEffect());
    }
    void Update()
    {
        if (m_trTarget)
        {
            // The lerp factor is recomputed from the current frame time rather than accumulated,
            // so the position depends only on frame length: at 60 fps, t is about 0.17, placing
            // the object about a sixth of the way from the start.
            this.transform.position = Vector3.Lerp(m_vStartPosition, m_trTarget.position, Time.deltaTime * 10);
        }
    }

    IEnumerator DestroyEffect()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);
    }

    public void SetTarget(Transform _target)
    {
        m_trTarget = _target;
    }
}
