/*
 * Checks game rules through the shared global `MyRoot.glb` and a `Play` harness. The rules covered
 * are maze numbering and unlocking, scene switching, the digit widgets, frame animation, panel
 * anchoring and note clamping, the viewport rectangle and input delays. Most tests build a fresh
 * `Play` or clear `PlayerLoop`, then advance time with `PlayerLoop.Step(Host.FRAME)` or the
 * scripted commands of `Play.Go` before asserting on sprites, positions or recorded calls.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, grouped.
/// </summary>
public class RuleTests {
  /// <summary>
  /// Records, in order, the `SceneOpen` and `SceneClose` messages its panel receives, so a test can
  /// check what `ChangeScene` sends to each panel.
  /// </summary>
  public class Probe : MonoBehaviour {
    public List<string> m_Calls = new List<string>();
    void SceneOpen() { m_Calls.Add("open"); }
    void SceneClose() { m_Calls.Add("close"); }
  }

  [Fact]
  public void LevelsHoldFortyMazesNumberedThrough() {
    // Maze indices are global, with level n starting at n times 40, so level 2 begins at maze 80.
    Assert.Equal(new[] { 0, 40, 80, 120, 160 }, Enumerable.Range(0, 5).Select(MyRoot.GetMazeTop));
    Assert.Equal(new[] { 40, 40, 40, 40 }, Enumerable.Range(0, 4).Select(MyRoot.GetMazeCnt));
  }

  [Fact]
  public void CheckNewProblemByNextOpensTheNextMazeOfTheLevelOnly() {
    new Play();
    MyRoot.glb.m_Work.m_MazeLevel = 1;
    MyRoot.glb.m_Work.m_MazeNumber = 5;
    // Level 1, maze 5 is global maze 45, so the next one, 46, must become open and new.
    MyRoot.glb.CheckNewProblemByNext();
    Assert.True(Play.Maze(46).m_Open && Play.Maze(46).m_New);
    // Maze 47 is already open before it is reached, so it must not be marked new.
    Play.Maze(47).m_Open = true;
    MyRoot.glb.m_Work.m_MazeNumber = 6;
    MyRoot.glb.CheckNewProblemByNext();
    Assert.False(Play.Maze(47).m_New);
    // Maze 39 is the last of level 1, and the global index 80 that follows belongs to level 2, so
    // it has to stay closed.
    MyRoot.glb.m_Work.m_MazeNumber = 39;
    Play.Maze(80).m_Open = Play.Maze(80).m_New = false;
    MyRoot.glb.CheckNewProblemByNext();
    Assert.False(Play.Maze(80).m_Open || Play.Maze(80).m_New);
  }

  [Fact]
  public void ChangeSceneShowsOnePanelAndClosesAndOpensTheirScripts() {
    Play p = new Play();
    Probe title = p.At("Panel Scene Title").AddComponent<Probe>();
    Probe about = p.At("Panel Scene AboutThisGame").AddComponent<Probe>();
    MyRoot.glb.com_MyRoot.ChangeScene(MyRoot.Scene.SCENE_TITLE);
    MyRoot.glb.com_MyRoot.ChangeScene(MyRoot.Scene.SCENE_ABOUT_THIS_GAME);
    // The title panel is opened by the first call and closed by the second, while the about panel
    // only sees an open.
    Assert.Equal(new[] { "open", "close" }, title.m_Calls);
    Assert.Equal(new[] { "open" }, about.m_Calls);
    Transform all = p.m_Host.m_PanelAll;
    Assert.Equal(new[] { "Panel Scene AboutThisGame" }, all.Cast<Transform>().Where(t => t.name.StartsWith("Panel Scene") && t.gameObject.activeSelf).Select(t => t.name));
  }

  [Fact]
  public void DrawTimeFormatsAndParses() {
    Play p = new Play();
    DrawTime t = p.Get<DrawTime>("Panel Scene MazeConfirm/Panel Header/Panel Time");
    // 3725.9 s is 1 h 2 min 5.9 s, and the fraction is dropped in the display.
    t.time = 3725.9f;
    Assert.Equal("01:02:05", t.m_TimeStr);
    Assert.Equal("time_10", p.Sprite("Panel Scene MazeConfirm/Panel Header/Panel Time/dig2"));
    t.format = DrawTime.FORMAT.HH_MM;
    Assert.Equal("01:02", t.m_TimeStr);
    Assert.Equal("time_11", p.Sprite("Panel Scene MazeConfirm/Panel Header/Panel Time/dig7"));
    t.format = DrawTime.FORMAT.MM_SS;
    Assert.Equal("02:05", t.m_TimeStr);
    // In MM_SS, "10:07" parses as 10 × 60 + 7 = 607; "1:2" lacks two-digit fields and yields 0.
    t.time_str = "10:07";
    Assert.Equal(607, t.m_Time);
    t.time_str = "1:2";
    Assert.Equal(0, t.m_Time);
    t.m_Invalid = true;
    t.format = DrawTime.FORMAT.HH_MM_SS;
    Assert.Equal("--:--:--", t.m_TimeStr);
    t.m_Invalid = false;
    // 360005 s is 100 h 0 min 5 s, and the two-digit hour field shows 00.
    t.time = 100 * 3600 + 5;
    Assert.Equal("00:00:05", t.m_TimeStr);
    // 2 × 3600 + 3 × 60 + 4 = 7384; a non-digit field gives 0.
    t.time_str = "02:03:04";
    Assert.Equal(7384, t.m_Time);
    t.time_str = "ab:03:04";
    Assert.Equal(0, t.m_Time);
  }

  [Fact]
  public void DrawNumberHidesLeadingZerosButTheLastDigit() {
    Play p = new Play();
    const string NUMBER = "Panel Scene MazeConfirm/Panel Header/Panel Maze Number";
    DrawNumber n = p.Get<DrawNumber>(NUMBER);
    // Zero hides the leading digit but keeps the last one showing num_0.
    n.number = 0;
    Assert.False(p.At(NUMBER + "/dig0").activeSelf);
    Assert.True(p.At(NUMBER + "/dig1").activeSelf);
    Assert.Equal("num_0", p.Sprite(NUMBER + "/dig1"));
    n.number = 30;
    Assert.True(p.At(NUMBER + "/dig0").activeSelf);
    Assert.Equal(new[] { "num_3", "num_0" }, new[] { p.Sprite(NUMBER + "/dig0"), p.Sprite(NUMBER + "/dig1") });
    // With suppression off, 7 renders as "07".
    n.zeroSuppress = false;
    n.number = 7;
    Assert.True(p.At(NUMBER + "/dig0").activeSelf);
    Assert.Equal("num_0", p.Sprite(NUMBER + "/dig0"));
  }

  [Fact]
  public void FrameAnimLoopsBackToItsLoopStartOrStopsOnItsLastFrame() {
    PlayerLoop.Clear();
    GameObject go = new GameObject("anim");
    UISprite sprite = go.AddComponent<UISprite>();
    FrameAnim anim = go.AddComponent<FrameAnim>();
    anim.m_AnimArray = new[] { "f0", "f1", "f2", "f3", "f4" };
    anim.m_Duration = 2;
    PlayerLoop.Step(Host.FRAME);
    List<string> shown = new List<string>();
    // Two frames per image: f0 to f4 take 10 steps, then playback returns to f2, and the list
    // records only changes of sprite.
    anim.AnimPlay(true, 0, 2, 4);
    for (int i = 0; i < 15; i++) {
      PlayerLoop.Step(Host.FRAME);
      if (shown.LastOrDefault() != sprite.spriteName) shown.Add(sprite.spriteName);
    }
    Assert.Equal(new[] { "f0", "f1", "f2", "f3", "f4", "f2", "f3", "f4" }, shown);
    // A non-looping run from 3 to 4 ends on f4 and deactivates the component.
    anim.AnimPlay(false, 3, 3, 4);
    for (int i = 0; i < 10; i++) PlayerLoop.Step(Host.FRAME);
    Assert.Equal("f4", sprite.spriteName);
    Assert.False(anim.m_Active);
    // An out-of-range frame leaves the last sprite in place.
    anim.ChangeFrame(9);
    PlayerLoop.Step(Host.FRAME);
    Assert.Equal("f4", sprite.spriteName);
  }

  [Fact]
  public void PanelsPinToTheScreenEdgesAndNotesStayInThePlayArea() {
    Play p = new Play().ToMazeSelect().ToGame(0);
    Assert.Equal(480, p.At(Play.MAIN + "Panel Header").transform.localPosition.y);
    Assert.Equal(-480, p.At(Play.MAIN + "Panel Footer Main").transform.localPosition.y);
    p.Go("click " + Play.MAIN + "Panel Footer Main/Button Memo");
    p.Enter("Panel Footer Fusen/Button Memo1", 7);
    const string NOTE = Play.MAIN + "Panel FusenFolder/Fusenshi 00";
    p.Go("wait 0.1", "drag " + NOTE + " -1000 1000");
    // A drag far up and left is clamped to the play-area corner (-320, 330).
    Assert.Equal(new Vector3(-320, 330, 0), p.At(NOTE).transform.localPosition);
    ((UIRoot)MyRoot.glb.com_MyRoot.GetComponent(typeof(UIRoot))).manualHeight = 2000;
    p.Go("drag " + NOTE + " 2000 -2000");
    Assert.Equal(new Vector3(320, -314, 0), p.At(NOTE).transform.localPosition);
    Assert.Equal(568, p.At(Play.MAIN + "Panel Header").transform.localPosition.y);
    // The footer sits at -568 on this layout, so an offset of 10 lifts it to -558 after the wait.
    p.Get<PanelAdjuster>(Play.MAIN + "Panel Footer Main").offset = new Vector3(0, 10, 0);
    p.Go("wait 0.02");
    Assert.Equal(-558, p.At(Play.MAIN + "Panel Footer Main").transform.localPosition.y);
  }

  [Fact]
  public void UIViewportTakesItsRectFromItsTwoMarkers() {
    PlayerLoop.Clear();
    GameObject go = new GameObject("viewport");
    Camera cam = go.AddComponent<Camera>();
    UIViewport viewport = go.AddComponent<UIViewport>();
    GameObject markers = new GameObject("markers");
    markers.transform.localPosition = new Vector3(10, 0, 0);
    markers.transform.localScale = new Vector3(2, 2, 1);
    viewport.topLeft = new GameObject("top left").transform;
    viewport.topLeft.parent = markers.transform;
    viewport.topLeft.localPosition = new Vector3(27, 360, 0);
    viewport.bottomRight = new GameObject("bottom right").transform;
    viewport.bottomRight.parent = markers.transform;
    viewport.bottomRight.localPosition = new Vector3(283, 120, 0);
    viewport.fullSize = 4;
    PlayerLoop.Step(Host.FRAME);
    // Under parent x 10 and scale 2, the markers sit at (64, 720) and (576, 240). The expected
    // rect matches these over a 640 by 960 screen, and the orthographic size is fullSize 4 times
    // the 0.5 height share.
    Assert.Equal(new Rect(0.1f, 0.25f, 0.8f, 0.5f), cam.rect);
    Assert.Equal(2, cam.orthographicSize);
  }

  [Fact]
  public void NumberKeysAndTheInputWindowWaitForTheirDelays() {
    Play p = new Play().ToMazeSelect().ToGame(0);
    // Right after opening the answer panel, neither the number keys nor OK accept clicks. A key
    // accepts one after a further 0.3 s, and OK only after another 0.45 s.
    p.Go("click " + Play.MAIN + "Panel Footer Main/Button Answer", "wait 0.3");
    Assert.False(p.m_Host.Click(Play.MAIN + "Panel Footer NumKey/Button Num5"));
    Assert.False(p.m_Host.Click(Play.MAIN + "Panel InputWindow/Button OK"));
    p.Go("wait 0.3");
    Assert.True(p.m_Host.Click(Play.MAIN + "Panel Footer NumKey/Button Num5"));
    Assert.False(p.m_Host.Click(Play.MAIN + "Panel InputWindow/Button OK"));
    p.Go("wait 0.45");
    Assert.True(p.m_Host.Click(Play.MAIN + "Panel InputWindow/Button OK"));
  }
}
