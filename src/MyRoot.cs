using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Starts the game: holds the saved data and the work record in glb, switches the scene panels,
/// plays the music and asks for the interstitial advert.
/// </summary>
public class MyRoot : MonoBehaviour {
  public enum Scene {
    SCENE_LOGO,
    SCENE_TITLE,
    SCENE_ABOUT_THIS_GAME,
    SCENE_MAZE_SELECT,
    SCENE_MAZE_CONFIRM,
    SCENE_GAME_START,
    SCENE_GAME_MAIN,
    SCENE_GAME_EXPLAIN,
  }
  // The panel of each scene, in the order of Scene.
  static readonly string[] SCENE_PANEL = {
    "Panel Scene Logo",
    "Panel Scene Title",
    "Panel Scene AboutThisGame",
    "Panel Scene MazeSelect",
    "Panel Scene MazeConfirm",
    "Panel Scene GameStart",
    "Panel Scene GameMain",
    "Panel Scene GameExplain",
  };
  public enum Lang {
    LANG_JP,
    LANG_EN,
  }
  // Mazes in each of the four levels.
  static readonly int[] MAZE_CNT = { 40, 40, 40, 40 };
  const int LABEL_MAX = 10;

  // The separate edition; this build is the free one.
  public static readonly bool isKuroVerson = false;

  public class BACKUPDATA {
    public class MAZECONDITION {
      public class LABEL {
        public bool m_Active;
        public float m_PosX;
        public float m_PosY;
        public int m_Kind;
        public int m_Value;
      }
      public bool m_Open;
      public bool m_New;
      public bool m_Clear;
      public float m_Time;
      public LABEL[] m_Label;
    }
    public MAZECONDITION[] m_MazeCondition;
    public Lang m_Language;
    public int m_TotalStartCount;
  }

  public class WORK {
    public int m_MazeLevel;
    public int m_MazeNumber;
    public int m_MazeNumberThrough;
    public bool m_MazeTimeInvalid;
    public float m_MazeTimeSecond;
  }

  public class GLOBAL {
    public WORK m_Work = new WORK();
    public BACKUPDATA m_BackupData;
    public MyRoot com_MyRoot;
    public ReadText com_ReadText;
    public int m_BackButtonPrv;
    public int m_BackButtonNow;
    public int m_GameCond_ActiveExplainExit;
    int m_GameBgmNo;

    public void BgmPlay(int no, bool loop) {
      AudioSource src = com_MyRoot.m_AudioSource;
      if (src.isPlaying && src.clip == com_MyRoot.m_BgmClip[no]) {
        return;
      }
      src.clip = com_MyRoot.m_BgmClip[no];
      src.loop = loop;
      src.Play();
    }

    public void BgmStop() {
      com_MyRoot.m_AudioSource.Stop();
    }

    // The game tunes 0, 1 and 2 take turns, the next one at each call.
    public void GameBgmPlayOrChange() {
      BgmPlay(m_GameBgmNo, true);
      m_GameBgmNo = (m_GameBgmNo + 1) % 3;
    }

    public void SetupLevelIcon(int level) {
      Transform icon = com_MyRoot.transform.Find("Camera/Anchor/Panel All/Panel Scene MazeSelect/Panel Header/Sprite (sgn_level)");
      ((UISprite)icon.GetComponent(typeof(UISprite))).spriteName = "sgn_level" + level;
    }

    // Opens the next maze of the same level, marked new, unless it was open already.
    public void CheckNewProblemByNext() {
      if (m_Work.m_MazeNumber + 1 >= GetMazeCnt(m_Work.m_MazeLevel)) {
        return;
      }
      BACKUPDATA.MAZECONDITION next = m_BackupData.m_MazeCondition[GetMazeTop(m_Work.m_MazeLevel) + m_Work.m_MazeNumber + 1];
      if (!next.m_Open) {
        next.m_Open = true;
        next.m_New = true;
      }
    }
  }
  public static GLOBAL glb;

  public AudioClip[] m_BgmClip;
  public string m_InterstitialAdUnitId;
  public int m_InterstitialAdReq;
  public int m_InterstitialAdStatus;
  public bool m_ExistNewProblem;
  AudioSource m_AudioSource;

  public static int GetMazeTop(int level) {
    int top = 0;
    for (int i = 0; i < level; i++) {
      top += GetMazeCnt(i);
    }
    return top;
  }

