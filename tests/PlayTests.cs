/*
 * Drives whole games through Play and GameHost and checks what each step leaves in GameData, in
 * the scene objects, in the printed device lines and in the prefs file. Every test boots on its
 * own prefs file through Play.Boot or Play.ToGame. A test that needs saved values sets them in
 * GameData, writes them with ConfigLoad.WriteGameData and boots again with restart: true, so the
 * same file is read back. Random.InitState fixes the random draws wherever a test depends on which
 * hoops or coins come up. The waits between steps set how far animations and flights have gone
 * when the asserts run.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The start screen, aiming and shooting, scoring a hoop, levelling up and the placement and scoring rules.
/// </summary>
public class PlayTests
{
    [Fact]
    public void TheStartScreenLeadsToPlaySettingsAndCustomize()
    {
        Play.Boot();
        // Three seconds let the start-up run through before the start screen's logo and texts are
        // read.
        GameHost.Wait(3);
        // A fresh prefs file means language 0, whose logo sprite is Logo0; the end of the test
        // checks that language 1 gives Logo1.
        Assert.Equal("Logo0", GameHost.Find("UI_Manager/UI_Start/Logo/Image").GetComponent<Image>().sprite.name);
        Assert.Equal("DRAG IT!", Play.Text("UI_Manager/UI_Start/effects_drag_UI/DRAGIT"));
        // No ball has been unlocked yet, so the new-item badge on the customize button stays
        // hidden.
        Assert.False(Play.Shown("UI_Manager/UI_Start/ChoseRole/Gift/NewImage"));

        GameHost.Click("UI_Manager/UI_Start/Setup");
        Assert.True(Play.Shown("UI_Manager/UI_Setup"));
        Assert.False(Play.Shown("UI_Manager/UI_Start"));
        GameHost.Click("UI_Manager/UI_Setup/Play");
        Assert.True(Play.Shown("UI_Manager/UI_Start"));
        Assert.False(Play.Shown("UI_Manager/UI_Setup"));

        GameHost.Click("UI_Manager/UI_Start/ChoseRole/Gift");
        Assert.True(Play.Shown("UI_Manager/UI_Customize"));
        Assert.False(Play.Shown("UI_Manager/UI_Start"));
        // Leaving customize by its Play button brings the start screen back, so the next click on
        // UI_Start begins a game.
        GameHost.Click("UI_Manager/UI_Customize/Play");

        GameHost.Click("UI_Manager/UI_Start");
        Assert.True(Play.Shown("UI_Manager/UI_Main"));
        Assert.False(Play.Shown("UI_Manager/UI_Start"));

        // The language is set in GameData and written out before the restart, because Boot with
        // restart: true keeps the same prefs file and the game reads it back.
        GameData.Language = 1;
        ConfigLoad.WriteGameData();
        Play.Boot(restart: true);
        GameHost.Wait(3);
        Assert.Equal("Logo1", GameHost.Find("UI_Manager/UI_Start/Logo/Image").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ADragAimsAndAReleaseShootsAlongTheHoop()
    {
        Play.ToGame();
        var basket = Player._Ins.NowBasket;
        // The camera's height before the shot, compared at the end to show that it follows the
        // ball up.
        float camera = GameHost.Find("MainCamera").transform.position.y;
        // The button goes down at (500, 800) and a frame passes, so the press is taken before the
        // pointer moves.
        EngineHost.SetMouse(true, new Vector3(500, 800, 0));
        GameHost.Frame();
        // The pointer ends 90 to the right and 270 down; Play.Shoot(0.9) drags 0.9 * 300 = 270
        // straight down, and the asserted power is that same 0.9.
        EngineHost.SetMouse(true, new Vector3(590, 530, 0));
        GameHost.Wait(1);
        float power = GameData.TouchPower;
        Assert.Equal(0.9f, power, 3);
        // atan(90 / 270) is 18.43 degrees: the hoop tilts by +18.43 and the touch angle reads 360
        // - 18.43 = 341.57.
        Assert.Equal(341.57f, GameData.TocuhAngle, 1);
        Assert.Equal(18.43f, basket.transform.eulerAngles.z, 1);
        // The net sinks with the power: -0.95 - 1.55 * 0.9 = -2.345.
        Assert.Equal(-0.95f - 1.55f * power, basket.nNet.transform.localPosition.y, 3);
        var aim = Player._Ins.nAimLine;
        Assert.True(aim.gameObject.activeSelf);
        Assert.Equal(basket.transform.localPosition, aim.transform.localPosition);
        // After the tilt the hoop's up direction is about (-0.316, 0.949), so a drag to the right
        // aims the shot to the left.
        var up = basket.transform.rotation * Vector3.up;
        // The second aim point sits a tenth of the launch velocity along that direction: 12 * 0.9
        // * 0.1 * -0.316, about -0.34.
        Assert.Equal(12 * power * up.x * 0.1f, aim.transform.Find("2").localPosition.x, 3);

        EngineHost.SetMouse(false, new Vector3(590, 530, 0));
        GameHost.Frame();
        // On the release frame the net plays its shot clip and the aim line hides, but the ball
        // has not left yet; 0.1 s later the hoop is empty.
        Assert.Equal("ShootNet", basket.m_ObjAni.CurrentClip);
        Assert.False(aim.gameObject.activeSelf);
        Assert.True(basket.HaveBall());
        GameHost.Wait(0.1f);
        Assert.False(basket.HaveBall());
        // The launch velocity is 12 times the power along the hoop's up direction, about (-3.41,
        // 10.25) here.
        Assert.Equal(12 * power * up.x, Play.Ball.My_Rigid2D.velocity.x, 3);
        Assert.Equal(12 * power * up.y, Play.Ball.My_Rigid2D.velocity.y, 3);
        Assert.Null(GameTouch._InputStartEvent);
        Assert.Null(GameTouch._InputEndEvent);
        GameHost.Wait(0.6f);
        // Another 0.6 s of flight must have lifted the camera more than half a unit above where it
        // started.
        Assert.True(GameHost.Find("MainCamera").transform.position.y > camera + 0.5f);
    }

    [Fact]
    public void ScoringAHoopAdvancesCountsPerfectsBouncesAndCoins()
    {
        // Seeding the generator fixes which of the next hoops carry a coin; the loop below relies
        // on one showing among hoops 2 to 4.
        Random.InitState(3);
        Play.ToGame();
        var old = Player._Ins.NowBasket;
        var next = Player._Ins.NextBasket;
        Play.Shoot();
        // Touching the left wall in flight makes the shot a bounce, which the TRICK SHOTS! text
        // checks.
        GameHost.Hit("Player/Ball", "Left");
        Play.CatchIn(next);
        GameHost.Wait(0.5f);
        Assert.Same(next, Player._Ins.NowBasket);
        // One hoop is scored, and the hoop after it is placed at the table's second entry.
        Assert.Equal(1, GameData.BasketNetNum);
        Assert.Equal(Player._Ins.BasketVec3[1], Player._Ins.NextBasket.transform.localPosition);
        // Caught on its first shot with no rim touch, the hoop counts as perfect, with its effect,
        // its sound and its text.
        Assert.Equal(1, GameData.Perfect);
        Assert.True(next.transform.Find("Effect/effects_perfect").gameObject.activeSelf);
        Assert.Contains("sound: ev_score_perfect_1\n", Play.Lines);
        Assert.Equal("Perfect!", Play.Text("UI_Manager/UI_Main/GetScore/0"));
        Assert.Equal("TRICK SHOTS!", Play.Text("UI_Manager/UI_Main/effects_Bounce/Bounce"));
        // At level 0 the level bar grows by a fifth per hoop: one hoop gives 0.2, and the level
        // test needs five hoops to level up.
        Assert.Equal(0.2f, GameHost.Find("UI_Manager/UI_Main/Level/Scrollbar").GetComponent<Scrollbar>().size, 3);
        // A second later the hoop that was left behind has shrunk to zero scale and been switched
        // off.
        GameHost.Wait(1);
        Assert.Equal(Vector3.zero, old.transform.localScale);
        Assert.False(old.gameObject.activeSelf);

        // At most one coin is collected, so the gold count below is exactly 1, whichever hoop the
        // coin showed on.
        bool coin = false;
        for (int i = 2; i <= 4; i++)
        {
            // Checked before each shot, so none of the first three hoops vibrates; the fourth
            // does.
            Assert.DoesNotContain("vibrate", Play.Lines);
            var gold = Player._Ins.NextBasket.Gold;
            Play.Shoot();
            // The coin is read before the shot, and hitting it in mid-flight hides it at once.
            if (gold.activeSelf && !coin)
            {
                EngineHost.Hit(Play.Ball.gameObject, gold);
                coin = true;
                Assert.False(gold.activeSelf);
            }
            Play.CatchIn(Player._Ins.NextBasket);
            GameHost.Wait(1.5f);
        }
        Assert.True(coin, "a coin showed");
        Assert.Equal(1f, GameData.GoldNum);
        Assert.Equal("1", Play.Text("UI_Manager/UI_Main/Gold/Text"));
        // Four perfect hoops in a row give Perfect x4, a screen shake and a vibrate line.
        Assert.Equal("Perfect x4", Play.Text("UI_Manager/UI_Main/GetScore/0"));
        Assert.Equal("ShakeAni", GameHost.Find("UI_Manager/UI_Ofen/ShakeWindos").GetComponent<Animation>().CurrentClip);
        Assert.Contains("vibrate", Play.Lines);
    }

    [Fact]
    public void ReachingTheLevelPointsRaisesTheLevelAndUnlocksItsBall()
    {
        Play.ToGame();
        // Five hoops at level 0 reach that level's points.
        for (int i = 0; i < 5; i++) Play.Score();
        Assert.Equal(1, GameData.Level);
        // Touch stays closed while the level-up panel shows, and the panel names the next level as
        // 2, one above GameData.Level.
        Assert.False(GameTouch.OpenTouch);
        Assert.True(Play.Shown("UI_Manager/UI_Ofen/LevelUp"));
        Assert.Equal("2", Play.Text("UI_Manager/UI_Ofen/LevelUp/DItu/Text"));
        // Reaching level 1 unlocks ball 1, whose sprite name begins qiu02, and no other; the
        // unlock and the level are written to the prefs file at once.
        Assert.Equal(1, GameData.BallRoleList[1].IsOpne);
        Assert.Equal(0, GameData.BallRoleList[2].IsOpne);
        Assert.StartsWith("qiu02", GameHost.Find("UI_Manager/UI_Ofen/LevelUp/Gift/Image").GetComponent<Image>().sprite.name);
        // Until the panel is closed, the bar and the background still show the old level.
        Assert.Equal("1", Play.Text("UI_Manager/UI_Main/Level/NowLevel/Text"));
        Assert.Equal("BG0", GameHost.Find("BGManager/BG").GetComponent<SpriteRenderer>().sprite.name);
        var prefs = File.ReadAllText(Play.Prefs);
        Assert.Contains("Google_SmashPixel_Level=1", prefs);
        Assert.Contains("Google_SmashPixel_Ball_IsOpne1=1", prefs);

        // After a second for the panel to settle, its button closes it, reopens touch, moves the
        // bar to 2 and 3 and switches the background to BG1.
        GameHost.Wait(1);
        GameHost.Click("UI_Manager/UI_Ofen/LevelUp/Button");
        GameHost.Wait(1);
        Assert.False(Play.Shown("UI_Manager/UI_Ofen/LevelUp"));
        Assert.True(GameTouch.OpenTouch);
        Assert.Equal("2", Play.Text("UI_Manager/UI_Main/Level/NowLevel/Text"));
        Assert.Equal("3", Play.Text("UI_Manager/UI_Main/Level/NextLevel/Text"));
        Assert.Equal("BG1", GameHost.Find("BGManager/BG").GetComponent<SpriteRenderer>().sprite.name);

        // Special hoops come from the reached level's items, not from the next level's.
        Random.InitState(1);
        var types = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 4; i++)
        {
            // Set to 1 before each of the four hoops; with seed 1 the asserts below expect Type2
            // among the types and never Type3.
            GameData.SpecialRate = 1;
            Play.Score();
            types.Add(GameData.BasketType);
        }
        Assert.Contains("Type2", types);
        Assert.DoesNotContain("Type3", types);

        // The first return to the main menu shows the new-ball badge; after another game and
        // another return it is gone.
        GameHost.Click("UI_Manager/UI_Main/Pause");
        GameHost.Click("UI_Manager/UI_Stop/MainMenu");
        Assert.True(Play.Shown("UI_Manager/UI_Start/ChoseRole/Gift/NewImage"));
        GameHost.Click("UI_Manager/UI_Start");
        GameHost.Click("UI_Manager/UI_Main/Pause");
        GameHost.Click("UI_Manager/UI_Stop/MainMenu");
        Assert.False(Play.Shown("UI_Manager/UI_Start/ChoseRole/Gift/NewImage"));
    }

    /// <summary>Level 0 takes the table in turn; later levels keep the spacing weights; one point short brings the next level's special hoop.</summary>
    [Fact]
    public void HoopsArePlacedByTableThenBySpacingAndSpecialBeforeALevel()
    {
        Play.ToGame();
        // At level 0 the next hoop takes BasketVec3 in order: entry 0 after the start, then 1 and
        // 2 after each hoop scored.
        Assert.Equal(Player._Ins.BasketVec3[0], Player._Ins.NextBasket.transform.localPosition);
        Play.Score();
        Assert.Equal(Player._Ins.BasketVec3[1], Player._Ins.NextBasket.transform.localPosition);
        Play.Score();
        Assert.Equal(Player._Ins.BasketVec3[2], Player._Ins.NextBasket.transform.localPosition);

        // Level 1 is saved and read back on restart, and seed 2 fixes the draws for the spacing
        // checks.
        GameData.Level = 1;
        ConfigLoad.WriteGameData();
        Random.InitState(2);
        Play.ToGame(restart: true);
        for (int i = 0; i < 4; i++)
        {
            Play.Score();
            var now = Player._Ins.NowBasket.transform.localPosition;
            var next = Player._Ins.NextBasket.transform.localPosition;
            // Each of these four next hoops is a plain Type1 hoop, placed more than 2 across from
            // the current one and 1.5 to 2.5 above it.
            Assert.Equal("Type1", GameData.BasketType);
            Assert.True(Mathf.Abs(next.x - now.x) > 2f, "farther than Spacing_X");
            Assert.InRange(next.y - now.y, 1.5f, 2.5f);
        }
        Assert.False(Player._Ins.IsShowSpecial);
        // The fifth hoop brings the special one: a Type3 hoop on a moving track, starting within
        // 1.5 of the track's height.
        Play.Score();
        Assert.True(Player._Ins.IsShowSpecial);
        Assert.Equal("Type3", GameData.BasketType);
        Assert.True(Player._Ins.nMoveLine.gameObject.activeSelf);
        var track = Player._Ins.nMoveLine.transform.localPosition;
        var hoop = Player._Ins.NextBasket.transform.localPosition;
        Assert.InRange(hoop.y, track.y - 1.5f, track.y + 1.5f);
        // In 0.5 s it keeps the track's x and moves 0.5 in y, one unit per second.
        GameHost.Wait(0.5f);
        var moved = Player._Ins.NextBasket.transform.localPosition;
        Assert.Equal(track.x, moved.x);
        Assert.Equal(0.5f, Mathf.Abs(moved.y - hoop.y), 2);
    }

    [Fact]
    public void ThePerfectStreakGrowsOnAHoopsFirstShotAndEndsOnTheRim()
    {
        Play.ToGame();
        Play.Score();
        var now = Player._Ins.NowBasket;
        Play.Shoot();
        // The first shot from this hoop falls back into it; the ball stays on the same hoop and
        // the streak still grows to 2.
        Play.CatchIn(now);
        Assert.Same(now, Player._Ins.NowBasket);
        Assert.Equal(2, GameData.Perfect);
        // The next hoop is reached on this hoop's second shot, so the streak holds at 2 and the
        // text reads Perfect x2.
        Play.Score();
        Assert.Equal(2, GameData.Perfect);
        Assert.Equal("Perfect x2", Play.Text("UI_Manager/UI_Main/GetScore/0"));

        var next = Player._Ins.NextBasket;
        Play.Shoot();
        // Touching the rim in flight resets the streak at once, before the catch.
        EngineHost.Hit(Play.Ball.gameObject, next.transform.Find("Rim").gameObject);
        Assert.Equal(0, GameData.Perfect);
        // Only the lines printed after this mark are searched, so earlier perfect sounds do not
        // count.
        int mark = Play.Lines.Length;
        Play.CatchIn(next);
        Assert.Equal(0, GameData.Perfect);
        // A catch after a rim touch shows the fit effect and the simple score sound instead of the
        // perfect ones.
        Assert.True(next.transform.Find("Effect/fit").gameObject.activeSelf);
        Assert.False(next.transform.Find("Effect/effects_perfect").gameObject.activeSelf);
        Assert.Contains("sound: ev_score_simple\n", Play.Lines.Substring(mark));
    }

    /// <summary>A weak release and a drag far from straight down do not shoot.</summary>
    [Fact]
    public void AWeakOrSidewaysDragDoesNotShoot()
    {
        Play.ToGame();
        var basket = Player._Ins.NowBasket;
        // The drag goes 30 right and 60 down, which is 0.2 power on Play.Shoot's 300-pixel scale;
        // the net only shakes, the hoop ends untilted and the ball stays.
        GameHost.Drag(500, 800, 530, 740);
        Assert.Equal("ShakeNet", basket.m_ObjAni.CurrentClip);
        GameHost.Wait(0.5f);
        Assert.Equal(0f, basket.transform.localEulerAngles.z, 3);
        Assert.True(basket.HaveBall());
        // The input start handler stays set, so the next drag is still taken.
        Assert.NotNull(GameTouch._InputStartEvent);

        EngineHost.SetMouse(true, new Vector3(500, 800, 0));
        GameHost.Frame();
        // A 200-pixel drag at 75 degrees from straight down gives no power and shows the error
        // marker; at 65 degrees the power is above 0.2 and the marker hides.
        EngineHost.SetMouse(true, new Vector3(500 + 200 * Mathf.Sin(75 * Mathf.Deg2Rad), 800 - 200 * Mathf.Cos(75 * Mathf.Deg2Rad), 0));
        GameHost.Wait(1);
        Assert.Equal(0f, GameData.TouchPower);
        Assert.True(Player._Ins.ErrorTouch.activeSelf);
        EngineHost.SetMouse(true, new Vector3(500 + 200 * Mathf.Sin(65 * Mathf.Deg2Rad), 800 - 200 * Mathf.Cos(65 * Mathf.Deg2Rad), 0));
        GameHost.Wait(1);
        Assert.True(GameData.TouchPower > 0.2f);
        Assert.False(Player._Ins.ErrorTouch.activeSelf);
        // The drag ends 200 right and 50 down, about 76 degrees off vertical, so the release does
        // not shoot: the ball stays and no hoop is counted.
        EngineHost.SetMouse(true, new Vector3(700, 750, 0));
        GameHost.Wait(1);
        EngineHost.SetMouse(false, new Vector3(700, 750, 0));
        GameHost.Frame();
        // The error marker is hidden once the button is released.
        Assert.False(Player._Ins.ErrorTouch.activeSelf);
        GameHost.Wait(0.5f);
        Assert.True(basket.HaveBall());
        Assert.Equal(0, GameData.BasketNetNum);
    }
}
