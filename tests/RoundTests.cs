/*
 * Plays rounds to their end through Play, GameHost and the helpers below, and checks the revive
 * panel, the score count, the saved best and the customize screen's tiles and purchases. Saved
 * seeds the prefs file with a round, level or gold, and a test then boots with restart: true so
 * play starts from those values. Miss, ScoreThenMiss and Shot script a shot's flight by the
 * objects the ball touches, and NextGame gets from a game's end into a new game. The asserts read
 * the device lines printed by the stubs and the prefs file on disk, so they see what the game
 * saved as well as what it holds.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A round's end (miss, revive, game over and its score) and the customize screen, through the start's scene.
/// </summary>
public class RoundTests
{
    /// <summary>
    /// Paths under the UI root; a tile index appended to Balls or Themes gives one tile, as in
    /// Balls + "3".
    /// </summary>
    const string Main = "UI_Manager/UI_Main/";
    const string Relive = "UI_Manager/UI_Relive/Front/";
    const string Custom = "UI_Manager/UI_Customize/";
    const string Balls = Custom + "Chose/AllZone/BallParent/Viewport/BallZone/Ball#";
    const string Themes = Custom + "Chose/AllZone/FlagParent/Viewport/FlagZone/Theme#";

    /// <summary>
    /// Boots on a fresh prefs file, waits out the start-up, then overwrites round, level and gold
    /// and writes them; callers restart on the same file so the game loads these values.
    /// </summary>
    static void Saved(int round = 0, int level = 0, float gold = 0)
    {
        Play.Boot();
        GameHost.Wait(3);
        GameData.GameRound = round;
        GameData.Level = level;
        GameData.GoldNum = gold;
        ConfigLoad.WriteGameData();
    }

    /// <summary>
    /// The ball touches Dead in flight, and one frame lets the game act on it before the asserts.
    /// </summary>
    static void Miss()
    {
        Play.Shoot();
        EngineHost.Hit(Play.Ball.gameObject, GameHost.Find("Dead"));
        GameHost.Frame();
    }

    static void ScoreThenMiss(int hoops)
    {
        for (int i = 0; i < hoops; i++) Play.Score();
        Miss();
    }

    /// <summary>
    /// The ball touches the given wall or rim in flight, then lands in the next hoop, and the hoop
    /// change plays out.
    /// </summary>
    static void Shot(GameObject touched)
    {
        Play.Shoot();
        EngineHost.Hit(Play.Ball.gameObject, touched);
        Play.CatchIn(Player._Ins.NextBasket);
        GameHost.Wait(1.5f);
    }

    /// <summary>
    /// Replay may need two clicks, one to skip the score count and one to reach the start screen,
    /// so it is clicked until the start screen shows; the ball is then caught in the start hoop
    /// before the game starts.
    /// </summary>
    static void NextGame()
    {
        while (!Play.Shown("UI_Manager/UI_Start")) GameHost.Click(Main + "Replay");
        GameHost.Wait(0.5f);
        Play.CatchIn(Player._Ins.NowBasket);
        GameHost.Click("UI_Manager/UI_Start");
    }

    /// <summary>
    /// Counts whole printed lines, so a line that only contains the text is not counted.
    /// </summary>
    static int Count(string line) => Play.Lines.Split('\n').Count(l => l == line);

    static string SavedPrefs => File.ReadAllText(Play.Prefs);

    /// <summary>
    /// A tile counts as chosen only when its score image animates and its Mask3 overlay shows.
    /// </summary>
    static bool Highlighted(string tile) =>
        GameHost.Find(tile + "/ScoreImage").GetComponent<Animator>().enabled && Play.Shown(tile + "/Mask3");

    [Fact]
    public void AMissPutsTheFirstShotBackAndLaterARevivePaidByAnAdPutsItBack()
    {
        // Round 5 is saved so that revive is on offer; the first miss of the game is put back
        // rather than ending it.
        Saved(round: 5);
        Play.ToGame(restart: true);
        // The miss on the first shot leaves the ball and the hoop in play, reports no failure and
        // shows no revive panel; the ball is then caught again so play goes on.
        Miss();
        Assert.True(Play.Ball.gameObject.activeInHierarchy);
        Assert.True(Player._Ins.NowBasket.gameObject.activeSelf);
        Assert.DoesNotContain("umeng: fail", Play.Lines);
        Assert.False(Play.Shown("UI_Manager/UI_Relive"));
        Play.CatchIn(Player._Ins.NowBasket);

        // Three hoops and a miss end the game and open the revive panel, with touch closed.
        ScoreThenMiss(3);
        Assert.False(Player._Ins.NowBasket.gameObject.activeSelf);
        Assert.False(Play.Ball.gameObject.activeInHierarchy);
        Assert.Contains("umeng: fail level Type", Play.Lines);
        Assert.Equal("CONTINUE?", Play.Text(Relive + "Countdown/Text"));
        Assert.False(GameTouch.OpenTouch);
        GameHost.Wait(2.5f);
        // The countdown lasts 10 s: after 2.5 s the ring is 1 - 2.5 / 10 = 0.75 full.
        Assert.Equal(0.75f, GameHost.Find(Relive + "Countdown/Progress").GetComponent<Image>().fillAmount, 0.01f);

        // The ad is still playing when the countdown would run out.
        GameHost.Wait(7);
        // At 2.5 + 7 = 9.5 s Continue starts the ad; the stub reports it 1 s later, at 10.5 s, and
        // the revive still happens.
        GameHost.Click(Relive + "Continue/Button");
        Assert.EndsWith("ad: rewarded video\n", Play.Lines);
        GameHost.Wait(1);
        Assert.False(Play.Shown("UI_Manager/UI_Relive"));
        Assert.True(GameTouch.OpenTouch);
        Assert.True(Player._Ins.NowBasket.gameObject.activeSelf);
        // Once revived, the ball sits 1.5 above the current hoop, the hoop count stays 3 and the
        // round is not counted, so no score panel shows.
        Assert.Equal(Player._Ins.NowBasket.transform.position.y + 1.5f, Play.Ball.transform.position.y, 1);
        Assert.Equal(3, GameData.BasketNetNum);
        Assert.Equal(5, GameData.GameRound);
        Assert.False(Play.Shown(Main + "HighScore"));
    }

    /// <summary>Revive needs 3 hoops and round 5 on, once a game; NoNow, the countdown, a failed ad or a second miss end the game; every 5th round an interstitial.</summary>
    [Fact]
    public void TheMissBranchesReviveOnceOnlyPastThreeHoopsAndFourRoundsAndShowAnInterstitialEveryFifthRound()
    {
        // At round 4 no revive is offered; ending this game makes it round 5, saved, with an
        // interstitial ad and the score panel a second later.
        Saved(round: 4);
        Play.ToGame(restart: true);
        ScoreThenMiss(3);
        Assert.False(Play.Shown("UI_Manager/UI_Relive"));
        Assert.Equal(5, GameData.GameRound);
        Assert.Contains("Google_SmashPixel_Round=5", SavedPrefs);
        Assert.Contains("ad: interstitial\n", Play.Lines);
        Assert.False(Play.Shown(Main + "HighScore"));
        GameHost.Wait(1);
        Assert.True(Play.Shown(Main + "HighScore"));

        // Round 6 has only two hoops: no revive, and no second interstitial.
        NextGame();
        ScoreThenMiss(2);
        Assert.False(Play.Shown("UI_Manager/UI_Relive"));
        Assert.Equal(6, GameData.GameRound);
        Assert.True(Play.Shown(Main + "HighScore"));
        Assert.Equal(1, Count("ad: interstitial"));

        NextGame();
        ScoreThenMiss(3);
        // NoNow ends the game at once: round 7.
        GameHost.Click(Relive + "NoNow/Button");
        Assert.False(Play.Shown("UI_Manager/UI_Relive"));
        Assert.True(Play.Shown(Main + "HighScore"));
        Assert.Equal(7, GameData.GameRound);

        NextGame();
        ScoreThenMiss(3);
        // Letting the 10 s countdown run out ends the game: round 8.
        GameHost.Wait(10.1f);
        Assert.False(Play.Shown("UI_Manager/UI_Relive"));
        Assert.True(Play.Shown(Main + "HighScore"));
        Assert.Equal(8, GameData.GameRound);

        NextGame();
        ScoreThenMiss(3);
        // A revive is used, then a second miss in the same game ends it without a second offer:
        // round 9.
        GameHost.Click(Relive + "Continue/Button");
        GameHost.Wait(1);
        Play.CatchIn(Player._Ins.NowBasket);
        Miss();
        Assert.False(Play.Shown("UI_Manager/UI_Relive"));
        Assert.True(Play.Shown(Main + "HighScore"));
        Assert.Equal(9, GameData.GameRound);
        Assert.Contains("Google_SmashPixel_Round=9", SavedPrefs);

        NextGame();
        ScoreThenMiss(3);
        // Fail makes the stub's rewarded video report through ADS_Failed after its 1 s, which ends
        // the game: round 10. Fail is static, so it is set back before any other test runs.
        admobdemo.Fail = true;
        GameHost.Click(Relive + "Continue/Button");
        GameHost.Wait(1);
        admobdemo.Fail = false;
        Assert.False(Play.Shown("UI_Manager/UI_Relive"));
        Assert.Equal(10, GameData.GameRound);
    }

    [Fact]
    public void GameOverCountsTheRowsUpKeepsTheNewBestAndReplaySkipsThenStartsAFreshGame()
    {
        Play.ToGame();
        // At level 0: a perfect hoop, then one through the right wall, one off the rim, then a
        // miss.
        Play.Score();
        Shot(GameHost.Find("Right"));
        Shot(Player._Ins.NextBasket.transform.Find("Rim").gameObject);
        Miss();
        // The count starts at 0 and climbs; 1.3 s in, it reads 13 while the rows fill in.
        Assert.Equal("0", Play.Text(Main + "HighScore/ScoreTitle/Score"));
        GameHost.Wait(1.3f);
        Assert.Equal("13", Play.Text(Main + "HighScore/ScoreTitle/Score"));
        Assert.Equal("3 TIMES", Play.Text(Main + "HighScore/project1/Rules"));
        Assert.Equal("+10", Play.Text(Main + "HighScore/project2/Score"));
        Assert.Equal("PERFECT X2", Play.Text(Main + "HighScore/project3/Rules"));
        Assert.Equal("+20", Play.Text(Main + "HighScore/project3/Score"));
        Assert.Equal("1 TIMES", Play.Text(Main + "HighScore/project4/Rules"));
        // The multiplier row reads 100% at level 0, so the final score equals the bonus sum;
        // mid-count the last row is still at zero scale.
        Assert.Equal("100%", Play.Text(Main + "HighScore/project0/Score"));
        Assert.Equal(Vector3.zero, GameHost.Find(Main + "HighScore/project4").transform.localScale);

        // The first Replay skips the count to its end: 43, a new best kept in GameData and in the
        // prefs file, with confetti and a NEW badge that grows within 0.2 s.
        GameHost.Click(Main + "Replay");
        Assert.Equal("43", Play.Text(Main + "HighScore/ScoreTitle/Score"));
        Assert.Equal("43", Play.Text(Main + "HighScore/HighScore/Score"));
        Assert.Equal(Vector3.one, GameHost.Find(Main + "HighScore/project4").transform.localScale);
        Assert.Equal(43, GameData.HighScore);
        Assert.Contains("Google_SmashPixel_HighScore=43", SavedPrefs);
        Assert.Contains("sound: confetti_burst_1", Play.Lines);
        GameHost.Wait(0.2f);
        Assert.True(GameHost.Find(Main + "NewBest").transform.localScale.x > 0);
        Assert.Equal("NEW", Play.Text(Main + "NewBest"));

        // The second Replay returns to the start screen, with the hoop count reset and the hoop
        // back at StartVec3.
        GameHost.Click(Main + "Replay");
        Assert.True(Play.Shown("UI_Manager/UI_Start"));
        Assert.False(Play.Shown("UI_Manager/UI_Main"));
        Assert.Equal(0, GameData.BasketNetNum);
        Assert.Equal(Player._Ins.StartVec3, Player._Ins.NowBasket.transform.localPosition);
    }

    /// <summary>The rows add the bare bonuses, then the count climbs to their sum times the level; a lower score keeps the best.</summary>
    [Fact]
    public void TheFinalScoreIsTheBonusesTimesTheLevelAndOnlyABeatenBestIsKept()
    {
        // At level 1 the multiplier row reads 2 and 200%: the rows' bonuses add up to 42, and the
        // count then goes on to 42 * 2 = 84.
        Saved(level: 1);
        Play.ToGame(restart: true);
        Play.Score();
        Shot(GameHost.Find("Left"));
        Miss();
        // At 2.2 s the count shows the bare sum; 0.9 s later it shows the final score, so the
        // count is over and a single Replay reaches the start screen.
        GameHost.Wait(2.2f);
        Assert.Equal("42", Play.Text(Main + "HighScore/ScoreTitle/Score"));
        Assert.Equal("2", Play.Text(Main + "HighScore/project0/Rules"));
        Assert.Equal("200%", Play.Text(Main + "HighScore/project0/Score"));
        GameHost.Wait(0.9f);
        Assert.Equal("84", Play.Text(Main + "HighScore/ScoreTitle/Score"));
        Assert.Equal("84", Play.Text(Main + "HighScore/HighScore/Score"));
        Assert.Contains("Google_SmashPixel_HighScore=84", SavedPrefs);

        GameHost.Click(Main + "Replay");
        Assert.True(Play.Shown("UI_Manager/UI_Start"));
        Play.CatchIn(Player._Ins.NowBasket);
        GameHost.Click("UI_Manager/UI_Start");
        // A rim shot and a miss score 2, below 84, so the best stays, the NEW badge stays at zero
        // scale and confetti has played only in the first game.
        Shot(Player._Ins.NextBasket.transform.Find("Rim").gameObject);
        Miss();
        GameHost.Wait(3.5f);
        Assert.Equal(2, GameData.Score);
        Assert.Equal("2", Play.Text(Main + "HighScore/ScoreTitle/Score"));
        Assert.Equal("84", Play.Text(Main + "HighScore/HighScore/Score"));
        Assert.Equal(84, GameData.HighScore);
        Assert.Equal(Vector3.zero, GameHost.Find(Main + "NewBest").transform.localScale);
        Assert.Equal(1, Count("sound: confetti_burst_1"));
    }

    [Fact]
    public void CustomizeShowsEachTileAndAnAdOrAChoiceSelectsAndSavesForTheNextGame()
    {
        Play.Boot();
        GameHost.Wait(3);
        // Customize closes touch and builds 10 ball tiles and 6 theme tiles.
        GameHost.Click("UI_Manager/UI_Start/ChoseRole/Gift");
        Assert.False(GameTouch.OpenTouch);
        Assert.Equal(10, GameHost.Find(Balls + "0").transform.parent.childCount);
        Assert.Equal(6, GameHost.Find(Themes + "0").transform.parent.childCount);
        // On a fresh file ball 0 and theme 1 are the chosen ones; the other tiles show a level
        // lock, an ad button or a gold price.
        Assert.Equal("Classic", Play.Text(Balls + "0/Name_Parent/Name"));
        Assert.Equal("2017", Play.Text(Balls + "0/Name_Parent/Year"));
        Assert.True(Highlighted(Balls + "0"));
        Assert.Equal("LV2", Play.Text(Balls + "1/UnLock_Parent/UnlockText"));
        Assert.False(Play.Shown(Balls + "1/Name_Parent"));
        Assert.True(Play.Shown(Balls + "3/AD_Button"));
        Assert.Equal("50", Play.Text(Balls + "5/Gold_Parent/GoldNum"));
        Assert.Equal("Court", Play.Text(Themes + "1/Name_Parent/Name"));
        Assert.True(Highlighted(Themes + "1"));
        Assert.Equal("LV4 UNLOCK", Play.Text(Themes + "2/UnlockText"));
        Assert.True(Play.Shown(Themes + "3/AD_Button"));
        Assert.Equal("60", Play.Text(Themes + "4/Gold_Parent/GoldNum"));

        // The logo's ad button plays a rewarded video while Back shows; 1.6 s later 25 gold is
        // granted and saved, and the shown number climbs to it over the next half second.
        GameHost.Click(Custom + "Logo/AD");
        Assert.EndsWith("ad: rewarded video\n", Play.Lines);
        Assert.True(Play.Shown(Custom + "Back"));
        GameHost.Wait(1.6f);
        Assert.Equal(25f, GameData.GoldNum);
        Assert.Contains("Google_SmashPixel_Gold=25", SavedPrefs);
        GameHost.Wait(0.25f);
        Assert.InRange(int.Parse(Play.Text(Custom + "Gold/Text")), 1, 24);
        GameHost.Wait(0.3f);
        Assert.Equal("25", Play.Text(Custom + "Gold/Text"));

        // Ball 3 carries an ad button; after clicking it and waiting out the stub's 1 s ad, the
        // ball is chosen, named Star, highlighted in place of ball 0 and saved as open.
        GameHost.Click(Balls + "3");
        GameHost.Wait(1);
        Assert.Equal(3, GameData.BallNum);
        Assert.Equal("Star", Play.Text(Balls + "3/Name_Parent/Name"));
        Assert.True(Highlighted(Balls + "3"));
        Assert.False(Highlighted(Balls + "0"));
        Assert.Contains("Google_SmashPixel_Ball_IsOpne3=1", SavedPrefs);

        // The THEMES tab slides the tile strip to x = -1250 in 0.5 s; the Balls tab slides it back
        // to 0.
        GameHost.Click(Custom + "Chose/THEMES");
        GameHost.Wait(0.5f);
        Assert.Equal(-1250f, GameHost.Find(Custom + "Chose/AllZone").transform.localPosition.x, 1);
        Assert.True(Play.Shown(Custom + "Chose/THEMES/Image"));
        GameHost.Click(Themes + "0");
        Assert.True(Highlighted(Themes + "0"));
        Assert.False(Highlighted(Themes + "1"));
        Assert.Contains("Google_SmashPixel_Theme=0", SavedPrefs);
        GameHost.Click(Custom + "Chose/Balls");
        GameHost.Wait(0.5f);
        Assert.Equal(0f, GameHost.Find(Custom + "Chose/AllZone").transform.localPosition.x, 1);

        // Play returns to the start screen and reopens touch; after a restart the ball uses sprite
        // qiu04, one past index 3, and theme 0 hides the theme layer.
        GameHost.Click(Custom + "Play");
        Assert.True(Play.Shown("UI_Manager/UI_Start"));
        Assert.True(GameTouch.OpenTouch);
        Play.Boot(restart: true);
        GameHost.Wait(3);
        Assert.Equal("qiu04", Play.Ball.My_Sprite.sprite.name);
        Assert.False(Play.Shown("BGManager/Theme"));
    }

    /// <summary>A gold price met buys, selects and saves; one not met opens the error panel; choosing the chosen one saves nothing.</summary>
    [Fact]
    public void GoldBuysABallOrAThemeOnlyWhenThePriceIsMetAndTheChosenOneIsNotSavedAgain()
    {
        // 110 gold is saved and read back by the restart.
        Saved(gold: 110);
        Play.Boot(restart: true);
        GameHost.Wait(3);
        GameHost.Click("UI_Manager/UI_Start/ChoseRole/Gift");
        // Theme 5 costs more than 110, so the error panel opens and nothing is bought.
        GameHost.Click(Themes + "5");
        Assert.True(Play.Shown(Custom + "Error"));
        Assert.Equal(0, GameData.ThemeRoleList[5].IsOpne);
        GameHost.Click(Custom + "Error/Exit");
        Assert.False(Play.Shown(Custom + "Error"));

        // Ball 5 costs 50: 110 - 50 = 60 gold left, and the ball is chosen and saved along with
        // the new gold.
        GameHost.Click(Balls + "5");
        Assert.Equal(60f, GameData.GoldNum);
        Assert.Equal(5, GameData.BallNum);
        Assert.Equal("Gold", Play.Text(Balls + "5/Name_Parent/Name"));
        Assert.Equal("60", Play.Text(Custom + "Gold/Text"));
        Assert.Contains("Google_SmashPixel_Ball=5", SavedPrefs);
        Assert.Contains("Google_SmashPixel_Gold=60", SavedPrefs);
        // Ball 7 costs more than 60; the error panel's ad grants 25 gold after 1.6 s: 60 + 25 =
        // 85.
        GameHost.Click(Balls + "7");
        Assert.True(Play.Shown(Custom + "Error"));
        Assert.Equal(0, GameData.BallRoleList[7].IsOpne);
        GameHost.Click(Custom + "Error/AD");
        Assert.False(Play.Shown(Custom + "Error"));
        GameHost.Wait(1.6f);
        Assert.Equal(85f, GameData.GoldNum);

        // Theme 4 costs 60: 85 - 60 = 25 gold left, and it becomes the chosen theme.
        GameHost.Click(Themes + "4");
        Assert.Equal(25f, GameData.GoldNum);
        Assert.Equal(4, GameData.ThemeNum);
        Assert.True(Highlighted(Themes + "4"));
        Assert.Contains("Google_SmashPixel_Theme_IsOpne4=1", SavedPrefs);
        Assert.Contains("Google_SmashPixel_Gold=25", SavedPrefs);

        // PlayerPrefs.Save in the stub writes every key to the file, so any save would recreate
        // it; with the file deleted, choosing the ball and theme already chosen must leave it
        // absent, and choosing ball 0 writes it again.
        File.Delete(Play.Prefs);
        GameHost.Click(Balls + "5");
        GameHost.Click(Themes + "4");
        Assert.False(File.Exists(Play.Prefs));
        GameHost.Click(Balls + "0");
        Assert.Contains("Google_SmashPixel_Ball=0", SavedPrefs);
    }
}
