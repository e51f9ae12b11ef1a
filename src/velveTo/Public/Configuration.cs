/*
 * Holds the application's settings as static fields that other code reads directly, and moves them
 * to and from an INI file in the startup folder through GetPrivateProfileString and
 * WritePrivateProfileString. init must run first: it fills the hotkey slots and loads the file. It
 * then sets each browser's installed flag from whether an executable path was found, and turns its
 * use flag off when none was. saveToCfgFile writes back the saved settings in one go, while
 * saveLastUser and setLanguage each write a single key.
 */
using System;
using System.Text;
using System.Windows.Forms;
using velveTo.Helper;
using System.IO;
using velveTo.Enum;
using velveTo.Entities;
using velveTo.Extentions;

namespace velveTo.Public
{
    class Configuration
    {
        /// <summary>
        /// Constants returned by the three getters below; nothing in this class changes them.
        /// </summary>
        private static int clientVersion = 212;
        private static string clientVersionString = "2.1.2 - 100805";
        private static int serverVersion = 91229;

        public static int getClientVersion()
        {
            return clientVersion;
        }
        public static string getClientVersionString()
        {
            return clientVersionString;
        }
        public static int getServerVersion()
        {
            return serverVersion;
        }

        #region 基础设置
        /// <summary>
        /// 默认使用全局热键
        /// </summary>
        public static bool useHotKey = true;
        /// <summary>
        /// 用户自定义热键
        /// </summary>
        public static Hotkey[] hotkeys = new Hotkey[14];
        /// <summary>
        /// 用户列表是否排序
        /// </summary>
        public static bool sortItem = true;
        /// <summary>
        /// 处理快照文件的线程数量
        /// </summary>
        public static int maxSnapThreads = 3;
        public static int LoadSiteMaxTime = 7;
        public static int Max_RssItemsToSave = 500;


        //应用程序、浏览器设置
        /// <summary>
        /// 是否安装IE浏览器
        /// </summary>
        public static bool ieInstalled = false;
        /// <summary>
        /// 是否使用IE浏览器
        /// </summary>
        public static bool useIE = false;
        /// <summary>
        /// 是否自动加载IE浏览器
        /// </summary>
        public static bool autoLoadIE = false;


        /// <summary>
        /// 是否安装Firefox浏览器
        /// </summary>
        public static bool firefoxInstalled = false;
        /// <summary>
        /// 是否使用Firefox浏览器
        /// </summary>
        public static bool useFirefox = false;
        /// <summary>
        /// 是否自动加载Firefox浏览器
        /// </summary>
        public static bool autoLoadFF = false;
        /// <summary>
        /// 隐藏安装FireFox的消息提示
        /// </summary>
        public static bool hideFFAlert = false;


        /// <summary>
        /// 是否安装Chrome浏览器
        /// </summary>
        public static bool chromeInstalled = false;
        /// <summary>
        /// 是否使用Chrome浏览器
        /// </summary>
        public static bool useChrome = false;
        /// <summary>
        /// 是否自动加载Chrome浏览器
        /// </summary>
        public static bool autoLoadChrome = false;


        /// <summary>
        /// 是否使用远程存储设置
        /// </summary>
        public static bool useRemote = true;
        /// <summary>
        /// 远程访问服务器URL
        /// </summary>
        public static string serverUrl = null;
        /// <summary>
        /// 是否自动加载远程存储
        /// </summary>
        public static bool autoLoadRemote = false;
        //布局设置
        /// <summary>
        /// 上次登录成功的用户
        /// </summary>
        public static string lastUser = null;
        #endregion
        #region 语言
        /// <summary>
        /// 本系统所使用的语言
        /// </summary>
        public static string language=null;
        /// <summary>
        /// Stays null until the file holds a non-blank value, and is saved only when not null.
        /// </summary>
        public static string searchEngine = null;
        #endregion
        #region IE设置
        /// <summary>
        /// IE浏览器的可执行文件路径
        /// </summary>
        public static string IEExePath;
        #endregion
        #region FireFox设置
        /// <summary>
        /// Filled by loadFromCfgFile from the saved path or the system lookup; init reads null as
        /// Firefox not installed.
        /// </summary>
        public static string FFExePath;
        #endregion
        #region Chrome浏览器设置
        /// <summary>
        /// Same rules as FFExePath, with ChromeUtil as the fallback lookup.
        /// </summary>
        public static string chromeExePath;
        #endregion
        #region 消息设置
        /// <summary>
        /// 我的默认浏览器
        /// </summary>
        public static Browser_type myDefaultBrowser;
        /// <summary>
        /// 消息组合操作
        /// </summary>
        public static Msg_Send_Type msgSendType;
        #endregion






