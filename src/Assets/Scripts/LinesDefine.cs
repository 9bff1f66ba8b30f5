using System.Collections;

/// <summary>
/// Game-wide constants and the switches the server sets at login.
/// </summary>
public class LinesDefine
{
    #region build and server switches

    // The game talks to its server; false while the network is lost.
    public static bool IsConnnet = true;

    // Cheat shop items (unlock all pets ...) are for test builds only.
    public static bool IsCheatVersion = false;

    // A build for another channel than Weibo (account page and Weibo share are hidden).
    public static bool isChannelVersion = false;

    // Set once the channel id was read (from the server or the device).
    public static bool isGetChannelID = false;

    // Leak report of loaded objects, for development.
    public static bool OpenDetectLeaks = false;

    // Use the test asset host instead of the asset urls the server sends at login.
    public static bool OpenTestAssetUrl = false;

    // Pay way sent by the server at login: 0 sdk pay, 1 phone bill, 2 the player chooses.
    public static int IsPayChoose = 0;

    // Pay environment sent by the server at login, passed on with each payment.
    public static string PayEnvironment = "release";

    // Asset info and bundle urls: sent by the server at login (no fixed host here).
    public static string AssetInfoUrlAndroid = string.Empty;
    public static string AssetInfoUrlIphone = string.Empty;
    public static string AssetResourceUrl = string.Empty;

    // Weibo share api urls: empty until the platform settings give them (no fixed host here).
    public static string WeiBoUpLoadUrlPic = string.Empty;
    public static string WeiBoUpLoadUrlText = string.Empty;

    // Weibo's login channel, also the default channel a login sends.
    public const int WeiBoChannelId = 10961003;

    // First login of the second day (from the server).
    public static bool isSecond = false;

    // Level difficulty switch (from the server).
    public static bool isOpenLevelDifficulty = false;

    // Easier block weights for players who keep losing.
    public static bool isEasyModal = false;

    // Losses in a row on the current level.
    public static int lostCount = 0;

    // PlayerPrefs key of the level difficulty record ("levelRage" of the server).
    public const string LevelRecordKey = "LEVEL_RECORD_KEY";

    #endregion

    #region game state

    // 0 out of battle, 1 in battle, GAME_STATE.OVER / GameState.GAMEAFTER after it.
    public static int GameState = 0;

    public class GAME_STATE
    {
        public const int OVER = 2;
    }

    // 0 while a popup pauses the battle, 1 when it runs.
    public static float GAME_ANIMATION_SPEED = 1f;

    public const float BATTLE_CHARACTER_TIMESCALE = 1f;

    #endregion

    #region board

    public const int MAP_SIZE_X = 7;
    public const int MAP_SIZE_Y = 7;

    // Grass rows around the board.
    public const int MAP_GRASS_WIDTH = 2;

    // Fewest blocks a link needs.
    public const int LINE_MIN_NUM = 3;

    // Seconds a block takes to drop one grid.
    public const float BATTLE_BLOCK_DROPTIME = 0.1f;

    // Seconds a linked block takes to fly to the pet.
    public const float BLOCK_FLYTIME_TOCHARACTER = 0.5f;

    // Seconds a colour block waits for the monster's hit before it goes.
    public const float COLOR_BLOCK_DELAY = 0.5f;

    // Seconds between the rings of a grid bomb.
    public const float GRID_BOMB_DELAY = 0.05f;

    // Idle seconds before a link is hinted, and seconds between hinted blocks.
    public const float NOTICE_BLOCK_DELAY = 5f;
    public const float NOTICE_BLOCK_SHOW_DELAY = 0.2f;

    public const float SKILL_MUNCHER_DELAY = 0.3f;
    public const float SKILL_MUNCHER_MOVE_TIME = 0.5f;
    public const float SKILL_MUNCHER_SCALE_MAX = 1.5f;

    // Score of a block the board drops.
    public const int Level_Item_BaseScore = 10;

    // Sorting orders of attachments (blocks draw at 10).
    public const int ATTACHMENT_LOCK = 11;
    public const int ATTACHMENT_MUCUS = 12;

    // Cage health a linked block takes off: a normal one, a bomb.
    public const int ATTACHMENT_COLORC_CAGE_NORMAL = 1;
    public const int ATTACHMENT_COLORC_CAGE_Bomb = 2;

    // Element ids of Block_List.csv.
    public const int BOX_BLOCK_ID = 21;
    public const int DIAMOND_BLOCK_ID = 22;
    public const int KEY_BLOCK_ID = 23;
    public const int SPAWNER_BLOCK_ID = 28;
    public const int BLACK_BOMB_ID = 30;

    // Bomb blocks the moves left turn into at the end of a won level.
    public static ArrayList BomBlcokIdList = new ArrayList() { 60, 61, 62, 63 };

    // Germs a box gives: BOX_BLOCK_REWARD_NUM[i + 1] past level BOX_BLOCK_REWARD_LEVEL[i].
    public static readonly int[] BOX_BLOCK_REWARD_LEVEL = new int[] { 30, 60, 120 };
    public static readonly int[] BOX_BLOCK_REWARD_NUM = new int[] { 1, 2, 3 };

    #endregion

    #region combo

    // Links needed for each combo level (the sounds are Match_Connect_12/15/20).
    public const int COMBO_LEVEL_1 = 12;
    public const int COMBO_LEVEL_2 = 15;
    public const int COMBO_LEVEL_3 = 20;

    // Attack coefficient of each combo level.
    public const float COMBO_COE_1 = 1.2f;
    public const float COMBO_COE_2 = 1.5f;
    public const float COMBO_COE_3 = 2f;

    #endregion

    #region rewards and items

    // Most a won level may report to the server.
    public const int BATTLE_REWARD_MAX_GOLD = 10000;
    public const int BATTLE_REWARD_MAX_Germs = 1000;
    public const int BATTLE_REWARD_MAX_Virus = 100;

    // Item_Skill_ID of Item_Data.csv (same numbers as PropBattleSkill).
    public const int ITEM_SKILL_CUT = 1;
    public const int ITEM_SKILL_SHUFFLE = 3;
    public const int ITEM_SKILL_FULL_PET_SKILL = 4;
    public const int ITEM_SKILL_BOMB_ALL = 5;
    public const int ITEM_SKILL_BOMB_PLUS = 9;
    public const int ITEM_SKILL_BOMB_X = 10;

    // Prices of pets and their growth, by the prop id of the currency.
    public enum CURRENCY_TYPE
    {
        GOLDS = 11,
        DIAMONDS = 12,
        GERMS = 14,
        VIRUS = 15,
    }

    public enum ShareRewardType
    {
        ShareTypeWeiBoWin = 0,
        ShareTypeWeiBoWeiBnest = 1,
        ShareTypeWeiBoWeiBfirst = 2,
        ShareTypeCaiDanFriend = 3,
        ShareTypeWeiBoWeiboJaPan = 4,
        ShareTypeWeiBoWeiBoTaiWan = 5,
    }

    // "status" of a server answer.
    public enum ResponseCode
    {
        OPERATE_AUCTEEE = 1,
    }

    // Days of the sign-in cycle.
    public const int SIGNNI_DAYCOUNT = 7;

    // Highest main level.
    public const int MaxLevel = 180;

    // Monster bundle loaded when a level's own one is missing.
    public const string DefaultLoadMosterIcon = "common/101";

    public const int LINE_INT_BOOL_TRUE = 1;

    // Empty date of the garden data.
    public const string LINE_DEFINE_DATE_STRING = "1970-01-01 00:00:00";

    #endregion
}
