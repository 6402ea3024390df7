using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BGManager : MonoBehaviour {
    public static BGManager _Ins;

    /// <summary>
    /// 背景图
    /// </summary>
    public SpriteRenderer BG_Sprite;
    public List<Sprite> BG_Pic_List = new List<Sprite>();


    /// <summary>
    /// 主题
    /// </summary>
    public GameObject   Theme_Parent;
    public SpriteRenderer Theme_Sprite;


	// Use this for initialization
	void Awake () {
        _Ins = this;
	}

    void Start()
    {
       
    }
    // Update is called once per frame
    void Update () {
		
	}





    /// <summary>
    /// Theme 0 means no theme, so the layer is hidden.
    /// </summary>
    public void SwitchTheme()
    {
        if (GameData.ThemeNum == 0)
        {
            Theme_Parent.SetActive(false);
            Theme_Sprite.sprite = null;
        }
        else
        {
            Theme_Parent.SetActive(true);
            // Loads Theme<ThemeNum> from Resources; a missing file leaves no sprite.
            Theme_Sprite.sprite = Resources.Load<Sprite>("Sprite/Theme/Theme" + GameData.ThemeNum);
        }

    }

    /// <summary>
    /// GameData.Level indexes Level_List and Pic_ID indexes BG_Pic_List, so both lists must be
    /// large enough.
    /// </summary>
    public void SwitcBG()
    {
        BG_Sprite.sprite = BG_Pic_List[GameData.Level_List[GameData.Level].Pic_ID];
    }
}
