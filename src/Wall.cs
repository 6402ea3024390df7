/*
 * Shows hit effects along a side wall where a Ball strikes it, cycling through the child Animation
 * objects so that several hits can show at once, and hides each one half a second later.
 */
using UnityEngine;

public class Wall :MonoBehaviour
{
    //记录碰撞是哪个特效
    private int EffectID=0;
    //记录要隐藏的是哪个特效
    private int HideID;
    private Animation[] Effect;
    
    public Transform Main_Camera;
    void Start()
    {
       
        Effect = transform.GetComponentsInChildren<Animation>();
        for (int i = 0; i < Effect.Length;i++)
        {
            Effect[i].gameObject.SetActive(false);
        }
    }

    
    void Update()
    {
        
    }
    void OnCollisionEnter2D(Collision2D other)
    {
       
        if (other.transform.tag == "Ball")
        {
            int dir = -1;
            if (transform.name == "Left")
            {
                dir = 1;
            }
            Vector3 temp = Effect[EffectID].transform.localPosition;
            // The height is measured from the camera, plus 1, and negated on any wall not named
            // Left: a ball at y 5 with the camera at y 3 gives 3 on Left and -3 on the others.
            temp.y = (other.transform.localPosition.y- Main_Camera.localPosition.y+1) * dir;
            // Hits whose height lies more than 5 from 1 are ignored, and they schedule no hide.
            if (Mathf.Abs(temp.y-1)>5)
            {
                return;
            }
            Effect[EffectID].gameObject.SetActive(true);
            Effect[EffectID].transform.localPosition = temp;
            
            // EffectID wraps to 0 after the last child, so the oldest effect is reused.
            EffectID++;
            if (EffectID == Effect.Length)
            {
                EffectID = 0;
            }
            Invoke("HideEffect", 0.5f);
        }
    }
    void HideEffect()
    {
        Effect[HideID].gameObject.SetActive(false);
        // Each hit's effect goes half a second after it, in the order the effects were shown.
        HideID = (HideID + 1) % Effect.Length;
    }
}
