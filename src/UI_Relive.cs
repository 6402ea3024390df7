/*
 * Offers the player a continue after losing: a countdown bar drains over waitTime seconds, and if
 * it runs out or the player declines, the ball is lost. Accepting shows a rewarded ad while the
 * countdown pauses. The ad's finish replaces the ball and its failure ends the game. Touch input
 * is off while the view is open and comes back in OnExit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UI_Relive : BaseView {
	public float waitTime = 10f; //复活等待时间

	//前后UI
	private GameObject FrontUI;
	private GameObject BackUI;

	private float DelTime;
	//前UI
	private Text ButtonText;
	private Text NoNowText;
	private Text CountdownText;
	private Image Progress;
	private bool IsDelTime;
	void Start () {
		
	}
	
	void Update () {
		if (IsDelTime) {
			DelTime -= Time.deltaTime;
			// Fill is the fraction of time left: with waitTime 10, 2.5 s in leaves DelTime at 7.5
			// and fill at 0.75.
			Progress.fillAmount = DelTime / waitTime;
			if (DelTime < 0) {
				// The flag is cleared first so GameOver runs once, not every frame.
				IsDelTime = false;
				GameOver ();
			}
		}
	}

	void BulidUI(){
		FrontUI = transform.Find ("Front").gameObject;
		BackUI = transform.Find ("Back").gameObject;
		Progress = transform.Find ("Front/Countdown/Progress").GetComponent<Image> ();
		ButtonText = transform.Find ("Front/Continue/Button/Text").GetComponent<Text> ();
		NoNowText = transform.Find ("Front/NoNow/Button/Text").GetComponent<Text> ();
		CountdownText = transform.Find ("Front/Countdown/Text").GetComponent<Text> ();

		transform.Find ("Front/Continue/Button").GetComponent<Button> ().onClick.AddListener(ContinueGame);
		transform.Find ("Front/NoNow/Button").GetComponent<Button> ().onClick.AddListener (GameOver);
	}

	void InitGame(){
		GameTouch.OpenTouch = false;
		// Each entry restarts the full countdown, so reopening the view starts from a full bar.
		DelTime = waitTime;
		Progress.fillAmount = 1;

		ButtonText.text = GameData.Language_List [GameData.Language].OK;
		NoNowText.text = GameData.Language_List [GameData.Language].NoNow;
		CountdownText.text = GameData.Language_List [GameData.Language].Continue;

		IsDelTime = true;
		FrontUI.SetActive (true);
		BackUI.SetActive (false);
	}

	void GameOver(){
		Player._Ins.LostTheBall ();
		// OnExit here gives touch back before the base exit.
		OnExit ();
	}

	void ContinueGame(){
		admobdemo.ADS_Finish = Player._Ins.RePlaceTheBall;
		admobdemo.ADS_Failed = GameOver;
		admobdemo.ShowRewardADSVideo ();
		IsDelTime = false;
		// The back panel covers the front for a fixed 10 seconds while the ad plays, then the
		// front returns and the countdown goes on.
		StartCoroutine (ShowBack ());
	}

	IEnumerator ShowBack(){
		FrontUI.SetActive (false);
		BackUI.SetActive (true);
		yield return new WaitForSeconds(10);
		FrontUI.SetActive (true);
		BackUI.SetActive (false);
		IsDelTime = true;
	}

    public override void OnBulid()
    {
        BulidUI();
        base.OnBulid();
    }

    public override void OnEnter(Callback call)
    {
        base.OnEnter(null);
        InitGame();
    }

    public override void OnExit()
    {
        GameTouch.OpenTouch = true;
        base.OnExit();
    }

    public override void OnPause()
    {
        base.OnPause();
    }

    public override void OnResume()
    {
        base.OnResume();
    }

    public override void OnReInit()
    {
        base.OnReInit();
    }
}
