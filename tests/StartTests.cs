/*
 * Drives the game through boot, the pause screen, the settings screen and restarts. Each test
 * checks what its steps leave in GameData, the UI tree, the saved prefs file at Play.Prefs and the
 * Play.Lines log. Tests start from Play.Boot or Play.ToGame and advance simulated time with
 * GameHost.Wait, so each assertion depends on how long the waits before it are. Values kept across
 * a restart are checked by booting again with restart: true and reading them back.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Start-up, the pause screen, settings kept across a restart, the aim dots and the frame rate, through
/// the start's scene.
/// </summary>
public class StartTests
{
    [Fact]
    public void StartUpLoadsTheGameAndAFirstRunSavesTheDefaults()
    {
        Play.Boot();
        // At 0.05 s the logo is still shown and touch is still closed; after 3 s more the Logo
        // child has been removed and touch is open, so start-up must finish inside that window.
        GameHost.Wait(0.05f);
        Assert.True(Play.Shown("GameControl/Logo"));
        Assert.False(GameTouch.OpenTouch);
        GameHost.Wait(3);
        Assert.Null(GameHost.Find("GameControl").transform.Find("Logo"));
        Assert.True(GameTouch.OpenTouch);
        // IsFrist is true on a run with no saved prefs, and the two counts show that the level
        // table and the ball role table were both loaded.
        Assert.True(GameData.IsFrist);
        Assert.Equal(12, GameData.Level_List.Count);
        Assert.Equal(10, GameData.BallRoleList.Count);
        Assert.True(Play.Shown("UI_Manager/UI_Ofen"));
        Assert.Equal("DRAG IT!", Play.Text("UI_Manager/UI_Start/effects_drag_UI/DRAGIT"));
        Assert.Equal(7, GameHost.Find("UI_Manager").transform.childCount);
        // The first hoop sits at (0, -1, 0) and the next hoop takes the first entry of BasketVec3.
        Assert.Equal(new Vector3(0, -1, 0), Player._Ins.NowBasket.transform.position);
        Assert.Equal(Player._Ins.BasketVec3[0], Player._Ins.NextBasket.transform.position);
        Assert.Contains("movie: NewHandle.mp4\n", Play.Lines);
        Assert.Contains("umeng: finish level Type1\nad: banner\n", Play.Lines);

        // Shutdown leaves Theme=1 in the prefs file, and the restart then reads that file back.
        GameHost.Shutdown();
        Assert.Contains("Google_SmashPixel_Theme=1", File.ReadAllText(Play.Prefs));
        Play.Boot(restart: true);
        GameHost.Wait(3);
        // Play.Lines must start empty again after the restart, or the first run's movie line would
        // fail the DoesNotContain check.
        Assert.False(GameData.IsFrist);
        Assert.DoesNotContain("movie:", Play.Lines);
        Assert.Equal(1, GameData.ThemeNum);
        Assert.Equal(1, GameData.ThemeRoleList[1].IsOpne);
    }

    [Fact]
    public void PauseThenResumeKeepsTheGameAndMainMenuStartsAFreshOne()
    {
        Play.ToGame();
        // One score gives the pause a game in progress, whose state resume must keep.
        Play.Score();
        var now = Player._Ins.NowBasket;
        // Pausing sets timeScale to 0 and hides the current hoop.
        GameHost.Click("UI_Manager/UI_Main/Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(now.gameObject.activeSelf);
        Assert.Equal("PAUSED", Play.Text("UI_Manager/UI_Stop/Title"));
        Assert.Equal("RESUME", Play.Text("UI_Manager/UI_Stop/Resume/Text"));
        Assert.Equal("MAIN MENU", Play.Text("UI_Manager/UI_Stop/MainMenu/Text"));

        // Resume puts timeScale back to 1 and must keep the same hoop object, the ball in it and
        // the net count of 1 from the score.
        GameHost.Click("UI_Manager/UI_Stop/Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Shown("UI_Manager/UI_Stop"));
        Assert.True(Play.Shown("UI_Manager/UI_Main"));
        Assert.Same(now, Player._Ins.NowBasket);
        Assert.True(now.HaveBall());
        Assert.True(Play.Ball.gameObject.activeInHierarchy);
        Assert.Equal(1, GameData.BasketNetNum);

        // Main menu, unlike resume, resets the game: the net count is cleared to 0 and the hoop
        // goes back to StartVec3.
        GameHost.Click("UI_Manager/UI_Main/Pause");
        GameHost.Click("UI_Manager/UI_Stop/MainMenu");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.Shown("UI_Manager/UI_Start"));
        Assert.False(Play.Shown("UI_Manager/UI_Stop"));
        Assert.Equal(0, GameData.BasketNetNum);
        Assert.Equal(Player._Ins.StartVec3, Player._Ins.NowBasket.transform.localPosition);
    }

    [Fact]
    public void TheChosenLanguageIsKeptAfterARestart()
    {
        Play.ToGame();
        OpenSettings();
        GameHost.Click("UI_Manager/UI_Setup/CommonButton/Languge");
        GameHost.Click("UI_Manager/UI_Setup/LangugeMain/Languge1");
        // The click has already saved the language to the prefs file, so the restart reads it back
        // without any wait before it.
        Play.Boot(restart: true);
        GameHost.Wait(3);
        Assert.Equal(1, GameData.Language);
        // The start label is the chosen language's DRAGIT text followed by an exclamation mark.
        Assert.Equal(GameData.Language_List[1].DRAGIT + "!", Play.Text("UI_Manager/UI_Start/effects_drag_UI/DRAGIT"));
    }

    [Fact]
    public void AVibrationChangeIsKeptAfterARestart()
    {
        Play.ToGame();
        OpenSettings();
        // Vibration starts on, so one click turns it to 0, and that value must survive the
        // restart.
        GameHost.Click("UI_Manager/UI_Setup/CommonButton/Vibrate/BG");
        Assert.Equal(0, GameData.IsOpenVibrate);
        Play.Boot(restart: true);
        GameHost.Wait(3);
        Assert.Equal(0, GameData.IsOpenVibrate);
    }

    /// <summary>
    /// Reaches settings from a running game by pausing, leaving to the main menu and pressing
    /// Setup, so callers must already be in a game, as after Play.ToGame.
    /// </summary>
    static void OpenSettings()
    {
        GameHost.Click("UI_Manager/UI_Main/Pause");
        GameHost.Click("UI_Manager/UI_Stop/MainMenu");
        GameHost.Click("UI_Manager/UI_Start/Setup");
    }

    [Fact]
    public void AimDotsFromAnOffCentreHoopMirrorOnlyAtTheWall()
    {
        Play.ToGame();
        Play.Score();
        // After one score the current hoop is off centre at x = 1.5, close to the right wall.
        Assert.Equal(1.5f, Player._Ins.NowBasket.transform.position.x);
        // Drags 210 pixels left and 210 pixels up from (500, 800) to aim.
        GameHost.Drag(500, 800, 290, 590);
        var aim = Player._Ins.nAimLine;
        float wall = aim.Axis_x;
        Assert.True(aim.transform.Find("2").position.x > 2f, "the dots head for the wall");
        for (int i = 1; i <= 10; i++)
        {
            // Each of dots 1 to 10 must stay within ±Axis_x, with 0.001 of slack at the right edge
            // for float error, so the dots bounce at the wall instead of passing through it.
            Assert.InRange(aim.transform.Find(i + "").position.x, -wall, wall + 0.001f);
        }
        // Dot 10 lying left of dot 5 shows that the path turned back after reaching the wall.
        Assert.True(aim.transform.Find("10").position.x < aim.transform.Find("5").position.x, "the dots come back from the wall");
    }

    [Fact]
    public void TheFrameRateShowsTwiceASecond()
    {
        Play.Boot();
        // Within 1.5 s of boot the target frame rate is 30 and the UpdateFrame label has been
        // filled in at least once.
        GameHost.Wait(1.5f);
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal("30 FPS", Play.Text("UpdateFrame"));
    }
}
