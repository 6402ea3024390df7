/*
 * Drives one theme entry in a selection list, working like the ball entry but against
 * GameData.ThemeRoleList and GameData.ThemeNum with UI_Manager.ReInitTheme for refresh. Every
 * locked theme is covered by Mask2, and a level condition shows "LV<n> UNLOCK". A gold purchase
 * unlocks and selects the theme inline and saves both role and game data. An ad purchase goes
 * through PrizeGift as the ad completion callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoseFlag : MonoBehaviour {
    public int ID;
    public Button SureButton;
    public Animator ScoreImage;
    public Image BallImage;
    public GameObject Mask1;
    public GameObject Mask2;
    public GameObject Mask3;
    public GameObject Name_Parent;
    public Text Name;
    public GameObject Gold_Parent;
    public Text GoldNum;
    public Button AD_Button;
    public Text UnlockText;
    /// <summary>
    /// Price cached by ReInit for a Gold condition; read by ChoseBallButton when the player buys.
    /// </summary>
    float Gold;

    void Start()
    {

    }

    void Update()
    {

    }

    public void InitGame(int id)
    {
        ID = id;
        // Theme sprites use ID directly, so ID 0 loads "Sprite/Theme/Theme0", unlike the one-based
        // ball sprites.
        BallImage.sprite = Object.Instantiate(Resources.Load<Sprite>("Sprite/Theme/Theme" + ID));
        ReInit();
        //增加按钮事件
        SureButton.onClick.RemoveAllListeners();
        SureButton.onClick.AddListener(ChoseBallButton);
    }
    public void ReInit()
    {
        Mask1.SetActive(false);
        Mask2.SetActive(false);
        Mask3.SetActive(false);

        ScoreImage.enabled = false;
        if (GameData.ThemeRoleList[ID].IsOpne == 0)
        {
            // Mask2 covers each locked theme whatever its condition, so the branches below only
            // toggle the unlock widgets.
            Mask2.SetActive(true);
            Name_Parent.SetActive(false);
            if (GameData.ThemeRoleList[ID].Condition == "Level")
            {
                UnlockText.gameObject.SetActive(true);
                Gold_Parent.SetActive(false);
                AD_Button.gameObject.SetActive(false);
                // Example: ConditionNum 5 shows "LV5 UNLOCK".
                UnlockText.text = "LV" + GameData.ThemeRoleList[ID].ConditionNum + " UNLOCK";
            }
            else if (GameData.ThemeRoleList[ID].Condition == "AD")
            {
                UnlockText.gameObject.SetActive(false);
                Gold_Parent.SetActive(false);
                AD_Button.gameObject.SetActive(true);
            }
            else if (GameData.ThemeRoleList[ID].Condition == "Gold")
            {
                UnlockText.gameObject.SetActive(false);
                Gold_Parent.SetActive(true);
                AD_Button.gameObject.SetActive(false);
                Gold = GameData.ThemeRoleList[ID].ConditionNum;
                GoldNum.text = "" + GameData.ThemeRoleList[ID].ConditionNum;
            }
        }
        else
        {
            // Only the theme matching GameData.ThemeNum gets the marker animation and Mask3.
            if (GameData.ThemeNum == ID)
            {
                ScoreImage.enabled = true;
                Mask3.SetActive(true);
            }
            Name_Parent.SetActive(true);
            Name.text = GameData.ThemeRoleList[ID].Name;
            UnlockText.gameObject.SetActive(false);
            Gold_Parent.SetActive(false);
            AD_Button.gameObject.SetActive(false);
        }
    }

    void ChoseBallButton()
    {
        if (GameData.ThemeRoleList[ID].IsOpne == 0)
        {
            if (GameData.ThemeRoleList[ID].Condition == "AD")
            {
                UI_Manager._Ins.ShowCustomizeBack();

                // Unlocking waits for the ad completion callback rather than happening when the ad
                // is requested.
                admobdemo.ADS_Finish = PrizeGift;
                admobdemo.ShowRewardADSVideo();
            }
            else if (GameData.ThemeRoleList[ID].Condition == "Gold")
            {
                // Example: 200 gold against a price of 120 leaves 80, opens and selects the theme;
                // too little gold only shows the error.
                if (GameData.GoldNum >= Gold)
                {
                    GameData.GoldNum -= Gold;
                    GameData.ThemeRoleList[ID].IsOpne = 1;
                    GameData.ThemeNum = ID;
                    UI_Manager._Ins.ReInitTheme();
                    ConfigLoad.WriteRoleGameData();
                    // Both saves are needed here: role data holds the open flag and selection,
                    // game data holds the reduced gold.
                    ConfigLoad.WriteGameData();
                }
                else
                {
                    UI_Manager._Ins.ShowCustomizeError();
                }
            }
        }
        else
        {
            // Re-selecting the current theme skips the refresh and save.
            if (GameData.ThemeNum != ID)
            {
                GameData.ThemeNum = ID;
                UI_Manager._Ins.ReInitTheme();
                ConfigLoad.WriteRoleGameData();
            }

        }
    }
    /// <summary>
    /// Ad unlock result: opens the theme, selects it, refreshes the list and saves role data; gold
    /// is untouched so game data is not written.
    /// </summary>
    void PrizeGift()
    {
        GameData.ThemeRoleList[ID].IsOpne = 1;
        GameData.ThemeNum = ID;
        UI_Manager._Ins.ReInitTheme();
        ConfigLoad.WriteRoleGameData();
    }
}
