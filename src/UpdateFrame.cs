/*
 * Caps the frame rate at FPS in Awake and shows a measured frame rate on m_Text, refreshed every
 * half second. The object survives scene loads so the display persists.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateFrame : MonoBehaviour
{
    public Text m_Text;
    public int FPS = 30;

    const float fpsMeasurePeriod = 0.5f;
    private int m_FpsAccumulator = 0;
    private float m_FpsNextPeriod = 0;
    private int m_CurrentFps;
    const string display = "{0} FPS";

    void Awake()
    {
        Application.targetFrameRate = FPS;
        m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
        // Counts the frames and shows the rate once every measuring period.
        m_FpsAccumulator++;
        if (Time.realtimeSinceStartup > m_FpsNextPeriod)
        {
            // The int count is divided as a float and truncated; example: 31 frames in 0.5 s shows
            // 62.
            m_CurrentFps = (int)(m_FpsAccumulator / fpsMeasurePeriod);
            m_FpsAccumulator = 0;
            // Advancing from the previous deadline rather than the current time keeps the periods
            // evenly spaced.
            m_FpsNextPeriod += fpsMeasurePeriod;
            m_Text.text = string.Format(display, m_CurrentFps);
        }
    }
}
