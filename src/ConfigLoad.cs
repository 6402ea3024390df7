/*
 * Loads the game's JSON configuration from Resources into static GameData fields and keeps player
 * progress in PlayerPrefs. GameData is a shared static store read by the ball and background
 * scripts; each plain class below it holds one parsed config row. InitConfig must run before
 * anything reads those lists. It builds the config lists, then ReaderGameData restores or seeds
 * saved values, then ReSetRoleData unlocks level-gated balls and themes. WriteGameData and
 * WriteRoleGameData save changed state back under prefixed keys.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SimpleJson;

/// <summary>
/// All members are static, so every script shares one copy and the values last for the whole
/// session unless reassigned.
/// </summary>
public class GameData : MonoBehaviour
{
    /// <summary>
    /// Set to true only in the first-run branch of ReaderGameData.
    /// </summary>
    public static bool IsFrist = false;
    /// <summary>
    /// Kept as ints rather than bools so they can be written with PlayerPrefs.SetInt; a first run
    /// sets both to 1.
    /// </summary>
    public static int IsOpenMusic = 1;
    public static int IsOpenVibrate = 1;
    public static bool NewGift = false;
    #region 语言
    public static int Language    = 0; //1中文 2英文  3德文  4法文   5西班牙语  6意大利语  7繁体    8俄罗斯  9日本语  10韩语语  11印度
    public static List<SpecialItem> SpecialItem_List = new List<SpecialItem>();
    public static List<LanguageType> Language_List = new List<LanguageType>();
    #endregion

    #region 当前球的位置
    /// <summary>
    /// Chooses the ball sprite in Ball.SwitchBall and is saved under the Ball key.
    /// </summary>
    public static int BallNum = 0;
    #endregion

    #region 当前背景主题装扮
    /// <summary>
    /// BGManager.SwitchTheme hides the theme when this is 0. A first run sets it to 1, so the field
    /// default of 0 holds only until ReaderGameData runs.
    /// </summary>
    public static int ThemeNum = 0;
    #endregion

    #region 游戏风格与玩法
    /// <summary>
    /// InitBasic adds to these two lists rather than replacing them, unlike the other loaders,
    /// which assign a fresh list.
    /// </summary>
    public static List<Spacing> Spacing_X_List = new List<Spacing>();
    public static List<Spacing> Spacing_Y_List = new List<Spacing>();
    public static float TocuhAngle;
    public static Vector3 TouchVector;
    /// <summary>
    /// Scales the spin torque that Ball.Shoot applies.
    /// </summary>
    public static float TouchPower;
    public static int GameArtStyle = 1; //游戏风格ID
    #endregion

    #region 当前等级信息
    /// <summary>
    /// Indexed by Level in BGManager.SwitcBG, so Level has to stay below this list's count.
    /// </summary>
    public static List<LevelClass> Level_List = new List<LevelClass>();
    #endregion

    #region 模式类型
    /// <summary>
    /// Role flags are saved and restored by list position, using keys Ball_IsOpne&lt;i&gt; and
    /// Theme_IsOpne&lt;i&gt;.
    /// </summary>
    public static List<Role> BallRoleList  = new List<Role>();
    public static List<Role> ThemeRoleList = new List<Role>();
    #endregion 

    #region 完美，弹网, 进球 得分 
    /// <summary>
    /// Ball clears this to 0 on a rim hit; Ball.Dunk reads it to pick the fire effect.
    /// </summary>
    public static int Perfect;
    /// <summary>
    /// Ball sets this to 1 whenever it touches a wall.
    /// </summary>
    public static int Bounce;
    public static int GameRound;//当前游戏局数    每打败一局加2分
    public static int AllSpecial;//最佳记录出现Special次数
    public static int AllPerfect;//最佳记录出现完美次数
    public static int AllBounce; //最佳记录触网次数
    public static int MaxPerfect;//连续多少球打网最多（连续打网）
    public static int BasketNetNum;//进球次数
    public static int Score = 0;
    /// <summary>
    /// Persisted by WriteGameData; Score is not saved.
    /// </summary>
    public static int HighScore;
    #endregion

    #region 打中区域  砸网类型
    public static string BasketType;

    /// <summary>
    /// Filled from BasicConfig; if that array has several elements, the last one's values remain.
    /// </summary>
    public static float BasicRate = 0;
    public static float SpecialRate = 0;
    public static float AddRate = 0;
    public static float Perfect_Add_Rate = 0;
    public static float Gold_Rate = 0;

    /// <summary>
    /// A float so it can be saved with SetFloat; Ball adds 1 per coin collected.
    /// </summary>
    public static float GoldNum;

    #endregion

    /// <summary>
    /// Zero-based; role unlocking compares ConditionNum with Level + 1, so level 0 matches a
    /// condition of 1.
    /// </summary>
    public static int Level      = 0;
    /// <summary>
    /// Set to 1 by the ball's HighBasket trigger and reset to 0 by Shoot.
    /// </summary>
    public static int HighBasket = 0;
}

#region 游戏基本信息

/// <summary>
/// One weighted entry from the Spacing_X or Spacing_Y object in BasicConfig; InitBasic fills Level,
/// Score and weight.
/// </summary>
public class Spacing
{
    public int ID;
    public int Level;
    public int Score;
    public float weight;
}

#endregion

#region 道具信息
public class SpecialItem // 道具的信息
{
    public int Times = 0;
    /// <summary>
    /// The N of the config key TypeN, so IDs start at 1 and follow key order.
    /// </summary>
    public int ID;
    public string TypeName;
    public int Level;
    public int Score;
    public float weight;
    /// <summary>
    /// Holds only points whose weight was above 0 in the config.
    /// </summary>
    public List<PointText> Point_X_List = new List<PointText>();
    public List<PointText> Point_Y_List = new List<PointText>();
}

/// <summary>
/// A candidate coordinate together with its weight.
/// </summary>
public class PointText
{
    public float PointNum;
    public float weight;
}
#endregion

#region 语言
/// <summary>
/// One row per language from config/Languge, with one string per on-screen label.
/// </summary>
public class LanguageType
{
    public string LANGUGE;
    public string PAUSED;
    public string MAINMENU;
    public string RESUME;
    public string SETTINGS;
    public string SOUNDS;
    public string VIBRATION;
    public string ON;
    public string OFF;
  
    public string NEWBEST;       //新纪录
    public string BESTSCORE;     //最佳纪录

    public string DRAGIT;

    public string TrickShots;  //游戏模式

    public string OK;
    public string Continue;

    public string NoNow;

   
    public string LEVEL;
    public string TIMES;
    public string DUNK;
    public string PERFECT;
    public string BOUNCE;
    public string BEST;
}
#endregion

#region 游戏等级

/// <summary>
/// One row of config/Level; Pic_ID comes from the BG_Pic key and indexes BGManager.BG_Pic_List.
/// </summary>
public class LevelClass
{
    public int Level;
    public float NextLevelPoint;
    public int Pic_ID;
}

#endregion

#region Role
/// <summary>
/// A selectable ball or theme. Only the Level condition is acted on by the loaders and by
/// ReSetRoleData.
/// </summary>
public class Role
{
    public int ID;
    public int IsOpne; //判断是否解锁 0未解锁   1已解锁
    public string Years;
    public string Name;
    public string Condition; //条件
    /// <summary>
    /// Compared with Level + 1, so a value of 3 unlocks once Level reaches 2.
    /// </summary>
    public float ConditionNum; //条件数据
}
#endregion

public class ConfigLoad : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the static loaders and savers below do not use it.
    /// </summary>
    public static ConfigLoad _Ins;

    /// <summary>
    /// Prepended to every progress key, so HighScore is stored as this prefix plus HighScore. The
    /// File marker key is written without it and stores the prefix itself.
    /// </summary>
    private static string Identification = "Google_SmashPixel_";



    // Use this for initialization
    void Awake()
    {
        _Ins = this;
    }

    void Start () {
		
	}
    void Update()
    {
        
    }

    /// <summary>
    /// Order matters. Role lists must exist before ReaderGameData, because its per-role loops run
    /// over their counts. ReSetRoleData must come last, so that level unlocks are applied on top of
    /// the stored flags.
    /// </summary>
    public static void InitConfig()
    {
        InitBasic();
        InitSpecialItem();
        InitLanguge();
        InitLevel();
        InitBallRole();
        InitThemeRole();
        ReaderGameData();

        ReSetRoleData();
    }

    private static void InitBasic()
    {
        // The path is relative to a Resources folder and has no extension. Each element overwrites
        // the rates, while Spacing entries from every element pile up.
        JsonArray ConfigData = DataManagerDeserializeArray("config/BasicConfig");
        foreach (var Item in ConfigData)
        {
            var TmpItem = Item as JsonObject;
            GameData.BasicRate      = TmpItem.GetFloat("Basic_Rate");
            GameData.AddRate        = TmpItem.GetFloat("Add_Rate");
            GameData.Perfect_Add_Rate = TmpItem.GetFloat("Perfect_Add_Rate");
            // The JSON key read here is Gold_Rata, so a config that spells it differently will not
            // be matched.
            GameData.Gold_Rate = TmpItem.GetFloat("Gold_Rata");


            var SpacintX = TmpItem.GetJsonObject("Spacing_X");
            // Walks the key/value pairs of Spacing_X; each value must be an object with Score,
            // Level and weight.
            foreach (var ValueItem in SpacintX)
            {
                var TmpValueItem = ValueItem.Value as JsonObject;
                var TmpSpacing = new Spacing();
                TmpSpacing.Score = TmpValueItem.GetInt("Score");
                TmpSpacing.Level = TmpValueItem.GetInt("Level");
                TmpSpacing.weight = TmpValueItem.GetFloat("weight");
                GameData.Spacing_X_List.Add(TmpSpacing);
            }


            var SpacintY = TmpItem.GetJsonObject("Spacing_Y");
            foreach (var ValueItem in SpacintY)
            {
                var TmpValueItem = ValueItem.Value as JsonObject;
                var TmpSpacing = new Spacing();
                TmpSpacing.Score = TmpValueItem.GetInt("Score");
                TmpSpacing.Level = TmpValueItem.GetInt("Level");
                TmpSpacing.weight = TmpValueItem.GetFloat("weight");
                GameData.Spacing_Y_List.Add(TmpSpacing);
            }
        }
    }

    private static void InitBallRole()
    {
        JsonArray ConfigData = DataManagerDeserializeArray("config/BallRole");
        List<Role> BallRoleList = new List<Role>();
        foreach (var Item in ConfigData)
        {
            var TmpItem   = Item as JsonObject;
            var TmpRole   = new Role();
            TmpRole.ID    = TmpItem.GetInt("ID");
            TmpRole.IsOpne = 0;
            TmpRole.Years = TmpItem.GetString("Year");
            TmpRole.Name = TmpItem.GetString("Name");
            TmpRole.Condition = TmpItem.GetString("Condition");
            TmpRole.ConditionNum = TmpItem.GetFloat("ConditionNum");
            // A Level condition of 0 marks a starting role that is open from load. ReaderGameData
            // may overwrite the flag, but ReSetRoleData reopens it afterwards.
            if (TmpRole.Condition == "Level" && TmpRole.ConditionNum == 0)
            {
                TmpRole.IsOpne = 1;
            }
            BallRoleList.Add(TmpRole);
        }
        GameData.BallRoleList = BallRoleList;
    }

    private static void InitThemeRole()
    {
        JsonArray ConfigData = DataManagerDeserializeArray("config/ThemeRole");
        List<Role> ThemeRoleList = new List<Role>();
        foreach (var Item in ConfigData)
        {
            var TmpItem = Item as JsonObject;
            var TmpRole = new Role();
            TmpRole.ID = TmpItem.GetInt("ID");
            TmpRole.IsOpne = 0;
            TmpRole.Years = TmpItem.GetString("Year");
            TmpRole.Name = TmpItem.GetString("Name");
            TmpRole.Condition = TmpItem.GetString("Condition");
            TmpRole.ConditionNum = TmpItem.GetFloat("ConditionNum");
            if (TmpRole.Condition == "Level" && TmpRole.ConditionNum == 0)
            {
                TmpRole.IsOpne = 1;
            }
            ThemeRoleList.Add(TmpRole);
        }
        GameData.ThemeRoleList = ThemeRoleList;
    }


    /// <summary>
    /// Builds the special items from a JSON object keyed Type1, Type2 and so on, rather than from
    /// an array.
    /// </summary>
    private static void InitSpecialItem()
    {
        JsonObject ConfigData = DataManagerDeserializeObject("config/Special_Items");
        List<SpecialItem> SpecialItem_List = new List<SpecialItem>();

        // Reading stops at the first gap: with Type1, Type2 and Type4 present, only two items load
        // and Type4 is skipped.
        int i = 1;
        while(ConfigData.ContainsKey("Type"+ i))
        {
            var TmpItem     = ConfigData["Type"+i] as JsonObject;
            var TmpSpecialItem    = new SpecialItem();
            TmpSpecialItem.ID     = i;
            TmpSpecialItem.TypeName = TmpItem.GetString("Type");
            TmpSpecialItem.Level  = TmpItem.GetInt("Level");
            TmpSpecialItem.Score  = TmpItem.GetInt("Score");
            TmpSpecialItem.weight = TmpItem.GetFloat("weight");
            

            var point_x = TmpItem.GetJsonObject("Position_x");
            foreach(var ValueItem in point_x)
            {
                JsonObject TmpValue = ValueItem.Value as JsonObject;
                // Points with zero or negative weight are dropped here, so later weighted picks
                // never see them.
                if (TmpValue.GetFloat("weight") > 0)
                {
                    var TmpPoint = new PointText();
                    TmpPoint.PointNum = TmpValue.GetFloat("Point");
                    TmpPoint.weight = TmpValue.GetFloat("weight");
                    TmpSpecialItem.Point_X_List.Add(TmpPoint);
                }
            }

            var point_y = TmpItem.GetJsonObject("Position_y");
            foreach (var ValueItem in point_y)
            {
                JsonObject TmpValue = ValueItem.Value as JsonObject;
                if (TmpValue.GetFloat("weight") > 0)
                {
                    var TmpPoint = new PointText();
                    TmpPoint.PointNum = TmpValue.GetFloat("Point");
                    TmpPoint.weight = TmpValue.GetFloat("weight");
                    TmpSpecialItem.Point_Y_List.Add(TmpPoint);
                }
            }

            SpecialItem_List.Add(TmpSpecialItem);
            i++;
        }

        GameData.SpecialItem_List = SpecialItem_List;
    }
    /// <summary>
    /// The resource name Languge must match the asset's file name exactly.
    /// </summary>
    private static void InitLanguge()
    {
        JsonArray ConfigData = DataManagerDeserializeArray("config/Languge");
        List<LanguageType> LanguagerList = new List<LanguageType>();
        foreach (var Item in ConfigData)
        {
            var TmpItem = Item as JsonObject;
            var TmpLanguage = new LanguageType();
            TmpLanguage.LANGUGE  = TmpItem.GetString("LANGUGE");
            TmpLanguage.PAUSED   = TmpItem.GetString("PAUSED");
            TmpLanguage.MAINMENU = TmpItem.GetString("MAINMENU");
            TmpLanguage.RESUME   = TmpItem.GetString("RESUME");
            TmpLanguage.SETTINGS = TmpItem.GetString("SETTINGS");
            TmpLanguage.SOUNDS   = TmpItem.GetString("SOUNDS");
            TmpLanguage.VIBRATION = TmpItem.GetString("VIBRATION");
            TmpLanguage.ON = TmpItem.GetString("ON");
            TmpLanguage.OFF = TmpItem.GetString("OFF");
          
            // This field reads the key NEW BEST, which contains a space.
            TmpLanguage.NEWBEST = TmpItem.GetString("NEW BEST");
            TmpLanguage.BESTSCORE = TmpItem.GetString("BESTSCORE");
            TmpLanguage.DRAGIT = TmpItem.GetString("DRAGIT");
            TmpLanguage.TrickShots = TmpItem.GetString("TrickShots");
            TmpLanguage.NoNow = TmpItem.GetString("NoNow");
            TmpLanguage.OK    = TmpItem.GetString("OK");

            TmpLanguage.Continue    = TmpItem.GetString("Continue");
           
            TmpLanguage.LEVEL       = TmpItem.GetString("LEVEL");
            TmpLanguage.TIMES       = TmpItem.GetString("TIMES");
            TmpLanguage.DUNK         = TmpItem.GetString("DUNK");
            TmpLanguage.PERFECT     = TmpItem.GetString("PERFECT");
            TmpLanguage.BOUNCE      = TmpItem.GetString("BOUNCE");
            TmpLanguage.BEST        = TmpItem.GetString("BEST");
            LanguagerList.Add(TmpLanguage);
        }

        GameData.Language_List = LanguagerList;
    }
    /// <summary>
    /// Levels are kept in file order; Level_List[i] is the row for GameData.Level i.
    /// </summary>
    private static void InitLevel()
    {
        JsonArray ConfigData = DataManagerDeserializeArray("config/Level");
        List<LevelClass> LevelList = new List<LevelClass>();
        foreach (var Item in ConfigData)
        {
            var TmpItem = Item as JsonObject;
            var TmpLevel = new LevelClass();
            TmpLevel.Level = TmpItem.GetInt("Level");
            TmpLevel.NextLevelPoint = TmpItem.GetFloat("NextLevelPoint");
            TmpLevel.Pic_ID = TmpItem.GetInt("BG_Pic");
            LevelList.Add(TmpLevel);
        }

        GameData.Level_List = LevelList;
    }

    /// <summary>
    /// Loads a TextAsset and parses its text as a JSON object; the path is logged when the asset is
    /// missing.
    /// </summary>
    private static JsonObject DataManagerDeserializeObject(string path)
    {
        TextAsset TA = Resources.Load<TextAsset>(path);

        if (TA == null)
        {
            Debug.LogError("DataError! Path: " + path);
        }
        return SimpleJson.SimpleJson.DeserializeObject<JsonObject>(TA.text);
    }
    /// <summary>
    /// Logs the path and returns null when the asset is missing; otherwise parses the text as a
    /// JSON array.
    /// </summary>
    private static JsonArray DataManagerDeserializeArray(string path)
    {
        TextAsset TA = Resources.Load<TextAsset>(path);

        if (TA == null)
        {
            Debug.LogError("DataError! Path: " + path);
            return null;
        }

        return SimpleJson.SimpleJson.DeserializeObject<JsonArray>(TA.text);
    }

    /// <summary>
    /// Can only raise flags to 1 and never locks a role. Example: at Level 2, every Level-condition
    /// role with ConditionNum of 3 or less opens.
    /// </summary>
    private  static void ReSetRoleData()
    {
        for (int i = 0; i < GameData.BallRoleList.Count; i++)
        {
            if (GameData.BallRoleList[i].Condition == "Level" && GameData.BallRoleList[i].ConditionNum <= GameData.Level + 1)
            {
                GameData.BallRoleList[i].IsOpne = 1;
            }
        }

        for (int i = 0; i < GameData.ThemeRoleList.Count; i++)
        {
            if (GameData.ThemeRoleList[i].Condition == "Level" && GameData.ThemeRoleList[i].ConditionNum <= GameData.Level + 1)
            {
                GameData.ThemeRoleList[i].IsOpne = 1;
            }
        }
    }

    /// <summary>
    /// Saves progress and settings only; the ball, theme and unlock flags are saved by
    /// WriteRoleGameData.
    /// </summary>
    public static void WriteGameData()
    {
        PlayerPrefs.SetInt(Identification + "HighScore", GameData.HighScore);
        PlayerPrefs.SetInt(Identification + "IsOpenMusic", GameData.IsOpenMusic);
        PlayerPrefs.SetInt(Identification + "IsOpenVibrate", GameData.IsOpenVibrate);
        PlayerPrefs.SetInt(Identification + "Language", GameData.Language);
        PlayerPrefs.SetInt(Identification + "ArtStyle", GameData.GameArtStyle);
        PlayerPrefs.SetInt(Identification + "Level", GameData.Level);
        PlayerPrefs.SetInt(Identification + "Round", GameData.GameRound);
        PlayerPrefs.SetFloat(Identification + "Gold", GameData.GoldNum);
        PlayerPrefs.Save();
    }

    public static void WriteRoleGameData()
    {
        PlayerPrefs.SetInt(Identification + "Ball", GameData.BallNum);
        PlayerPrefs.SetInt(Identification + "Theme", GameData.ThemeNum);

        // Flags are written by list index, so reordering the config rows attaches saved flags to
        // different roles.
        for (int i = 0; i < GameData.BallRoleList.Count; i++)
        {
            PlayerPrefs.SetInt(Identification + "Ball_IsOpne" + i, GameData.BallRoleList[i].IsOpne);
        }

        for (int i = 0; i < GameData.ThemeRoleList.Count; i++)
        {
            PlayerPrefs.SetInt(Identification + "Theme_IsOpne" + i, GameData.ThemeRoleList[i].IsOpne);
        }
        PlayerPrefs.Save();
    }

    public static void ReaderGameData()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so an empty marker
        // means nothing has been saved yet.
        if (PlayerPrefs.GetString("File") == null || PlayerPrefs.GetString("File") == "")
        {
            PlayerPrefs.SetString("File", Identification);

            GameData.HighScore = 0;
            GameData.IsOpenMusic = 1;
            GameData.IsOpenVibrate = 1;
            GameData.Language = 0;
            GameData.GameArtStyle = 1;
            GameData.Level = 0;
            GameData.GameRound = 0;
            GameData.GoldNum = 0;
            GameData.BallNum = 0;
            // A first run starts with theme 1 shown, not the hidden theme 0.
            GameData.ThemeNum = 1;
            

            PlayerPrefs.SetInt(Identification + "HighScore", GameData.HighScore);
            PlayerPrefs.SetInt(Identification + "IsOpenMusic", GameData.IsOpenMusic);
            PlayerPrefs.SetInt(Identification + "IsOpenVibrate", GameData.IsOpenVibrate);
            PlayerPrefs.SetInt(Identification + "Language", GameData.Language);
            PlayerPrefs.SetInt(Identification + "ArtStyle", GameData.GameArtStyle);
            PlayerPrefs.SetInt(Identification + "Level", GameData.Level);
            PlayerPrefs.SetInt(Identification + "Round", GameData.GameRound);
            PlayerPrefs.SetFloat(Identification + "Gold", GameData.GoldNum);
            PlayerPrefs.SetInt(Identification + "Ball", GameData.BallNum);
            PlayerPrefs.SetInt(Identification + "Theme", GameData.ThemeNum);

            // Saves the initial flags built by InitBallRole and InitThemeRole, so only roles with
            // condition 0 start out unlocked.
            for (int i = 0; i < GameData.BallRoleList.Count; i++)
            {
                PlayerPrefs.SetInt(Identification + "Ball_IsOpne" + i, GameData.BallRoleList[i].IsOpne);
            }

            for (int i = 0; i < GameData.ThemeRoleList.Count; i++)
            {
                PlayerPrefs.SetInt(Identification + "Theme_IsOpne" + i, GameData.ThemeRoleList[i].IsOpne);
            }
          
            // Reports Level + 1, which is 1 on a first run, through setPlayerLevel.
            UmengManager._Ins.setPlayerLevel(GameData.Level + 1);
            GameData.IsFrist = true;
        }
        else
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so any value that was never saved
            // reads back as 0.
            GameData.HighScore = PlayerPrefs.GetInt(Identification + "HighScore");
            GameData.IsOpenMusic = PlayerPrefs.GetInt(Identification + "IsOpenMusic");
            GameData.IsOpenVibrate = PlayerPrefs.GetInt(Identification + "IsOpenVibrate");
            GameData.Language = PlayerPrefs.GetInt(Identification + "Language");
            GameData.GameArtStyle = PlayerPrefs.GetInt(Identification + "ArtStyle");
            GameData.Level = PlayerPrefs.GetInt(Identification + "Level");
            GameData.GameRound = PlayerPrefs.GetInt(Identification + "Round");
            GameData.GoldNum = PlayerPrefs.GetFloat(Identification + "Gold");

            GameData.BallNum = PlayerPrefs.GetInt(Identification + "Ball");
            GameData.ThemeNum = PlayerPrefs.GetInt(Identification + "Theme");
            // Replaces the flags set by InitBallRole with stored ones; a role added to the config
            // after the last save reads 0 until ReSetRoleData checks it.
            for (int i = 0; i < GameData.BallRoleList.Count; i++)
            {
                GameData.BallRoleList[i].IsOpne = PlayerPrefs.GetInt(Identification + "Ball_IsOpne" + i);
            }
            for (int i = 0; i < GameData.ThemeRoleList.Count; i++)
            {
                GameData.ThemeRoleList[i].IsOpne = PlayerPrefs.GetInt(Identification + "Theme_IsOpne" + i);
            }
        }
    }
}
