/*
 * Pulses an object's scale around its size at Awake once Animate is called. It can stop itself
 * after m_maxAnimationTime seconds, which restores the original scale.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour
{
    Vector3 m_originalScale;
    public float m_frecuency = 1.1f;
    public float m_fScaleChangeMin = -0.3f;

    public bool m_bAnimated = false;

    public float m_maxAnimationTime = 0f;//When 0, doesn't stop 
    float m_fAnimationTime = 0f;
    
    public float m_fScaleChangeMax = 0f;

    // Use this for initialization
    void Awake()
    {
        m_originalScale = transform.localScale;
        m_fAnimationTime = 0f;
    }

    /// <summary>
    /// NaN defaults mean "keep the current value", so callers can override any subset of range and
    /// period. The elapsed timer is not reset here.
    /// </summary>
    public void Animate(
        float _fScaleChangeMin = float.NaN, 
        float _fScaleChangeMax = float.NaN, 
        float _frecuency = float.NaN)
    {
        m_bAnimated = true;

        if (float.IsNaN(_fScaleChangeMin) == false)
        {
            m_fScaleChangeMin = _fScaleChangeMin;
        }

        if (float.IsNaN(_fScaleChangeMax) == false)
        {
            m_fScaleChangeMax = _fScaleChangeMax;
        }

        if (float.IsNaN(_frecuency) == false)
        {
            m_frecuency = _frecuency;
        }
    }

    public void StopAnimation()
    {
        m_bAnimated = false;
        m_fAnimationTime = 0f;
        transform.localScale = m_originalScale;
    }

    // Update is called once per frame
    public void Update()
    {
        if (m_bAnimated == false)
        {
            return;
        }

        float cos = (Time.time % m_frecuency) / m_frecuency;
        cos = (Mathf.Sin(cos * 2 * 3.1416f) + 1) * 0.5f;
        // Offset factor between min and max. With min -0.3 and max 0, the object swings between
        // 70% and 100% of its original size.
        cos = Mathf.Lerp(m_fScaleChangeMin, m_fScaleChangeMax, cos);
        transform.localScale = m_originalScale + m_originalScale * cos;

        // The duration limit applies only when it is nonzero, and time accrues only while
        // animating.
        if (m_maxAnimationTime != 0)
        {
            m_fAnimationTime += Time.deltaTime;
            if (m_fAnimationTime > m_maxAnimationTime)
            {
                StopAnimation();
            }
        }
    }

}
