/*
 * Drives the basketball. InitGame parents it to the Player and turns physics off. Shoot turns
 * physics on and launches it with a velocity, plus spin scaled by GameData.TouchPower; it also
 * starts a timer that Update advances. Collisions and triggers write shared GameData flags: a wall
 * sets Bounce, the rim clears the Perfect streak, a high-basket zone sets HighBasket, a gold
 * trigger counts and hides the coin, and the dead zone calls Player.LostTheBall. Dunk stops
 * physics and picks one of the fire effects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class Ball : MonoBehaviour
{
    public Rigidbody2D My_Rigid2D;
    public float Torque = 10;

    public List<GameObject> HuoQiuLIst = new List<GameObject>();
    

    float TmpTime;

    public SpriteRenderer My_Sprite;
    // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(AddTIME)
        {
            TmpTime += Time.deltaTime;
        }

	}

    //初始化
    public void InitGame ()
    {
        //重置为跟随小球
        transform.parent = Player._Ins.transform;
        My_Rigid2D.simulated  = false;
        My_Rigid2D.Sleep();

        SwitchEffect(0);

        SwitchBall();
    }

    public void Dunk()
    {
        My_Rigid2D.simulated    = false;
        My_Rigid2D.Sleep();


        int PerfectNum = GameData.Perfect;
        // A streak of 3 or more shows effect 2, a streak of 2 shows effect 1, and 0 or 1 shows
        // effect 0.
        if (PerfectNum > 2)//默认  3次连续得分 特效3
        {
            SwitchEffect(2);
        }
        else if (PerfectNum > 1)
        {
            SwitchEffect(1);
        }
        else
        {
            SwitchEffect(0);
        }

    }

    /// <summary>
    /// 射击
    /// </summary>
    /// <param name="ShootDirection"></param>
    public void Shoot(Vector3 ShootDirection)
    {
        My_Rigid2D.simulated = true;
        My_Rigid2D.velocity = ShootDirection;
        My_Rigid2D.AddTorque(Torque * GameData.TouchPower);
       
        transform.parent = Player._Ins.transform;
        // Cleared on every shot, so only a pass through this shot's high-basket trigger sets it
        // again.
        GameData.HighBasket = 0;


        TmpTime = 0;
        AddTIME = true;
    }

    void SwitchEffect(int Type)
    {
        // Only the entry at index Type is shown; a Type outside the list hides every effect.
        for(int i = 0;i < HuoQiuLIst.Count; i++)
        {
            if (i == Type)
            {
                HuoQiuLIst[i].SetActive(true);
            }
            else
            {
                HuoQiuLIst[i].SetActive(false);
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        
        if (other.transform.tag == "Wall")
        {
            GameSoundManager._Ins.PlaySound("ev_score_bounce");
            GameData.Bounce = 1;
        }
        else if (other.transform.tag == "Rim")
        {
            GameSoundManager._Ins.PlaySound("ev_hoop_ball_0");
            GameData.Perfect = 0;

        }
    }
    bool AddTIME = false;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Dead")
        {
            Player._Ins.LostTheBall();
        }
        else if(other.transform.tag == "HighBasket")
        {
            GameData.HighBasket = 1;
        }

        if (other.transform.tag == "Gold")
        {

            GameData.GoldNum ++;
            GoldObj = other.gameObject;
            HideObj();
        }
        
    }
    GameObject GoldObj;

    void HideObj()
    {
        GoldObj.SetActive(false);
        UI_Manager._Ins.SwitchGold();
    }
   


    public void SwitchBall()
    {
        // BallNum 0 loads qiu01 and 1 loads qiu02; if no sprite is found, the renderer is left
        // empty.
        My_Sprite.sprite = Resources.Load<Sprite>("Sprite/UI1/qiu0" + (GameData.BallNum +1));
    }

    /// <summary>
    /// 金币的
    /// </summary>
    public Transform GoldEndPosition;
}
