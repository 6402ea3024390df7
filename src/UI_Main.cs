/*
 * Runs the in-game heads-up view: live score, floating score popups, level experience bar, gold
 * count, pause button and the end-of-round score breakdown. OnBulid caches every child reference
 * by hierarchy path, and OnEnter resets those nodes through InitGame at each new round. During
 * play, SwitchScore, SwitchGold, ShowGetScore and AddLevelPoint update the view from the shared
 * static GameData. At round end ShowHighScore computes the final score, plays a DOTween sequence
 * that reveals each scoring row, then updates and saves the best score. The first Replay tap skips
 * that animation, and the next one returns to the start screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

/// <summary>
/// 游戏主UI
/// </summary>
public class UI_Main : BaseView
{

    /// <summary>
    /// Live score label; InitGame moves it to y 680, and SwitchScore rewrites it from
    /// GameData.Score.
    /// </summary>
    public Text nScore;//得分
    Transform HighScore;//HighScore节点
    Text HighScoreText;//最高分
    /// <summary>
    /// Three popup labels found under GetScore as children named 0, 1 and 2; ShowGetScore fades
    /// slots 0 and 2 in and out.
    /// </summary>
    Text[] GetTextArray = new Text[3];



    Button Replay;//重玩


    Button Pause;//暂停
    Transform NewBast;//最佳//全新
    Transform GetTextParent;//获取奖励节点
    Text HighScoreTitle;//"BEST SCORE"
    Text NewBastText;//"NEW"
    Animation BounceAni;//反弹动画
    Text BounceAniText;//反弹动画文本




    Transform Level_Parent;//等级节点
    Text NowLevel_Text;//当前等级
    Text NextLevel_Text;//下一级等级
    Scrollbar LevelScroll;//等级经验
    Transform ScrollbarFront;//Front
    Transform ScrollbarBack;//Back


    /// <summary>
    /// Experience earned inside the current level. It is a float, so dividing by NextLevelPoint
    /// gives a fraction for the bar, and it keeps the remainder after a level-up.
    /// </summary>
    float LevelPoint;//等级经验


    //最终得分
    Transform HighScoreTotle;
    /// <summary>
    /// Four parallel lists filled in the same order, so index n in each refers to node projectn.
    /// ShowHighScore uses index 0 for the level multiplier and 1 to 4 for the counted items.
    /// </summary>
    List<Transform> project_List = new List<Transform>();//项目节点
    List<Text> project_Title = new List<Text>();//项目名称
    List<Text> project_Rules = new List<Text>();//项目规则
    List<Text> project_Score = new List<Text>();//项目得分
    GameObject ScoreTitle;
    Text ScoreTitle_Text;//最终得分
    Text GameScore;//实际得分

    GameObject Gold_Parent;//2017/12/6 Gold节点
    Text Gold_Text;//2017/12/6 Gold数量



    /// <summary>
    /// Public colors are set in the Unity inspector. ShowGetScore fades PerfcetColor and
    /// AddScoreColor in from zero alpha, and InitGame gives the score label ShowScoreColor.
    /// </summary>
    public Color BounceColor;
    public Color PerfcetColor;
    public Color AddScoreColor;
    public Color ShowScoreColor;

    Canvas GameBack;//北京图层

    /// <summary>
    /// Kept in a field so KillTweenAndShowHighShow can stop the result sequence when Replay is
    /// tapped mid-animation.
    /// </summary>
    Sequence mySequence;

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 构建UI
    /// </summary>
    void BulidUI()
    {


        // Every lookup here uses a fixed path, so renaming a child in the hierarchy makes Find
        // return null and the following GetComponent call throw.
        nScore = transform.Find("GameBack/Score").GetComponent<Text>();
        GetTextParent = transform.Find("GetScore");
        for (int i = 0; i < GetTextArray.Length; i++)
        {
            // Children are named by index, so i is converted to a string; alpha is zeroed so the
            // popups start hidden.
            GetTextArray[i] = GetTextParent.Find(i + "").GetComponent<Text>();
            Color TextColor = GetTextArray[i].color;
            TextColor.a = 0;
            GetTextArray[i].color = TextColor;
        }

        HighScore = transform.Find("HighScore");
        HighScoreTotle = transform.Find("HighScore/HighScore");
        HighScoreText = transform.Find("HighScore/HighScore/Score").GetComponent<Text>();
        NewBast = transform.Find("NewBest");
        Replay = transform.Find("Replay").GetComponent<Button>();


        Pause = transform.Find("Pause").GetComponent<Button>();
        // Pause is wired once here, while Replay's listener is swapped per phase in InitGame,
        // ShowHighScore and KillTweenAndShowHighShow.
        Pause.onClick.AddListener(PauseGame);

        HighScoreTitle = transform.Find("HighScore/Title").GetComponent<Text>();
        NewBastText = transform.Find("NewBest").GetComponent<Text>();

        GameBack = transform.Find("GameBack").GetComponent<Canvas>();


        BounceAni = transform.Find("effects_Bounce").GetComponent<Animation>();
        BounceAniText = transform.Find("effects_Bounce/Bounce").GetComponent<Text>();

        //等级经验UI
        Level_Parent = transform.Find("Level");
        NowLevel_Text = transform.Find("Level/NowLevel/Text").GetComponent<Text>();
        NextLevel_Text = transform.Find("Level/NextLevel/Text").GetComponent<Text>();
        LevelScroll = transform.Find("Level/Scrollbar").GetComponent<Scrollbar>();
        ScrollbarFront = transform.Find("Level/Scrollbar/Front");
        ScrollbarBack = transform.Find("Level/Scrollbar/Back");
        ScoreTitle = transform.Find("HighScore/ScoreTitle").gameObject;
        ScoreTitle_Text = transform.Find("HighScore/ScoreTitle/Title").GetComponent<Text>();
        GameScore = transform.Find("HighScore/ScoreTitle/Score").GetComponent<Text>();

        //2017/12/6 Gold节点
        Gold_Parent = transform.Find("Gold").gameObject;
        Gold_Text = transform.Find("Gold/Text").GetComponent<Text>();

        // Collects HighScore/project0, project1 and so on, stopping at the first missing index.
        // ShowHighScore reads entries 0 to 4, so at least five consecutive nodes are expected.
        for (int i = 0; true; i++)
        {
            Transform project = transform.Find("HighScore/project" + i);
            if (project)
            {
                project_List.Add(project);
                project_Title.Add(project.Find("Title").GetComponent<Text>());
                project_Rules.Add(project.Find("Rules").GetComponent<Text>());
                project_Score.Add(project.Find("Score").GetComponent<Text>());
            }
            else
            {
                break;
            }
        }




    }
    /// <summary>
    /// 每次新游戏初始化游戏
    /// </summary>
    void InitGame()
    {
        // Restores the layout that ShowHighScore changes, so each round starts from the same
        // state.
        nScore.transform.localPosition = new Vector3(0, 680, 0);
        nScore.color = ShowScoreColor;

        HighScore.gameObject.SetActive(false);
        Replay.gameObject.SetActive(false);

        BounceAni.gameObject.SetActive(false);
        NewBast.localScale = Vector3.zero;//全新。。。
        HighScoreTitle.text = GameData.Language_List[GameData.Language].BESTSCORE;//最佳得分

        NewBastText.text = "NEW";



        // Puts the GameBack canvas behind; ShowHighScore raises it to 5 so the result panel draws
        // on top.
        GameBack.sortingOrder = -3;


        #region  等级相关



        LevelPoint = 0;
        Level_Parent.localPosition = new Vector3(0, 860, 0);

        Player._Ins.IsShowSpecial = false;

        NowLevel_Text.text = "" + GameData.Level_List[GameData.Level].Level;
        NextLevel_Text.text = (GameData.Level_List[GameData.Level].Level + 1) + "";
        LevelScroll.size = LevelPoint;

        Vector3 Tmp = ScrollbarBack.transform.localPosition;
        // Maps bar fill to the Back marker's x: size 0 gives -235 and size 1 gives 250, a 485-unit
        // track. AddLevelPoint and LevelUp use the same formula.
        Tmp.x = -235 + (LevelScroll.size * 485);

        ScrollbarBack.transform.localPosition = Tmp;
        ScrollbarFront.gameObject.SetActive(false);
        ScrollbarBack.gameObject.SetActive(false);

        Replay.onClick.RemoveAllListeners();
        // During the round and the result animation, Replay skips to the final numbers instead of
        // restarting.
        Replay.onClick.AddListener(KillTweenAndShowHighShow);

        #endregion

        Gold_Parent.SetActive(true);
        Gold_Text.text = "" + GameData.GoldNum;
        ShowPaush(true);
    }
    /// <summary>
    /// 字符串转颜色
    /// </summary>
    Color HexToColor(string hex)
    {
        // Accepts RRGGBB or RRGGBBAA with an optional 0x or # prefix; #FF8000 gives red 255, green
        // 128, blue 0, alpha 255. Fewer than six digits make Substring throw, and non-hex
        // characters make byte.Parse throw.
        hex = hex.Replace("0x", "");//in case the string is formatted 0xFFFFFF
        hex = hex.Replace("#", "");//in case the string is formatted #FFFFFF
        byte a = 255;//assume fully visible unless specified in hex
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        //Only use alpha if the string has enough characters
        if (hex.Length == 8)
        {
            a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        }
        return new Color32(r, g, b, a);
    }
    #region  显示最终分数排行榜

    /// <summary>
    /// 显示最终分数排行榜
    /// </summary>
    public void ShowHighScore()
    {
        GameBack.sortingOrder = 5;//操作图层在上
        HighScore.transform.localScale = Vector3.one;//最终得分更改大小
        HighScore.gameObject.SetActive(true);//显示最终得分


        // The total is zeroed and copied so the label counts up from 0 while GameData.Score holds
        // the real result. Example: BasketNetNum 12, AllPerfect 3, MaxPerfect 2, AllBounce 1 at
        // level 2 gives (12 + 15 + 20 + 10) × 2 = 114.
        GameData.Score = 0;
        int TmpScore = GameData.Score;//全部得分
        GameData.Score = (GameData.BasketNetNum + (GameData.AllPerfect * 5) + (GameData.MaxPerfect * 10) + (GameData.AllBounce * 10)) * GameData.Level_List[GameData.Level].Level;//计算出的得分

        GameScore.text = TmpScore + "";//更新实际得分
        // This is still the stored best; it rises only after the count-up finishes.
        HighScoreText.text = GameData.HighScore + "";//最高分，有可能被上方刷新了。，

        for (int i = 0; i < project_List.Count; i++)
        {
            // All rows start collapsed, and the sequence below scales them in one by one.
            project_List[i].localScale = Vector3.zero;
        }

        mySequence = DOTween.Sequence();

        // The level bar slides from 860 to 700 before the rows appear; each row then takes 0.3 s
        // plus a 0.1 s gap.
        Tween tween1 = Level_Parent.DOLocalMoveY(700f, 0.3f);
        mySequence.Append(tween1);
        mySequence.AppendInterval(0.1f);


        int DunkScore = GameData.BasketNetNum;
        project_Rules[1].text = DunkScore + " TIMES";
        project_Score[1].text = "+" + DunkScore;
        Tween tween2 = project_List[1].DOScale(Vector3.one, 0.3f);
        // Each row's completion adds its points to the TmpScore captured by these closures. In the
        // example the label reads 12, 27, 47 and then 57.
        tween2.onComplete = delegate ()
        {
            TmpScore += DunkScore;
            GameScore.text = TmpScore + "";
        };
        mySequence.Append(tween2);
        mySequence.AppendInterval(0.1f);


        int PERFECTScore = GameData.AllPerfect;
        project_Rules[2].text = PERFECTScore + " TIMES";
        project_Score[2].text = "+" + (PERFECTScore * 5);
        Tween tween3 = project_List[2].DOScale(Vector3.one, 0.3f);
        tween3.onComplete = delegate ()
        {
            TmpScore += (PERFECTScore * 5);
            GameScore.text = TmpScore + "";
        };
        mySequence.Append(tween3);
        mySequence.AppendInterval(0.1f);


        int BestScore = GameData.MaxPerfect;
        project_Rules[3].text = "PERFECT X" + BestScore;
        project_Score[3].text = "+" + BestScore * 10;
        Tween tween4 = project_List[3].DOScale(Vector3.one, 0.3f);
        tween4.onComplete = delegate ()
        {
            TmpScore += (BestScore * 10);
            GameScore.text = TmpScore + "";
        };
        mySequence.Append(tween4);
        mySequence.AppendInterval(0.1f);

        int BOUNCEScore = GameData.AllBounce;
        project_Rules[4].text = BOUNCEScore + " TIMES";
        project_Score[4].text = "+" + BOUNCEScore * 10;
        Tween tween5 = project_List[4].DOScale(Vector3.one, 0.3f);
        tween5.onComplete = delegate () {
            TmpScore += (BOUNCEScore * 10);
            GameScore.text = TmpScore + "";
        };
        mySequence.Append(tween5);
        mySequence.AppendInterval(0.1f);

        int AddScore = GameData.Level_List[GameData.Level].Level;
        project_Rules[0].text = AddScore + "";
        // The multiplier row adds nothing to TmpScore; it only shows the level as a percentage, so
        // level 2 shows 200%.
        project_Score[0].text = AddScore * 100 + "%";
        Tween tween6 = project_List[0].DOScale(Vector3.one, 0.3f);
        mySequence.Append(tween6);
        mySequence.AppendInterval(0.1f);

        mySequence.onComplete = delegate
        {
            // After all rows, the label counts from the unmultiplied sum to GameData.Score over
            // 0.5 s, for example from 57 to 114.
            Tween tweenCount = DOTween.To(() => TmpScore, x => TmpScore = x, GameData.Score, 0.5f);
            tweenCount.onUpdate = delegate ()
            {
                GameScore.text = TmpScore + "";
            };
            tweenCount.onComplete = delegate
            {
                int HighScore_TMP = GameData.HighScore;
                // Game data is saved here even when the best did not change. Replay is rebound, so
                // the next tap returns to the start screen.
                GameData.HighScore = GameData.Score > GameData.HighScore ? GameData.Score : GameData.HighScore;
                Replay.onClick.RemoveAllListeners();
                Replay.onClick.AddListener(GotoStart);
                if (GameData.HighScore > HighScore_TMP)
                {
                    HighScoreText.text = GameData.HighScore + "";
                    Player._Ins.IsSHowNewBest();
                }
                ConfigLoad.WriteGameData();
            };
        };

        // Replay appears at once, still bound to KillTweenAndShowHighShow from InitGame, so a tap
        // skips the animation.
        Replay.gameObject.SetActive(true);

    }
    #endregion

    /// <summary>
    /// 更改Gold数量
    /// </summary>
    public void SwitchGold()
    {
        Gold_Text.text = "" + GameData.GoldNum;
    }
    /// <summary>
    /// 捷克Tween动画，显示最终得分
    /// </summary>
    void KillTweenAndShowHighShow()
    {
        // Stops animation on every row, the panel and the level bar, and sets the rows to full
        // size so the final state shows at once.
        for (int i = 0; i < project_List.Count; i++)
        {
            project_List[i].DOKill();
            project_List[i].localScale = Vector3.one;
        }
        HighScoreTotle.DOKill();
        Level_Parent.DOKill();
        if (mySequence != null)
        {
            mySequence.Kill();
            mySequence = null;
        }



        GameScore.text = GameData.Score + "";
        HighScoreTotle.localScale = Vector3.one;//显示最高分


        // Applies the same best-score update as the sequence end, but saves only when the best
        // rose. After the rebinding, a second Replay tap goes to GotoStart.
        int HighScore_TMP = GameData.HighScore;
        GameData.HighScore = GameData.Score > GameData.HighScore ? GameData.Score : GameData.HighScore;
        HighScoreText.text = GameData.HighScore + "";
        if (GameData.HighScore > HighScore_TMP)
        {
            Player._Ins.IsSHowNewBest();
            ConfigLoad.WriteGameData();
        }
        Replay.onClick.RemoveAllListeners();
        Replay.onClick.AddListener(GotoStart);
    }
    /// <summary>
    /// 显示最高分字样
    /// </summary>
    public void ShowNewBest()
    {
        // Pops the NEW label in over 0.4 s, holds it 1.5 s and shrinks it over 0.4 s, about 2.3 s
        // in all.
        Sequence NewBastSequence = DOTween.Sequence();
        Tween tween1 = NewBast.DOScale(Vector3.one, 0.4f);
        Tween tween2 = NewBast.DOScale(Vector3.zero, 0.4f);
        NewBastSequence.Append(tween1);
        NewBastSequence.AppendInterval(1.5f);
        NewBastSequence.Append(tween2);

        GameSoundManager._Ins.PlaySound("confetti_burst_1");
    }
    /// <summary>
    /// 增加等级经验，if 中清空等级经验
    /// else 中行增加等级同时判断是否能升级
    /// </summary>
    /// <param name="i"></param>
    public void AddLevelPoint(int i)
    {
        // An argument of 0 clears progress and hides the bar rather than adding zero.
        if (i == 0)
        {
            LevelPoint = i;
            Player._Ins.IsShowSpecial = false;
            LevelScroll.size = LevelPoint;

            Vector3 Tmp = ScrollbarBack.transform.localPosition;
            Tmp.x = -235 + (LevelScroll.size * 485);
            ScrollbarBack.transform.localPosition = Tmp;
            ScrollbarFront.gameObject.SetActive(false);
            ScrollbarBack.gameObject.SetActive(false);
        }
        else
        {
            LevelPoint += i;
            // Example: with NextLevelPoint 5 and LevelPoint 4, adding 3 gives 7, so the level
            // rises and 2 points carry over. Each call subtracts one threshold at most.
            if (LevelPoint >= GameData.Level_List[GameData.Level].NextLevelPoint)
            {
                Player._Ins.IsShowSpecial = false;
                LevelPoint -= GameData.Level_List[GameData.Level].NextLevelPoint;
                LevelScroll.size = 1;
                // GameData.Level indexes Level_List, so the list needs an entry at the new index
                // before LevelUp reads it.
                GameData.Level++;

                UmengManager._Ins.setPlayerLevel(GameData.Level + 1);
                // The bar shows full now; LevelUp, passed to UI_Manager as the callback, refills
                // it to the carried remainder.
                UI_Manager._Ins.ShowLevelUp(LevelUp);

                Vector3 Tmp = ScrollbarBack.transform.localPosition;
                Tmp.x = -235 + (LevelScroll.size * 485);
                ScrollbarBack.transform.localPosition = Tmp;
                // Turning the effect object off and on again restarts it.
                Player._Ins.Effect.SetActive(false);
                Player._Ins.Effect.SetActive(true);

                GameSoundManager._Ins.PlaySound("levelup");
                ConfigLoad.WriteGameData();
            }
            else
            {
                // The player is flagged when exactly one point is left, for example at 4 of 5.
                if (GameData.Level_List[GameData.Level].NextLevelPoint - LevelPoint == 1)
                {
                    Player._Ins.IsShowSpecial = true;
                }

                // Float division gives the fill: 3 of 5 gives 0.6, which puts Back at -235 + 291 =
                // 56.
                LevelScroll.size = LevelPoint / GameData.Level_List[GameData.Level].NextLevelPoint;

                Vector3 Tmp = ScrollbarBack.transform.localPosition;
                Tmp.x = -235 + (LevelScroll.size * 485);
                ScrollbarBack.transform.localPosition = Tmp;
                ScrollbarFront.gameObject.SetActive(true);
                ScrollbarBack.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 升级后续效果
    /// </summary>
    void LevelUp()
    {
        BGManager._Ins.SwitcBG();
        // Measures the bar against the new level's threshold: 2 carried points of 8 give 0.25 and
        // an x of -113.75. With no remainder the bar is hidden.
        LevelScroll.size = LevelPoint / GameData.Level_List[GameData.Level].NextLevelPoint;
        NowLevel_Text.text = "" + GameData.Level_List[GameData.Level].Level;
        NextLevel_Text.text = (GameData.Level_List[GameData.Level].Level + 1) + "";
        Vector3 Tmp1 = ScrollbarBack.transform.localPosition;
        Tmp1.x = -235 + (LevelScroll.size * 485);
        ScrollbarBack.transform.localPosition = Tmp1;
        if (LevelPoint == 0)
        {
            ScrollbarFront.gameObject.SetActive(false);
            ScrollbarBack.gameObject.SetActive(false);
        }


    }

    /// <summary>
    /// 暂停游戏
    /// </summary>
    void PauseGame()
    {
        // The ad call runs only once GameRound is above 4; the game is paused either way.
        if (GameData.GameRound > 4)
        {
            admobdemo.instance.ShowAdInsice();
        }
        GameControl.PaushGame();
        Player._Ins.ShowAllTransfrom(false);
        UI_Manager._Ins.ShowUI("UI_Stop", null);
        OnExit();
    }
    /// <summary>
    /// 返回开始界面
    /// </summary>
    void GotoStart()
    {
        // Resets the player before showing the start screen and leaving this view.
        Player._Ins.InitGame();
        UI_Manager._Ins.ShowUI("UI_Start", null);
        OnExit();
    }
    public void SwitchScore()
    {
        nScore.text = GameData.Score + "";
    }
    /// <summary>
    /// 显示得分
    /// </summary>
    /// <param name="NowPosition_x"></param>
    /// <param name="Score"></param>
    public void ShowGetScore(float NowPosition_x, float Score)
    {

        Sequence ShowGetScoreSequence = DOTween.Sequence();

        Vector3 ParentPosition = GetTextParent.localPosition;
        // Scales NowPosition_x by 192.85715, so 1.4 gives x 270.
        ParentPosition.x = 192.85715f * NowPosition_x;
        GetTextParent.localPosition = ParentPosition;

        Transform one = GetTextArray[0].transform;
        Transform two = GetTextArray[1].transform;
        Transform three = GetTextArray[2].transform;

        if (Mathf.Abs(NowPosition_x) >= 1.9f)
        {
            // When |x| is 1.9 or more, slots 0 and 1 shift 50 units toward the center: x = 2 gives
            // -50 and x = -2 gives 50.
            one.localPosition = new Vector3((Mathf.Abs(NowPosition_x) / -NowPosition_x) * 50, 0, 0);
            two.localPosition = new Vector3((Mathf.Abs(NowPosition_x) / -NowPosition_x) * 50, 0, 0);
        }
        else
        {
            one.localPosition = Vector3.zero;
            two.localPosition = Vector3.zero;
        }
        three.localPosition = Vector3.zero;
        Color ColorTmp;

        ColorTmp = PerfcetColor;
        ColorTmp.a = 0;
        GetTextArray[0].color = ColorTmp;

        // Each popup restarts transparent, so the fade-in tweens, which read the current color
        // when they start, fade in from zero alpha.
        GetTextArray[1].color = new Color32(254, 233, 1, 0);
        GetTextArray[2].color = new Color32(254, 233, 1, 0);

        if (GameData.Perfect > 0)
        {
            if (GameData.Perfect > 1)
            {
                // A count above 1 shows the multiplier, as in Perfect x3.
                GetTextArray[0].text = "Perfect x" + GameData.Perfect;
            }
            else
            {
                GetTextArray[0].text = "Perfect!";
            }

            Tween PerfectRiseTween = one.DOLocalMove(new Vector3(one.localPosition.x, 80, 0), 0.3f);//上移            

            Color ColorTmp1 = PerfcetColor;
            ColorTmp1.a = 0;
            Tween FadeInTween = DOTween.To(() => GetTextArray[0].color, x => GetTextArray[0].color = x, PerfcetColor, 0.3f);//淡入
            Tween FadeOUTween = DOTween.To(() => GetTextArray[0].color, x => GetTextArray[0].color = x, ColorTmp1, 0.2f);//淡出




            //先上移，再淡入，再淡出
            ShowGetScoreSequence.Append(PerfectRiseTween);
            // Join runs the fade-in alongside the rise; the fade-out starts 0.1 s after both end,
            // at 0.4 s.
            ShowGetScoreSequence.Join(FadeInTween);
            ShowGetScoreSequence.AppendInterval(0.1f);
            ShowGetScoreSequence.Append(FadeOUTween);
        }

        if (GameData.Bounce > 0)
        {

            if (!BounceAni.gameObject.activeSelf)
            {
                BounceAni.gameObject.SetActive(true);
            }

            // Bounce plays its own Animation clip with localized text rather than joining the
            // sequence.
            BounceAni.Play("effects_bounce");
            BounceAniText.text = GameData.Language_List[GameData.Language].TrickShots + "!";
        }


        Color AddScoreColorTmp = AddScoreColor;
        AddScoreColorTmp.a = 0;
        GetTextArray[2].text = "+" + Score;
        Tween ScoreRiseTween = three.DOLocalMove(Vector3.up * 50, 0.3f);//上移
        Tween ScoreFadeInTween = DOTween.To(() => GetTextArray[2].color, x => GetTextArray[2].color = x, AddScoreColor, 0.3f);//淡入
        Tween ScoreFadeOUTween = DOTween.To(() => GetTextArray[2].color, x => GetTextArray[2].color = x, AddScoreColorTmp, 0.2f);//淡出


        //先上移，再淡入，再淡出
        ShowGetScoreSequence.Join(ScoreRiseTween);
        ShowGetScoreSequence.Join(ScoreFadeInTween);
        ShowGetScoreSequence.AppendInterval(0.1f);
        ShowGetScoreSequence.Append(ScoreFadeOUTween);
    }

    /// <summary>
    /// 显示暂停或是隐藏暂停按钮
    /// </summary>
    /// <param name="IsShow"></param>
    public void ShowPaush(bool IsShow)
    {
        Pause.gameObject.SetActive(IsShow);
    }









    #region 基类方法重构 重要方法,必须写入
    public override void OnBulid()
    {
        // Caches the child references that InitGame and every other method depend on.
        BulidUI();
        base.OnBulid();
    }

    public override void OnEnter(Callback call = null)
    {
        // The incoming callback is not forwarded: the base receives null, and then the round state
        // is reset.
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
    #endregion
}
