/*
 * Plays the animation delayTime after the object is enabled, then deactivates the object once
 * playback stops; re-enabling restarts the cycle.
 */
using UnityEngine;

public class AnimationController : CmnBase
{



    public float delayTime;

    private float m_beginTime;
    private float m_animTime;
    private bool m_isBegin;

    // 有効化
    void OnEnable()
    {
        m_isBegin    = false;
        m_beginTime  = Time.realtimeSinceStartup + delayTime;
        m_animTime   = Time.realtimeSinceStartup;

        if (animation.isPlaying)
        {
            animation.Stop();
        }
    }
    // それぞれのFrame時に呼ばれる。
    void Update()
    {
        if (!m_isBegin)
        {
            // 時間を進める
            m_animTime += Time.deltaTime;
            // The delay counts Time.deltaTime, so timeScale stretches it: delayTime 0.5 plays
            // after 0.5 s of scaled time, while zero or negative plays on the first Update.
            if (m_animTime >= m_beginTime)
            {
                // 始める
                m_isBegin = true;
                animation.Play();
            }
        }

        if (m_isBegin && !animation.isPlaying)
        {
            this.gameObject.SetActive(false);
        }
    }
}
