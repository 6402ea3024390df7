/*
 * Spreads numbered child markers evenly along one axis between two values.
 */
using UnityEngine;
using System.Collections.Generic;
public class MoveLine : MonoBehaviour
{

    List<Transform> AimLineList = new List<Transform>();
    // Use this for initialization
    void Start()
    {
        // Looks up children named "1", "2" and so on in order, stopping at the first missing
        // number, so markers after a gap are never collected.
        int mIndex = 0;
        while (true)
        {
            mIndex += 1;
            Transform Tip = transform.Find(mIndex + string.Empty);
            if (Tip)
                AimLineList.Add(Tip);
            else
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Transverse_MoveLine(float Start_x, float End_x)
    {
        // The span is split into Count minus 1 gaps so the first marker lands on Start_x and the
        // last on End_x: five markers from 0 to 4 sit one unit apart.
        float Offset_X = (End_x - Start_x) / (AimLineList.Count - 1);
        for (int i = 0; i < AimLineList.Count; i++)
        {
            AimLineList[i].localPosition = new Vector3(Start_x + Offset_X * i, 0f, 0f);
        }
    }

    public void Longitudinal_MoveLine(float Start_y, float End_y)
    {

        // Same spacing along y, with x held at 0.
        float Offset_Y = (End_y - Start_y) / (AimLineList.Count - 1);
        for (int i = 0; i < AimLineList.Count; i++)
        {
            AimLineList[i].localPosition = new Vector3(0f, Start_y + Offset_Y * i, 0f);
        }
    }

}
