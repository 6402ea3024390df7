/*
 * Drives one ball entry in a selection list. InitGame ties the entry to an index in
 * GameData.BallRoleList, loads its sprite and wires the confirm button. ReInit draws either the
 * locked look (level, ad or gold condition) or the unlocked look with name and year, and marks the
 * currently chosen ball. Pressing the button on a locked entry unlocks it by gold or by ad.
 * Pressing it on an unlocked entry selects it. Both paths update GameData, ask UI_Manager to
 * refresh the balls and save through ConfigLoad.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoseBall : MonoBehaviour {
    public int ID;
    public Button SureButton;
    public Animator ScoreImage;
    public Image BallImage;
    public GameObject Mask1;
    public GameObject Mask2;
    public GameObject Mask3;
    public GameObject Name_Parent;
    public Text Year;
    public Text Name;
    public GameObject Gold_Parent;
    public Text GoldNum;
    public Button AD_Button;
    public GameObject UnLock_Parent;
    public Text UnlockText;
    /// <summary>
    /// Unlock price copied from ConditionNum by ReInit when the condition is Gold; ChoseBallButton
    /// compares the player's gold against it.
    /// </summary>
    float Gold;
    
    void Start () {
		
	}
	
	void Update () {

    }

    public void InitGame(int id)
    {
        ID = id;
        // Sprite names are one-based relative to ID, so ID 0 loads "Sprite/UI1/qiu01" and ID 9
        // loads "Sprite/UI1/qiu010".
        BallImage.sprite = Object.Instantiate(Resources.Load<Sprite>("Sprite/UI1/qiu0" + (ID+1)));
        ReInit();
        //增加按钮事件
        SureButton.onClick.RemoveAllListeners();
        SureButton.onClick.AddListener(ChoseBallButton);
    }
    public void ReInit()
    {
        // All three masks are hidden first so that only the one picked below stays visible when
        // the entry is redrawn after a change.
        Mask1.SetActive(false);
        Mask2.SetActive(false);
        Mask3.SetActive(false);

        ScoreImage.enabled = false;
        // IsOpne equal to 0 means locked; any other value is treated as unlocked.
        if (GameData.BallRoleList[ID].IsOpne==0)
        {
            Name_Parent.SetActive(false);
            if (GameData.BallRoleList[ID].Condition == "Level")
            {
                Mask1.SetActive(true);
                UnLock_Parent.SetActive(true);
                Gold_Parent.SetActive(false);
                AD_Button.gameObject.SetActive(false);
                UnlockText.text = "LV" + GameData.BallRoleList[ID].ConditionNum;
            }
            else if (GameData.BallRoleList[ID].Condition == "AD")
            {
                Mask2.SetActive(true);
                UnLock_Parent.SetActive(false);
                Gold_Parent.SetActive(false);
                AD_Button.gameObject.SetActive(true);
            }
            else if (GameData.BallRoleList[ID].Condition == "Gold")
            {
                Mask2.SetActive(true);
                UnLock_Parent.SetActive(false);
                Gold_Parent.SetActive(true);
                AD_Button.gameObject.SetActive(false);
                Gold = GameData.BallRoleList[ID].ConditionNum;
                GoldNum.text = "" + GameData.BallRoleList[ID].ConditionNum;
            }
        }
        else
        {
            // Only the ball whose index matches GameData.BallNum gets the animated marker and
            // Mask3.
            if(GameData.BallNum == ID)
            {
                ScoreImage.enabled = true;
                Mask3.SetActive(true);
            }
            Name_Parent.SetActive(true);
            Year.text = GameData.BallRoleList[ID].Years;
            Name.text = GameData.BallRoleList[ID].Name;

            UnLock_Parent.SetActive(false);
            Gold_Parent.SetActive(false);
            AD_Button.gameObject.SetActive(false);
        }
    }

    void ChoseBallButton()
    {
        if (GameData.BallRoleList[ID].IsOpne == 0)
        {
            if (GameData.BallRoleList[ID].Condition == "AD")
            {
                UI_Manager._Ins.ShowCustomizeBack();

                // PrizeGift is set as the ad completion callback, so the ball unlocks only when
                // the ad reports it finished, not when it starts.
                admobdemo.ADS_Finish = PrizeGift;
                admobdemo.ShowRewardADSVideo();
            }
            else if (GameData.BallRoleList[ID].Condition == "Gold")
            {
                // Example: with 150 gold and a price of 100, the balance drops to 50 and the ball
                // is unlocked and selected; with 80 gold nothing changes and the error is shown.
                if (GameData.GoldNum >= Gold)
                {
                    GameData.GoldNum -= Gold;
                    PrizeGift();
                    // PrizeGift saves only role data, so the reduced gold balance is saved
                    // separately here.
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
            // Pressing the ball that is already selected does nothing, avoiding a needless refresh
            // and write.
            if(GameData.BallNum != ID)
            {
                GameData.BallNum = ID;
                UI_Manager._Ins.ReInitBall();
                ConfigLoad.WriteRoleGameData();
            }
        }
    }
    /// <summary>
    /// Common unlock result for both the ad and gold paths: marks the ball open, selects it,
    /// refreshes the list and saves role data.
    /// </summary>
    void PrizeGift()
    {
        GameData.BallRoleList[ID].IsOpne = 1;
        GameData.BallNum = ID;
        UI_Manager._Ins.ReInitBall();
        ConfigLoad.WriteRoleGameData();
    }
}
