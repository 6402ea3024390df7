/*
 * Runs one round of a basket-hopping ball game: it resets the scene, chooses where each next
 * basket appears, moves the camera, and handles a lost ball. InitGame resets the GameData counters
 * and places three BasketNet objects. BuildBasketNet then rotates them through current, target and
 * spare roles each time the ball lands in a new basket, calling SetNextBasket and NewPosition to
 * pick the target's type and spot by weighted random draws. The special-basket pool and the
 * spacing limits depend on the level: InitSpecialBasket builds them, and AddSpecialBasketForLevel
 * extends them after GameData.Level changes. StartMoveCamera switches camera following on, and
 * Update drives it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;


public class Player : MonoBehaviour {
	/// <summary>
	/// Static handle assigned in Awake; if more than one Player wakes, the last one holds it.
	/// </summary>
	static public Player _Ins;
	public List<GameObject> StartTip = new List<GameObject>();
	/// <summary>
	/// Special basket types unlocked so far, copied from GameData.SpecialItem_List; SetNextBasket
	/// uses the Times field on each entry as a cooldown counter.
	/// </summary>
	private List<SpecialItem> NowSpecialItemList = new List<SpecialItem>();
	public Vector3 StartVec3 = new Vector3();

	public List<Vector3> BasketVec3 = new List<Vector3>();//第二格以后的球筐位置表

	float Box_y;//记录篮筐的高度，改变为观察球的高度
	bool IsCameraFollow = false;//查看相机是否在跟随小球
	public bool IsShowSpecial = false;//查看是否启动特殊区域计数器
   

	/// <summary>
	/// These two hold the lowest level above NowLevel that has an X or Y spacing entry; 9999 means
	/// no later entry exists.
	/// </summary>
	int NextLevel_Spacing_X = 0;//距离改变最近的改变等级
	int NextLevel_Spacing_Y = 0;//距离改变最近的改变等级
	/// <summary>
	/// Spacing_X_Weight is the minimum horizontal gap NewPosition demands from the current basket,
	/// and Spacing_Y_Weight is the largest vertical offset it allows.
	/// </summary>
	float Spacing_X_Weight = 0;//特殊篮筐的X轴距离权重
	float Spacing_Y_Weight = 0;//特殊篮筐的Y轴距离权重


    bool IsBest = false;
    /// <summary>
    /// Revives left this game; InitGame resets it to 1 and LostTheBall spends it.
    /// </summary>
    int ReliveNum = 1;
    /// <summary>
    /// Level whose basket types and spacing have been applied; it lags GameData.Level until
    /// AddSpecialBasketForLevel catches up.
    /// </summary>
    int NowLevel = 0;
    /// <summary>
    /// Camera rest position for the current basket; MoveCarema and RePlaceTheBall tween back to it.
    /// </summary>
    Vector3 NowCamereVec3 = new Vector3();

	/// <summary>
	/// Not set in this class; when true, SetNextBasket forces a special basket and prefers the type
	/// in mObstacleID.
	/// </summary>
	[HideInInspector]public bool IsObstacle = false;
	[HideInInspector]public int mObstacleID = 0;
	[HideInInspector]public GameObject ObstacleObj;

    public Camera GameCamera;//摄像机
	[HideInInspector]public MoveCameraState CameraState;//相机的状态
	public Ball nBall;
	public BasketNet NowBasket;
	/// <summary>
	/// BuildBasketNet rotates three baskets through these roles: the one holding the ball, the
	/// target, and a spare that shrinks away or grows in.
	/// </summary>
	public BasketNet NextBasket; 
	public BasketNet WaitBasket;//白连框
	public AimLine nAimLine;//瞄准线
    public MoveLine nMoveLine;//移动限位的移动轨迹线条

    public GameObject Effect;
    public GameObject ErrorTouch;

	void Awake()
	{
		_Ins = this;
	}

	void Update () 
	{
		if(IsCameraFollow)
		{
			MoveCarema ();
		}
	}

	public void StartMoveCamera(bool Istrue)
	{
		IsCameraFollow = Istrue;
		// Box_y is taken from the target basket at this moment, so NextBasket must already be
		// placed when this is called.
		Box_y = NextBasket.transform.localPosition.y;
		CameraState = MoveCameraState.wait;
	}

	void MoveCarema()
	{
		// Two-step state machine: the camera rises once when the ball climbs above Box_y, and it
		// comes back when the ball falls below Box_y again.
		if(CameraState == MoveCameraState.wait)
		{
			if(nBall.transform.localPosition.y > Box_y)
			{
				CameraState = MoveCameraState.UP;
				Vector3 nowVec3 = GameCamera.transform.localPosition;
				// Raises the camera by v²/(gravityScale·24) over v/(gravityScale·6) seconds; a
				// vertical speed of 12 with gravityScale 1 gives 6 units over 2 seconds.
				nowVec3.y = nowVec3.y + Mathf.Pow(nBall.My_Rigid2D.velocity.y,2) / (nBall.My_Rigid2D.gravityScale * 2*12);
				float time = nBall.My_Rigid2D.velocity.y/(nBall.My_Rigid2D.gravityScale * 6);
				GameCamera.transform.DOLocalMove(nowVec3, time, false);
			}
		}
		if(CameraState == MoveCameraState.UP)
		{
			if(nBall.transform.localPosition.y < Box_y)
			{
				CameraState = MoveCameraState.Down;
				// Falling below the basket ends following, and the camera returns to NowCamereVec3
				// in 0.8 seconds.
				GameCamera.transform.DOLocalMove(NowCamereVec3, 0.8f, false);
				IsCameraFollow = false;
			}
		}
	}


	//初始化游戏场景
	public void InitGame()
	{
		//初始化UI
		GameData.Perfect = 0;
		GameData.Bounce = 0;
		GameData.Score = 0;
        GameData.BasketNetNum = 0;
		GameData.SpecialRate = 0f;
		GameData.AllPerfect = 0;
		GameData.MaxPerfect = 0;
		GameData.AllBounce = 0;
		GameData.AllSpecial = 0;
        IsBest = true;
		NextLevel_Spacing_X = 0;
		NextLevel_Spacing_Y = 0;
		ReliveNum = 1;

		// InitSpecialBasket rebuilds the pool from GameData below, so the pool must be cleared
		// first or entries would repeat.
		NowSpecialItemList.Clear();
		NowLevel = GameData.Level;


		//初始化第一个篮筐
		NowBasket.transform.localPosition = StartVec3;
		NowBasket.transform.localRotation = Quaternion.Euler (Vector3.zero);
		// DOKill stops any looping move left from an earlier moving basket before the basket is
		// reused.
		NowBasket.transform.DOKill (false);
		//初始化第二个篮筐
		NextBasket.transform.localPosition = BasketVec3[GameData.BasketNetNum];
		NextBasket.transform.localRotation = Quaternion.Euler (Vector3.zero);
		NextBasket.transform.DOKill (false);


		//初始化白色边框
		WaitBasket.transform.localScale = Vector3.zero;
		WaitBasket.gameObject.SetActive (false);

        Vector3 vVec3 = NowBasket.transform.localPosition;
        vVec3.y += 1.5f;
        ErrorTouch.transform.localPosition = vVec3;

		//初始化小球
		nBall.InitGame ();
		Vector3 SVec3 = StartVec3;
		// The ball starts 1.5 units above the first basket, the same offset used for ErrorTouch
		// and in RePlaceTheBall.
		SVec3.y += 1.5f;
		nBall.transform.localPosition = SVec3;
		nBall.transform.localRotation = Quaternion.Euler (Vector3.zero);
        
		//初始化瞄准位置
		nAimLine.gameObject.SetActive (false);

        //初始化移动轨迹
        nMoveLine.gameObject.SetActive(false);

        //隐藏所有物体
        HideBasket ();

		//初始化选筐
		NowBasket.InitGame();
		NextBasket.InitGame();
		WaitBasket.InitGame();
		InitSpecialBasket ();
        
		//初始化切换背景
        BGManager._Ins.SwitcBG();
        BGManager._Ins.SwitchTheme();
		Effect.SetActive(false);

        UI_Manager._Ins.SwitchScore();
        NowCamereVec3 = new Vector3(0, 1, -10);
		DeleteObStacle ();
		//将相机复位
		GameCamera.transform.DOLocalMove (NowCamereVec3, 0.2f, false).onComplete = ()=>
		{
			//显示所有物体
			nBall.gameObject.SetActive (true);
			NowBasket.gameObject.SetActive (true);
			NextBasket.gameObject.SetActive (true);
			if(GameData.Level == 0)
			{
				// On level 0, only the StartTip entry whose index equals BasketNetNum is shown,
				// and the others are turned off.
				for (int i = 0; i < StartTip.Count; i++)
				{
					if (i == GameData.BasketNetNum)
					{
						StartTip[i].SetActive (true);
					}
					else
					{
						StartTip[i].SetActive (false);
					}
				}
			}
            //使小球跳一下
            nBall.My_Rigid2D.simulated = true;
			nBall.My_Rigid2D.WakeUp ();

			// Entry 0 of SpecialItem_List is the type used for ordinary baskets, as in the
			// fallback branch of SetNextBasket.
			GameData.BasketType = "Type"+GameData.SpecialItem_List[0].ID;
			UmengManager._Ins.StartSpecialBasket(GameData.BasketType);
			GameSoundManager._Ins.PlayBGM("bgm");
		};
	}

	//切换下一个篮筐
	public bool BuildBasketNet(Transform Basket)
	{
		// Landing in the basket that already holds the ball is not progress, so the method returns
		// false and changes nothing.
		if (Basket.name == NowBasket.name)
		{
			return false;
		}

		UmengManager._Ins.FinishSpecialBasket(GameData.BasketType);

		DeleteObStacle ();
		GameData.BasketNetNum++;
        //篮筐切换
		float t = (NextBasket.transform.localPosition.y - NowBasket.transform.localPosition.y)*0.2f;
		//相机移动
        BasketNet vTemp = NowBasket;
		NowBasket = NextBasket;
		// Killing tweens here stops a moving basket's yoyo loop once the ball has landed in it.
		NowBasket.transform.DOKill (false);


		NextBasket = WaitBasket;
		NextBasket.gameObject.SetActive (true);
		NextBasket.InitGame();
		NextBasket.transform.DOScale (Vector3.one * 0.4f, 0.5f);

		WaitBasket = vTemp;
		WaitBasket.transform.DOScale (Vector3.zero, 0.5f).onComplete = ()=> 
		{
		    WaitBasket.gameObject.SetActive (false);
		};

		nMoveLine.gameObject.SetActive(false);
		UI_Manager._Ins.AddlevePoint (1);

		// BasketNetNum was already incremented, so on level 0 this indexes the preset position for
		// the new target until the preset list runs out.
		if(GameData.BasketNetNum < BasketVec3.Count && GameData.Level == 0)
		{
			NextBasket.transform.localPosition = BasketVec3[GameData.BasketNetNum];
			NextBasket.transform.localRotation = Quaternion.Euler(Vector3.zero);
			GameData.BasketType = "Type"+GameData.SpecialItem_List[0].ID;
			UmengManager._Ins.StartSpecialBasket(GameData.BasketType);
		}
		else 
		{
			// With IsShowSpecial set, the new target is the special type whose Level is one above
			// NowLevel; if several match, the last one wins, and with no match the normal random
			// pick runs.
			if(IsShowSpecial)
			{
				SpecialItem vSpecias = new SpecialItem ();
				bool vIsSET = false;
				for (int i = 0; i < GameData.SpecialItem_List.Count; i++)
				{
					if(GameData.SpecialItem_List[i].Level == NowLevel+1)
					{
						vSpecias.ID = GameData.SpecialItem_List[i].ID;
						vSpecias.TypeName = GameData.SpecialItem_List[i].TypeName;
						vSpecias.Score = GameData.SpecialItem_List[i].Score;
						vSpecias.weight = GameData.SpecialItem_List[i].weight;
						vSpecias.Point_X_List = GameData.SpecialItem_List[i].Point_X_List;
						vSpecias.Point_Y_List = GameData.SpecialItem_List[i].Point_Y_List;
						vIsSET = true;
					}
				}
				if(vIsSET)
				{
					NextBasket.transform.localRotation = Quaternion.Euler(Vector3.zero);
					NextBasket.transform.localPosition = NewPosition(vSpecias);
					ShowObstacle (vSpecias.ID);
					GameData.SpecialRate = 0f;
					GameData.BasketType = "Type"+vSpecias.ID;
					UmengManager._Ins.StartSpecialBasket(GameData.BasketType);
				}
				else
				{
					SetNextBasket ();
				}
			}
			else
			{
				SetNextBasket ();
			}
		}

        // The new camera rest point keeps x and z and sits 1 unit above the new current basket.
        NowCamereVec3 = new Vector3(GameCamera.transform.localPosition.x, NowBasket.transform.localPosition.y + 1,
            GameCamera.transform.localPosition.z);
        Vector3 vVec3 = NowBasket.transform.localPosition;
        vVec3.y += 1.5f;
        ErrorTouch.transform.localPosition = vVec3;
        ErrorTouch.SetActive(false);
        // Any camera tween still running, such as the follow move from MoveCarema, is killed so it
        // cannot fight the new move.
        GameCamera.transform.DOKill (false);
		GameCamera.transform.DOLocalMove (NowCamereVec3, t, false).onComplete = () => 
		{
			// The chance of a special basket grows after each landing; for example, BasicRate
			// 0.05, AddRate 0.01 and Level 2 add 0.07. A perfect landing uses Perfect_Add_Rate in
			// place of AddRate.
			if(GameData.Perfect > 0)
			{
				GameData.SpecialRate += GameData.BasicRate + GameData.Perfect_Add_Rate*(GameData.Level) ;
			}
			else
			{
				GameData.SpecialRate += GameData.BasicRate + GameData.AddRate*(GameData.Level) ;
			}
			
			if(GameData.Bounce > 0)
			{
				GameData.AllBounce += GameData.Bounce;
			}

			if(GameData.Perfect > 0)
			{
				GameData.AllPerfect++;
				// Keeps the largest Perfect count seen in any single landing.
				GameData.MaxPerfect = GameData.MaxPerfect>GameData.Perfect?GameData.MaxPerfect:GameData.Perfect;
			}
			UI_Manager._Ins.ShowGetScore(NowBasket.transform.localPosition.x,0);

			AddSpecialBasketForLevel();
			// Because this uses <=, once BasketNetNum equals StartTip.Count no index matches and
			// every tip is hidden.
			if(GameData.BasketNetNum <= StartTip.Count && GameData.Level == 0)
			{
				for (int i = 0; i < StartTip.Count; i++)
				{
					if (i == GameData.BasketNetNum)
					{
						StartTip[i].SetActive (true);
					}
					else
					{
						StartTip[i].SetActive (false);
					}
				}
			}

		};
		// Following stops here; StartMoveCamera must be called again to re-arm it.
		IsCameraFollow = false;	 
		return true;
	}

	void InitSpecialBasket()
	{
		// Every type whose Level is at most NowLevel joins the pool as a new object, so the pool's
		// Times counters stay apart from GameData's entries.
		for (int i = 0; i < GameData.SpecialItem_List.Count; i++)
		{
			if(GameData.SpecialItem_List[i].Level <= NowLevel)
			{
				SpecialItem vDta = new SpecialItem ();
				vDta.ID = GameData.SpecialItem_List[i].ID;
				vDta.TypeName = GameData.SpecialItem_List[i].TypeName;
				vDta.Score = GameData.SpecialItem_List[i].Score;
				vDta.weight = GameData.SpecialItem_List[i].weight;
				vDta.Point_X_List = GameData.SpecialItem_List[i].Point_X_List;
				vDta.Point_Y_List = GameData.SpecialItem_List[i].Point_Y_List;
				NowSpecialItemList.Add (vDta);
			}
		}

		// X spacing starts at 9999 and takes the smallest weight among reached entries; Y spacing
		// below starts at 0 and takes the largest.
		Spacing_X_Weight = 9999;
		int vNext = 9999;
		for (int i = 0; i < GameData.Spacing_X_List.Count; i++)
		{
			if(NowLevel >= GameData.Spacing_X_List[i].Level)
			{
				Spacing_X_Weight = Spacing_X_Weight<GameData.Spacing_X_List[i].weight?Spacing_X_Weight:GameData.Spacing_X_List[i].weight;
			}
			else
			{
				vNext = GameData.Spacing_X_List[i].Level<vNext?GameData.Spacing_X_List[i].Level:vNext;
			}
			// After the loop this holds the lowest unreached level, or 9999 when all are reached;
			// with an empty list it keeps its earlier value.
			NextLevel_Spacing_X = vNext;
		}
		vNext = 9999;
		Spacing_Y_Weight = 0;
		for (int i = 0; i < GameData.Spacing_Y_List.Count; i++)
		{
			if(NowLevel >= GameData.Spacing_Y_List[i].Level)
			{
				Spacing_Y_Weight = Spacing_Y_Weight>GameData.Spacing_Y_List[i].weight?Spacing_Y_Weight:GameData.Spacing_Y_List[i].weight;
			}
			else
			{
				vNext = GameData.Spacing_Y_List[i].Level<vNext?GameData.Spacing_Y_List[i].Level:vNext;
			}
			NextLevel_Spacing_Y = vNext;
		}
	}
	void AddSpecialBasketForLevel()
	{
		// Only runs on a level change; it adds the items and spacing steps of the level reached,
		// then moves NowLevel up to it.
		if(NowLevel != GameData.Level)
		{
            //查找新的等级的普通和特殊篮筐
			for (int i = 0; i < GameData.SpecialItem_List.Count; i++)
			{

				if(GameData.SpecialItem_List[i].Level == GameData.Level)
				{
					SpecialItem vDta = new SpecialItem ();
					vDta.ID = GameData.SpecialItem_List[i].ID;
					vDta.TypeName = GameData.SpecialItem_List[i].TypeName;
					vDta.Score = GameData.SpecialItem_List[i].Score;
					vDta.weight = GameData.SpecialItem_List[i].weight;
					vDta.Point_X_List = GameData.SpecialItem_List[i].Point_X_List;
					vDta.Point_Y_List = GameData.SpecialItem_List[i].Point_Y_List;
					NowSpecialItemList.Add (vDta);
				}
			}
            
			//查找改变最近等级的距离权重
			if(GameData.Level >= NextLevel_Spacing_X)
			{
				int vNext = 9999;
				//update权重
				for (int i = 0; i < GameData.Spacing_X_List.Count; i++)
				{
					if(GameData.Spacing_X_List[i].Level == NextLevel_Spacing_X)
					{
						Spacing_X_Weight = GameData.Spacing_X_List[i].weight;
					}
					else if(GameData.Spacing_X_List[i].Level > NextLevel_Spacing_X)
					{
						vNext = GameData.Spacing_X_List[i].Level<vNext?GameData.Spacing_X_List[i].Level:vNext;
					}
				}
				//next Level
				NextLevel_Spacing_X = vNext;
			}
			// Same step for Y, except the entry's weight replaces the limit outright rather than
			// taking a maximum.
			if(GameData.Level >= NextLevel_Spacing_Y)
			{
                int vNext = 9999;
				//update权重
				for (int i = 0; i < GameData.Spacing_Y_List.Count; i++)
				{
					if(GameData.Spacing_Y_List[i].Level == NextLevel_Spacing_Y)
					{
						Spacing_Y_Weight = GameData.Spacing_Y_List[i].weight;
					}
					else if(GameData.Spacing_Y_List[i].Level > NextLevel_Spacing_Y)
					{
						vNext = GameData.Spacing_Y_List[i].Level<vNext?GameData.Spacing_Y_List[i].Level:vNext;
					}
				}
				//next Level
				NextLevel_Spacing_Y = vNext;
			}
			NowLevel = GameData.Level;
		}
	}

	void SetNextBasket()
	{
		//生成特殊蓝筐
        float vRandomRate = Random.Range(0f, 1f);

			
		// With an obstacle pending, the roll is forced to 0, so a special basket follows whenever
		// SpecialRate is above zero.
		if(IsObstacle)
		{
			vRandomRate = 0;
		}
		if(vRandomRate < GameData.SpecialRate)
		{
			float vTotalWeight = 0;
			int vTempID = 0;
            //如果篮筐的个数大于3个，就把上一次的记录的特殊篮筐的类型进行查重
            if (NowSpecialItemList.Count > 3)
            {
                for (int i = 0; i < NowSpecialItemList.Count; i++)
                {
                    if (NowSpecialItemList[i].Times == 0)
                    {
                        vTotalWeight += NowSpecialItemList[i].weight;
                    }
                }
                // Weighted draw over the eligible types: weights 1 and 3 give a total of 4, and a
                // roll of 2.5 passes the first running sum of 1 and stops at 4, picking index 1.
                vRandomRate = Random.Range(0f, vTotalWeight);
                vTotalWeight = 0;
                for (int i = 0; i < NowSpecialItemList.Count; i++)
                {
					if(NowSpecialItemList[i].Times == 0)
					{
						vTotalWeight += NowSpecialItemList[i].weight;
					}
                    if (vTotalWeight > vRandomRate)
                    {
                        vTempID = i;
                        break;
                    }
                }
                for (int i = 0; i < NowSpecialItemList.Count; i++)
                {
					if(i == vTempID || NowSpecialItemList[i].Times > 0)
					{
	                    NowSpecialItemList[i].Times += 1;
	                    if (NowSpecialItemList[i].Times >= 3)
	                    {
		                    NowSpecialItemList[i].Times = 0;
	                    }
					}
                }
            }
            else
            {
                for (int i = 0; i < NowSpecialItemList.Count; i++)
                {
                    vTotalWeight += NowSpecialItemList[i].weight;
                }
                vRandomRate = Random.Range(0f, vTotalWeight);
                vTotalWeight = 0;
                for (int i = 0; i < NowSpecialItemList.Count; i++)
                {
                    vTotalWeight += NowSpecialItemList[i].weight;
                    if (vTotalWeight > vRandomRate)
                    {
                        vTempID = i;
                        break;
                    }
                }
            }
			// cID stays 0 unless an entry matches mObstacleID, and in that case the drawn pool
			// entry is used instead.
			int cID = 0;
			if (IsObstacle)
			{
				for (int i = 0; i < GameData.SpecialItem_List.Count; i++)
				{
					if(GameData.SpecialItem_List[i].ID == mObstacleID)
					{
						NextBasket.transform.localPosition = NewPosition (GameData.SpecialItem_List[i]);
						cID = GameData.SpecialItem_List[i].ID;
					}
				}
				if(cID == 0)
				{
					NextBasket.transform.localPosition = NewPosition (NowSpecialItemList[vTempID]);
					cID = NowSpecialItemList[vTempID].ID;
				}
			}
			else
			{
				NextBasket.transform.localPosition = NewPosition (NowSpecialItemList[vTempID]);
				cID = NowSpecialItemList[vTempID].ID;
			}
			GameData.BasketType = "Type"+cID;
			UmengManager._Ins.StartSpecialBasket(GameData.BasketType);
			ShowObstacle (cID);
			if(cID > 1)
			{
				GameData.SpecialRate = 0f;
			}
		}
		else
		{
			NextBasket.transform.localPosition = NewPosition (GameData.SpecialItem_List[0]);
			GameData.BasketType = "Type"+GameData.SpecialItem_List[0].ID;
			UmengManager._Ins.StartSpecialBasket(GameData.BasketType);
		}

		//一定概率出现篮框旋转
		vRandomRate = Random.Range(0f, 1f);
		// About 30 percent of targets are tilted by 15 degrees: to 345 when the target is left of
		// the current basket, and to 15 when it is right of it or level with it.
		if(vRandomRate<0.7f)
		{
			NextBasket.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}
		else
		{
			float ax = NowBasket.transform.localPosition.x - NextBasket.transform.localPosition.x;
			if(ax>0)
			{
				NextBasket.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,345f));
			}
			else
			{
				NextBasket.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,15f));
			}
		}

	}

	void DeleteObStacle()
	{
		// Tweens on the obstacle are stopped before Destroy, and the field is cleared so that
		// ShowBasket and HideBasket skip it.
		if(ObstacleObj!=null)
		{
			ObstacleObj.transform.GetComponent<ObStacleBox> ().DOkill ();
			Destroy (ObstacleObj);
			ObstacleObj = null;
		}
	}

	void ShowObstacle(int ObstacleID)
	{
		// Type 2 makes the target slide sideways, type 3 makes it slide up and down, and higher
		// types load prefab Obstacle/OB_<id> at the target's position; lower types add no motion
		// or obstacle.
		if(ObstacleID == 2)
		{
			Transverse_MoveNextBasket ();
		}
		else if(ObstacleID == 3)
		{
			Longitudinal_MoveNextBasket ();
		}
		else if(ObstacleID > 3)
		{
			ObstacleObj = Instantiate (Resources.Load<GameObject>("Obstacle/OB_"+ObstacleID));
			ObstacleObj.transform.GetComponent<ObStacleBox> ().InitGame ();
			ObstacleObj.transform.localPosition = NextBasket.transform.localPosition;
		}
		if(ObstacleID > 1)
		{
			GameData.SpecialRate = 0f;
		}

	}

	Vector3 NewPosition(SpecialItem nData)
	{
		// X is an absolute point from Point_X_List, and Y is a point from Point_Y_List added to
		// the current basket's height; each is drawn by weight, and z stays 0.
		Vector3 vVec3 = Vector3.zero;
		float aX = 0;
		float aY = 0;
		float vTemp = 0;
		float bX = 0;
        //确定X轴的位置
        if(nData.ID != 6)
        {
		    for(int i = 0;i < nData.Point_X_List.Count;i++)
		    {
			    // Only X points farther than Spacing_X_Weight from the current basket count. With
			    // current x 0, limit 1 and points -2, 0.5 and 2, the middle point is left out. If
			    // no point qualifies, the total is 0 and bX stays 0.
			    if(Mathf.Abs(NowBasket.transform.localPosition.x - nData.Point_X_List[i].PointNum) > Spacing_X_Weight)
			    {
				    aX += nData.Point_X_List[i].weight;
			    }
		    }
		    vTemp = Random.Range (0,aX);
		    aX = 0;
		    for(int i = 0;i < nData.Point_X_List.Count;i++)
		    {
			    if(Mathf.Abs(NowBasket.transform.localPosition.x - nData.Point_X_List[i].PointNum) > Spacing_X_Weight)
			    {
				    aX += nData.Point_X_List[i].weight;
			    }
			    if(aX > vTemp)
			    {
				    bX = nData.Point_X_List[i].PointNum;
				    break;
			    }
		    }
        }
        else
        {
            // Type 6 keeps the current basket's X, so only the height changes.
            bX = NowBasket.transform.localPosition.x;
        }
        //确定Y轴的位置
        float bY = 0;
		for(int i = 0;i < nData.Point_Y_List.Count;i++)
		{
			// Y offsets count only if they are at most Spacing_Y_Weight; if none qualify, bY stays
			// 0.
			if(nData.Point_Y_List[i].PointNum <= Spacing_Y_Weight)
			{
				aY += nData.Point_Y_List[i].weight;
			}
		}
		vTemp = Random.Range (0,aY);
		aY = 0;
		for(int i = 0;i < nData.Point_Y_List.Count;i++)
		{
			if(nData.Point_Y_List[i].PointNum <= Spacing_Y_Weight)
			{
				aY += nData.Point_Y_List[i].weight;
			}
			if(aY > vTemp)
			{
				bY = nData.Point_Y_List[i].PointNum + NowBasket.transform.localPosition.y;
				break;
			}
		}
        //最后返回
        vVec3.x = bX ;
        vVec3.y = bY ;
        return vVec3;
	}

	public void IsSHowNewBest()
	{
        // Turning Effect off and then on replays it on each call.
        Effect.SetActive(false);
        Effect.SetActive(true);
        UI_Manager._Ins.ShowNewBest();
		IsBest = false;
	}

    //处理小球丢失
    public void LostTheBall()
    {
        IsCameraFollow = false;
        nBall.InitGame();
        // Losing the ball before reaching a second basket costs nothing; the ball is put back on
        // the first basket.
        if(GameData.BasketNetNum == 0)
        {
            RePlaceTheBall();
        }
        else
        {
            Resources.UnloadUnusedAssets();
            HideBasket();
				UmengManager._Ins.FailSpecialBasket(GameData.BasketType);
                UI_Manager._Ins.ShowPaush(false);
                // One revive per game is offered, and only after at least three baskets and once
                // GameRound is above 4.
                if(ReliveNum > 0 && GameData.BasketNetNum >= 3 && GameData.GameRound>4)
                {
                    ReliveNum--;
                    UI_Manager._Ins.ShowUI("UI_Relive");

                }
                else
                {
					//弹出插屏
					GameData.GameRound++;
					ConfigLoad.WriteGameData  ();
					// Every fifth round past the fourth calls ShowAdInsice and delays GameOver by
					// one second through Invoke, which finds the method by its name string.
					if(GameData.GameRound % 5 == 0&&GameData.GameRound>4)
					{
						admobdemo.instance.ShowAdInsice ();
						Invoke ("GameOver",1f);
					}
					else
					{
						GameOver ();
					}

                }

        }


    }

    //处理小球丢失，重新放置小球炮位上，并重新显示篮筐和UI
    public void RePlaceTheBall()
    {
		GameData.Perfect = 0;
        ShowBasket();
        UI_Manager._Ins.ShowPaush(true);
        // With the ball detached from any parent, the local position set next is its world
        // position.
        nBall.transform.parent = null;
        Vector3 vVec3 = NowBasket.transform.localPosition;
        vVec3.y += 1.5f;
        nBall.transform.localPosition = vVec3;
        NowBasket.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // The camera returns to its rest point first, and the ball's physics restarts only when
        // that tween completes.
        Tween vTween = GameCamera.transform.DOLocalMove(NowCamereVec3, 0.2f, false);
        UI_Manager._Ins.HideUI("UI_Relive");
        vTween.onComplete = () =>
        {
            //使小球跳一下
            nBall.My_Rigid2D.simulated = true;
            nBall.My_Rigid2D.WakeUp();
        };
    }

    //游戏结束
    void GameOver()
    {
        UI_Manager._Ins.ShowXuan(false);
        UI_Manager._Ins.ShowHighScore();
		ConfigLoad.WriteGameData  ();
    }

    //显示或者隐藏小球的瞄准线
    public void ShowAimLine(bool IsShow)
    {
        if (IsShow)
        {
            nAimLine.gameObject.SetActive(IsShow);
            // The aim line starts at the current basket, where ShootBall also places the ball.
            nAimLine.transform.localPosition = NowBasket.transform.localPosition;
        }
        else
        {
            nAimLine.gameObject.SetActive(IsShow);
        }
    }

    //更新瞄准线的弧线并显示，根据速度和重力系数
    public void DrawLine(Vector2 velocity, float Gravity)
    {
        nAimLine.DarwLine(velocity, Gravity);
    }

    //显示或隐藏所有的显示模块
    public void ShowAllTransfrom(bool IsShow)
    {
        if (IsShow)
        {
            //显示所有物体
            ShowBasket();
        }
        else
        {
            //隐藏所有物体
            HideBasket();
        }
    }

    void ShowBasket()
    {
        nBall.gameObject.SetActive(true);
        NowBasket.gameObject.SetActive(true);
        NextBasket.gameObject.SetActive(true);
		if(ObstacleObj!= null)
		{
			ObstacleObj.SetActive (true);
		}
		if(GameData.Level == 0)
		{
			for (int i = 0; i < StartTip.Count; i++)
			{
				if (i == GameData.BasketNetNum)
				{
					StartTip[i].SetActive (true);
				}
				else
				{
					StartTip[i].SetActive (false);
				}
			}
		}
            
    }
    void HideBasket()
    {
        nBall.gameObject.SetActive(false);
        NowBasket.gameObject.SetActive(false);
		NextBasket.gameObject.SetActive(false);
        ErrorTouch.SetActive(false);
		// Every tip is hidden regardless of level; ShowBasket restores only the matching tip on
		// level 0.
		for (int i = 0; i < StartTip.Count; i++)
		{
			StartTip [i].SetActive (false);
		}
        
		if(ObstacleObj!= null)
		{
			ObstacleObj.SetActive (false);
		}
    }


    void Transverse_MoveNextBasket()
    {
        // The basket starts 1.5 units left of its chosen spot and loops to 1.5 units right of it
        // every 3 seconds with yoyo, and the track line sits 0.2 below the chosen spot.
        // BuildBasketNet and InitGame kill this loop.
        float Mx = NextBasket.transform.localPosition.x + 1.5f;
        Vector3 vVec3 = NextBasket.transform.localPosition;
        vVec3.x = vVec3.x - 1.5f;
        Vector3 vVec4 = NextBasket.transform.localPosition;
        vVec4.y = vVec4.y - 0.2f;
        nMoveLine.transform.localPosition = vVec4;
        NextBasket.transform.localPosition = vVec3;
        NextBasket.transform.DOLocalMoveX(Mx, 3).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
        nMoveLine.Transverse_MoveLine(-1.5f, 1.5f);
        nMoveLine.gameObject.SetActive(true);
    }

    void Longitudinal_MoveNextBasket()
    {
        // Same as the sideways move but on Y, with the track line placed at the chosen spot
        // itself.
        float My = NextBasket.transform.localPosition.y + 1.5f;
        Vector3 vVec3 = NextBasket.transform.localPosition;
        vVec3.y = vVec3.y - 1.5f;
        nMoveLine.transform.localPosition = NextBasket.transform.localPosition;
        NextBasket.transform.localPosition = vVec3;
        NextBasket.transform.DOLocalMoveY(My, 3).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        nMoveLine.Longitudinal_MoveLine(-1.5f, 1.5f);
        nMoveLine.gameObject.SetActive(true);
    }

	//小球发射
	public void ShootBall()
	{
		nBall.transform.localPosition = NowBasket.transform.localPosition;
	}

}
