/*
 * Pause screen: OnBulid looks up the three labels and hooks both buttons to their handlers before
 * the base build, and each OnEnter refills the labels from the current language. Each handler
 * calls GameControl.PlayGame, prepares the player, has UI_Manager show the next screen, then
 * closes this one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pause screen: Resume returns to the game where it was; Main menu starts a fresh game from the
/// start screen. Time runs again either way.
/// </summary>
public class UI_Stop : BaseView {
	private Text TitleText;
	private Text ResumeText;
	private Text MainMenuText;

	void Start () {

	}

	void Update () {

	}

	void BulidUI(){
		TitleText = transform.Find ("Title").GetComponent<Text> ();
		ResumeText = transform.Find ("Resume/Text").GetComponent<Text> ();
		MainMenuText = transform.Find ("MainMenu/Text").GetComponent<Text> ();

		// AddListener adds to the listener list each time it is called, so a second OnBulid on the
		// same view would make each click run its handler twice.
		transform.Find ("Resume").GetComponent<Button> ().onClick.AddListener (ResumeGame);
		transform.Find ("MainMenu").GetComponent<Button> ().onClick.AddListener (GotoStart);
	}

	void InitGame(){
		TitleText.text = GameData.Language_List [GameData.Language].PAUSED;
		ResumeText.text = GameData.Language_List [GameData.Language].RESUME;
		MainMenuText.text = GameData.Language_List [GameData.Language].MAINMENU;
	}

	void ResumeGame(){
		GameControl.PlayGame ();
		Player._Ins.ShowAllTransfrom (true);
		UI_Manager._Ins.ShowUI ("UI_Main");
		OnExit ();
	}

	void GotoStart(){
		GameControl.PlayGame ();
		// Here the player is reset through InitGame, where ResumeGame only shows its transforms
		// again.
		Player._Ins.InitGame ();
		UI_Manager._Ins.ShowUI ("UI_Start");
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
