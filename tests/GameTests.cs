/*
 * Drives the game through Play, which starts a Host on a new temporary save folder, feeds it text
 * commands ("wait", "click", "back", "press", "drag", "release") and finds objects by path under
 * the host's panel root. Each test builds its own Play, and Again reopens the same folder, so
 * saved progress carries over from one start to the next. Tests set up saves and check results by
 * reading and writing MyRoot.glb directly. Timing matters: scene changes get 0.6 s waits, and the
 * logo needs about 2.5 s. Play's assembly attribute turns off parallel runs, since the tests share
 * static engine and game state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the scene that the example builds and the host's touch path.
/// </summary>
public class GameTests {
  /// <summary>
  /// The button on the window that appears after the logo on a first start; clicking it closes the
  /// window.
  /// </summary>
  const string WINDOW = "Panel Common/Button wnd_open_j";

  [Fact]
  public void FirstStartShowsTheLogoTheNewProblemWindowAndTheTitle() {
    Play p = new Play();
    Assert.True(p.Shown("Panel Scene Logo"));
    Assert.False(p.Shown("Panel Scene Title"));
    // The window is not up 1.5 s after start but is up by 2.5 s.
    p.Go("wait 1.5");
    Assert.False(p.Shown(WINDOW));
    p.Go("wait 1");
    Assert.True(p.Shown(WINDOW));
    // A first start asks for no interstitial, so the status stays 0.
    Assert.Equal(0, MyRoot.glb.com_MyRoot.m_InterstitialAdStatus);
    Assert.True(p.m_Host.Click(WINDOW));
    // A second Click on the same path returns false once the first has taken effect.
    Assert.False(p.m_Host.Click(WINDOW));
    p.Go("wait 0.6");
    Assert.True(p.Shown("Panel Scene Title"));
    Assert.False(p.Shown("Panel Scene Logo"));
    Assert.False(p.Shown(WINDOW));
    Assert.Equal("bgm_title", Play.Music());
  }

  [Fact]
  public void FifthStartAsksForTheInterstitialAndTheLogoWaitsForIt() {
    Play p = new Play();
    // Four reopenings of the same save folder make five starts in all, which the start count
    // confirms.
    for (int i = 0; i < 4; i++) p = p.Again();
    Assert.Equal(5, MyRoot.glb.m_BackupData.m_TotalStartCount);
    // By the fifth start, one interstitial request has been counted.
    Assert.Equal(1, MyRoot.glb.com_MyRoot.m_InterstitialAdReq);
    // Console output is captured for a single 0.02 s frame to see what the host prints, and stdout
    // is put back before the asserts.
    TextWriter stdout = Console.Out;
    StringWriter log = new StringWriter();
    Console.SetOut(log);
    p.Go("wait 0.02");
    Console.SetOut(stdout);
    Assert.Equal(1, MyRoot.glb.com_MyRoot.m_InterstitialAdStatus);
    Assert.Contains("interstitial ad: " + SceneBuilder.INTERSTITIAL_AD_UNIT_ID, log.ToString());
    // No se_logo is printed in that frame, while the interstitial is being asked for.
    Assert.DoesNotContain("se_logo", log.ToString());
    // With 2.5 s more, the new-problem window still comes up.
    p.Go("wait 2.5");
    Assert.True(p.Shown(WINDOW));
  }

  [Fact]
  public void AboutPagesWrapInTheSavesLanguageAndBackReturnsToTheTitle() {
    // A Japanese system language gives a save in Japanese, so the _j inputs show and the _e ones
    // stay hidden.
    Play p = new Play(SystemLanguage.Japanese).ToTitle();
    p.Go("click Panel Scene Title/Button Help", "wait 0.6");
    const string ABOUT = "Panel Scene AboutThisGame/";
    Assert.True(p.Shown(ABOUT + "Input1_j"));
    Assert.False(p.Shown(ABOUT + "Input1_e"));
    p.Go("click " + ABOUT + "Button Next");
    Assert.True(p.Shown(ABOUT + "Input2_j"));
    Assert.False(p.Shown(ABOUT + "Input1_j"));
    // There are two pages: Next from page 2 wraps to page 1, and Prev from page 1 wraps to page 2.
    p.Go("click " + ABOUT + "Button Next");
    Assert.True(p.Shown(ABOUT + "Input1_j"));
    p.Go("click " + ABOUT + "Button Prev");
    Assert.True(p.Shown(ABOUT + "Input2_j"));
    // A language change made in the save during the scene takes effect on the next page turn.
    MyRoot.glb.m_BackupData.m_Language = MyRoot.Lang.LANG_EN;
    p.Go("click " + ABOUT + "Button Prev");
    Assert.True(p.Shown(ABOUT + "Input1_e"));
    Assert.False(p.Shown(ABOUT + "Input1_j"));
    p.Go("click " + ABOUT + "Button Back", "wait 0.6");
    Assert.True(p.Shown("Panel Scene Title"));
    Assert.False(p.Shown("Panel Scene AboutThisGame"));
  }

  [Fact]
  public void MazeSelectDrawsTheSaveAndTheLevelArrowsWrap() {
    Play p = new Play().ToTitle();
    // Entries run 40 to a level (cell 00 of level index 1 is entry 40 further down), so 80 + 12
    // opens cell 12 of level index 2, which the cell 12 and 13 checks rely on.
    Play.Maze(1).m_Open = true;
    Play.Maze(2).m_Open = Play.Maze(2).m_Clear = true;
    Play.Maze(80 + 12).m_Open = true;
    p.Go("click Panel Scene Title/Button Start", "wait 0.6");
    // The digit's alpha is 0 just after the scene opens and 1 after 2 s more.
    Assert.Equal(0, p.Get<UISprite>(Play.CELL + "39/dig0").color.a);
    p.Go("wait 2");
    Assert.Equal(1, p.Get<UISprite>(Play.CELL + "39/dig0").color.a);
    // Box sprites follow the save: entry 1, only open, draws sgn_checkbox1, entry 3, not set,
    // draws sgn_checkbox4, and entry 2, open and cleared, shows its check.
    Assert.Equal("sgn_checkbox3", p.Sprite(Play.CELL + "00/Sprite Box"));
    Assert.Equal("sgn_checkbox1", p.Sprite(Play.CELL + "01/Sprite Box"));
    Assert.Equal("sgn_checkbox4", p.Sprite(Play.CELL + "03/Sprite Box"));
    Assert.False(p.Shown(Play.CELL + "01/Sprite Check"));
    Assert.True(p.Shown(Play.CELL + "02/Sprite Check"));
    Assert.True(p.Shown(Play.CELL + "02/Button"));
    Assert.False(p.Shown(Play.CELL + "03/Button"));
    Assert.True(p.Shown(Play.CELL + "15"));
    const string HEADER = "Panel Scene MazeSelect/Panel Header/";
    // Prev from the first level wraps to the last, index 3, drawn as sgn_level4 with four stars.
    p.Go("click " + HEADER + "Button Level Prev");
    Assert.Equal(3, MyRoot.glb.m_Work.m_MazeLevel);
    Assert.Equal("sgn_level4", p.Sprite(HEADER + "Sprite (sgn_level)"));
    Assert.True(p.Shown("Panel Scene MazeSelect/Panel Level/Sprite (sgn_lvstar) 4"));
    Assert.False(p.Shown("Panel Scene MazeSelect/Panel Level/Sprite (sgn_lvstar) 5"));
    Assert.False(p.Shown(Play.CELL + "15"));
    Assert.True(p.Shown(Play.CELL + "20"));
    Assert.Equal(0, p.Get<UISprite>(Play.CELL + "39/dig0").color.a);
    // Next from index 3 wraps back to 0.
    p.Go("click " + HEADER + "Button Level Next");
    Assert.Equal(0, MyRoot.glb.m_Work.m_MazeLevel);
    Assert.Equal("sgn_level1", p.Sprite(HEADER + "Sprite (sgn_level)"));
    Assert.True(p.Shown(Play.CELL + "15"));
    // Two Prevs from 0 go to 3 and then to 2.
    p.Go("click " + HEADER + "Button Level Prev", "click " + HEADER + "Button Level Prev");
    Assert.Equal(2, MyRoot.glb.m_Work.m_MazeLevel);
    Assert.True(p.Shown(Play.CELL + "12"));
    Assert.False(p.Shown(Play.CELL + "13"));
    Assert.False(p.Shown("Panel Scene MazeSelect/Panel Level/Sprite (sgn_lvstar) 4"));
  }

  [Fact]
  public void APickedMazeShowsItsNumberBestTimeAndPicture() {
    Play p = new Play().ToMazeSelect();
    Play.Maze(1).m_Open = Play.Maze(1).m_Clear = true;
    // 3725.9 s is 1 h 2 min 5.9 s, drawn as 01:02:05, so the fraction is dropped.
    Play.Maze(1).m_Time = 3725.9f;
    p.Go("wait 0.1", "click " + Play.CELL + "01/Button", "wait 0.6");
    const string HEADER = "Panel Scene MazeConfirm/Panel Header/";
    Assert.True(p.Shown("Panel Scene MazeConfirm"));
    // Cell 01 is entry 1, shown as number 2 in a single digit: num_2 in dig1, with dig0 hidden.
    Assert.Equal("num_2", p.Sprite(HEADER + "Panel Maze Number/dig1"));
    Assert.False(p.Shown(HEADER + "Panel Maze Number/dig0"));
    Assert.Equal("01:02:05", p.Get<DrawTime>(HEADER + "Panel Time").m_TimeStr);
    // Picture names count from 1, so entry 1 uses mon002.
    Assert.Equal("res2D_ProblemQ/mon002", p.Get<UITexture>("Panel Scene MazeConfirm/Texture Q").mainTexture.name);
    p.Go("click Panel Scene MazeConfirm/Button Back", "wait 0.6", "click " + Play.CELL + "00/Button", "wait 0.6");
    // Entry 0, not cleared in this save, draws dashes.
    Assert.Equal("--:--:--", p.Get<DrawTime>(HEADER + "Panel Time").m_TimeStr);
    Assert.Equal("res2D_ProblemQ/mon001", p.Get<UITexture>("Panel Scene MazeConfirm/Texture Q").mainTexture.name);
  }

  [Fact]
  public void ConfirmLeadsThroughTheStartScreenToTheGameWithItsClockRunning() {
    Play p = new Play().ToMazeSelect();
    // Level Next moves to level index 1, so cell 00 is entry 40.
    p.Go("click Panel Scene MazeSelect/Panel Header/Button Level Next", "click " + Play.CELL + "00/Button", "wait 1");
    p.Go("click Panel Scene MazeConfirm/Button Start", "wait 0.6");
    Assert.True(p.Shown("Panel Scene GameStart"));
    // The start screen shows two stars for level index 1.
    Assert.True(p.Shown("Panel Scene GameStart/Panel Level/Sprite (sgn_lvstar) 2"));
    Assert.False(Play.Maze(40).m_New);
    p.Go("wait 2.1");
    Assert.True(p.Shown("Panel Scene GameMain"));
    // The header number counts within the level (entry 40 is number 1), while the picture name
    // counts across all levels (mon041).
    Assert.Equal("num_1", p.Sprite(Play.MAIN + "Panel Header/Panel Maze Number/dig1"));
    Assert.Equal("res2D_ProblemQ/mon041", p.Get<UITexture>(Play.MAIN + "Texture Q").mainTexture.name);
    // The clock reads zero when GameMain shows and 00:00:03 after a 3 s wait.
    Assert.Equal("00:00:00", p.Get<DrawTime>(Play.MAIN + "Panel Header/Panel Time").m_TimeStr);
    p.Go("wait 3");
    Assert.Equal("00:00:03", p.Get<DrawTime>(Play.MAIN + "Panel Header/Panel Time").m_TimeStr);
  }

  [Fact]
  public void HintYesShowsTheHintInTheSavesLanguageAndExitReturns() {
    Play p = new Play(SystemLanguage.Japanese).ToMazeSelect().ToGame(0);
    // Hint brings up a yes/no footer and the hint window; No closes them without marking the
    // answer as hinted.
    p.Go("click " + Play.MAIN + "Panel Footer Main/Button Hint");
    Assert.True(p.Shown("Panel Common/Sprite (wnd_hint_j)"));
    p.Go("click " + Play.MAIN + "Panel Footer HintYesNo/Button No");
    Assert.False(p.Shown("Panel Common/Sprite (wnd_hint_j)"));
    Assert.False(p.Get<SceneGameMain>("Panel Scene GameMain").m_AnswerWithHint);
    p.Go("click " + Play.MAIN + "Panel Footer Main/Button Hint", "click " + Play.MAIN + "Panel Footer HintYesNo/Button Yes");
    Assert.True(p.Shown("Panel Scene GameHint"));
    Assert.False(p.Shown(Play.MAIN + "Texture Q"));
    // The hint text follows the save's language, and it switches to English once m_Language is set
    // to LANG_EN.
    Assert.Equal("問題1のヒント", p.Get<UILabel>("Panel Scene GameHint/Label").text);
    Assert.True(p.Get<SceneGameMain>("Panel Scene GameMain").m_AnswerWithHint);
    p.Go("click Panel Scene GameHint/Button Back");
    Assert.False(p.Shown("Panel Scene GameHint"));
    Assert.True(p.Shown(Play.MAIN + "Texture Q"));
    Assert.True(p.Shown(Play.MAIN + "Panel Footer Main"));
    MyRoot.glb.m_BackupData.m_Language = MyRoot.Lang.LANG_EN;
    p.Go("click " + Play.MAIN + "Panel Footer Main/Button Hint", "click " + Play.MAIN + "Panel Footer HintYesNo/Button Yes");
    Assert.Equal("Hint for maze 1", p.Get<UILabel>("Panel Scene GameHint/Label").text);
    p.Go("click Panel Scene GameHint/Button Back");
    p.Answer(p.RightAnswer());
    // After a hint, even a right first answer gets sgn_maru3, where an unhinted first try gets
    // sgn_maru1.
    Assert.Equal("sgn_maru3", p.Sprite(Play.MAIN + "Panel JudgeEffect2/Sprite"));
  }

  [Fact]
  public void AWrongAnswerShowsTheCrossAndPlayGoesOn() {
    Play p = new Play().ToMazeSelect().ToGame(0);
    // One more than the right answer gives a wrong answer.
    p.Answer(p.RightAnswer() + 1);
    Assert.Equal("sgn_batu", p.Sprite(Play.MAIN + "Panel JudgeEffect2/Sprite"));
    Assert.True(p.Shown(Play.MAIN + "Panel Footer Main"));
    Assert.False(p.Shown(Play.MAIN + "Panel InputWindow"));
    Assert.False(Play.Maze(0).m_Clear);
    Assert.False(Play.Maze(1).m_Open);
    string before = p.Get<DrawTime>(Play.MAIN + "Panel Header/Panel Time").m_TimeStr;
    p.Go("wait 2");
    // The clock keeps running after a wrong answer.
    Assert.NotEqual(before, p.Get<DrawTime>(Play.MAIN + "Panel Header/Panel Time").m_TimeStr);
    p.Answer(p.RightAnswer());
    // A right answer after one wrong try gives sgn_maru2.
    Assert.Equal("sgn_maru2", p.Sprite(Play.MAIN + "Panel JudgeEffect2/Sprite"));
  }

  [Fact]
  public void TheRightAnswerOnTheFirstTryOpensTheNextMazeAndEndsOnTheExplanation() {
    Play p = new Play().ToMazeSelect().ToGame(0);
    // The 4 s wait plus Enter's 1.2 s wait make 5.2 s, the lower bound; the clicks add a little
    // more before OK.
    p.Go("wait 4");
    p.Answer(p.RightAnswer());
    Assert.Equal("sgn_maru1", p.Sprite(Play.MAIN + "Panel JudgeEffect2/Sprite"));
    Assert.True(Play.Maze(0).m_Clear);
    Assert.InRange(Play.Maze(0).m_Time, 5.2f, 6.5f);
    // Clearing entry 0 opens entry 1 and marks it new.
    Assert.True(Play.Maze(1).m_Open && Play.Maze(1).m_New);
    Assert.True(p.Shown("Panel Scene GameExplain"));
    Assert.False(p.Shown("Panel Scene GameMain"));
  }

  [Fact]
  public void TheExplanationClampsItsPagesAndOffersBackOnTheLastOnly() {
    Play p = new Play(SystemLanguage.Japanese).ToMazeSelect().ToGame(0);
    p.Answer(p.RightAnswer());
    const string EXPLAIN = "Panel Scene GameExplain/";
    Assert.Equal("答: 21 ㎝\n", p.Get<UILabel>(EXPLAIN + "LabelKotae").text);
    Assert.Equal("問題1の解説 1", p.Get<UILabel>(EXPLAIN + "LabelKaisetsu").text);
    Assert.Equal("res2D_ProblemA/monhelp001", p.Get<UITexture>(EXPLAIN + "Texture A").mainTexture.name);
    // The first page offers neither Left nor Back, and the back key leaves the explanation up.
    Assert.False(p.Shown(EXPLAIN + "Panel Footer/Button Left"));
    Assert.False(p.Shown(EXPLAIN + "Panel Footer/Button Back"));
    p.Go("back");
    Assert.True(p.Shown("Panel Scene GameExplain"));
    p.Go("click " + EXPLAIN + "Panel Footer/Button Right");
    Assert.Equal("問題1の解説 2", p.Get<UILabel>(EXPLAIN + "LabelKaisetsu").text);
    Assert.False(p.Shown(EXPLAIN + "Panel Footer/Button Right"));
    Assert.True(p.Shown(EXPLAIN + "Panel Footer/Button Back"));
    // Calling OnButtonNext directly on the last page stays on page 2: these pages are clamped,
    // unlike the About pages, which wrap.
    p.Get<SceneGameExplain>("Panel Scene GameExplain").OnButtonNext();
    p.Go("wait 0.02");
    Assert.Equal("問題1の解説 2", p.Get<UILabel>(EXPLAIN + "LabelKaisetsu").text);
    p.Go("click " + EXPLAIN + "Panel Footer/Button Left");
    Assert.Equal("問題1の解説 1", p.Get<UILabel>(EXPLAIN + "LabelKaisetsu").text);
    Assert.False(p.Shown(EXPLAIN + "Panel Footer/Button Back"));
    // Prev on the first page likewise stays put; then Right, and the back key, which works now
    // that Back is offered, lead to maze select.
    p.Get<SceneGameExplain>("Panel Scene GameExplain").OnButtonPrev();
    p.Go("wait 0.02", "click " + EXPLAIN + "Panel Footer/Button Right", "back");
    Assert.True(p.Shown("Panel Scene MazeSelect"));
    Assert.True(p.Shown(Play.CELL + "00/Sprite Check"));
    Assert.Equal("sgn_checkbox3", p.Sprite(Play.CELL + "01/Sprite Box"));
    p.Go("wait 2");
    // In the game, the back key opens the surrender footer.
    p.ToGame(1).Go("back");
    Assert.True(p.Shown(Play.MAIN + "Panel Footer Surrender"));
  }

  [Fact]
  public void NotesAreKeptThroughASurrenderAndGoInTheTrash() {
    Play p = new Play().ToMazeSelect().ToGame(0);
    p.Go("click " + Play.MAIN + "Panel Footer Main/Button Memo");
    // Memo3 with the value 42 makes a note of kind 3 that holds 42.
    p.Enter("Panel Footer Fusen/Button Memo3", 42);
    p.Go("wait 0.1");
    const string NOTE = Play.MAIN + "Panel FusenFolder/Fusenshi 00";
    Assert.Equal("fusen3", p.Sprite(NOTE + "/Sprite"));
    // The number is drawn in three digits, 0, 4 and 2, and the leading zero's dig0 is hidden.
    Assert.Equal(new[] { "fusen_num_0", "fusen_num_4", "fusen_num_2" }, new[] { 0, 1, 2 }.Select(i => p.Sprite(NOTE + "/FusenshiNumber/dig" + i)));
    Assert.False(p.Shown(NOTE + "/FusenshiNumber/dig0"));
    // After the drag and a surrender, the save holds the note as active with kind 3, value 42 and
    // position (-20, 80), which ToGame restores as the note's local position.
    p.Go("press " + NOTE, "drag " + NOTE + " 30 -20", "release " + NOTE, "wait 0.1");
    p.Go("click " + Play.MAIN + "Panel Footer Main/Button Exit", "click " + Play.MAIN + "Panel Footer Surrender/Button Yes", "wait 0.6");
    Assert.True(p.Shown("Panel Scene MazeSelect"));
    MyRoot.BACKUPDATA.MAZECONDITION.LABEL label = Play.Maze(0).m_Label[0];
    Assert.True(label.m_Active);
    Assert.Equal((3, 42, -20f, 80f), (label.m_Kind, label.m_Value, label.m_PosX, label.m_PosY));
    p.ToGame(0);
    Assert.Equal(new Vector3(-20, 80, 0), p.At(NOTE).transform.localPosition);
    Assert.Equal("fusen3", p.Sprite(NOTE + "/Sprite"));
    // A 0.5 s hold and a drag of (300, -400) turn the trash sprite to trash1, and releasing then
    // empties the note folder.
    p.Go("press " + NOTE, "wait 0.5", "drag " + NOTE + " 300 -400", "wait 0.1");
    Assert.Equal("trash1", p.Sprite(Play.MAIN + "Panel Footer Main/Sprite Trash"));
    p.Go("release " + NOTE, "wait 0.1");
    Assert.Equal(0, p.At(Play.MAIN + "Panel FusenFolder").transform.childCount);
    p.Go("click " + Play.MAIN + "Panel Footer Main/Button Exit", "click " + Play.MAIN + "Panel Footer Surrender/Button Yes", "wait 0.6");
    // The removed note is saved as inactive after the next surrender.
    Assert.False(Play.Maze(0).m_Label[0].m_Active);
  }

  [Fact]
  public void SurrenderByExitAndByTheBackKeyWithNoAndYes() {
    Play p = new Play().ToMazeSelect().ToGame(0);
    // The first game plays bgm_game1, and the next, after surrendering, plays bgm_game2.
    Assert.Equal("bgm_game1", Play.Music());
    const string SURRENDER = Play.MAIN + "Panel Footer Surrender";
    p.Go("click " + Play.MAIN + "Panel Footer Main/Button Exit");
    Assert.True(p.Shown(SURRENDER));
    Assert.False(p.Shown(Play.MAIN + "Panel Footer Main"));
    p.Go("click " + SURRENDER + "/Button No", "wait 0.6");
    Assert.False(p.Shown(SURRENDER));
    Assert.True(p.Shown(Play.MAIN + "Panel Footer Main"));
    // The back key toggles the surrender footer: the first press opens it and the second closes
    // it.
    p.Go("back");
    Assert.True(p.Shown(SURRENDER));
    p.Go("back");
    Assert.False(p.Shown(SURRENDER));
    Assert.True(p.Shown(Play.MAIN + "Panel Footer Main"));
    p.Go("wait 0.1", "back", "click " + SURRENDER + "/Button Yes", "wait 0.6");
    Assert.True(p.Shown("Panel Scene MazeSelect"));
    // Surrendering leaves the maze uncleared.
    Assert.False(Play.Maze(0).m_Clear);
    p.ToGame(0);
    Assert.Equal("bgm_game2", Play.Music());
    p.Go("click " + Play.MAIN + "Panel Footer Main/Button Exit", "click " + SURRENDER + "/Button Yes", "wait 0.6");
    Assert.True(p.Shown("Panel Scene MazeSelect"));
  }

  [Fact]
  public void ASecondStartKeepsAllProgress() {
    Play p = new Play(SystemLanguage.Japanese).ToMazeSelect().ToGame(0);
    p.Answer(p.RightAnswer());
    float time = Play.Maze(0).m_Time;
    // Again reopens the same folder, so the start count, the language, the clear, the time and the
    // open flag all come from the save, and the cleared entry is no longer new.
    p = p.Again();
    Assert.Equal(2, MyRoot.glb.m_BackupData.m_TotalStartCount);
    Assert.Equal(MyRoot.Lang.LANG_JP, MyRoot.glb.m_BackupData.m_Language);
    Assert.True(Play.Maze(0).m_Clear && !Play.Maze(0).m_New);
    Assert.Equal(time, Play.Maze(0).m_Time);
    Assert.True(Play.Maze(1).m_Open && Play.Maze(1).m_New);
    p.ToMazeSelect();
    Assert.True(p.Shown(Play.CELL + "00/Sprite Check"));
    // Past the cleared entry, only entry 1's button shows, and entry 2 stays closed.
    Assert.True(p.Shown(Play.CELL + "01/Button"));
    Assert.False(p.Shown(Play.CELL + "02/Button"));
  }
}
