/*
 * Runs the title screen: it resets the player and shows the logo and prompt in the current
 * language. It lights a new-gift badge once after a level-up has unlocked one. A pointer press on
 * the screen starts play by opening UI_Main, and buttons lead to settings or the customize view.
 * Each path shows the next view first and then exits this one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_Start : BaseView, IPointerDownHandler {
	private Image LogoImage;
	[SerializeField]
	private List<Sprite> LogoSpriteList = new List<Sprite>();
	private Button Setup;
	private Text DRAGIT_Text;
	private GameObject Gift;
	private Text Gift_Text;

	private Button ChoseRole;
	private GameObject NewGift;
    void Start () {

	}

	void Update () {

	}

	void BulidUI(){
		Setup = transform.Find ("Setup").GetComponent<Button> ();
		LogoImage = transform.Find ("Logo/Image").GetComponent<Image> ();
		DRAGIT_Text = transform.Find ("effects_drag_UI/DRAGIT").GetComponent<Text> ();
		Gift = transform.Find ("Gift").gameObject;
		Gift_Text = transform.Find ("Gift/Text").GetComponent<Text> ();

		Setup.onClick.AddListener (GotoSetup);
        ChoseRole = transform.Find("ChoseRole/Gift").GetComponent<Button> ();
		ChoseRole.onClick.AddListener (GotoCustomize);
		NewGift = transform.Find ("ChoseRole/Gift/NewImage").gameObject;

    }

	void InitGame(){
		Player._Ins.InitGame ();
		LogoImage.sprite = LogoSpriteList [GameData.Language];
		LogoImage.SetNativeSize ();
		DRAGIT_Text.text = GameData.Language_List[GameData.Language].DRAGIT + "!";
		Gift.SetActive (false);

		if (GameData.NewGift) {
			NewGift.SetActive (true);
		} else {
			NewGift.SetActive (false);
		}
		// Clearing the flag after reading it means the badge shows only on the first visit after
		// the unlock.
		GameData.NewGift = false;
	}

	void GotoSetup(){
		// Recording this name lets the settings screen come back here when it closes.
		UI_Manager.BeforeUI = "UI_Start";
		UI_Manager._Ins.ShowUI ("UI_Setup");
		OnExit ();
	}

	public void GotoStart(){
		UI_Manager._Ins.ShowUI ("UI_Main");
		OnExit ();
	}

	public void OnPointerDown(PointerEventData eventData){
		GotoStart ();
	}

	void GotoCustomize(){
		UI_Manager._Ins.ShowUI ("UI_Customize");
		OnExit ();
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
