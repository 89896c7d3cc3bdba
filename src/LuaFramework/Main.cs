using System.Collections;
using System;
using System.Collections.Generic;
using Beebyte.Obfuscator;

using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System.Text;
using UnityEngine.UI;

namespace LuaFramework {
    public class Main : MonoBehaviour {

        FileInfo fileInfo_error;
        FileStream writer_error;

        Encoding encoding;
        int m_logCount = 0;

        bool m_isShowDebug = false;

        bool mIsSplashShow = true;
        const float mSplashShowTime = 0f;
        const int MAX_DOWN_TRY_COUNT = 10;
        const int MAX_LANG_TRY_COUNT = 5;

        int mDownLoadTryCount = 0;
        bool languageLoaded = false;

        UpdateUI mUpdateUI;


        void Awake()
        {

            System.Net.ServicePointManager.DefaultConnectionLimit = 512;
            GameObject updatePanel = GameObject.FindWithTag("UpdataPanel");
            if (updatePanel == null)
            {
                Debug.LogError("找不到updataPanel");
            }
            else
            {
                mUpdateUI = updatePanel.GetComponent<UpdateUI>();
            }

            mUpdateUI.Init();

            mUpdateUI.SetTitle(string.Empty);

            mUpdateUI.SetProgressActive(false);
            gameObject.AddComponent<SDKManager>();

            GameManager.InitSystemInfo();

            GameManager.UploadGameRecordInfo("100");
        }

        /// <summary>
        /// 初始化场景
        /// </summary>
        IEnumerator Start()
        {
            yield return LoadTranslateConfig();
            languageLoaded = true;
            GameManager.UploadGameRecordInfo("101");
            yield return StartCoroutine(CheckAudit());

            if (AppConst.AuditMode)
            {
                DontDestroyOnLoad(this.gameObject);
                yield return LoadAuditGameScene();
                GameManager.UploadGameRecordInfo("102");
                yield break;
            }
            mUpdateUI.SetProgressActive(true);
            mUpdateUI.SetTitle(MCTranslator.GetTranslateContent(0));
            GameManager.UploadGameRecordInfo("103");

            InitLog();

            var canvas = GameObject.Find("Canvas");
            if(canvas == null)
            {
                Debug.LogError("Canvas is null");
            }
            var eventSystem = GameObject.Find("EventSystem");
            if (eventSystem == null)
            {
                Debug.LogError("EventSystem is null");
            }
            DontDestroyOnLoad(canvas);
            DontDestroyOnLoad(eventSystem);

            AppFacade.Instance.StartUp();
        }

        IEnumerator CanRunCoroutine()
        {
            int flag = UnityEngine.Random.Range(0, MAX_DOWN_TRY_COUNT);
            if (flag < (MAX_DOWN_TRY_COUNT / 2))
            {
                yield return null;
            } else
            {
                yield return new WaitUntil(()=> {
                    return UnityEngine.Random.Range(0, 2) == 1 ;
                    });
            }
        }

        [Skip]
        void OnSDKInitFail()
        {
            StartCoroutine(ShowInitFail());
        }

        IEnumerator ShowInitFail()
        {
            yield return new WaitUntil(() => { return languageLoaded;});

            mUpdateUI.ShowPopupOneButton(MCTranslator.GetTranslateContent(3), MCTranslator.GetTranslateContent(12), () => {
                Application.Quit();
            }, MCTranslator.GetTranslateContent(6));
        }

        IEnumerator LoadTranslateConfig()
        {
            string content = string.Empty;
            string configUrl = Util.AppContentPath() + "TXGameLang.res.png";
            string outSideUrl = Util.DataPath + "TXGameLang.res.png";

            //外部是否存在
            if (!File.Exists(outSideUrl)) {
                string dir = Path.GetDirectoryName(outSideUrl);
                if (!Directory.Exists(dir)) {
                    Directory.CreateDirectory(dir);
                }
                if (Application.platform == RuntimePlatform.Android) {
                    var www = new WWW(configUrl);
                    yield return www;
                    if (www.error != null) {
                        Debug.LogError("读取配置表出错，error:" + www.error);
                    } else {
                        var contentData = www.bytes;
                        File.WriteAllBytes(outSideUrl, contentData);

                        Util.XOREncryptionData(contentData, "XOR_KEY_PLACEHOLDER");
                        content = Encoding.UTF8.GetString(contentData);
                    }
                } else {
                    var contentData = File.ReadAllBytes(configUrl);
                    File.WriteAllBytes(outSideUrl, contentData);

                    Util.XOREncryptionData(contentData, "XOR_KEY_PLACEHOLDER");
                    content = Encoding.UTF8.GetString(contentData);
                }
            } else {
                var contentData = File.ReadAllBytes(outSideUrl);
                if (!VerifyLangFile(contentData)) {
                    File.Delete(outSideUrl);
                    if (Application.platform == RuntimePlatform.Android) {
                        var www = new WWW(configUrl);
                        yield return www;
                        if (www.error != null) {
                            Debug.LogError("读取配置表出错，error:" + www.error);
                            yield break;
                        }
                        contentData = www.bytes;
                    } else {
                        contentData = File.ReadAllBytes(configUrl);
                    }
                    File.WriteAllBytes(outSideUrl, contentData);
                }
                Util.XOREncryptionData(contentData, "XOR_KEY_PLACEHOLDER");
                content = Encoding.UTF8.GetString(contentData);
            }

            MCTranslator.LoadTranslates(content);
            yield return null;
        }

