/*
 * Builds and runs a customization screen with a gold counter, a reward flow and two scrolling
 * grids of items, one per entry in GameData.BallRoleList and GameData.ThemeRoleList. OnBulid runs
 * BulidUI to cache child objects, wire the buttons and create the grid items. OnEnter then calls
 * InitGame to reset the tab, the positions and every item's state. The reward path points
 * admobdemo.ADS_Finish at PrizeGold, which adds 25 gold, saves it with ConfigLoad.WriteGameData
 * and animates the counter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Customize : BaseView
{
    /// <summary>
    /// True while the ball grid is shown. ShowBall and ShowFlag use it to ignore a click on the tab
    /// that is already active.
    /// </summary>
    private bool IsBalls;
    private Text GoldText, AddGoldText;
    private GameObject BallButton_Image, FlagButton_Image;
    private Transform AllZone,BallZone, ThemeZone ,BallParent, ThemeParent ,Error;
    private GameObject Back;
    private List<Transform> BallRoleList = new List<Transform>();
    private List<Transform> ThemeRoleList = new List<Transform>();
    void Start ()
    {

    }

    void Update()
    {
        // Pressing A grants the reward straight away, without the ad.
        if(Input.GetKeyDown(KeyCode.A))
        {
            PrizeGold();
        }
    }

    void BulidUI()
    {
        GoldText = transform.Find("Gold/Text").GetComponent<Text>();
        AddGoldText = transform.Find("Gold/AddText").GetComponent<Text>();


        BallButton_Image = transform.Find("Chose/Balls/Image").gameObject;
        FlagButton_Image = transform.Find("Chose/THEMES/Image").gameObject;
        AllZone = transform.Find("Chose/AllZone");
        BallZone = transform.Find("Chose/AllZone/BallParent/Viewport/BallZone");
        ThemeZone = transform.Find("Chose/AllZone/FlagParent/Viewport/FlagZone");
        BallParent = transform.Find("Chose/AllZone/BallParent");
        ThemeParent = transform.Find("Chose/AllZone/FlagParent");

        //子菜单
        transform.Find("Play").GetComponent<Button>().onClick.AddListener(GotoStart);

        transform.Find("Logo/AD").GetComponent<Button>().onClick.AddListener(ShowPrizeAD);

        transform.Find("Chose/Balls").GetComponent<Button>().onClick.AddListener(ShowBall);

        transform.Find("Chose/THEMES").GetComponent<Button>().onClick.AddListener(ShowFlag);

        Error = transform.Find("Error");
        transform.Find("Error/AD").GetComponent<Button>().onClick.AddListener(ShowPrizeADforError);
        transform.Find("Error/Exit").GetComponent<Button>().onClick.AddListener(HideError);


        Back = transform.Find("Back").gameObject;



        // Each grid gets three items per row, so the row count is Count/3 rounded up. For example,
        // 7 balls gives 2 + 1 = 3 rows and a height of 3*350+100 = 1150.
        LoadBall();
        LoadTheme();

        int Ballcount = BallRoleList.Count / 3;
        if (BallRoleList.Count % 3 > 0)
            Ballcount += 1;
        BallZone.GetComponent<RectTransform>().sizeDelta = new Vector2(0, Ballcount * 350 + 100);

        int Themecount = ThemeRoleList.Count / 3;
        if (ThemeRoleList.Count % 3 > 0)
            Themecount += 1;
        ThemeZone.GetComponent<RectTransform>().sizeDelta = new Vector2(0, Themecount * 350 + 100);
    }


    void InitGame()
    {
        // Turns off GameTouch input while this screen is open. GotoStart turns it back on.
        GameTouch.OpenTouch = false;
        IsBalls = true;
        BallButton_Image.SetActive(true);
        FlagButton_Image.SetActive(false);

        // ThemeParent sits 1250 to the right of BallParent. ShowFlag slides AllZone to -1250 to
        // reveal it, and ShowBall slides back to 0.
        AllZone.localPosition = new Vector3(0,-32, 0);
        BallParent.localPosition = Vector3.zero;
        ThemeParent.localPosition = new Vector3(1250, 0, 0);

        GoldText.text = GameData.GoldNum + "";


        Error.gameObject.SetActive(false);
        AddGoldText.gameObject.SetActive(false);

        ReInitBall();
        ReInitTheme();

        Back.SetActive(false);
    }

    void LoadBall()
    {
        // Creates one prefab instance per GameData entry and passes it the index i, so list order
        // matches GameData order. Scale is reset after parenting because setting parent keeps the
        // world scale and changes the local one.
        for (int i = 0; i < GameData.BallRoleList.Count; i++)
        {
            Transform Ball = Instantiate(Resources.Load<Transform>("Perfab/Chose/Ball"));
            Ball.GetComponent<ChoseBall>().InitGame(i);
            Ball.parent = BallZone;
            Ball.localScale = Vector3.one;
            BallRoleList.Add(Ball);
        }
    }

    void LoadTheme()
    {
        for (int i = 0; i < GameData.ThemeRoleList.Count; i++)
        {
            Transform theme = Instantiate(Resources.Load<Transform>("Perfab/Chose/Theme"));
            theme.GetComponent<ChoseFlag>().InitGame(i);
            theme.parent = ThemeZone;
            theme.localScale = Vector3.one;
            ThemeRoleList.Add(theme);
        }
    }

    public void ReInitBall()
    {

        // Both ReInit methods also refresh the gold text, so outside callers update the counter
        // along with the items.
        GoldText.text = GameData.GoldNum + "";
        for (int i = 0; i < BallRoleList.Count; i++)
        {
            BallRoleList[i].GetComponent<ChoseBall>().ReInit();
        }
    }

    public void ReInitTheme()
    {
        GoldText.text = GameData.GoldNum + "";
        for (int i = 0; i < ThemeRoleList.Count; i++)
        {
            ThemeRoleList[i].GetComponent<ChoseFlag>().ReInit();
        }
    }

    public void ShowError()
    {
        Error.gameObject.SetActive(true);
    }

    void ShowBall()
    {
        if(IsBalls)
        {
            return;
        }
        else
        {
            BallButton_Image.SetActive(true);
            FlagButton_Image.SetActive(false);
            // IsBalls flips only when the 0.5 s slide ends. Until then a click on the other tab is
            // still ignored.
            var move = AllZone.DOLocalMoveX(0, 0.5f);
            move.onComplete = () =>
            {
                IsBalls = true;
            };
        }
    }

    void ShowFlag()
    {
        if(!IsBalls)
        {
            return;
        }
        else
        {
            BallButton_Image.SetActive(false);
            FlagButton_Image.SetActive(true);
            var move = AllZone.DOLocalMoveX(-1250, 0.5f);
            move.onComplete = () =>
            {
                IsBalls = false;
            };
        }
    }

    void GotoStart()
    {
        GameTouch.OpenTouch = true;
        // Opens the start screen before closing this one.
        UI_Manager._Ins.ShowUI("UI_Start", null);
        OnExit();
    }

    void ShowPrizeAD()
    {
        ShowBack();
        // The callback is assigned before the video is requested, so finishing the ad runs
        // PrizeGold.
        admobdemo.ADS_Finish = PrizeGold;
        admobdemo.ShowRewardADSVideo();
    }

    void ShowPrizeADforError()
    {
        ShowBack();
        Error.gameObject.SetActive(false);
        admobdemo.ADS_Finish = PrizeGold;
        admobdemo.ShowRewardADSVideo();
    }

    public void ShowBack()
    {
        Back.SetActive(true);
        // HideBack is called by its name as a string, so renaming it breaks the 5 s timeout.
        // PrizeGold can hide Back sooner.
        Invoke("HideBack", 5.0f);
    }

    void HideBack()
    {
        Back.SetActive(false);
    }

    void PrizeGold()
    {
        Back.SetActive(false);
        AddGoldText.gameObject.SetActive(true);
        // The "+gold" text is reset to y -120 and, after a 0.3 s delay, rises to -60 over 0.3 s.
        // The gold is added only when that rise ends.
        Vector3 pos = AddGoldText.transform.localPosition;
        pos.y = -120;
        AddGoldText.transform.localPosition = pos;
        var show = AddGoldText.transform.DOLocalMoveY(-60, 0.3f);
        show.SetDelay(0.3f);
        show.onComplete = () =>
        {
            // LastGold keeps the old total, and the tween counts it up to the new one over 0.5 s,
            // writing each step to GoldText. For example, 100 becomes 125.
            int LastGold = (int)GameData.GoldNum;
            GameData.GoldNum += 25;
            AddGoldText.gameObject.SetActive(false);
            ConfigLoad.WriteGameData();
            var NumDONow = DOTween.To(() => LastGold, x => LastGold = x, (int)GameData.GoldNum, 0.5f);
            NumDONow.onUpdate = () =>
            {
                GoldText.text = LastGold + "";
            };
        };
    }


    void HideError()
    {
        Error.gameObject.SetActive(false);
    }

    //Action交互
    public override void OnBulid()
    {

        // Children must be cached and created before the base build runs.
        BulidUI();
        base.OnBulid();
    }

    public override void OnEnter(Callback call)
    {
        // The base class receives null, not the given callback.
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
