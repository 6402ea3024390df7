/*
 * Wraps Unity's Debug.Log and Debug.LogError in static methods, each with a fixed placeholder text
 * for calls made without an argument.
 */
using UnityEngine;


public class GameLog : MonoBehaviour
{
 
      
    /// <summary>
    /// 输出黑色文字
    /// </summary>
    public static void _Log(string Text ="@@@@@@@@@@@")
    {
        Debug.Log(Text);
    }
    /// <summary>
    /// 输出红色文字
    /// </summary>
    public static void _LogError(string Text= "!!!!!!!!!!!!!!!!!!!")
    {
        Debug.LogError(Text);
    }

}