  public static int GetMazeCnt(int level) {
    return MAZE_CNT[level];
  }

  string BackupPath() {
    return Path.Combine(Application.persistentDataPath, "backup.xml");
  }

  void Awake() {
    glb = new GLOBAL();
    glb.com_MyRoot = this;
    glb.com_ReadText = (ReadText)GetComponent(typeof(ReadText));
    m_AudioSource = (AudioSource)GetComponent(typeof(AudioSource));
    if (File.Exists(BackupPath())) {
      using (FileStream fs = File.OpenRead(BackupPath())) {
        glb.m_BackupData = (BACKUPDATA)new XmlSerializer(typeof(BACKUPDATA)).Deserialize(fs);
      }
    }
    else {
      // A new save: maze 0 of each level is open and new.
      BACKUPDATA data = new BACKUPDATA();
      data.m_MazeCondition = new BACKUPDATA.MAZECONDITION[GetMazeTop(MAZE_CNT.Length)];
      for (int i = 0; i < data.m_MazeCondition.Length; i++) {
        data.m_MazeCondition[i] = new BACKUPDATA.MAZECONDITION();
        data.m_MazeCondition[i].m_Label = new BACKUPDATA.MAZECONDITION.LABEL[LABEL_MAX];
        for (int j = 0; j < LABEL_MAX; j++) {
          data.m_MazeCondition[i].m_Label[j] = new BACKUPDATA.MAZECONDITION.LABEL();
        }
      }
      for (int level = 0; level < MAZE_CNT.Length; level++) {
        data.m_MazeCondition[GetMazeTop(level)].m_Open = true;
        data.m_MazeCondition[GetMazeTop(level)].m_New = true;
      }
      data.m_Language = (Application.systemLanguage == SystemLanguage.Japanese) ? Lang.LANG_JP : Lang.LANG_EN;
      glb.m_BackupData = data;
    }
    glb.m_BackupData.m_TotalStartCount++;
    save(false);
  }

  void Start() {
    m_ExistNewProblem = Array.Exists(glb.m_BackupData.m_MazeCondition, c => c.m_Open && c.m_New);
    ChangeScene(Scene.SCENE_LOGO);
  }

  void Update() {
    glb.m_BackButtonPrv = glb.m_BackButtonNow;
    // The escape key is Android's back key.
    glb.m_BackButtonNow = Input.GetKey(KeyCode.Escape) ? 1 : 0;
    // On the explanation's last page the back key leaves as its Back button does.
    if (glb.m_BackButtonPrv == 0 && glb.m_BackButtonNow == 1 && glb.m_GameCond_ActiveExplainExit == 1
        && transform.Find("Camera/Anchor/Panel All/" + SCENE_PANEL[(int)Scene.SCENE_GAME_EXPLAIN]).gameObject.activeSelf) {
      ChangeScene(Scene.SCENE_MAZE_SELECT);
    }
    if (m_InterstitialAdReq == 1) {
      m_InterstitialAdReq = 0;
      IGoogleMobileAdsInterstitialClient client = new InterstitialClient();
      client.CreateInterstitialAd(m_InterstitialAdUnitId);
      client.LoadAd(new AdRequest());
      if (client.IsLoaded()) {
        client.ShowInterstitial();
      }
      m_InterstitialAdStatus = 1;
    }
  }

  /// <summary>
  /// Closes and hides the open scene's panel, shows and opens the new one, then saves: the free
  /// build has no other save point.
  /// </summary>
  public void ChangeScene(Scene scene) {
    Transform all = transform.Find("Camera/Anchor/Panel All");
    for (int i = 0; i < SCENE_PANEL.Length; i++) {
      GameObject go = all.Find(SCENE_PANEL[i]).gameObject;
      if (i != (int)scene && go.activeSelf) {
        go.SendMessage("SceneClose");
        go.SetActive(false);
      }
    }
    GameObject next = all.Find(SCENE_PANEL[(int)scene]).gameObject;
    next.SetActive(true);
    next.SendMessage("SceneOpen");
    save(false);
  }

  public void save(bool immediate) {
    using (FileStream fs = File.Create(BackupPath())) {
      new XmlSerializer(typeof(BACKUPDATA)).Serialize(fs, glb.m_BackupData);
    }
  }
}
