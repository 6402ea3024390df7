/*
 * Shows the settings screen: on/off switches for music and vibration and a panel to pick one of
 * two languages. Each switch has a background sprite, a label and a knob whose x positions mirror
 * around zero. InitGame sets them instantly, and a flip by the player tweens the knob. Every
 * change goes into GameData and is saved at once through ConfigLoad.WriteGameData. The screen
 * returns to the view UI_Manager.BeforeUI names, and exiting calls GameControl.PlayGame and gives
 * touch back.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;

public class UI_Setup : BaseView {
	public Sprite OpenSprite;
	public Sprite CloseSprite;

	//声音
	private Text OpenMusicText;
	//震动
	private Text OpenVibrateText;
	//Logo
	private Text LogoText;
	private Text MusicTitle;
	private Text VibrateTitle;
	private Text LanguageText;

	//两个按钮背景
    private Image OpenMusic_BG;
	private Image OpenVibrate_BG;

	/// <summary>
	/// These are the moving knobs of the two switches.
	/// </summary>
	private Transform MusicButton;
	private Transform VibrateButton;

	private GameObject CommomButton;
	private GameObject LangugeButton;

	private Button SwitchLanguge;

	/// <summary>
	/// Half-widths for the switch layout: "on" puts the knob at +ButtonPosition and the label at
	/// -OpenTextPosition, and "off" flips both signs. With ButtonPosition 40 the knob sits at x 40
	/// when on and at -40 when off.
	/// </summary>
	public float ButtonPosition;
	public float OpenTextPosition;

    void Start () {
		
	}

	void Update () {

	}

	void BulidUI(){
		MusicButton = transform.Find ("CommonButton/Music/BG/Button");
		VibrateButton = transform.Find ("CommonButton/Vibrate/BG/Button");

		OpenMusicText = transform.Find ("CommonButton/Music/BG/Open").GetComponent<Text>();
		OpenVibrateText = transform.Find ("CommonButton/Vibrate/BG/Open").GetComponent<Text>();

		OpenMusic_BG = transform.Find ("CommonButton/Music/BG").GetComponent<Image>();
		OpenVibrate_BG = transform.Find ("CommonButton/Vibrate/BG").GetComponent<Image>();

		CommomButton = transform.Find ("CommonButton").gameObject;
		LangugeButton = transform.Find ("LangugeMain").gameObject;

		SwitchLanguge = transform.Find ("CommonButton/Languge").GetComponent<Button> ();


		transform.Find ("Play").GetComponent<Button> ().onClick.AddListener(BackUI);
        transform.Find("CommonButton/Music/BG").GetComponent<Button>().onClick.AddListener(OpenMusic);
		transform.Find ("CommonButton/Vibrate/BG").GetComponent<Button>().onClick.AddListener(OpenVibrate);
		SwitchLanguge.onClick.AddListener (ShowLangugeMain);
		transform.Find ("LangugeMain/Languge0").GetComponent<Button>().onClick.AddListener(SwitchLanguge0);
		transform.Find ("LangugeMain/Languge1").GetComponent<Button>().onClick.AddListener(SwitchLanguge1);

		LogoText = transform.Find ("Logo/Text").GetComponent<Text> ();
		MusicTitle = transform.Find ("CommonButton/Music/Title").GetComponent<Text> ();
		VibrateTitle = transform.Find ("CommonButton/Vibrate/Title").GetComponent<Text> ();
		LanguageText = transform.Find ("CommonButton/Languge/Text").GetComponent<Text> ();
    }

	void InitGame(){
		// Any value above zero counts as on, and this class only ever writes 1 or 0.
		if (GameData.IsOpenMusic > 0) {
			OpenMusicText.text = GameData.Language_List [GameData.Language].ON;
			OpenMusicText.transform.localPosition = new Vector3 (-OpenTextPosition, 0, 0);
			OpenMusic_BG.sprite = OpenSprite;
			MusicButton.transform.localPosition = new Vector3 (ButtonPosition, 0, 0);
		} else {
			OpenMusicText.text = GameData.Language_List [GameData.Language].OFF;
			OpenMusicText.transform.localPosition = new Vector3 (OpenTextPosition, 0, 0);
			OpenMusic_BG.sprite = CloseSprite;
			MusicButton.transform.localPosition = new Vector3 (-ButtonPosition, 0, 0);
		}

		if (GameData.IsOpenVibrate > 0) {
			OpenVibrateText.text = GameData.Language_List [GameData.Language].ON;
			OpenVibrateText.transform.localPosition = new Vector3 (-OpenTextPosition, 0, 0);
			OpenVibrate_BG.sprite = OpenSprite;
			VibrateButton.transform.localPosition = new Vector3 (ButtonPosition, 0, 0);
		} else {
			OpenVibrateText.text = GameData.Language_List [GameData.Language].OFF;
			OpenVibrateText.transform.localPosition = new Vector3 (OpenTextPosition, 0, 0);
			OpenVibrate_BG.sprite = CloseSprite;
			VibrateButton.transform.localPosition = new Vector3 (-ButtonPosition, 0, 0);
		}

		// Titles are read from the language table on each call, which is how a language switch
		// relabels the screen.
		LogoText.text = GameData.Language_List [GameData.Language].SETTINGS;
		MusicTitle.text = GameData.Language_List [GameData.Language].SOUNDS;
		VibrateTitle.text = GameData.Language_List [GameData.Language].VIBRATION;
		LanguageText.text = GameData.Language_List [GameData.Language].LANGUGE;

		CommomButton.SetActive (true);
		LangugeButton.SetActive (false);
		// Touch stays off while settings are open, and OnExit turns it back on.
		GameTouch.OpenTouch = false;
	}

	void BackUI(){
		// The previous view is shown before this one exits, so the view that opened settings must
		// have set the name.
		UI_Manager._Ins.ShowUI (UI_Manager.BeforeUI);
		OnExit ();
	}

    void OpenMusic()
    {
		if (GameData.IsOpenMusic > 0) {
			OpenMusicText.text = GameData.Language_List [GameData.Language].OFF;
			OpenMusicText.transform.localPosition = new Vector3 (OpenTextPosition, 0, 0);
			OpenMusic_BG.sprite = CloseSprite;
			// The knob tweens over 0.2 s while the label and sprite change at once. Music stops
			// before the flag drops to 0, and when turning on, the flag is set to 1 before
			// PlayBGM.
			MusicButton.transform.DOLocalMove (new Vector3 (-ButtonPosition, 0, 0), 0.2f);
			GameSoundManager._Ins.StopBGM ();
			GameData.IsOpenMusic = 0;
		} else {
			OpenMusicText.text = GameData.Language_List [GameData.Language].ON;
			OpenMusicText.transform.localPosition = new Vector3 (-OpenTextPosition, 0, 0);
			OpenMusic_BG.sprite = OpenSprite;
			MusicButton.transform.DOLocalMove (new Vector3 (ButtonPosition, 0, 0), 0.2f);
			GameData.IsOpenMusic = 1;
			GameSoundManager._Ins.PlayBGM ("bgm");
		}
		ConfigLoad.WriteGameData ();
    }

	void OpenVibrate()
	{
		if (GameData.IsOpenVibrate > 0) {
			OpenVibrateText.text = GameData.Language_List [GameData.Language].OFF;
			OpenVibrateText.transform.localPosition = new Vector3 (OpenTextPosition, 0, 0);
			OpenVibrate_BG.sprite = CloseSprite;
			VibrateButton.transform.DOLocalMove (new Vector3 (-ButtonPosition, 0, 0), 0.2f);
			GameData.IsOpenVibrate = 0;
		} else {
			OpenVibrateText.text = GameData.Language_List [GameData.Language].ON;
			OpenVibrateText.transform.localPosition = new Vector3 (-OpenTextPosition, 0, 0);
			OpenVibrate_BG.sprite = OpenSprite;
			VibrateButton.transform.DOLocalMove (new Vector3 (ButtonPosition, 0, 0), 0.2f);
			GameData.IsOpenVibrate = 1;
		}
		// Vibration changes are saved right away, as music changes are.
		ConfigLoad.WriteGameData ();
	}

	void SwitchLanguge0(){
		GameData.Language = 0;
		// InitGame relabels everything in the new language and also swaps back from the language
		// panel to the main buttons.
		InitGame ();
		ConfigLoad.WriteGameData ();
	}
	void SwitchLanguge1(){
		GameData.Language = 1;
		InitGame ();
		ConfigLoad.WriteGameData ();
	}

	void ShowLangugeMain(){
		// The two panels share the screen, so the switches stay hidden until a language is picked.
		CommomButton.SetActive (false);
		LangugeButton.SetActive (true);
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
		// PlayGame runs on every exit, including a return to the start screen.
		GameControl.PlayGame ();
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