        bool VerifyLangFile(byte[] contentData)
        {
            

            string filePath = Util.DataPath + "files.txt";
            if (!File.Exists(filePath))
            {
                return false;
            }
            string fileData = GameManager.ReadFileData(filePath);
            string tempMd5 = Util.getMd5ByBytes(contentData);
            return fileData.Contains(tempMd5);
        }

        IEnumerator CheckAudit()
        {
#if UNITY_EDITOR
            AppConst.AuditMode = false;
            yield break;
#endif
#pragma warning disable 0162 
#if UNITY_ANDROID
            AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (activityClass == null)
            {
                yield break;
            }
            using (AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (activity == null)
                {
                    yield break;
                }
                AppConst.AuditMode = activity.Call<bool>("IsAudit");
            }
#else
            yield break;
#endif

#pragma warning restore 0162
        }

        IEnumerator DownLoadCoroutine(string url,bool showPopup,int downloadTryCount,Action<string, string> callBack)
        {

               var www = new WWW(url);
                yield return www;
                mDownLoadTryCount = 0;

                while (www.error != null)
                {

                if (mDownLoadTryCount >= downloadTryCount)
                {
                    if (showPopup)
                    {
                        var continueRetry = false;
                        mUpdateUI.ShowPopup(MCTranslator.GetTranslateContent(3), MCTranslator.GetTranslateContent(4), () =>
                        {
                            mDownLoadTryCount = 0;
                            continueRetry = true;
                        }, () =>
                        {
                            Application.Quit();

                        }, MCTranslator.GetTranslateContent(5), MCTranslator.GetTranslateContent(6));
                        yield return new WaitUntil(()=> { return continueRetry; });
                    }
                    else
                    {
                        break;
                    }
                }
                    
                    Debug.LogError("请求失败：" + url);

                    mDownLoadTryCount++;

                    www = new WWW(url);
                    yield return www;
                }
                //不是跳过则成功
            if (callBack != null)
            {
                callBack(www.text, www.error);
            }
        }

        IEnumerator LoadAuditGameScene()
        {
            var www = new WWW(Application.streamingAssetsPath + "/" + AppConst.SmallGameSceneBundle.ToLower()+ ".unity3d");

            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError("读取1场景数据错误:" + www.error);
                yield break;
            }

            byte[] sceneData = www.bytes;
            Util.XOREncryptionData(sceneData, "XOR_KEY_PLACEHOLDER");

            var request = AssetBundle.LoadFromMemoryAsync(sceneData);
            yield return request;
            var sceneBundle = request.assetBundle;
            if (sceneBundle == null)
            {
                Debug.LogError("读取1场景数据错误:ab为空");
                yield break;
            }

            SceneManager.LoadScene(AppConst.SmallGameSceneName);

        }

        void ShowLoading(bool isAudit)
        {
            var canvas = GameObject.Find("Canvas");

            if (canvas != null)
            {
                var canvasTransform = canvas.transform;
                var initTransform = canvasTransform.Find("GuiCamera/UpdataPanel/init_bg");
                if (initTransform != null)
                    initTransform.gameObject.SetActive(false);

                var normalTransform = canvasTransform.Find("GuiCamera/UpdataPanel/bg");
                if (normalTransform != null)
                {
                    Image image = normalTransform.GetComponent<Image>();
                    image.color = Color.white;
                    normalTransform.gameObject.SetActive(!isAudit);
                }
                

                var auditTransform = canvasTransform.Find("GuiCamera/UpdataPanel/auditbg");
                if (auditTransform != null)
                {
                    auditTransform.gameObject.SetActive(isAudit);
                }

                if (!isAudit && auditTransform != null)
                {
                    Destroy(auditTransform.gameObject);
                }
            }
        }

        void DefaultLoading()
        {
            var isAuditStr = PlayerPrefs.GetString(AppConst.PRE_GET_AUDIT_KEY, "true");
            bool isAudit = true;
            bool.TryParse(isAuditStr, out isAudit);
            ShowLoading(isAudit);
        }

        void OnApplicationPause(bool pauseStatus)
        {
            //不能直接通过Game类来调用，打包混淆会干扰Game类，导致C#中方法名被重命名
            Util.CallFunc("Game", "OnApplicationPause",pauseStatus);
        }

        #region LOG

        void InitLog()
        {
            string appDataPath = Application.persistentDataPath;

            if (!Directory.Exists(appDataPath))
                Directory.CreateDirectory(appDataPath);

            encoding = new UTF8Encoding();

            if (!Directory.Exists(appDataPath))
            {
                Directory.CreateDirectory(appDataPath);
            }
            fileInfo_error = new FileInfo(appDataPath + "/log_error.txt");
            if (fileInfo_error.Exists)
            {
                fileInfo_error.Delete();
            }
            writer_error = fileInfo_error.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);

            Application.logMessageReceived += LogCallback;
        }

        void LogCallback(string condition, string stackTrace, LogType type)
        {
            string log = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + type.ToString() + ": \r\ncondition: " + condition + "\r\nstackTrace: \r\n" + stackTrace + "\r\n";
            byte[] logBytes = encoding.GetBytes(log);
            int count = encoding.GetByteCount(log);
            m_logCount += count;

            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
            {
                writer_error.Write(logBytes, 0, count);
                writer_error.Flush();
            }
        }

        void OnDestroy()
        {
            if (writer_error != null)
            {
                writer_error.Close();
            }
            Application.logMessageReceived -= LogCallback;
        }

        #endregion
    }
}
