using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Holds references to the sprites and images used by theme switching; SwitchAllTextrue does
/// nothing yet.
/// </summary>
public class TextureManager : MonoBehaviour {
    public static TextureManager _Ins;
    public SpriteRenderer BG;//背景切换
    public Image RePlay_Button;//重新开始按钮
    public Image Back_Button;//小结算返回按钮
    public Image Continue_Button;//继续游戏按钮
    public SpriteRenderer Shu_Obstacle;//障碍物图片
    public SpriteRenderer yuan_Obstacle;//障碍物图片
    public SpriteRenderer Heng_Obstacle;//障碍物图片
	public SpriteRenderer Huan_Obstacle;//障碍物图片
	public SpriteRenderer xuan_Obstacle;//障碍物图片
    public Image Sound_Title;
    public Image Vibrate_Title;
    public Image Setup1;
    public Image Setup2;
    public UI_Setup Setup_UI;//设置UI
    public Image StopGame_Button;
	public Image GotoStart;//开始页跳转按钮
	public Image Prize_Title;//开始页按钮

    public List<Image> ButtonBGList = new List<Image>();//按钮底图
    public List<BasketNet> BasketNet_List = new List<BasketNet>();
	public List<Image> LangugeButtonBG_List = new List<Image>();//按钮底图

    void Awake()
    {
        _Ins = this;
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Empty body; callers get no texture change.
	/// </summary>
	public void SwitchAllTextrue()
	{
	}
}
