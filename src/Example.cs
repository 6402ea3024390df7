/*
 * Counts detected beats in index and, for each spectrum array received, draws one debug line per
 * band, from the x axis up to that band's value.
 */
using UnityEngine;

public class Example : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    //得到节拍 然后就处理任何你节拍独有的东西（比如每当节拍的时候增加一个方块之类）
    int index = 0;
    void onOnbeatDetected()
    {
        index++;
    }
    //当检测到了相应的波形数据大小，将处理任何你节拍独有的东西（比如每当节拍的时候增加一个方块之类）
    void onSpectrum(float[] spectrum)
    {
        for (int i = 0; i < spectrum.Length; i++)
        {
            Vector3 initPos = new Vector3(i, 0, 0);
            Vector3 targetPos = new Vector3(i, spectrum[i], 0);
            Debug.DrawLine(initPos, targetPos);
        }
    }
}
