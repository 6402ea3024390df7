/*
 * Keeps one instance of each UI view as a child of this object, keyed by prefab name, and gives
 * other code calls to open, close and drive those views. LoadALLUI fills the cache up front, and
 * ReturnUI fills it on demand for any name not yet cached. _Ins is set in Awake, so callers need
 * this object to be awake first. BeforeUI is a shared slot that one view writes so another can
 * return to it.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class UI_Manager : MonoBehaviour {

	public static UI_Manager _Ins;
	public static string BeforeUI;
	private Dictionary <string, BaseView> UI_Dic = new Dictionary<string, BaseView> ();
	void Awake(){
		_Ins = this;
	}

	void Start () {
		
	}
	
	void Update () {
		
	}

	public void LoadALLUI(){
		BaseView [] baseViewList = Resources.LoadAll<BaseView> ("perfab/UI/");
		for (int i = 0; i < baseViewList.Length; i++) {
			BaseView go = Instantiate (baseViewList [i]);
			go.transform.parent = this.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.gameObject.SetActive (false);
			string name = go.name;
			// Instantiate names each copy "<prefab>(Clone)", and stripping that suffix makes the
			// key match the name callers pass. Add throws on a key that is already present, so a
			// second call, or a call after ReturnUI has cached a view, fails.
			name = name.Replace ("(Clone)", string.Empty);
			UI_Dic.Add (name,go);
		}
	}

	private BaseView ReturnUI(string UIname){
		if (UI_Dic.ContainsKey (UIname)) {
			return UI_Dic [UIname];
		} else {
			BaseView prefab = Resources.Load<BaseView> ("Perfab/UI/" + UIname);
			// Views loaded here keep the prefab's own active state. A missing prefab yields null,
			// which ShowUI skips.
			BaseView go = prefab != null ? Instantiate (prefab) : null;
			if (go != null) {
				go.transform.parent = this.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				UI_Dic.Add (UIname, go);
				return UI_Dic [UIname];
			} else {
				return null;
			}
		}
	}

	public void ShowUI(string name,Callback call = null){
		BaseView go = ReturnUI (name);
		if (go != null) {
			go.gameObject.SetActive (true);
			go.OnEnter (call);
		}
	}

	public void HideUI(string name){
		if (UI_Dic.ContainsKey (name)) {
			UI_Dic [name].OnExit ();
		}
	}

	/// <summary>
	/// These forwarders take the script straight off ReturnUI's result, so a name with no prefab
	/// throws on null.
	/// </summary>
	public void SwitchScore(){
		ReturnUI ("UI_Main").GetComponent<UI_Main> ().SwitchScore ();
	}

	public void ShowGetScore(float NowBasket_x,float Score){
		ReturnUI ("UI_Main").GetComponent<UI_Main> ().ShowGetScore (NowBasket_x,Score);
	}

	public void ShowHighScore(){
		ReturnUI ("UI_Main").GetComponent<UI_Main> ().ShowHighScore ();
	}

	public void SwitchGold(){
		ReturnUI ("UI_Main").GetComponent<UI_Main> ().SwitchGold ();
	}

	public void Twinkle(){
		ReturnUI ("UI_Ofen").GetComponent<UI_Ofen> ().Twinkle ();
	}

	public void ShowXuan(bool isShow){
		ReturnUI ("UI_Ofen").GetComponent<UI_Ofen> ().ShowXuan (isShow);
	}

	public void ShowLevelUp(Callback act){
		ReturnUI ("UI_Ofen").GetComponent<UI_Ofen> ().ShowLevelUp (act);
	}

	public void ShowNewBest(){
		ReturnUI ("UI_Main").GetComponent<UI_Main> ().ShowNewBest ();
	}

	public void AddlevePoint(int Point){
		ReturnUI ("UI_Main").GetComponent<UI_Main> ().AddLevelPoint (Point);
	}

	public void ShowPaush(bool isShow){
		ReturnUI ("UI_Main").GetComponent<UI_Main> ().ShowPaush (isShow);
	}

	public void ShowCustomizeError(){
		ReturnUI ("UI_Customize").GetComponent<UI_Customize> ().ShowError ();
	}

	public void ReInitBall(){
		ReturnUI ("UI_Customize").GetComponent<UI_Customize> ().ReInitBall ();
	}

	public void ReInitTheme(){
		ReturnUI ("UI_Customize").GetComponent<UI_Customize> ().ReInitTheme ();
	}

	public void ShowCustomizeBack(){
		ReturnUI ("UI_Customize").GetComponent<UI_Customize> ().ShowBack ();
	}
}