        /// <summary>
        /// 初始化配置选项，如果配置文件存在的话，那么将自动加载设置
        /// </summary>
        public static void init()
        {
            // Slots 0 to 9 are the user hotkeys stored as Hotkey0 to Hotkey9; slots 10 to 13 get
            // fixed actions and are never saved. The objects must exist before loadFromCfgFile
            // runs, because it only sets _action on them and would fail on empty slots.
            for (int i = 0; i < 10; i++)
            {
                hotkeys[i] = new Hotkey("");
            }

            hotkeys[10] = new Hotkey(HotkeyAction.new_note.ToString());
            hotkeys[11] = new Hotkey(HotkeyAction.volume_mute.ToString());
            hotkeys[12] = new Hotkey(HotkeyAction.volume_up.ToString());
            hotkeys[13] = new Hotkey(HotkeyAction.volume_down.ToString());

            // Saved choices are loaded first so the checks below can override them: a saved useIE,
            // useFirefox or useChrome of true is forced to false when that browser's executable is
            // not found.
            loadFromCfgFile();
            //1、获取IE的符合条件的执行文件路径
            IEExePath = IEUtil.getExePath();
            // IE is looked up both here and inside loadFromCfgFile; this result decides
            // ieInstalled and useIE.
            if (IEExePath == null)
            {
                ieInstalled = false;
                useIE = false;
            }
            else
            {
                ieInstalled = true;
            }

            // FFExePath and chromeExePath come from loadFromCfgFile: the saved path, else the one
            // found on the system.
            if (FFExePath == null)
            {
                firefoxInstalled = false;
                useFirefox = false;
            }
            else
            {
                firefoxInstalled = true;
            }

            if (chromeExePath == null)
            {
                chromeInstalled = false;
                useChrome = false;
            }
            else
            {
                chromeInstalled = true;
            }
        }

