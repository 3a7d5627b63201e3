/*
 * Builds the whole UI tree in code and returns its root, "UI Root (2D)", which carries MyRoot,
 * ReadText and the music AudioSource. Under "Camera/Anchor/Panel All" it puts a common panel and
 * one panel per scene, filled with sprites, labels, textures and collider buttons. A button is
 * wired in one of two ways: Message makes a click send a named method, with the button, to a scene
 * panel, while SceneChange adds MyButtonSceneChange. Host, MyRoot.ChangeScene and
 * GLOBAL.SetupLevelIcon all find nodes by these names, so a renamed node breaks their lookups.
 * Build also makes the sticky-note prefab and registers it with Resources.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds the game's scene and its note prefab in code, as Unity would load them from the scene
/// file (the tree of ../shared/SCENE.md). The pictures and sounds are names only.
/// </summary>
public static class SceneBuilder {
  /// <summary>
  /// Build copies this into MyRoot.m_InterstitialAdUnitId, which MyRoot.Update uses when
  /// m_InterstitialAdReq is 1.
  /// </summary>
  public const string INTERSTITIAL_AD_UNIT_ID = "example-interstitial";

  public static GameObject Build() {
    GameObject root = new GameObject("UI Root (2D)");
    // UIRoot defaults to 720; the scene is laid out for a height of 960.
    root.AddComponent<UIRoot>().manualHeight = 960;
    root.AddComponent<AudioSource>();
    MyRoot myRoot = root.AddComponent<MyRoot>();
    // GLOBAL.BgmPlay indexes this array by number, and GameBgmPlayOrChange cycles through 0, 1 and
    // 2, so the three game tunes must stay first; index 3 is maze select and 4 is title.
    myRoot.m_BgmClip = new AudioClip[] { Clip("bgm_game1"), Clip("bgm_game2"), Clip("bgm_game3"), Clip("bgm_maze_select"), Clip("bgm_title") };
    myRoot.m_InterstitialAdUnitId = INTERSTITIAL_AD_UNIT_ID;
    // The puzzle table is read from Resources/problem.csv beside the executable; if the file is
    // missing, this throws and Build fails.
    root.AddComponent<ReadText>().textAsset = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "problem.csv")));
    GameObject camera = Add(root, "Camera");
    camera.AddComponent<Camera>();
    // The scene panels' names must match MyRoot.SCENE_PANEL. "Panel Scene GameHint" is not in that
    // list, so ChangeScene never shows or hides it.
    GameObject all = Add(Add(camera, "Anchor"), "Panel All");

    GameObject common = Add(all, "Panel Common");
    GameObject logo = Add(all, "Panel Scene Logo");
    GameObject title = Add(all, "Panel Scene Title");
    GameObject about = Add(all, "Panel Scene AboutThisGame");
    GameObject select = Add(all, "Panel Scene MazeSelect");
    GameObject confirm = Add(all, "Panel Scene MazeConfirm");
    GameObject start = Add(all, "Panel Scene GameStart");
    GameObject main = Add(all, "Panel Scene GameMain");
    GameObject hint = Add(all, "Panel Scene GameHint");
    GameObject explain = Add(all, "Panel Scene GameExplain");

    // Message returns the button, so the sprite goes onto the same object. The button starts
    // inactive, so Host's Touchable reports nothing there until some code activates it.
    GameObject window = Message(Button(common, "Button wnd_open_j"), logo, "OnButtonWindowTouch");
    window.AddComponent<UISprite>().spriteName = "wnd_open_j";
    window.SetActive(false);
    Sprite(common, "Sprite (wnd_hint_j)", "wnd_hint_j").SetActive(false);

    SceneLogo sceneLogo = logo.AddComponent<SceneLogo>();
    sceneLogo.m_PhaseReset = true;
    sceneLogo.m_WaitTime = 2;
    sceneLogo.audioClip = Clip("se_logo");
    Sprite(logo, "Sprite (logo)", "logo");

    title.AddComponent<SceneTitle>();
    Sprite(title, "Sprite (title)", "title");
    // This button changes scene through MyButtonSceneChange rather than sending a message.
    SceneChange(Button(title, "Button Start"), MyRoot.Scene.SCENE_MAZE_SELECT);
    Message(Button(title, "Button Help"), title, "onButtonHelp");

    about.AddComponent<SceneAboutThisGame>();
    Label(about, "Input1_j", "このゲームについて 1");
    Label(about, "Input2_j", "このゲームについて 2");
    Label(about, "Input1_e", "About this game 1");
    Label(about, "Input2_e", "About this game 2");
    Message(Button(about, "Button Next"), about, "OnButtonNext");
    Message(Button(about, "Button Prev"), about, "OnButtonPrev");
    SceneChange(Button(about, "Button Back"), MyRoot.Scene.SCENE_TITLE);

    select.AddComponent<SceneMazeSelect>();
    GameObject header = Add(select, "Panel Header");
    header.AddComponent<PanelAdjuster>().level = PanelAdjuster.LEVEL.HEAD;
    GameObject prev = Button(header, "Button Level Prev");
    // Both level buttons send the same onButtonChangeLevel to the select panel; only m_Number, -1
    // or 1, differs between them.
    prev.AddComponent<MyButtonMazeLevelSelect>().m_Number = -1;
    Message(prev, select, "onButtonChangeLevel");
    GameObject next = Button(header, "Button Level Next");
    next.AddComponent<MyButtonMazeLevelSelect>().m_Number = 1;
    Message(next, select, "onButtonChangeLevel");
    // GLOBAL.SetupLevelIcon finds this exact path and sets its sprite to "sgn_level" plus the
    // level.
    Sprite(header, "Sprite (sgn_level)", "sgn_level1");
    SceneChange(Button(header, "Button Back"), MyRoot.Scene.SCENE_TITLE);
    Level(select);
    GameObject block = Add(select, "Panel CheckBox Block");
    block.AddComponent<DrawCheckBoxBlock>();
    // There are 40 cells, as many as MAZE_CNT gives each level. "D2" names them "Panel CheckBox
    // 00" to "Panel CheckBox 39".
    for (int i = 0; i < 40; i++) {
      GameObject cell = Add(block, "Panel CheckBox " + i.ToString("D2"));
      cell.AddComponent<DrawCheckBox>().m_Number = i;
      cell.AddComponent<AppearAnim>();
      cell.AddComponent<UIPanel>();
      GameObject button = Button(cell, "Button");
      button.AddComponent<MyButtonMazeNumberSelect>().m_Number = i;
      button.AddComponent<UIButtonScale>();
      Sprite(button, "Background", "sgn_cell");
      // The two digit sprites show the 1-based number i + 1. For i = 9, 10 / 10 gives num_1 and 10
      // % 10 gives num_0, so "10"; for i = 0 they are num_0 and num_1.
      Sprite(cell, "dig0", "num_" + (i + 1) / 10);
      Sprite(cell, "dig1", "num_" + (i + 1) % 10);
      Sprite(cell, "Sprite Box", "sgn_checkbox1");
      Sprite(cell, "Sprite Check", "sgn_check");
      Sprite(cell, "Sprite Fill", "sgn_fill");
    }

    GameObject confirmHeader = Add(confirm, "Panel Header");
    Number(confirmHeader);
    Clock(confirmHeader);
    // No texture is set here, so Host.Show prints "texture none" until one is assigned.
    Add(confirm, "Texture Q").AddComponent<UITexture>();
    GameObject decide = Button(confirm, "Button Start");
    decide.AddComponent<MyButtonMazeDecided>();
    // The Start button carries both MyButtonMazeDecided and a scene change to GameStart.
    SceneChange(decide, MyRoot.Scene.SCENE_GAME_START);
    SceneChange(Button(confirm, "Button Back"), MyRoot.Scene.SCENE_MAZE_SELECT);

    SceneGameStart sceneStart = start.AddComponent<SceneGameStart>();
    sceneStart.m_WaitTime = 2;
    sceneStart.audioClip = Clip("se_start");
    Level(start);
    Number(Add(start, "Panel Header"));

    SceneGameMain game = main.AddComponent<SceneGameMain>();
    game.audioClip_Correct = Clip("se_correct");
    game.audioClip_Incorrect = Clip("se_incorrect");
    game.audioClip_Surrender = Clip("se_surrender");
    game.audioClip_Jingle = Clip("se_jingle");
    game.audioClip_LightCorrect = Clip("se_light_correct");
    game.audioClip_LightIncorrect = Clip("se_light_incorrect");
    GameObject mainHeader = Add(main, "Panel Header");
    mainHeader.AddComponent<PanelAdjuster>().level = PanelAdjuster.LEVEL.HEAD;
    Number(mainHeader);
    Clock(mainHeader);
    Add(main, "Texture Q").AddComponent<UITexture>();
    Add(main, "Panel FusenFolder");
    GameObject footer = Add(main, "Panel Footer Main");
    footer.AddComponent<PanelAdjuster>().level = PanelAdjuster.LEVEL.FOOT;
    foreach (string b in new string[] { "Hint", "Answer", "Memo", "Exit" }) {
      // This makes Button Hint, Answer, Memo and Exit, each sending "OnButton" plus its word to
      // the GameMain panel.
      Message(Button(footer, "Button " + b), main, "OnButton" + b);
    }
    // Near the bottom right, where a note clamped to the play area can still reach it.
    GameObject trash = Sprite(footer, "Sprite Trash", "trash0");
    trash.transform.localPosition = new Vector3(250, 220);
    trash.transform.localScale = new Vector3(80, 80, 1);
    // These are the seven animation frames, trash0 to trash6.
    trash.AddComponent<FrameAnim>().m_AnimArray = new string[] { "trash0", "trash1", "trash2", "trash3", "trash4", "trash5", "trash6" };
    DDTrash ddTrash = trash.AddComponent<DDTrash>();
    ddTrash.audioClipOpen = Clip("se_trash_open");
    ddTrash.audioClipClose = Clip("se_trash_close");
    ddTrash.audioClipEnter = Clip("se_trash_enter");
    ddTrash.audioClipLabelHold = Clip("se_label_hold");
    ddTrash.audioClipLabelRelease = Clip("se_label_release");
    // The trash's collider is enabled like any other, so Host.Show lists the trash as a [button]
    // and Touchable lets Host touch it.
    trash.AddComponent<BoxCollider>().isTrigger = true;
    GameObject memo = Add(main, "Panel Footer Fusen");
    for (int n = 1; n <= 4; n++) {
      Message(Button(memo, "Button Memo" + n), main, "OnButtonMemo" + n);
    }
    Message(Button(memo, "Button Cancel"), main, "OnButtonMemoAbort");
    GameObject keys = Add(main, "Panel Footer NumKey");
    for (int n = 0; n < 10; n++) {
      // All ten keys send the same OnButtonNumKey with their GameObject; only the object's name,
      // "Button Num0" to "Button Num9", differs.
      GameObject key = Message(Button(keys, "Button Num" + n), main, "OnButtonNumKey");
      key.AddComponent<AppearAnim>();
      Sprite(key, "Background", "key" + n);
    }
    GameObject surrender = Add(main, "Panel Footer Surrender");
    Message(Button(surrender, "Button Yes"), main, "OnButtonExitReally");
    Message(Button(surrender, "Button No"), main, "OnButtonExitAbort");
    GameObject hintYesNo = Add(main, "Panel Footer HintYesNo");
    Message(Button(hintYesNo, "Button Yes"), main, "OnButtonHint_cont");
    Message(Button(hintYesNo, "Button No"), main, "OnButtonHint_cancel");
    // The hint yes/no footer starts hidden, unlike the other footers.
    hintYesNo.SetActive(false);
    GameObject input = Add(main, "Panel InputWindow");
    input.AddComponent<UIPanel>();
    input.AddComponent<AppearAnim>();
    for (int n = 0; n < 3; n++) {
      // All three answer digits start as the same sprite.
      Sprite(input, "dig" + n, "type_num_x0_y0");
    }
    Sprite(input, "Sprite (fusen)", "fusen1");
    Sprite(input, "Sprite (sgn_answer_e)", "sgn_answer_e");
    Sprite(input, "Sprite (sgn_answer_j)", "sgn_answer_j");
    // Background goes under the button that Message returns, so the button and its picture stay
    // together.
    Sprite(Message(Button(input, "Button Cancel"), main, "OnButtonAnswerCancel"), "Background", "btn_cancel");
    Sprite(Message(Button(input, "Button OK"), main, "OnButtonAnswerOK"), "Background", "btn_ok");
    for (int n = 0; n < 3; n++) {
      GameObject effect = Add(main, "Panel JudgeEffect" + n);
      effect.AddComponent<Animation>();
      Sprite(effect, "Sprite", "sgn_lamp0");
    }

    Add(hint, "Texture A").AddComponent<UITexture>();
    Add(hint, "Label").AddComponent<UILabel>();
    // The hint's Back button reports to the GameMain panel, because the hint panel has no scene
    // component of its own.
    Message(Button(hint, "Button Back"), main, "OnButtonHintExit");
    hint.SetActive(false);

    explain.AddComponent<SceneGameExplain>();
    Add(explain, "Texture A").AddComponent<UITexture>();
    Add(explain, "LabelKotae").AddComponent<UILabel>();
    Add(explain, "LabelKaisetsu").AddComponent<UILabel>();
    GameObject explainFooter = Add(explain, "Panel Footer");
    Message(Button(explainFooter, "Button Right"), explain, "OnButtonNext");
    Message(Button(explainFooter, "Button Left"), explain, "OnButtonPrev");
    SceneChange(Button(explainFooter, "Button Back"), MyRoot.Scene.SCENE_MAZE_SELECT);

    // The note is made without a parent, so it stands outside the scene tree. Register then marks
    // it as an asset, which Camera.main skips.
    GameObject note = new GameObject("Panel FusenLabel");
    note.AddComponent<DDLabel>();
    note.AddComponent<BoxCollider>();
    note.AddComponent<Rigidbody>();
    // UIDragObject moves the note itself by each drag delta, which is how Host's drag command
    // moves it.
    note.AddComponent<UIDragObject>().target = note.transform;
    GameObject noteNumber = Add(note, "FusenshiNumber");
    DrawNumber drawNumber = noteNumber.AddComponent<DrawNumber>();
    drawNumber.column = 3;
    drawNumber.spriteName = "fusen_num_#";
    // The column count of 3 matches the three dig children.
    for (int n = 0; n < 3; n++) {
      Sprite(noteNumber, "dig" + n, "fusen_num_0");
    }
    Sprite(note, "Sprite", "fusen1");
    // After this, Resources.Load with this path returns the note object.
    Resources.Register("resPrefab/Panel FusenLabel", note);
    return root;
  }

  static AudioClip Clip(string name) {
    // A clip carries only its name, which NGUITools.PlaySound and AudioSource.Play log.
    return new AudioClip { name = name };
  }

  static GameObject Add(GameObject parent, string name) {
    GameObject go = new GameObject(name);
    go.transform.parent = parent.transform;
    return go;
  }

  static GameObject Sprite(GameObject parent, string name, string spriteName) {
    GameObject go = Add(parent, name);
    go.AddComponent<UISprite>().spriteName = spriteName;
    return go;
  }

  static void Label(GameObject parent, string name, string text) {
    Add(parent, name).AddComponent<UILabel>().text = text;
  }

  static GameObject Button(GameObject parent, string name) {
    GameObject go = Add(parent, name);
    // Collider.enabled starts true, so every button is at once touchable by Host and shown as
    // [button].
    go.AddComponent<BoxCollider>();
    return go;
  }

  // NGUI's button message: a click sends functionName, with the button, to target.
  static GameObject Message(GameObject button, GameObject target, string functionName) {
    UIButtonMessage message = button.AddComponent<UIButtonMessage>();
    message.target = target;
    message.functionName = functionName;
    return button;
  }

  static void SceneChange(GameObject button, MyRoot.Scene scene) {
    // This returns nothing, so unlike Message it cannot be chained.
    button.AddComponent<MyButtonSceneChange>().m_Scene = scene;
  }

  static void Level(GameObject parent) {
    GameObject level = Add(parent, "Panel Level");
    level.AddComponent<DrawLevel>();
    // The five star sprites are named "Sprite (sgn_lvstar) 1" to "Sprite (sgn_lvstar) 5".
    for (int n = 1; n <= 5; n++) {
      Sprite(level, "Sprite (sgn_lvstar) " + n, "sgn_lvstar");
    }
  }

  static void Number(GameObject header) {
    GameObject go = Add(header, "Panel Maze Number");
    DrawNumber number = go.AddComponent<DrawNumber>();
    // column is 2 and two dig children are made below; these two counts agree.
    number.column = 2;
    number.spriteName = "num_#";
    for (int n = 0; n < 2; n++) {
      Sprite(go, "dig" + n, "num_0");
    }
  }

  static void Clock(GameObject header) {
    GameObject go = Add(header, "Panel Time");
    DrawTime time = go.AddComponent<DrawTime>();
    // column is 8 and eight dig children are made below; these two counts agree.
    time.column = 8;
    time.m_Format = DrawTime.FORMAT.HH_MM_SS;
    time.spriteName = "time_#";
    for (int n = 0; n < 8; n++) {
      Sprite(go, "dig" + n, "time_0");
    }
  }
}
