using UnityEngine;

public class TouchKuang : MonoBehaviour {

	public Animator BasketAni;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.transform.tag == "Ball")
		{
			BasketAni.enabled = true;
			// A bump only shakes the net when this hoop holds no ball.
			if(BasketAni.transform.GetComponent<BasketNet>().HaveBall ())
			{
				
			}
			else
			{
				BasketAni.Play("ShakeNet",-1,0.0f);
				// Update(0) applies the restarted clip right away instead of on the next frame.
				BasketAni.Update(0f);
				BasketAni.speed = 1f;
			}
		}
	}
}
