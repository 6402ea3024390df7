/*
 * Checks the settings toggles, the quit dialog, the sound source pool, analytics logging, the
 * obstacle prefabs, the hoop and wall effects, and how saved prefs and config files are read at
 * boot. Most tests boot, wait three simulated seconds for the start screen, then act through
 * GameHost clicks and keys or EngineHost collisions. Output is read from Play.Lines, often only
 * after a mark taken from its length, and saved settings are read from the file at Play.Prefs. The
 * last two tests write their own prefs file or config copy before booting, and the config test
 * restores ResourcesRoot in a finally block so later tests see the real resources.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Settings, quit, sound, analytics, the hoop and obstacle parts, and the config they rest on.
/// </summary>
public class SystemTests
{
    /// <summary>
    /// Path prefix of the settings toggles, to which each check appends the toggle's name.
    /// </summary>
    const string Set = "UI_Manager/UI_Setup/CommonButton/";

    /// <summary>
    /// Local position of the named object, used to see where the parts of a toggle have slid to.
    /// </summary>
    static Vector3 At(string path) => GameHost.Find(path).transform.localPosition;

    /// <summary>
    /// BGM is the music source, and SoundList/0 to SoundList/4 are the effect sources.
    /// </summary>
    static AudioSource Source(string path) => GameHost.Find("GameSoundManager/" + path).GetComponent<AudioSource>();

    /// <summary>
    /// Log text written after a mark taken from Play.Lines.Length, so a check sees only what the
    /// steps since the mark produced.
    /// </summary>
    static string Since(int mark) => Play.Lines.Substring(mark);

    /// <summary>
    /// Reads the prefs file again on each use, so every check sees the latest save.
    /// </summary>
    static string Saved => File.ReadAllText(Play.Prefs);

    [Fact]
    public void SettingsToggleSoundAndVibrationRelabelEveryScreenAndReturn()
    {
        Play.Boot();
        GameHost.Wait(3);
        // Opening settings hides the start screen and closes touch, so taps do not reach the game
        // behind it.
        GameHost.Click("UI_Manager/UI_Start/Setup");
        Assert.False(Play.Shown("UI_Manager/UI_Start"));
        Assert.False(GameTouch.OpenTouch);
        var bgm = Source("BGM");
        Assert.True(bgm.isPlaying);

        GameHost.Click(Set + "Music/BG");
        // By 1.1 s after the click the label reads OFF at x = 35, the handle is at -45, the
        // background sprite is Close and the music has stopped; IsOpenMusic=0 has already been
        // saved.
        GameHost.Wait(1.1f);
        Assert.Equal("OFF", Play.Text(Set + "Music/BG/Open"));
        Assert.Equal(new Vector3(35, 0, 0), At(Set + "Music/BG/Open"));
        Assert.Equal(new Vector3(-45, 0, 0), At(Set + "Music/BG/Button"));
        Assert.Equal("Close", GameHost.Find(Set + "Music/BG").GetComponent<Image>().sprite.name);
        Assert.False(bgm.isPlaying);
        Assert.Contains("Google_SmashPixel_IsOpenMusic=0", Saved);
        // Marks the log so only the lines from turning music back on are checked; the handle
        // reaches +45 within 0.3 s and the BGM starts again as a loop.
        int mark = Play.Lines.Length;
        GameHost.Click(Set + "Music/BG");
        GameHost.Wait(0.3f);
        Assert.Equal("ON", Play.Text(Set + "Music/BG/Open"));
        Assert.Equal(new Vector3(45, 0, 0), At(Set + "Music/BG/Button"));
        Assert.Contains("sound: bgm (loop)", Since(mark));
        Assert.Contains("Google_SmashPixel_IsOpenMusic=1", Saved);

        // With vibration saved as 0, HandVibrate logs nothing; after the second click turns it
        // back on, HandVibrate logs a vibrate line.
        GameHost.Click(Set + "Vibrate/BG");
        Assert.Equal("OFF", Play.Text(Set + "Vibrate/BG/Open"));
        Assert.Contains("Google_SmashPixel_IsOpenVibrate=0", Saved);
        GameSoundManager._Ins.HandVibrate();
        Assert.DoesNotContain("vibrate", Play.Lines);
        GameHost.Click(Set + "Vibrate/BG");
        GameSoundManager._Ins.HandVibrate();
        Assert.Contains("vibrate\n", Play.Lines);

        // The language button hides the toggle group while the language list is open; choosing
        // Languge1 relabels the settings screen, closes the list and saves Language=1.
        GameHost.Click(Set + "Languge");
        Assert.False(Play.Shown(Set.TrimEnd('/')));
        GameHost.Click("UI_Manager/UI_Setup/LangugeMain/Languge1");
        Assert.Equal("设置", Play.Text("UI_Manager/UI_Setup/Logo/Text"));
        Assert.Equal("声音", Play.Text(Set + "Music/Title"));
        Assert.Equal("开", Play.Text(Set + "Vibrate/BG/Open"));
        Assert.False(Play.Shown("UI_Manager/UI_Setup/LangugeMain"));
        Assert.Contains("Google_SmashPixel_Language=1", Saved);

        // Play closes settings, reopens touch and shows the start screen in the new language, and
        // the pause title opened later from a game uses that language as well.
        GameHost.Click("UI_Manager/UI_Setup/Play");
        Assert.False(Play.Shown("UI_Manager/UI_Setup"));
        Assert.True(Play.Shown("UI_Manager/UI_Start"));
        Assert.True(GameTouch.OpenTouch);
        Assert.Equal("拖动!", Play.Text("UI_Manager/UI_Start/effects_drag_UI/DRAGIT"));
        GameHost.Click("UI_Manager/UI_Start");
        GameHost.Click("UI_Manager/UI_Main/Pause");
        Assert.Equal("暂停", Play.Text("UI_Manager/UI_Stop/Title"));
    }

    [Fact]
    public void EscapeAsksBeforeQuittingAndASecondEscapeSavesAndQuits()
    {
        const string Quit = "UI_Manager/UI_Ofen/Quit";
        Play.Boot();
        GameHost.Wait(3);
        // Escape on the start screen opens the quit dialog and closes touch; CANCEL closes the
        // dialog and reopens touch.
        GameHost.Key("Escape");
        Assert.True(Play.Shown(Quit));
        Assert.False(GameTouch.OpenTouch);
        GameHost.Click(Quit + "/CANCEL");
        Assert.False(Play.Shown(Quit));
        Assert.True(GameTouch.OpenTouch);

        GameHost.Wait(1.5f);
        // After 1.5 s, two Escapes in a row leave the dialog open without quitting, and at that
        // moment no prefs file exists yet.
        GameHost.Key("Escape");
        GameHost.Key("Escape");
        Assert.True(Play.Shown(Quit));
        Assert.False(EngineHost.QuitRequested);
        Assert.False(File.Exists(Play.Prefs));
        // The file appears within the next second holding Level=0, and a third Escape then
        // requests quit and logs it.
        GameHost.Wait(1);
        Assert.Contains("Google_SmashPixel_Level=0", Saved);
        GameHost.Key("Escape");
        Assert.True(EngineHost.QuitRequested);
        Assert.Contains("quit\n", Play.Lines);

        // After a restart, OK in the quit dialog requests quit, and the log ends with the quit
        // line followed by the analytics kill-process line.
        Play.Boot(restart: true);
        GameHost.Wait(3);
        GameHost.Key("Escape");
        GameHost.Click(Quit + "/OK");
        Assert.True(EngineHost.QuitRequested);
        Assert.EndsWith("quit\numeng: kill process\n", Play.Lines);
    }

    [Fact]
    public void MusicFadesAndEffectsTakeTheFirstFreeSourceKeepingTheLastForLoops()
    {
        Play.Boot();
        GameHost.Wait(3);
        var sound = GameSoundManager._Ins;
        var bgm = Source("BGM");
        var src = Enumerable.Range(0, 5).Select(i => Source("SoundList/" + i)).ToArray();
        // StopBGM fades the music out over about a second: at 0.5 s the volume is near 0.5 and
        // still playing, and by 1.1 s it has stopped. PlayBGM fades back in the same way from 0 to
        // 1.
        sound.StopBGM();
        GameHost.Wait(0.5f);
        Assert.InRange(bgm.volume, 0.45f, 0.55f);
        Assert.True(bgm.isPlaying);
        GameHost.Wait(0.6f);
        Assert.False(bgm.isPlaying);
        sound.PlayBGM("bgm");
        Assert.Equal(0f, bgm.volume);
        GameHost.Wait(0.5f);
        Assert.InRange(bgm.volume, 0.45f, 0.55f);
        GameHost.Wait(0.6f);
        Assert.Equal(1f, bgm.volume);
        Assert.True(bgm.isPlaying);

        // Each effect takes the first source with nothing playing: the first two go to sources 0
        // and 1, and 0.6 s later source 0 is free again and takes the next one. Source 4 is left
        // unused by PlaySound here.
        sound.PlaySound("ev_score_simple");
        sound.PlaySound("levelup");
        Assert.Equal("ev_score_simple", src[0].clip.name);
        Assert.Equal("levelup", src[1].clip.name);
        GameHost.Wait(0.6f);
        sound.PlaySound("confetti_burst_1");
        Assert.Equal("confetti_burst_1", src[0].clip.name);
        Assert.Null(src[4].clip);

        // Loops go to source 4, and turning the loop off stops it within 1.1 s.
        sound.PlaySoundLoop("scale_loop", true);
        Assert.True(src[4].loop && src[4].isPlaying);
        sound.PlaySoundLoop("scale_loop", false);
        GameHost.Wait(1.1f);
        Assert.False(src[4].isPlaying);
        // PlaySoundType2 also uses source 4, and the second call 0.6 s later adds no line, so only
        // one levelup line follows the mark.
        int mark = Play.Lines.Length;
        sound.PlaySoundType2("levelup");
        GameHost.Wait(0.6f);
        sound.PlaySoundType2("levelup");
        Assert.Equal("sound: levelup\n", Since(mark));
        Assert.Equal("levelup", src[4].clip.name);
    }

    [Fact]
    public void SoundOffPlaysNothingABusyPoolDropsTheEffectAndTheScaleSoundRestarts()
    {
        Play.Boot();
        GameHost.Wait(3);
        var sound = GameSoundManager._Ins;
        int mark = Play.Lines.Length;
        // Five effects at once fill sources 0 to 3 and drop the fifth, so the log shows four plays
        // and source 4 still has no clip.
        for (int i = 0; i < 5; i++) sound.PlaySound("ev_score_simple");
        Assert.Equal(4, Since(mark).Split("sound: ev_score_simple").Length - 1);
        Assert.Null(Source("SoundList/4").clip);

        // Across these calls the log gets only intro, loop, intro. Repeat calls while the scale
        // sound runs add no line, and once StopScaleSound silences source 4 the next call starts
        // again from the intro.
        mark = Play.Lines.Length;
        sound.PlayScaleSound(0);
        sound.PlayScaleSound(0);
        GameHost.Wait(1.1f);
        sound.PlayScaleSound(0);
        sound.PlayScaleSound(0);
        sound.StopScaleSound(0);
        Assert.False(Source("SoundList/4").isPlaying);
        sound.PlayScaleSound(0);
        Assert.Equal("sound: scale_intro\nsound: scale_loop (loop)\nsound: scale_intro\n", Since(mark));

        // With IsOpenMusic set to 0 directly, none of the music, effect, loop or scale calls logs
        // a sound line.
        GameData.IsOpenMusic = 0;
        sound.StopScaleSound(0);
        GameHost.Wait(1);
        mark = Play.Lines.Length;
        sound.PlayBGM("bgm");
        sound.PlaySound("levelup");
        sound.PlaySoundType2("levelup");
        sound.PlaySoundLoop("scale_loop", true);
        sound.PlayScaleSound(0);
        Assert.DoesNotContain("sound:", Since(mark));
    }

    [Fact]
    public void AnalyticsHearStartPauseResumeQuitTheBasketsAndTheLevel()
    {
        Play.ToGame();
        Assert.Contains("umeng: start YOUR_UMENG_APPKEY App Store\n", Play.Lines);
        Assert.Contains("umeng: user level 1\n", Play.Lines);
        // A pause broadcast of true and then false logs pause and resume in that order.
        EngineHost.Broadcast("OnApplicationPause", true);
        EngineHost.Broadcast("OnApplicationPause", false);
        Assert.EndsWith("umeng: pause\numeng: resume\n", Play.Lines);
        // Five scores finish level Type1 and start Type2, then finish Type2 and raise the user
        // level to 2.
        for (int i = 0; i < 5; i++) Play.Score();
        Assert.Contains("umeng: finish level Type1\numeng: start level Type2\n", Play.Lines);
        Assert.Contains("umeng: finish level Type2\n", Play.Lines);
        Assert.Contains("umeng: user level 2\n", Play.Lines);
        int mark = Play.Lines.Length;
        // The ball touching the Dead object logs a failed level first, and shutdown ends the log
        // with kill process.
        EngineHost.Hit(Play.Ball.gameObject, GameHost.Find("Dead"));
        Assert.StartsWith("umeng: fail level Type", Since(mark));
        GameHost.Shutdown();
        Assert.EndsWith("umeng: kill process\n", Play.Lines);
    }

    [Fact]
    public void ObstaclesMoveMirrorRotateAndShowTheirHitEffects()
    {
        Play.ToGame();
        var ball = Play.Ball.gameObject;
        // Makes an obstacle from the OB_<id> prefab in Resources and calls InitGame on it before
        // any check.
        GameObject Load(int id)
        {
            var box = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Obstacle/OB_" + id));
            box.GetComponent<ObStacleBox>().InitGame();
            return box;
        }
        // The OB_4 bar starts at x = -0.75, reaches the far end near 0.75 by 1.5 s and is back
        // near 0 after another 0.75 s, so a pass across takes about 1.5 s.
        var ob4 = Load(4);
        var bar = ob4.transform.Find("Bar");
        Assert.Equal(-0.75f, bar.localPosition.x);
        GameHost.Wait(1.5f);
        Assert.InRange(bar.localPosition.x, 0.7f, 0.75f);
        GameHost.Wait(0.75f);
        float stop = bar.localPosition.x;
        Assert.InRange(stop, -0.05f, 0.05f);
        // DOkill stops the motion, so the bar keeps the same x through the next 0.5 s.
        ob4.GetComponent<ObStacleBox>().DOkill();
        GameHost.Wait(0.5f);
        Assert.Equal(stop, bar.localPosition.x);

        // Hitting HighBasket shows its effect and sets GameData.HighBasket to 1; the effect is
        // still on at 0.27 s and is off by 0.34 s.
        var effect = ob4.transform.Find("HighBasket/Effect").gameObject;
        Assert.False(effect.activeSelf);
        EngineHost.Hit(ball, ob4.transform.Find("HighBasket").gameObject);
        Assert.True(effect.activeSelf);
        Assert.Equal(1, GameData.HighBasket);
        GameHost.Wait(0.27f);
        Assert.True(effect.activeSelf);
        GameHost.Wait(0.07f);
        Assert.False(effect.activeSelf);

        var ob6 = Load(6);
        GameHost.Wait(1 / 3f);
        Assert.Equal(330f, ob6.transform.Find("Rotor").localEulerAngles.z, 1);
        var yuan = ob6.transform.Find("Yuan").gameObject;
        // A ball hitting Yuan plays the effects_obstacle animation.
        EngineHost.Hit(ball, yuan);
        Assert.Equal("effects_obstacle", yuan.GetComponent<Animation>().CurrentClip);

        // OB_5 first spawns with its bar at x = -0.9. After one more score a fresh OB_5 spawns
        // with the bar mirrored to +0.9, and by 1.5 s that bar has moved to y = 1.
        Assert.Equal(new Vector3(-0.9f, 0, 0), Load(5).transform.Find("Bar").localPosition);
        Play.Score();
        var mirrored = Load(5).transform.Find("Bar");
        Assert.Equal(0.9f, mirrored.localPosition.x, 3);
        GameHost.Wait(1.5f);
        Assert.Equal(1f, mirrored.localPosition.y, 1);
    }

    [Fact]
    public void AnEmptyRimShakesTheWallsShowHitsInTurnAndTheTrackLineSpacesItsDots()
    {
        Play.ToGame();
        // After four scores the track line is shown 0.2 below the next hoop, with its five dots
        // 0.75 apart from -1.5, so dot 5 sits at +1.5.
        for (int i = 0; i < 4; i++) Play.Score();
        var player = Player._Ins;
        var line = player.nMoveLine.transform;
        Assert.True(line.gameObject.activeSelf);
        Assert.Equal(player.NextBasket.transform.localPosition.y - 0.2f, line.localPosition.y, 3);
        for (int i = 1; i <= 5; i++) Assert.Equal(new Vector3(-1.5f + 0.75f * (i - 1), 0, 0), line.Find(i + "").localPosition);
        // The next hoop moves along x, covering 1 unit in the first second.
        float x = player.NextBasket.transform.localPosition.x;
        GameHost.Wait(1);
        Assert.Equal(x + 1, player.NextBasket.transform.localPosition.x, 1);

        var ball = Play.Ball.gameObject;
        // Hitting the current hoop's rim does not play ShakeNet, while hitting the next hoop's rim
        // does.
        EngineHost.Hit(ball, player.NowBasket.transform.Find("Rim").gameObject);
        Assert.NotEqual("ShakeNet", player.NowBasket.GetComponent<Animator>().CurrentClip);
        EngineHost.Hit(ball, player.NextBasket.transform.Find("Rim").gameObject);
        Assert.Equal("ShakeNet", player.NextBasket.GetComponent<Animator>().CurrentClip);

        Play.Shoot();
        GameObject left = GameHost.Find("Left"), right = GameHost.Find("Right");
        EngineHost.Hit(ball, left);
        EngineHost.Hit(ball, right);
        // After a shot, a hit on each wall places its first effect at the ball's height relative
        // to the camera plus 1; the left wall is checked in local y and the right wall in world y.
        float height = ball.transform.localPosition.y - player.GameCamera.transform.localPosition.y + 1;
        Assert.Equal(height, left.transform.Find("Effect0").localPosition.y, 3);
        Assert.Equal(height, right.transform.Find("Effect0").position.y, 3);
        // Each wall cycles three effects. After 0.6 s the previous effect is off, and the next hit
        // lights Effect i % 3, so i = 3 checks that Effect2 is off and Effect0 is on.
        for (int i = 1; i <= 3; i++)
        {
            GameHost.Wait(0.6f);
            Assert.False(left.transform.Find("Effect" + (i - 1)).gameObject.activeSelf);
            EngineHost.Hit(ball, left);
            Assert.True(left.transform.Find("Effect" + i % 3).gameObject.activeSelf);
        }
    }

    [Fact]
    public void ASavedRunRestoresEveryValueAndOpensRolesUpToTheShownLevel()
    {
        // Points Play.Prefs at a new temp file and writes a saved run in the key=value form the
        // game saves, every key prefixed Google_SmashPixel_.
        Play.Prefs = Path.GetTempFileName();
        File.WriteAllLines(Play.Prefs, new[] { "File=Google_SmashPixel_", "Google_SmashPixel_HighScore=42",
            "Google_SmashPixel_IsOpenMusic=0", "Google_SmashPixel_IsOpenVibrate=0", "Google_SmashPixel_Language=1",
            "Google_SmashPixel_ArtStyle=2", "Google_SmashPixel_Level=2", "Google_SmashPixel_Round=3",
            "Google_SmashPixel_Gold=7.5", "Google_SmashPixel_Ball=1", "Google_SmashPixel_Theme=2",
            "Google_SmashPixel_Ball_IsOpne3=1", "Google_SmashPixel_Theme_IsOpne4=1" });
        Play.Boot(restart: true);
        GameHost.Wait(0.3f);
        Assert.False(GameData.IsFrist);
        Assert.Equal((42, 0, 0, 1, 2, 2, 3, 7.5f, 1, 2), (GameData.HighScore, GameData.IsOpenMusic, GameData.IsOpenVibrate,
            GameData.Language, GameData.GameArtStyle, GameData.Level, GameData.GameRound, GameData.GoldNum, GameData.BallNum, GameData.ThemeNum));
        // Ball roles 0 to 3 are open, up to the saved Ball_IsOpne3, and themes 0, 1 and the saved
        // theme 4 are open; every other role stays 0.
        Assert.Equal(new[] { 1, 1, 1, 1, 0, 0, 0, 0, 0, 0 }, GameData.BallRoleList.Select(r => r.IsOpne));
        Assert.Equal(new[] { 1, 1, 0, 0, 1, 0 }, GameData.ThemeRoleList.Select(r => r.IsOpne));
    }

    [Fact]
    public void SpecialItemsStopAtTheFirstMissingTypeAndDropPointsOfWeightZero()
    {
        string root = EngineHost.ResourcesRoot;
        // Copies the whole resources tree to a unique temp folder, so the config can be replaced
        // without touching the real files.
        string copy = Path.Combine(Path.GetTempPath(), "res-" + Guid.NewGuid().ToString("N"));
        try
        {
            foreach (var file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(copy, Path.GetRelativePath(root, file));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to);
            }
            // One item body is reused under three keys; its x point -1 and its y point 3 have
            // weight 0.
            string item = "{\"Type\": \"T\", \"Level\": 0, \"Score\": 1, \"weight\": 1, \"Position_x\": {\"1\": {\"Point\": -1, \"weight\": 0}, " +
                "\"2\": {\"Point\": 1, \"weight\": 2}}, \"Position_y\": {\"1\": {\"Point\": 2, \"weight\": 1}, \"2\": {\"Point\": 3, \"weight\": 0}}}";
            // Type3 is left out, so only IDs 1 and 2 are loaded and the Type4 entry does not
            // appear in the list.
            File.WriteAllText(Path.Combine(copy, "config", "Special_Items.json"),
                "{\"Type1\": " + item + ", \"Type2\": " + item + ", \"Type4\": " + item + "}");
            EngineHost.ResourcesRoot = copy;
            Play.Boot();
            GameHost.Wait(0.3f);
            Assert.Equal(new[] { 1, 2 }, GameData.SpecialItem_List.Select(s => s.ID));
            var first = GameData.SpecialItem_List[0];
            // Points of weight 0 are dropped, leaving x = 1 with weight 2 and y = 2.
            Assert.Equal((1f, 2f), (first.Point_X_List.Single().PointNum, first.Point_X_List.Single().weight));
            Assert.Equal(2f, first.Point_Y_List.Single().PointNum);
        }
        finally
        {
            // Restored in finally, so a failed assertion does not leave later tests reading the
            // copy.
            EngineHost.ResourcesRoot = root;
            if (Directory.Exists(copy)) Directory.Delete(copy, true);
        }
    }
}
