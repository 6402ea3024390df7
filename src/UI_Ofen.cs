/*
 * Drives a shared overlay: a window shake, a toggled back element, a level-up reward popup and a
 * quit dialog. OnBulid finds and hides the children, wires the buttons and points
 * GameTouch._InputEscapeEvent at ShowExit. The level-up popup runs as a delayed call followed by
 * tween completions, from ShowLevelUp through ShowLevelUpTitle and ShowGift. It ends when its
 * button runs HideLevelUp, which restores touch and the pause control and fires the stored
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Runtime.InteropServices;

public class UI_Ofen : BaseView {
	public Animation ShakeWindos;
	public GameObject Xuan;
	private GameObject BG;
	//Level Up 
	private GameObject LVDitu;
	private GameObject LVGift;
	private Image LVGift_Image;
	private GameObject LVTitle;
	private GameObject LVbutton;
	public GameObject LevelUpParent;
	private Text LevelUpText;

	//退出游戏界面
	private GameObject QuitParent;
	private Text Quit_TitleText;
	private Text Quit_Text;
	private Text QuitOK_Text;
	private Text QuitCancel_Text;

	private Callback Action;

	[DllImport ("__Internal", EntryPoint = "goToAppStore")]
	private static extern void goToAppStore ();

	void Start () {
		
	}
	
	void Update () {
		
	}

	void BulidUI(){
		ShakeWindos = transform.Find ("ShakeWindos").GetComponent<Animation>();
		Xuan = transform.Find ("Back").gameObject;
		Xuan.SetActive (false);

		BG = transform.Find ("BG").gameObject;

		LevelUpParent = transform.Find ("LevelUp").gameObject;
		LVDitu = transform.Find ("LevelUp/DItu").gameObject;
		LVGift = transform.Find ("LevelUp/Gift").gameObject;
		LVGift_Image = transform.Find ("LevelUp/Gift/Image").GetComponent<Image> ();
		LVTitle = transform.Find ("LevelUp/Title").gameObject;
		LVbutton = transform.Find ("LevelUp/Button").gameObject;
		LevelUpText = transform.Find ("LevelUp/DItu/Text").GetComponent<Text> ();

		LVbutton.transform.GetComponent<Button> ().onClick.AddListener (HideLevelUp);

		LevelUpParent.SetActive (false);
		BG.SetActive (false);

		QuitParent = transform.Find ("Quit").gameObject;
		Quit_TitleText = transform.Find ("Quit/Title").GetComponent<Text> ();
		Quit_Text = transform.Find ("Quit/Text").GetComponent<Text> ();
		QuitOK_Text = transform.Find ("Quit/OK/Text").GetComponent<Text> ();
		QuitCancel_Text = transform.Find ("Quit/CANCEL/Text").GetComponent<Text> ();

		transform.Find ("Quit/OK").GetComponent<Button> ().onClick.AddListener (QuitGame);
		transform.Find ("Quit/CANCEL").GetComponent<Button> ().onClick.AddListener (HideExit);

		QuitParent.SetActive (false);

		GameTouch._InputEscapeEvent = ShowExit;
	}

	public void Twinkle(){
		ShakeWindos.Play ("ShakeAni");
	}

	public void ShowXuan(bool isShow){
		Xuan.SetActive (isShow);
	}

	/// <summary>
	/// Touch stays off for the whole popup and comes back only in HideLevelUp's completion, and the
	/// callback waits in Action until then.
	/// </summary>
	public void ShowLevelUp(Callback act){
		Action = act;
		UI_Manager._Ins.ShowPaush (false);
		GameTouch.OpenTouch = false;
		Invoke ("ShowLevelUpTitle", 0.5f);
	}

	void ShowLevelUpTitle(){
		// Addition runs left to right, so with Level 4 this sums to 5 before the empty string
		// turns it into "5".
		LevelUpText.text = GameData.Level + 1 + "";
		LevelUpParent.transform.localScale = Vector3.zero;
		LVDitu.transform.localScale = Vector3.one;
		LVDitu.transform.localPosition = Vector3.zero;
		LVGift.transform.localScale = Vector3.zero;
		LVbutton.transform.localScale = Vector3.zero;

		LevelUpParent.SetActive (true);
		LVTitle.SetActive (true);
		LVbutton.SetActive (true);
		LVGift.SetActive (true);
		BG.SetActive (true);

		LevelUpParent.transform.DOScale(Vector3.one,0.3f).SetEase(Ease.OutCubic).onComplete = ()=> {
			ShowGift();
		};
	}

	void ShowGift(){
		bool IsNewGift = false;
		for (int i = 0; i < GameData.BallRoleList.Count; i++) {
			// Unlocks every locked ball role whose level condition equals the next level. If
			// several match, each is saved but the image keeps the last one's sprite. The path
			// number is ID + 1, so ID 2 loads qiu03.
			if (GameData.BallRoleList[i].Condition == "Level" && GameData.BallRoleList[i].IsOpne == 0 && GameData.BallRoleList[i].ConditionNum == GameData.Level + 1) {
				LVGift_Image.sprite = Instantiate (Resources.Load<Sprite> ("Sprite/UI1/qiu0" + (GameData.BallRoleList[i].ID + 1)));
				GameData.BallRoleList[i].IsOpne = 1;
				ConfigLoad.WriteRoleGameData ();
				IsNewGift = true;
				// The start screen reads and clears this flag to show its new-gift badge.
				GameData.NewGift = true;
			}
		}
		if (IsNewGift) {
			MoveLvDitu ();
		} else {
			LVbutton.transform.DOScale(Vector3.one,0.2f);
		}
	}

	void MoveLvDitu(){
		// With a gift, the label slides left to make room, the gift pops in, and the close button
		// appears one second later.
		LVDitu.transform.DOLocalMoveX (-250, 0.4f).onComplete = ()=>{
			LVGift.transform.DOScale(Vector3.one,0.2f).SetEase(Ease.OutCubic).onComplete = ()=>{
				LVbutton.transform.DOScale(Vector3.one,0.2f).SetDelay(1f);
			};
		};
	}

	void HideLevelUp(){
		LVTitle.SetActive (false);
		LVbutton.SetActive (false);
		LVGift.SetActive (false);

		LVDitu.transform.DOScale (Vector3.one * 0.27f, 0.4f);
		// The completion hangs on the 0.6 s move, the longer of the two tweens, so cleanup runs
		// after both finish. Action is cleared so it fires once.
		LVDitu.transform.DOLocalMove (new Vector3 (-300, 860, 0), 0.6f).onComplete = () => {
			GameTouch.OpenTouch = true;
			LevelUpParent.SetActive (false);
			BG.SetActive (false);
			UI_Manager._Ins.ShowPaush (true);
			if (Action != null) {
				Action.Invoke();
				Action = null;
			}
		};
	}

	/// <summary>
	/// Escape has no handler for one second, then AddHandle saves and binds it to QuitGame, so a
	/// later escape press quits.
	/// </summary>
	public void ShowExit(){
		QuitParent.SetActive (true);
		GameTouch.OpenTouch = false;
        GameTouch._InputEscapeEvent = null;
        Invoke("AddHandle", 1);
    }

    void AddHandle() {
        ConfigLoad.WriteGameData();
        GameTouch._InputEscapeEvent = QuitGame;

    }

	void HideExit(){
		GameTouch.OpenTouch = true;
		QuitParent.SetActive (false);
		// Cancelling the pending AddHandle keeps it from binding escape to QuitGame after the
		// dialog has closed.
		CancelInvoke ("AddHandle");
		GameTouch._InputEscapeEvent = ShowExit;
	}

	void QuitGame(){
		Application.Quit ();
	}

    public override void OnBulid()
    {
        BulidUI();
        base.OnBulid();
    }

    public override void OnEnter(Callback call)
    {
        base.OnEnter(null);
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
