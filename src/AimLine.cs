/*
 * Places a row of child markers along a shot's predicted flight to draw an aiming arc. Start
 * collects the children named 1, 2, 3 and so on, stopping at the first missing name. DarwLine then
 * sets each marker's local position from a velocity and a gravity. Any horizontal position past
 * the side limits at ±Axis_x is mirrored back inside.
 */
using System.Collections.Generic;
using UnityEngine;

public class AimLine : MonoBehaviour {


    public float Axis_x = 4.5f;
    #region 变量
    public float DefiniteNumber = 2.8f;
    List<Transform> AimLineList = new List<Transform>();
    public float DisTime = 0.1f;
    #endregion
    // Use this for initialization
    void Start () {
        int i = 0;

        while (true)
        {
            i++;
            var Line = transform.Find(i + "");
            if (Line)
            {
                AimLineList.Add(Line);
            }
            else { break; }
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

   

    public void DarwLine(Vector2 velocity,float Gravity)
    {
        

        for (int i = 0; i < AimLineList.Count; ++i)
        {
            // Marker 0 gets time 0, so it always sits at the line's own origin.
            float Time = DisTime * i;

            float x = velocity.x * Time;

            float XDis = x + transform.localPosition.x;

            float MaxX = Axis_x - transform.localPosition.x;
            float MinX = -Axis_x - transform.localPosition.x;

            if (XDis > Axis_x)
            { //如果预测点超出了最大点   则进行修正

                // Example: Axis_x 4.5, line at x 1, x 4 gives XDis 5; MaxX is 3.5, so x becomes 7
                // - 4 = 3, which puts the marker 0.5 inside the wall.
                x = 2 * MaxX - x;
            }
            else if (XDis < -Axis_x)
            {
                x = MinX * 2 - x;
            }

            float y;
            if (XDis > Axis_x || XDis < -Axis_x)
            {
                y = velocity.y * Time - DefiniteNumber * Gravity * Time * Time;
            }
            else
            {
                y = velocity.y * Time - DefiniteNumber * Gravity * Time * Time;

            }
            AimLineList[i].transform.localPosition = new Vector3(x, y, 0);
        }
    }
}
