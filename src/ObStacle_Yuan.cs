/*
 * Plays the effects_obstacle animation on Obj_Ani each time a collider tagged Ball hits this
 * object.
 */
using UnityEngine;

public class ObStacle_Yuan : MonoBehaviour
{
    public Animation Obj_Ani;
    void Start()
    {

    }

   
    void Update()
    {
        
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.transform.tag == "Ball")
        {
            Obj_Ani.Play("effects_obstacle");
        }
    }
}
