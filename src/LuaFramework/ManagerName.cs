/*
 * Holds two sets of static settings in the LuaFramework namespace. AppConst gathers build
 * switches, path and file names, server endpoints and scene bundle names. ManagerName maps short
 * names to manager name strings. Fields declared const are fixed at compile time and inlined into
 * callers. Static fields such as Language, DebugMode, WebUrl and the socket settings can be
 * reassigned at run time.
 */
using UnityEngine;
using LuaFramework;

namespace LuaFramework
{
    public class AppConst
    {
        public const bool ExampleMode = false;

        /// <summary>
        /// Read by XUMU_Cmd_Sound, which skips several groups of sound clips when this equals 2.
        /// </summary>
        public static int Language = 4;

        /// <summary>
        /// 审核模式
        /// </summary>
        public static bool AuditMode = false;

        public const bool TranslateMode = false;

        /// <summary>
        /// 更新模式
        /// </summary>
        public const bool UpdateMode = true;

        /// <summary>
        /// 打开打印日志开关(打发布正式包时请关闭)
        /// </summary>
        public static bool DebugMode = false;

        /// <summary>
        /// Lua代码AB包
        /// </summary>
        public const bool LuaByteMode = true;

        /// <summary>
        /// Lua代码AB包模式
        /// </summary>
        public const bool LuaBundleMode = true;

        /// <summary>
        /// Interval in seconds; 0.02 s works out to 50 ticks per second.
        /// </summary>
        public const float TimerInterval = 0.02f;

        /// <summary>
        /// 定义游戏帧率
        /// </summary>
        public const int GameFrameRate = 30;                               

        public const string StreamingAssetsFile = "StreamingAssets";				

        /// <summary>
        /// Built again on each read from Unity's data path plus the app name. For example, a data
        /// path of /Game/Assets gives /Game/Assets/LuaFramework.
        /// </summary>
        public static string FrameworkRoot
        {
            get
            {
                return Application.dataPath + "/" + AppName;
            }
        }

        public const string AppName = "LuaFramework";                       //应用程序名

        public const string LuaTempDir = "Lua/";         					//临时目录

        /// <summary>
        /// Evaluates at compile time to "LuaFramework_".
        /// </summary>
        public const string AppPrefix = AppName + "_";                      //应用程序前缀

        public const string ExtName = ".unity3d";							//素材扩展名

        /// <summary>
        /// Same value as StreamingAssetsFile, "StreamingAssets".
        /// </summary>
        public const string AssetDir = StreamingAssetsFile;                 //素材目录 

        public static string WebUrl = "http://cdn.gamehost.example/SLG/ThaiAndroid/";               //更新地址

        public const string AuditNumber = "";

        public const string Layting = "";

        public const string ObfuscatorRandomSeed = "com_example_game";

        /// <summary>
        /// Concatenated at compile time as the seed constant followed by ".data".
        /// </summary>
        public const string NameMappingFileName = ObfuscatorRandomSeed + ".data";

        public const string YhKey = "com_example_game";

        /// <summary>
        /// PlayerPrefs key of the audit answer kept from the last start ("true" or "false").
        /// </summary>
        public const string PRE_GET_AUDIT_KEY = "PreGetAudit";

        public const string VersionFileName = "version.txt";

        public const string AdutiFileName = "";
        public const string ResVersionFileName = "Res.txt";

        public const string ZipName = "TXGame.res.png";
        public const string LANGUAGENAME = "TXGameLang.res.png";

        //socket connection
        public static string CenterIp = "center1.gamehost.example";
        /// <summary>
        /// Includes the leading colon, so appending it to a host string yields host:port directly.
        /// </summary>
        public static string CenterPort = ":8092";
        /// <summary>
        /// These are static and not readonly, so they start empty or zero and can be assigned at
        /// run time.
        /// </summary>
        public static string AuditWebUrl = string.Empty;
        public static string ResVersion = string.Empty;
        public static string UserId = string.Empty;
        public static int SocketPort = 0;                                   //Socket服务器端口
        public static string SocketAddress = string.Empty;                  //Socket服务器地址

        public static string SmallGameSceneBundle = "TXGameCJ2";
        public static string SmallGameSceneName = "GameScene";
        public static string MainSceneBundle = "TXGameCJ1";
        public static string MainSceneName = "main";
        public const int ApiVersion = 2;                 //接口版本

        public static bool UseFightSpawnPool = false;        	    //战斗场景资源实用池
    }
}

namespace LuaFramework
{
    /// <summary>
    /// Each value is const and so is compiled into every caller; changing one needs those callers
    /// rebuilt.
    /// </summary>
    public class ManagerName
    {
        public const string Lua = "LuaManager";
        public const string Game = "GameManager";     //Manager
        public const string Timer = "TimeManager";
        public const string Sound = "SoundManager";
        public const string Panel = "PanelManager";
        public const string Network = "NetworkManager";
        public const string Resource = "ResourceManager";
        public const string Thread = "ThreadManager";
        public const string Config = "ConfigManager";
    }
}
