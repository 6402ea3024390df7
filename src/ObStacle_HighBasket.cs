/*
 * Shows Effect for 0.3 seconds each time a collider tagged Ball enters this trigger, and hides it
 * at start.
 */
using UnityEngine;

public class ObStacle_HighBasket : MonoBehaviour
{
    public GameObject Effect;
    void Start()
    {
        Effect.SetActive(false);
    }
    void Update()
    {
       
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Ball")
        {
            Effect.SetActive(true);
            // A second hit within 0.3 seconds queues another HideEffect, so the earlier one can
            // hide the newer effect early.
            Invoke("HideEffect", 0.3f);
        }
    }
    void HideEffect()
    {
        Effect.SetActive(false);
    }
}
