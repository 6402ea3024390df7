/*
 * Exercises components that work without a loaded scene by building their GameObjects by hand and
 * stepping EngineHost frames directly. The constructor gives each test a fresh output writer
 * shared by Play and EngineHost and resets the engine, so log text does not carry over between
 * tests. Components that read their fields at start-up are added to inactive objects and wired
 * before activation. Every timing is counted in frames through Frames, and results are read from
 * delegate calls collected in lists, from component fields, or from the shared writer.
 */
using System.Collections.Generic;
using CommonWorkFlow;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The parts that need no scene: the event monitor, InputManager, SliderButton, the DOTween samples
/// and GameLog, each on objects made as a scene would hold them.
/// </summary>
public class WorkflowTests
{
    public WorkflowTests()
    {
        // Play and EngineHost share one writer, so GameLog output can be read back through
        // Play.Out.
        Play.Out = new System.IO.StringWriter();
        EngineHost.Out = Play.Out;
        EngineHost.Reset(null);
    }

    /// <summary>
    /// Steps the engine n frames; every timing in these tests is counted this way.
    /// </summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++) EngineHost.Frame();
    }

    [Fact]
    public void EventMonitorAddsOnceReplacesByKeyDispatchesAndDropsTheEmptyKey()
    {
        var monitor = new GameObject("Flow").AddComponent<CommonFlowEventMonitor>();
        var heard = new List<string>();
        ListenerDel<CEventObj> first = (k, e) => heard.Add("first " + k + " " + e.PlayerID);
        ListenerDel<CEventObj> second = (k, e) => heard.Add("second " + k);
        // Adding the same listener twice keeps one copy, a second listener on the key is added
        // after it, and dispatch calls them in that order with the key and the event.
        monitor.AddDBEventListener("Shot", first);
        monitor.AddDBEventListener("Shot", first);
        monitor.AddDBEventListener("Shot", second);
        monitor.DispatchDBEvent("Shot", new CEventObj { PlayerID = 7 });
        Assert.Equal(new[] { "first Shot 7", "second Shot" }, heard);

        heard.Clear();
        // AddDBKeyEventListener leaves only the given listener on the key, so InvokeDBEvent
        // reaches only second, and dispatching a key with no listeners adds nothing.
        monitor.AddDBKeyEventListener("Shot", second);
        monitor.InvokeDBEvent("Shot", new CEventObj());
        monitor.DispatchDBEvent("Missing", new CEventObj());
        Assert.Equal(new[] { "second Shot" }, heard);

        // The key counts as having listeners while any remain, and stops once the last one is
        // removed.
        monitor.RemoveDBEventListener("Shot", first);
        Assert.True(monitor.HasDBEventListent("Shot"));
        monitor.RemoveDBEventListener("Shot", second);
        Assert.False(monitor.HasDBEventListent("Shot"));
    }

    [Fact]
    public void InputManagerSendsHeldReleasedAndPressedKeysToTheirDelegates()
    {
        // Adding the component sets InputManager._ins, which the test then wires up.
        new GameObject("Input").AddComponent<InputManager>();
        var heard = new List<string>();
        var input = InputManager._ins;
        input._ButtonLeftDown = () => heard.Add("A held");
        input._ButtonLeft = () => heard.Add("A up");
        input._ButtonRightDown = () => heard.Add("S held");
        input._ButtonRight = () => heard.Add("S up");
        input._Button_Move = id => heard.Add("move " + id);
        input._BUtton_Back = () => heard.Add("back");
        input._BUtton_QCBack = () => heard.Add("QC back");

        // Holding A for two frames calls its held delegate once per frame, and releasing it logs
        // the up call on the next frame, next to the S press.
        EngineHost.SetKey(KeyCode.A, true);
        Frames(2);
        EngineHost.SetKey(KeyCode.A, false);
        EngineHost.SetKey(KeyCode.S, true);
        Frames(1);
        EngineHost.SetKey(KeyCode.S, false);
        // Z and X send move ids 2 and 3, and Alpha1 goes to the QC back delegate while that
        // delegate is set.
        EngineHost.SetKey(KeyCode.Z, true);
        EngineHost.SetKey(KeyCode.X, true);
        EngineHost.SetKey(KeyCode.Alpha1, true);
        Frames(1);
        Assert.Equal(new[] { "A held", "A held", "A up", "S held", "S up", "move 2", "move 3", "QC back" }, heard);

        heard.Clear();
        input._Button_OK = () => heard.Add("OK");
        // With _BUtton_QCBack cleared, Alpha1 calls _BUtton_Back instead and Q calls OK; this
        // release of A logs no up line.
        input._BUtton_QCBack = null;
        EngineHost.SetKey(KeyCode.Alpha1, false);
        EngineHost.SetKey(KeyCode.A, true);
        EngineHost.SetKey(KeyCode.Q, true);
        Frames(1);
        EngineHost.SetKey(KeyCode.A, false);
        EngineHost.SetKey(KeyCode.Alpha1, true);
        Frames(1);
        Assert.Equal(new[] { "A held", "OK", "back" }, heard);
    }

    [Fact]
    public void SliderButtonSlidesToTheOtherEndSwapsSpritesAndFiresOnce()
    {
        var go = new GameObject("Slider");
        // Built inactive and activated only after the handle, track, sprites and sizes are set,
        // then one frame lets it start.
        go.SetActive(false);
        var slider = go.AddComponent<SliderButton>();
        slider.BgImg = new GameObject("Bg").AddComponent<Image>();
        slider.handleImg = new GameObject("HandleImage").AddComponent<Image>();
        slider.handle = (RectTransform)new GameObject("Handle").transform;
        slider.handle.sizeDelta = new Vector2(40, 40);
        slider.handleParent = (RectTransform)new GameObject("Track").transform;
        slider.handleParent.sizeDelta = new Vector2(20, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(100, 40);
        slider.BgPressedSprite = new Sprite();
        slider.handlePressedSprite = new Sprite();
        slider.lucency = true;
        int changes = 0;
        slider.OnChange.AddListener(() => changes++);
        go.SetActive(true);
        Frames(1);

        // With lucency on, pressing dims the background alpha to 0.9 and releasing restores it to
        // 1.
        slider.OnPointerDown(new PointerEventData());
        Assert.Equal(0.9f, slider.BgImg.color.a);
        slider.OnPointerUp(new PointerEventData());
        Assert.Equal(1f, slider.BgImg.color.a);

        // A click slides the value over 15 frames, about halfway after 5. OnChange fires once,
        // only when the value reaches 1, with the handle at x = 120 and the pressed background
        // sprite in place.
        EngineHost.Click(go);
        Frames(5);
        Assert.InRange(slider.value, 0.4f, 0.6f);
        Assert.Equal(0, changes);
        Frames(10);
        Assert.Equal(1f, slider.value);
        Assert.Equal(120f, slider.handle.anchoredPosition.x, 3);
        Assert.Same(slider.BgPressedSprite, slider.BgImg.sprite);
        Assert.Equal(1, changes);

        // A second click slides back to 0 within 15 frames and fires OnChange a second time.
        EngineHost.Click(go);
        Frames(15);
        Assert.Equal(0f, slider.value);
        Assert.Equal(2, changes);
    }

    [Fact]
    public void BasicsSwingsBothCubesForEver()
    {
        var cubeA = new GameObject("cubeA").transform;
        var cubeB = new GameObject("cubeB").transform;
        cubeB.position = new Vector3(1, 0, 0);
        var go = new GameObject("Basics");
        go.SetActive(false);
        var basics = go.AddComponent<Basics>();
        basics.cubeA = cubeA;
        basics.cubeB = cubeB;
        go.SetActive(true);
        // After 31 frames both cubes are offset by (-2, 2) from their starts. After 30 more they
        // are back where they began, and 15 later cubeA is halfway out again, so the swing
        // repeats.
        Frames(31);
        Assert.Equal(new Vector3(-2, 2, 0), cubeA.position);
        Assert.Equal(new Vector3(-1, 2, 0), cubeB.position);
        Frames(30);
        Assert.Equal(Vector3.zero, cubeA.position);
        Assert.Equal(new Vector3(1, 0, 0), cubeB.position);
        Frames(15);
        Assert.Equal(new Vector3(-1, 1, 0), cubeA.position);
    }

    [Fact]
    public void SequencesPlaysFourYoyoLoopsAndEndsWhereItStarted()
    {
        var target = new GameObject("Target").transform;
        var go = new GameObject("Sequences");
        go.SetActive(false);
        go.AddComponent<Sequences>().target = target;
        go.SetActive(true);
        // By frame 31 the target is at (2, 2, 0) turned to y = 135, and by frame 61 it is at (4,
        // 2, 0) with y scale 0.2. It is back at the origin by frame 121 and still there 150 frames
        // later, with scale 1 and rotation 0.
        Frames(31);
        Assert.Equal(new Vector3(2, 2, 0), target.position);
        Assert.Equal(135f, target.eulerAngles.y, 1);
        Frames(30);
        Assert.Equal(new Vector3(4, 2, 0), target.position);
        Assert.Equal(0.2f, target.localScale.y, 3);
        Frames(60);
        Assert.Equal(Vector3.zero, target.position);
        Frames(30 * 4 + 30);
        Assert.Equal(Vector3.zero, target.position);
        Assert.Equal(1f, target.localScale.y, 3);
        Assert.Equal(0f, target.eulerAngles.y, 1);
    }

    [Fact]
    public void GameLogPrintsItsTextOrItsMarker()
    {
        // Each call writes one line with a log: or error: prefix, and a call with no argument
        // writes a fixed marker instead; carriage returns are stripped so the check holds with
        // either line ending.
        GameLog._Log("shot");
        GameLog._Log();
        GameLog._LogError("miss");
        GameLog._LogError();
        Assert.Equal("log: shot\nlog: @@@@@@@@@@@\nerror: miss\nerror: !!!!!!!!!!!!!!!!!!!\n", Play.Out.ToString().Replace("\r", ""));
    }
}