        /// <summary>
        /// 获取程序启动目录下的配置文件
        /// </summary>
        /// <returns>配置文件</returns>
        private static FileInfo getConfigFile()
        {
            // The config file sits next to the executable; the FileInfo is returned whether or not
            // the file exists.
            string path = Application.StartupPath + "\\" + ConstValue.CONFIG_FILE;
            return new FileInfo(path);
        }
        /// <summary>
        /// 从配置文件中加载配置
        /// </summary>
        public static void loadFromCfgFile()
        {
            // A missing file reads as empty, so every setting takes its default.
            FileInfo fi = getConfigFile();

            // One buffer serves every read; each call replaces its contents, so a value never
            // carries over into the next key.
            StringBuilder tmp = new StringBuilder(ConstValue.MAX_PARA_LENGTH);

            APIWrapper.GetPrivateProfileString("General", "language", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            // A blank value keeps the current language, which is null on first load.
            if (tmp.ToString().Trim() != "")
            {
                language = tmp.ToString().Trim();
            }

            APIWrapper.GetPrivateProfileString("General", "searchEngine", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            if (tmp.ToString().Trim() != "")
            {
                searchEngine = tmp.ToString().Trim();
            }

            APIWrapper.GetPrivateProfileString("General", "useRemote", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            // Boolean keys match "true" or "false" in any case; anything else, including an absent
            // key, falls to a per-key default. useRemote, useIE, useFirefox and useHotKey default
            // to true, and useChrome defaults to false.
            switch (tmp.ToString().ToLower())
            {
                case "true":
                    useRemote = true;
                    break;
                case "false":
                    useRemote = false;
                    break;
                default:
                    useRemote = true;
                    break;
            }

            APIWrapper.GetPrivateProfileString("Browser", "useIE", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            switch (tmp.ToString().ToLower())
            {
                case "true":
                    useIE = true;
                    break;
                case "false":
                    useIE = false;
                    break;
                default:
                    useIE = true;
                    break;
            }

            APIWrapper.GetPrivateProfileString("Browser", "useFirefox", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            switch (tmp.ToString().ToLower())
            {
                case "true":
                    useFirefox = true;
                    break;
                case "false":
                    useFirefox = false;
                    break;
                default:
                    useFirefox = true;
                    break;
            }


            APIWrapper.GetPrivateProfileString("Browser", "hideFFAlert", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            // Only "true", in any case, hides the alert; an absent key or other text gives false.
            if (tmp.ToString().ToLower() == "true")
            {
                hideFFAlert = true;
            }
            else
            {
                hideFFAlert = false;
            }

            APIWrapper.GetPrivateProfileString("Browser", "useChrome", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            switch (tmp.ToString().ToLower())
            {
                case "true":
                    useChrome = true;
                    break;
                case "false":
                    useChrome = false;
                    break;
                default:
                    useChrome =false;
                    break;
            }


            #region 初始化浏览器设置
            //1、获取IE的符合条件的执行文件路径
            IEExePath = IEUtil.getExePath();
            // ieInstalled is set here, before activeBrowser is read below, because that choice
            // falls back when IE is missing.
            if (IEExePath != null)
            {
                ieInstalled = true;
            }
            else
            {
                ieInstalled = false;
            }

            APIWrapper.GetPrivateProfileString("Browser", "FFExePath", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            // A saved path is kept only if that file exists. An absent key gives an empty path,
            // which FileInfo rejects, so that case, a malformed path and a path that no longer
            // exists all end in the registry lookup.
            if (tmp.ToString().Trim() != null)
            {
                FFExePath = tmp.ToString().Trim();
                FileInfo exeFile = null;
                try
                {
                    exeFile = new FileInfo(FFExePath);
                }
                catch (Exception)
                {
                }
                if (exeFile == null || exeFile.Exists == false)
                {
                    FFExePath = FirefoxUtil.getExePathFromRegister();
                }
            }

            // Same rule as for Firefox, with ChromeUtil.getExePathForSystem as the fallback.
            APIWrapper.GetPrivateProfileString("Browser", "chromeExePath", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            if (tmp.ToString().Trim() != null)
            {
                chromeExePath = tmp.ToString().Trim();
                FileInfo exeFile = null;
                try
                {
                    exeFile = new FileInfo(chromeExePath);
                }
                catch (Exception)
                {
                    chromeExePath = null;
                }
                if (exeFile == null || exeFile.Exists == false)
                {
                    chromeExePath = ChromeUtil.getExePathForSystem();
                }
            }


            APIWrapper.GetPrivateProfileString("General", "activeBrowser", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            // The value is the Browser_type name written by saveToCfgFile, compared in lower case.
            // Example: a saved "Firefox" with FFExePath still null after the lookup gives
            // SysDefault, as do "SysDefault" and any unknown text.
            switch (tmp.ToString().ToLower())
            {
                // init sets the installed flags of Firefox and Chrome only later, so their paths
                // are checked here.
                case "ie":
                    if (ieInstalled == true)
                    {
                        myDefaultBrowser = Browser_type.IE;
                    }
                    else
                    {
                        myDefaultBrowser = Browser_type.SysDefault;
                    }
                    break;
                case "firefox":
                    if (FFExePath != null)
                    {
                        myDefaultBrowser = Browser_type.Firefox;
                    }
                    else
                    {
                        myDefaultBrowser = Browser_type.SysDefault;
                    }
                    break;
                case "chrome":
                    if (chromeExePath != null)
                    {
                        myDefaultBrowser = Browser_type.Chrome;
                    }
                    else
                    {
                        myDefaultBrowser = Browser_type.SysDefault;
                    }
                    break;
                default:
                    myDefaultBrowser = Browser_type.SysDefault;
                    break;
            }


            // Autoload defaults differ: IE loads unless turned off, while Firefox and the remote
            // store load only when turned on.
            APIWrapper.GetPrivateProfileString("Startup", "autoLoadIE", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            switch (tmp.ToString().ToLower())
            {
                case "true":
                    autoLoadIE = true;
                    break;
                case "false":
                    autoLoadIE = false;
                    break;
                default:
                    autoLoadIE = true;
                    break;
            }

            APIWrapper.GetPrivateProfileString("Startup", "autoLoadFF", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            switch (tmp.ToString().ToLower())
            {
                case "true":
                    autoLoadFF = true;
                    break;
                case "false":
                    autoLoadFF = false;
                    break;
                default:
                    autoLoadFF = false;
                    break;
            }

            APIWrapper.GetPrivateProfileString("Startup", "autoLoadRemote", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            switch (tmp.ToString().ToLower())
            {
                case "true":
                    autoLoadRemote = true;
                    break;
                case "false":
                    autoLoadRemote = false;
                    break;
                default:
                    autoLoadRemote = false;
                    break;
            }
            #endregion


            APIWrapper.GetPrivateProfileString("Login", "lastuser", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            // An absent key gives an empty string here, not null.
            lastUser = tmp.ToString().Trim();


            // Both the enum name with an underscore and a form with a plus are accepted; anything
            // else gives Enter.
            APIWrapper.GetPrivateProfileString("Message", "msgSendType", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            // The saved value is the enum name, e.g. "Ctrl_Enter".
            switch (tmp.ToString().Trim().ToLower())
            {
                case "enter":
                    msgSendType = Msg_Send_Type.Enter;
                    break;
                case "ctrl_enter":
                case "ctrl+enter":
                    msgSendType = Msg_Send_Type.Ctrl_Enter;
                    break;
                case "ctrl_s":
                case "ctrl+s":
                    msgSendType = Msg_Send_Type.Ctrl_S;
                    break;
                default:
                    msgSendType = Msg_Send_Type.Enter;
                    break;

            }


            APIWrapper.GetPrivateProfileString("Advanced", "serverUrl", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            // A blank value falls back to DEFAULT_Server_URL, so serverUrl is never left blank
            // after a load.
            if (tmp.ToString().Trim() == "")
            {
                serverUrl = ConstValue.DEFAULT_Server_URL;
            }
            else
            {
                serverUrl = tmp.ToString().Trim();
            }

            APIWrapper.GetPrivateProfileString("Advanced", "useHotkey", null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
            switch (tmp.ToString().ToLower())
            {
                case "true":
                    useHotKey = true;
                    break;
                case "false":
                    useHotKey = false;
                    break;
                default:
                    useHotKey = true;
                    break;
            }
            // Fills slots 0 to 9 from Hotkey0 to Hotkey9; an absent key sets an empty action.
            for (int i = 0; i < 10; i++)
            {
                APIWrapper.GetPrivateProfileString("Advanced", "Hotkey" + i.ToString(), null, tmp, ConstValue.MAX_PARA_LENGTH, fi.FullName);
                hotkeys[i]._action = tmp.ToString();
            }
        }

        /// <summary>
        /// 将设置组件的值保存到配置文件中,仅用于配置文件中的数据,程序运行环境配置不用保存
        /// </summary>
        public static void saveToCfgFile()
        {
            // The file is created empty when missing, before any key is written; saveLastUser and
            // setLanguage do the same.
            FileInfo f = getConfigFile();
            if (f.Exists == false)
            {
                System.IO.FileStream fs = f.Create();
                fs.Close();
            }
            // language and searchEngine are written only when set, so a null value leaves any
            // existing key alone.
            if (Configuration.language != null)
            {
                APIWrapper.WritePrivateProfileString("General", "language", Configuration.language, f.FullName);
            }

            if (Configuration.searchEngine != null)
            {
                APIWrapper.WritePrivateProfileString("General", "searchEngine", Configuration.searchEngine, f.FullName);
            }
            // Booleans are written with ToString as "True" or "False", which the case-insensitive
            // reads accept.
            APIWrapper.WritePrivateProfileString("General", "useRemote", Configuration.useRemote.ToString(), f.FullName);

            // These are the use flags as init left them, so a browser found missing is saved with
            // its use flag false.
            APIWrapper.WritePrivateProfileString("Browser", "useIE", Configuration.useIE.ToString(), f.FullName);
            APIWrapper.WritePrivateProfileString("Browser", "useFirefox", Configuration.useFirefox.ToString(), f.FullName);
            APIWrapper.WritePrivateProfileString("Browser", "useChrome", Configuration.useChrome.ToString(), f.FullName);
            APIWrapper.WritePrivateProfileString("Browser", "hideFFAlert", Configuration.hideFFAlert.ToString(), f.FullName);
            // WritePrivateProfileString removes the key when the value is null, so a browser path
            // that was not found is dropped from the file.
            APIWrapper.WritePrivateProfileString("Browser", "FFExePath", Configuration.FFExePath, f.FullName);
            APIWrapper.WritePrivateProfileString("Browser", "chromeExePath", Configuration.chromeExePath, f.FullName);

            APIWrapper.WritePrivateProfileString("Startup", "autoLoadIE", Configuration.autoLoadIE.ToString(), f.FullName);
            APIWrapper.WritePrivateProfileString("Startup", "autoLoadFF", Configuration.autoLoadFF.ToString(), f.FullName);
            APIWrapper.WritePrivateProfileString("Startup", "autoLoadRemote", Configuration.autoLoadRemote.ToString(), f.FullName);

            // Saved as the Browser_type name under General, matching the lowercase cases in
            // loadFromCfgFile.
            APIWrapper.WritePrivateProfileString("General", "activeBrowser", Configuration.myDefaultBrowser.ToString(), f.FullName);

            APIWrapper.WritePrivateProfileString("Advanced", "serverUrl", Configuration.serverUrl, f.FullName);
            APIWrapper.WritePrivateProfileString("Message", "msgSendType", Configuration.msgSendType.ToString(), f.FullName);
            APIWrapper.WritePrivateProfileString("Advanced", "useHotkey", Configuration.useHotKey.ToString(), f.FullName);

            // Only slots 0 to 9 are saved; slots 10 to 13 are rebuilt by init on every start.
            for (int i = 0; i < 10; i++)
            {
                APIWrapper.WritePrivateProfileString("Advanced", "Hotkey" + i.ToString(), Configuration.hotkeys[i]._action, f.FullName);
            }
        }

        /// <summary>
        /// 保存最后一次登录的用户名到配置文件
        /// </summary>
        public static void saveLastUser()
        {
            FileInfo f = getConfigFile();
            if (f.Exists == false)
            {
                System.IO.FileStream fs = f.Create();
                fs.Close();
            }
            // Program.currentUser must be set when this is called, because its name is read
            // directly.
            APIWrapper.WritePrivateProfileString("Login", "lastuser", Program.currentUser.name, f.FullName);
        }

        /// <summary>
        /// 保存设置项：language
        /// </summary>
        /// <param name="language_name"></param>
        public static void setLanguage(string language_name)
        {
            // Writes the file only; the language field keeps its value until the file is loaded
            // again.
            FileInfo f = getConfigFile();
            if (f.Exists == false)
            {
                System.IO.FileStream fs = f.Create();
                fs.Close();
            }
            APIWrapper.WritePrivateProfileString("General", "language", language_name, f.FullName);
        }
    }
}
