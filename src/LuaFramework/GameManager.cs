/*
 * Prepares a Unity client's resources at startup and then hands control to Lua. On the first run,
 * or after the app version changes, it copies a zip out of the app package into the data
 * directory, removes an XOR mask from it and unpacks it. It then fetches the server's files.txt
 * and compares each name|md5|size entry with the local list. Missing or changed files are
 * downloaded by a pool of WebClients, several at a time. Completion events from worker threads are
 * queued for Update, which checks MD5s on the main thread, rewrites the local lists and retries
 * failures. Launch milestones are reported at most once per install through background threads
 * gated by PlayerPrefs.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.ComponentModel;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System.Threading;
using System.Net.NetworkInformation;
using System.Collections.Specialized;

namespace LuaFramework
{
    public class GameManager : Manager
    {
        /// <summary>
        /// 要额外复制获取的文件列表
        /// </summary>
        public const string OUT_SIDE_FILE_NAME = "OutSideFile.txt";
        /// <summary>
        /// Local and server manifest name; each line has the form name|md5|size and is parsed by
        /// ResourceData.GetFromString.
        /// </summary>
        public const string MAIN_FILE_NAME = "files.txt";

        /// <summary>
        /// Set to true only at the end of OnInitialize, after the Lua scripts have loaded and
        /// Game.OnInitOK has been called.
        /// </summary>
        protected static bool initialize = false;
        /// <summary>
        /// Names of files placed in the data directory, by extraction or download, shared
        /// statically across instances; it is persisted one name per line in OutSideFile.txt and
        /// trimmed by WriteOutSideFile.
        /// </summary>
        public static HashSet<string> mFileOutSide = new HashSet<string>();

        private static string mDataPath = string.Empty;
        /// <summary>
        /// Count of files downloaded and MD5-verified in this run; it is advanced only in Update,
        /// and both the update coroutine and the download feeder wait for it to reach
        /// mUpdateFilesUrl.Count.
        /// </summary>
        private int mDownloadIndex = 0;
        /// <summary>
        /// Total of server-declared sizes for the files queued this run; it is the denominator of
        /// the byte progress bar.
        /// </summary>
        private long mSumByte = 0;

        private UpdateUI mUpdateUI;
        /// <summary>
        /// Bytes received across all active clients; worker-thread events add to it under
        /// mProgressLock, and Update subtracts the bytes of failed attempts.
        /// </summary>
        private long mProgress = 0;
        /// <summary>
        /// Number of failed HEAD probes in CheckNetFileCoroutine before the retry/quit popup is
        /// shown.
        /// </summary>
        public const int MAX_TRY_COUNT = 10;
        /// <summary>
        /// Number of consecutive failed or mismatched downloads before OnDownloadError stops the
        /// feeder and asks the player; a success resets the counter.
        /// </summary>
        public const int MAX_DOWNLOAD_ERROR_COUNT = 10;
        /// <summary>
        /// Timeout in milliseconds for the HEAD probe and for every MCWebClient request.
        /// </summary>
        public const int DOWNLOAD_TIMEOUT = 10000;

        /// <summary>
        /// Multiplied by SystemInfo.processorCount to cap concurrent downloads; on a 4-core device,
        /// 4 files download at once.
        /// </summary>
        const int THREAD_COUNT_PER_PROCESSOR = 1;

        /// <summary>
        /// Repeating key for the XOR masking: byte i is combined with key character i modulo key
        /// length. The same routine both masks and unmasks.
        /// </summary>
        private const string localEncryptSecret = "YOUR_XOR_KEY";

        /// <summary>
        /// Parsed server manifest keyed by file name; Update looks up each finished download here
        /// by the name cut from its URL.
        /// </summary>
        Dictionary<string, ResourceData> serverData;
        /// <summary>
        /// Parsed local manifest; successful downloads are merged into it and it is written back to
        /// files.txt after each one.
        /// </summary>
        Dictionary<string, ResourceData> localData;

        List<string> downloadFiles = new List<string>();

        Coroutine downloadCoroutine;

        /// <summary>
        /// mUpdateFilesUrl, mLocalFilesPath, mLocalFilesLength and mUpdateFiles are parallel lists:
        /// index i in each describes the same file to fetch.
        /// </summary>
        List<string> mUpdateFilesUrl = new List<string>();
        List<string> mLocalFilesPath = new List<string>();
        List<long> mLocalFilesLength = new List<long>();
        List<string> mUpdateFiles = new List<string>();

        /// <summary>
        /// Gates Update; it is set by DownloadRes and cleared once every queued file has been
        /// verified.
        /// </summary>
        bool downloading = false;

        private object mProgressLock = new object();
        /// <summary>
        /// Pool of idle clients; reused clients keep the event handlers attached when they were
        /// first created.
        /// </summary>
        private Queue<MCWebClient> mWebClientQueue = new Queue<MCWebClient>();

        int downloadErrorCount = 0;

        /// <summary>
        /// reByteTimer accumulates frame time while downloading; CalculateDownloadSpeed compares it
        /// with lastReTime to take one speed sample per sampleInterval seconds.
        /// </summary>
        float reByteTimer = 0;
        float sampleInterval = 1f;
        float lastReTime = 0;
        long lastReByte = 0;
        long downLoadSpeed = 0;

        /// <summary>
        /// _downloadQueue holds files waiting to start. _curDownQueue holds files in flight, keyed
        /// by URL, so a completion event can be matched to its entry.
        /// </summary>
        Queue<MCDownLoadFile> _downloadQueue = new Queue<MCDownLoadFile>();
        Dictionary<string, MCDownLoadFile> _curDownQueue = new Dictionary<string, MCDownLoadFile>();

        void Awake()
        {
            // The panel is found by tag; if none exists, mUpdateUI stays unset while the later
            // steps still use it for titles and progress.
            var go = GameObject.FindWithTag("UpdataPanel");
            if (go == null)
            {
                Debug.LogError("找不到updataPanel");
            }
            else
            {
                mUpdateUI = go.GetComponent<UpdateUI>(); 
            }
            // Record point "0" is sent before Init starts any resource work.
            UpLoadDeviceData("0");
            Init();
        }

        void Init()
        {
            DontDestroyOnLoad(gameObject);  //防止销毁自己
            // The outside-file list and Res.txt are read before mDataPath is cached and before
            // CheckExtractResource decides between extraction and update.
            ReadOutSideFile();
            ReadResVersionFile();
            mDataPath = Util.DataPath;
            StartCoroutine(CheckExtractResource());
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.targetFrameRate = AppConst.GameFrameRate;
        }

        void ReadOutSideFile()
        {
            string outsideFile = Util.DataPath + OUT_SIDE_FILE_NAME;
            if (File.Exists(outsideFile))
            {
                var outSideFileContent = ReadFileData(outsideFile);
                // Splitting on '\n' leaves an empty name after a trailing newline; RemoveOldFile
                // skips empty names, and WriteOutSideFile drops any name without an existing file.
                var fileNames = outSideFileContent.Split('\n');
                mFileOutSide.UnionWith(fileNames);
            }
        }

        void ReadResVersionFile()
        {
            string resFile = Util.DataPath + "Res.txt";
            if (File.Exists(resFile))
            {
                // Read again after downloads in OnUpdateResource, so a downloaded Res.txt replaces
                // the version read at startup.
                AppConst.ResVersion = File.ReadAllText(resFile).Trim();
            }
        }

        void UpLoadDeviceData(string recordPoint)
        {
            // 审核模式下不需要提交数据的
            if (AppConst.AuditMode)
            {
                return;
            }

            // This key prefix is shared with UploadGameRecordInfo, so record point values must
            // differ between the two methods or one would block the other.
            string recordPointKey = "recordPoint" + recordPoint;
            if (PlayerPrefs.HasKey(recordPointKey))
            {
                return;
            }
            // The flag is set before the request is sent, so a failed send is not retried on later
            // launches.
            PlayerPrefs.SetInt(recordPointKey, 1);
            // The request runs on its own thread so the blocking call doesn't stall the frame;
            // failures are only logged there.
            Thread thread = new Thread(() => { UpLoadDeviceDataThread(recordPoint); });
            thread.Start();
        }

        void UpLoadDeviceDataThread(string recordPoint)
        {
            string startUrl = "http://" + AppConst.CenterIp + AppConst.CenterPort;
            try
            {
                string action = startUrl + "/clientRunningRecord?platform=" + SDKManager.GetSDKType() + "&deviceId=" + SDKManager.GetDeviceId() + "&recordPoint=" + recordPoint;
                MCWebClient webClient = new MCWebClient(action, string.Empty, 0);
                webClient.DownloadString(new Uri(action));
            }
            catch (Exception e)
            {
                Util.LogError(e.Message);
            }
        }

        void WriteOutSideFile()
        {
            // Rewrites OutSideFile.txt from the set, keeping only names whose file exists under
            // mDataPath, and then removes the missing names from the set as well.
            string path = mDataPath;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string outsideFile = mDataPath + OUT_SIDE_FILE_NAME;
            File.Delete(outsideFile);
            FileStream outsidefileStream = new FileStream(outsideFile, FileMode.Create);
            byte[] newLineData = System.Text.Encoding.UTF8.GetBytes("\n");
            // Missing names are collected and removed after the loop, because a HashSet can't be
            // changed while it is being enumerated.
            HashSet<string> removeList = new HashSet<string>();
            foreach (string file in mFileOutSide)
            {
                string filePath = mDataPath + file;
                if (!File.Exists(filePath))
                {
                    removeList.Add(file);
                    continue;
                }
                var fileData = System.Text.Encoding.UTF8.GetBytes(file);
                outsidefileStream.Write(fileData, 0, fileData.Length);
                outsidefileStream.Write(newLineData, 0, newLineData.Length);
            }
            outsidefileStream.Flush();
            outsidefileStream.Close();
            mFileOutSide.ExceptWith(removeList);
        }

        IEnumerator CheckNetFileCoroutine(string url)
        {
            // HEAD-probes the URL once per second. After MAX_TRY_COUNT failures it pauses on a
            // popup: Retry resets the count, and Quit closes the application.
            int tryCount = 0;
            WaitForSeconds waitOneSecond = new WaitForSeconds(1);
            while (!CheckNetFile(url))
            {
                tryCount++;
                Debug.LogErrorFormat("获取文件:{0}失败,重试次数:{1}", url, tryCount);
                yield return waitOneSecond;
                if (tryCount >= MAX_TRY_COUNT)
                {
                    // Captured by both the Retry callback and the WaitUntil, so one click releases
                    // the wait; later clicks are ignored.
                    bool isChecking = false;
                    mUpdateUI.ShowPopup(MCTranslator.GetTranslateContent(3), MCTranslator.GetTranslateContent(4), () =>
                    {
                        if (isChecking)
                        {
                            Debug.LogError("重复点击");
                            return;
                        }
                        isChecking = true;
                        tryCount = 0;
                    }, Quit, MCTranslator.GetTranslateContent(5), MCTranslator.GetTranslateContent(6));
                    // Waiting here prevents further probes until the player answers; after Retry
                    // the while loop probes again with tryCount back at zero.
                    yield return new WaitUntil(() => isChecking);
                }
            }
            yield break;
        }

        bool CheckNetFile(string url)
        {
            try
            {
                // A HEAD request checks the resource without downloading its body. HttpWebRequest
                // throws WebException for error statuses, so those failures reach the catch and
                // return false.
                HttpWebRequest request = WebRequest.CreateDefault(new Uri(url)) as HttpWebRequest;
                request.Method = "HEAD";
                request.Timeout = DOWNLOAD_TIMEOUT;

                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                HttpStatusCode statusCode = response.StatusCode;

                Debug.Log("statusCode:" + statusCode);

                //HttpStatusCode.OK的值为200，正常情况下，如果是200，则代表获取成功。
                if (statusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Debug.LogError("下载异常：" + ex.Message);
                return false;
            }
        }

        public IEnumerator CheckExtractResource()
        {
            // Chooses the startup path. With no OutSideFile.txt the package is extracted. A
            // different stored app version deletes the listed files and re-extracts. Otherwise the
            // code goes straight to the server update.
            UploadGameRecordInfo("117");
            string outsideFile = Util.DataPath + OUT_SIDE_FILE_NAME;
            if (!File.Exists(outsideFile))
            {
                Debug.LogError("不存在:" + outsideFile);
                StartCoroutine(CopyResToSD());
            }
            else
            {
                string versionFile = Util.DataPath + "version.txt";
                string oldPackageVersion = string.Empty;
                if (File.Exists(versionFile))
                {
                    // Compared with Application.version; CopyResToSD writes version.txt without a
                    // trailing newline, so matching text compares equal.
                    oldPackageVersion = File.ReadAllText(versionFile);
                }

                string newPackageVersion = Application.version;
                if (!oldPackageVersion.Equals(newPackageVersion))
                {
                    RemoveOldFile();
                    StartCoroutine(CopyResToSD());
                    yield break;
                }
                StartCoroutine(OnUpdateResource());
            }
        }

        /// <summary>
        /// 根据文件列表删除文件
        /// </summary>
        private static void RemoveOldFile()
        {
            // Each listed name is joined onto Util.GetRelativePath(true); the set is cleared
            // afterwards so extraction can rebuild it.
            string dataPath = Util.GetRelativePath(true);
            foreach (string fileName in mFileOutSide)
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    continue;
                }
                string filePath = dataPath + fileName;
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            mFileOutSide.Clear();
        }

        /// <summary>
        /// Copies one file out of the package. On Android, package contents have to be read through
        /// WWW rather than File, so the bytes are fetched and then written. Elsewhere File.Copy is
        /// used. A missing source ends the coroutine without copying.
        /// </summary>
        static IEnumerator CopyFile(string infile, string outfile)
        {
            if (!File.Exists(infile))
            {
                yield break;
            }
            if (File.Exists(outfile))
            {
                File.Delete(outfile);
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                WWW www = new WWW(infile);
                yield return www;

                if (www.isDone)
                {
                    File.WriteAllBytes(outfile, www.bytes);
                }
                yield return 0;
            }
            else
            {
                File.Copy(infile, outfile, true);
                yield return new WaitForEndOfFrame();
            }
        }

        IEnumerator CopyResToSD()
        {
            // Full extraction: writes version.txt, unpacks the masked archive into the data
            // directory, records every name from the unpacked files.txt in mFileOutSide, and then
            // starts the server update.
            string dataPath = Util.DataPath;
            string resPath = Util.AppContentPath();
            if (!Directory.Exists(dataPath))
            {
                Directory.CreateDirectory(dataPath);
            }
            mUpdateUI.SetTitle(MCTranslator.GetTranslateContent(9));
            Util.Log("开始解压资源");
            yield return new WaitForEndOfFrame();

            string newPackageVersion = Application.version;
            string outfile = dataPath + "version.txt";
            // Written before unpacking, so CheckExtractResource sees the new version on the next
            // launch even if unpacking has not finished.
            File.WriteAllText(outfile, newPackageVersion);

            yield return new WaitForEndOfFrame();
            float time = Time.realtimeSinceStartup;
            string zipResPath = Util.AppContentPath() + "TXGame.res.png";
            if (Application.platform == RuntimePlatform.Android)
            {
                WWW www = new WWW(zipResPath);
                yield return www;
                if (www.error != null)
                {
                    Debug.LogError("读取压缩包错误:" + zipResPath);
                    yield break;
                }
                // UnzipWithPath opens the archive with File.OpenRead, so on Android its bytes are
                // first copied out of the package into the data directory.
                zipResPath = Util.DataPath + "TXGame.res.png";
                File.WriteAllBytes(zipResPath, www.bytes);
                www.Dispose();
            }

            yield return StartCoroutine(UnzipWithPath(zipResPath, dataPath));
            var files = File.ReadAllLines(dataPath + MAIN_FILE_NAME);
            foreach (var file in files)
            {
                // Only the name field before the first '|' is kept; for example "Lua/a.lua|abc|10"
                // adds "Lua/a.lua".
                var fs = file.Split('|');
                mFileOutSide.Add(fs[0]);
            }
            Util.Log("解压耗时：" + (Time.realtimeSinceStartup - time));

            yield return new WaitForEndOfFrame();
            StartCoroutine(OnUpdateResource());
            UploadGameRecordInfo("118");
        }

        /// <summary>
        /// Loads the whole archive into memory, strips the XOR mask if it is the packed resource
        /// archive, then unpacks every entry under dirPath. It yields frames as it goes so the
        /// progress bar can redraw.
        /// </summary>
        public IEnumerator UnzipWithPath(string sourcePath, string dirPath)
        {
            if (File.Exists(sourcePath))
            {
                mUpdateUI.SetProgress(1, 0);
                ZipEntry entry = null;
                ZipInputStream zip = null;
                FileStream fsFileRead = File.OpenRead(sourcePath);
                // The whole file is buffered because the XOR pass and both zip passes below work
                // on one in-memory array.
                byte[] daBytes = new byte[fsFileRead.Length];
                if (sourcePath.Contains("TXGame.res.png"))
                {
                    //如果是大的包，必须分块读取
                    mUpdateUI.SetTitle(MCTranslator.GetTranslateContent(10));
                    yield return new WaitForEndOfFrame();
                    int bufferSize = 1024 * 1024;
                    int readLength = 0;
                    int readTotal = 0;
                    // Yields once readTotal lands on a multiple of one percent of the size; for a
                    // 200 MB file, preProcess is 2 MB, so with 1 MB reads the UI refreshes every
                    // second chunk.
                    long preProcess = fsFileRead.Length / 100;
                    while (fsFileRead.Position < fsFileRead.Length)
                    {
                        byte[] buffer = new byte[bufferSize];
                        readLength = fsFileRead.Read(buffer, 0, buffer.Length);
                        for (int i = 0; i < readLength; i++)
                        {
                            daBytes[readTotal + i] = buffer[i];
                        }
                        readTotal += readLength;
                        if (readTotal % preProcess == 0)
                        {
                            yield return new WaitForEndOfFrame();
                            mUpdateUI.SetProgress(fsFileRead.Length, readTotal);
                        }
                    }
                }
                else
                {
                    fsFileRead.Read(daBytes, 0, daBytes.Length);
                }

                fsFileRead.Close();
                if (sourcePath.Contains("TXGame.res.png"))
                {
                    mUpdateUI.SetTitle(MCTranslator.GetTranslateContent(11));
                    // Unmasking yields every dabyteLength/100 bytes, giving about one hundred
                    // progress updates.
                    int dabyteLength = daBytes.Length;
                    int displayProcess = dabyteLength / 100;
                    int currentProcess = 0;
                    for (int i = 0; i < dabyteLength; i++)
                    {
                        int keyIndex = i % localEncryptSecret.Length;
                        daBytes[i] = (byte)(daBytes[i] ^ localEncryptSecret[keyIndex]);

                        currentProcess++;
                        if (currentProcess % displayProcess == 0)
                        {
                            yield return new WaitForEndOfFrame();
                            mUpdateUI.SetProgress(dabyteLength, currentProcess);
                        }
                    }
                }
                MemoryStream memory = new MemoryStream(daBytes);
                zip = new ZipInputStream(memory);

                int processedCount = 0;
                int filecount = 0;
                // The packed archive uses a fixed estimate of 1800 entries instead of an extra
                // counting pass. Other archives are counted by reading through every entry once.
                if (sourcePath.Contains("TXGame.res.png"))
                {
                    filecount = 1800;
                }
                else
                {
                    while ((entry = zip.GetNextEntry()) != null)
                    {
                        filecount++;
                    }
                }
                // Yield interval in entries, at least 1. With 1800 entries it is 18; with 50
                // entries it is 1.
                int processInterval = Math.Max(1, filecount / 100);
                zip.Close();
                memory.Close();

                // ZipInputStream reads forward only, so after counting, a fresh stream over the
                // same bytes is opened for extraction.
                memory = new MemoryStream(daBytes);
                zip = new ZipInputStream(memory);

                while ((entry = zip.GetNextEntry()) != null)
                {
                    mUpdateUI.SetTitle(MCTranslator.GetTranslateContent(8));
                    // Failures inside UnzipFile are logged there, so one bad entry doesn't stop
                    // the remaining entries.
                    UnzipFile(entry, zip, dirPath);
                    processedCount++;
                    if (processedCount % processInterval == 0)
                    {
                        yield return new WaitForEndOfFrame();
                        mUpdateUI.SetProgress(filecount, processedCount);
                    }
                }
                try
                {
                    zip.Close();
                }
                catch (Exception e)
                {
                    Debug.LogError("UnzipWithPath Error : " + e.ToString());
                }

                Debug.LogError("解压完成：" + sourcePath);
            }
        }

        /// <summary>
        /// Writes one entry under dirPath. A name ending in '/' creates a directory; any other name
        /// replaces an existing file with the entry's bytes, read in 2048-byte chunks until Read
        /// returns 0 at the end of the entry.
        /// </summary>
        static void UnzipFile(ZipEntry entry, ZipInputStream zipInStream, string dirPath)
        {
            try
            {
                if (!(string.IsNullOrEmpty(entry.Name)))
                {
                    string filePathName = dirPath + "/" + entry.Name;
                    if (IsDirectory(filePathName))
                    {
                        if (!Directory.Exists(filePathName))
                        {
                            Directory.CreateDirectory(filePathName);
                        }
                    }
                    else
                    {
                        FileStream outStream = null;
                        if (File.Exists(filePathName))
                        {
                            File.Delete(filePathName);
                        }
                        outStream = File.Create(filePathName);

                        int readLength = 2048;
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            readLength = zipInStream.Read(data, 0, data.Length);
                            if (readLength > 0)
                            {
                                outStream.Write(data, 0, readLength);
                            }
                            else
                            {
                                break;
                            }
                        }
                        outStream.Close();
                        // The full joined path is added to the set; WriteOutSideFile prefixes
                        // mDataPath again when it checks existence, so it keeps only names that
                        // resolve to an existing file that way.
                        mFileOutSide.Add(filePathName);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("UnzipFile Error :" + ex.ToString());
            }

        }

        static bool IsDirectory(string path)
        {
            // Zip directory entries end with '/'; the path always has characters here because
            // dirPath + "/" was prepended.
            if (path[path.Length - 1] == '/')
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Per-file extraction: deletes the whole data directory, copies files.txt, then copies
        /// every file that files.txt lists from the package, with one progress step per file, and
        /// finally starts the server update.
        /// </summary>
        IEnumerator OnExtractResource()
        {
            UploadGameRecordInfo("116");
            string dataPath = Util.DataPath; //解压到指定目录
            string resPath = Util.AppContentPath();

            if (Directory.Exists(dataPath))
            {
                // Removes every earlier file, so the copy loop below starts from an empty
                // directory.
                Directory.Delete(dataPath, true);
            }
            Directory.CreateDirectory(dataPath);

            string infile = resPath + MAIN_FILE_NAME;
            string outfile = dataPath + MAIN_FILE_NAME;

            if (File.Exists(outfile))
            {
                File.Delete(outfile);
            }
            Debug.Log(infile);
            Debug.Log(outfile);

            if (Application.platform == RuntimePlatform.Android)
            {
                WWW www = new WWW(infile);
                yield return www;

                if (www.isDone)
                {
                    File.WriteAllBytes(outfile, www.bytes);
                }
                yield return 0;
            }
            else
            {
                File.Copy(infile, outfile, true);
            }
            yield return new WaitForEndOfFrame();

            //释放所有文件到数据目录
            string[] files = File.ReadAllLines(outfile);

            int i = 0;
            mUpdateUI.SetTitle(MCTranslator.GetTranslateContent(7));
            foreach (var file in files)
            {
                string[] fs = file.Split('|');
                infile = resPath + fs[0];
                outfile = dataPath + fs[0];

                // The target directory is created first because nested names such as "Lua/a.lua"
                // need their folder to exist before writing.
                string dir = Path.GetDirectoryName(outfile);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                if (Application.platform == RuntimePlatform.Android)
                {
                    WWW www = new WWW(infile);
                    yield return www;

                    if (www.isDone)
                    {
                        File.WriteAllBytes(outfile, www.bytes);
                    }
                    yield return 0;
                }
                else
                {
                    if (File.Exists(outfile))
                    {
                        File.Delete(outfile);
                    }
                    File.Copy(infile, outfile, true);
                }
                i++;
                mUpdateUI.SetProgress(files.Length, i);
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(OnUpdateResource());
        }

        /// <summary>
        /// Parses manifest text into a map keyed by file name. Empty lines are skipped, and a
        /// trailing '\r' is removed by the trims in GetFromString. A repeated name makes
        /// Dictionary.Add throw.
        /// </summary>
        Dictionary<string, ResourceData> GetResourceDataByFile(string filesText)
        {
            Dictionary<string, ResourceData> data = new Dictionary<string, ResourceData>();

            string[] files = filesText.Split('\n');
            for (int i = 0; i < files.Length; i++)
            {
                if (string.IsNullOrEmpty(files[i]))
                {
                    continue;
                }
                ResourceData rData = ResourceData.GetFromString(files[i]);

                data.Add(rData.mFileName, rData);
            }
            return data;
        }

        /// <summary>
        /// Reads the whole file as UTF-8 text. Any failure, such as a missing file, is rethrown as
        /// a new Exception carrying the original message.
        /// </summary>
        public static string ReadFileData(string path)
        {
            try
            {
                FileStream fileStream = new FileStream(path, FileMode.Open);
                int fileLength = (int)fileStream.Length;
                byte[] bytes = new byte[fileLength];
                int readLength = fileStream.Read(bytes, 0, bytes.Length);
                string strText = System.Text.Encoding.UTF8.GetString(bytes);
                fileStream.Close();
                return strText;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("md5file() fail, error:" + ex.Message);
            }
        }

        /// <summary>
        /// Same as ReadFileData, but each byte is XORed with the repeating key before decoding.
        /// </summary>
        private static string ReadFileDataXOREncryption(string path)
        {
            try
            {
                FileStream fileStream = new FileStream(path, FileMode.Open);
                int fileLength = (int)fileStream.Length;
                byte[] bytes = new byte[fileLength];
                int readLength = fileStream.Read(bytes, 0, bytes.Length);
                for (int i = 0; i < fileLength; i++)
                {
                    int keyIndex = i % localEncryptSecret.Length;
                    bytes[i] = (byte)(bytes[i] ^ localEncryptSecret[keyIndex]);
                }
                string strText = System.Text.Encoding.UTF8.GetString(bytes);
                fileStream.Close();
                return strText;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("md5file() fail, error:" + ex.Message);
            }
        }

        /// <summary>
        /// 启动更新下载
        /// </summary>
        IEnumerator OnUpdateResource()
        {
            Debug.Log("void OnUpdateResource()");

            // In audit mode, networking is skipped entirely: the outside list is saved and
            // resources are initialised from what is on disk.
            if (AppConst.AuditMode)
            {
                WriteOutSideFile();
                OnResourceInited();
                yield break;
            }
            string dataPath = Util.DataPath;
            string url = AppConst.WebUrl;
            string random = DateTime.Now.ToString("yyyymmddhhmmss");
            // A time-based query string makes the URL differ from call to call, so caches between
            // client and server don't return an old list.
            string listUrl = url + "files.txt?v=" + random;

            yield return CheckNetFileCoroutine(listUrl);

            WebClient webClient = new WebClient();
            // A synchronous download on the main thread, done after the HEAD probe has succeeded.
            string filesText = webClient.DownloadString(listUrl);
            webClient.Dispose();
            if (!Directory.Exists(dataPath))
            {
                Directory.CreateDirectory(dataPath);
            }

            string outfile = Util.DataPath + MAIN_FILE_NAME;
            // The local files.txt must exist here, since ReadFileData throws on failure;
            // extraction creates it before this coroutine runs.
            string localFilesText = ReadFileData(outfile);
            mUpdateUI.SetTitle(MCTranslator.GetTranslateContent(1));

            serverData = GetResourceDataByFile(filesText);
            localData = GetResourceDataByFile(localFilesText);

            mUpdateFilesUrl = new List<string>();
            mLocalFilesPath = new List<string>();
            mLocalFilesLength = new List<long>();
            mUpdateFiles = new List<string>();
            mSumByte = 0;

            ///资源数量进度条
            int dataCount = 0;
            int totalDataCount = serverData.Count;
            // A server entry is queued when the name is absent locally or its MD5 differs. For
            // example, server "a.lua|X|10" against local "a.lua|Y|10" deletes the old a.lua,
            // queues it and adds 10 to mSumByte.
            foreach (var item in serverData)
            {
                bool isNew = false;
                string fileName = item.Key;
                var resourceData = item.Value;
                // Names that would resolve outside the data directory are counted for progress but
                // never downloaded.
                if (!IsPathInside(dataPath, resourceData.mFileName))
                {
                    Debug.LogError("文件路径无效：" + resourceData.mFileName);
                    dataCount++;
                    mUpdateUI.SetProgress(totalDataCount, dataCount);
                    continue;
                }
                isNew = !localData.ContainsKey(fileName);
                if (!isNew)
                {
                    var localResourceData = localData[fileName];
                    isNew = !localResourceData.mMD5.Equals(resourceData.mMD5);
                    if (isNew)
                    {
                        string removeFilePath = dataPath + localResourceData.mFileName;
                        if (File.Exists(removeFilePath))
                        {
                            File.Delete(removeFilePath);
                        }
                    }
                    else
                    {
                        //如果已经下载完成,需要计算进度条大小
                        downloadFiles.Add(fileName);
                    }
                }
                if (isNew)
                {
                    string fileUrl = url + resourceData.mFileName;
                    string path = dataPath + resourceData.mFileName;

                    mUpdateFilesUrl.Add(fileUrl);
                    mLocalFilesPath.Add(path);
                    mLocalFilesLength.Add(resourceData.mSize);
                    mUpdateFiles.Add(resourceData.mFileName);
                    mSumByte += resourceData.mSize;
                }

                dataCount++;
                mUpdateUI.SetProgress(totalDataCount, dataCount);
            }
            if (mUpdateFilesUrl.Count > 0)
            {
                mUpdateUI.SetTitle(MCTranslator.GetTranslateContent(2, GetFileSize(mProgress) + "/" + GetFileSize(mSumByte)));
                // Downloads run in DownloadFileCoroutine and Update; this loop only polls each
                // frame until Update has verified every queued file.
                DownloadRes(false);
                while (mDownloadIndex < mUpdateFilesUrl.Count)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
            // The outside list is saved, Res.txt is read again, and then the resource manager and
            // Lua start.
            WriteOutSideFile();
            ReadResVersionFile();
            OnResourceInited();
            UploadGameRecordInfo("119");
        }

        void RestartDownloadRes()
        {
            // Used by the popup's Retry button. The counter is cleared and the feeder restarts on
            // the refilled queue without enqueuing the file list again.
            downloadErrorCount = 0;
            DownloadRes(true);
        }

        /// <summary>
        /// Resolves base and base+fileName to full paths and accepts the name only if the result
        /// starts with the base plus a separator. With base "/data/", "../etc/x" resolves to
        /// "/etc/x" and is rejected; an unresolvable path also returns false.
        /// </summary>
        private static bool IsPathInside(string basePath, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            try
            {
                string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
                // Without a trailing separator, a root of "/data" would also match a sibling such
                // as "/data2/x".
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }
                string full = Path.GetFullPath(basePath + fileName);
                return full.StartsWith(root, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return false;
            }
        }

        void Quit()
        {
            Application.Quit();
        }

        /// <summary>
        /// Takes an idle client from the pool and points it at the new file, resetting
        /// BytesReceived so progress deltas start from zero. Event handlers are attached only to
        /// newly created clients, so pooled ones are never subscribed twice.
        /// </summary>
        MCWebClient GetWebClient(string url, string file, long length)
        {
            MCWebClient client;
            if (mWebClientQueue.Count > 0)
            {
                client = mWebClientQueue.Dequeue();
                client.Url = url;
                client.File = file;
                client.Length = length;
                client.BytesReceived = 0;
            }
            else
            {
                client = new MCWebClient(url, file, length);
                client.DownloadProgressChanged += ProgressChanged;
                client.DownloadFileCompleted += ProgressDone;
            }
            return client;
        }

        void RecycleWebClient(MCWebClient client)
        {
            if (client == null)
            {
                return;
            }
            // CancelAsync stops any transfer still running before the client goes back into the
            // pool.
            client.CancelAsync();
            mWebClientQueue.Enqueue(client);
        }

        void DestroyWebClient(MCWebClient client)
        {
            if (client == null)
            {
                return;
            }
            // Detaches the handlers so a later event from this client no longer reaches this
            // manager.
            client.DownloadProgressChanged -= ProgressChanged;
            client.DownloadFileCompleted -= ProgressDone;
            client.CancelAsync();
        }

        void DownloadRes(bool retry)
        {
            Debug.LogWarning("DownloadRes");
            downloading = true;

            // A first call queues every file to fetch. A retry reuses the queue that
            // OnDownloadError refilled, so files are not queued twice.
            if (!retry)
            {
                for (int i = 0; i < mUpdateFilesUrl.Count; i++)
                {
                    MCDownLoadFile df = new MCDownLoadFile(mUpdateFilesUrl[i], mLocalFilesPath[i], mLocalFilesLength[i]);
                    _downloadQueue.Enqueue(df);
                }
            }

            // Any earlier feeder is stopped so that only one coroutine takes items from
            // _downloadQueue.
            if (downloadCoroutine != null)
            {
                StopCoroutine(downloadCoroutine);
            }
            downloadCoroutine = StartCoroutine(DownloadFileCoroutine());
        }

        IEnumerator DownloadFileCoroutine()
        {
            // Starts downloads until mDownloadIndex, which Update advances, reaches the number of
            // files. It waits while the queue is empty and while the number of active downloads is
            // at the cap.
            int processorCount = SystemInfo.processorCount;
            int maxDownloadThread = processorCount * THREAD_COUNT_PER_PROCESSOR;
            Debug.LogFormat("当前设备CPU核数：{0},开启的下载线程数：{1}", processorCount, maxDownloadThread);
            int needDownloadCount = mUpdateFilesUrl.Count;
            while (mDownloadIndex < needDownloadCount)
            {
                if (_downloadQueue.Count <= 0)
                {
                    yield return new WaitUntil(() => { return (_downloadQueue.Count > 0); });
                }
                MCDownLoadFile mDownF = _downloadQueue.Dequeue();
                // Registered by URL before starting, so the completion handled in Update can find
                // it; the same URL must not be in flight twice, or Add throws.
                _curDownQueue.Add(mDownF.url, mDownF); 
                StartDownloadFile(mDownF);
                while (_curDownQueue.Count >= maxDownloadThread)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        /// <summary>
        /// Formats a byte count, truncated (not rounded) to hundredths. 5,500,000 bytes gives
        /// 5.24MB. Below 0.01 MB it falls back to KB, so 5000 bytes gives 4.88KB.
        /// </summary>
        string GetFileSize(double size)
        {
            double sizeMB = size / 1024.0 / 1024.0;
            int hundredthsMB = (int)(sizeMB * 100);
            sizeMB = hundredthsMB * 1.0 / 100;
            if (sizeMB > 0)
            {
                return string.Format("{0}MB", sizeMB.ToString("0.00"));
            }
            else
            {
                //KB
                double sizeKB = size / 1024.0;
                int hundredthsKB = (int)(sizeKB * 100);
                sizeKB = hundredthsKB * 1.0 / 100;
                return string.Format("{0}KB", sizeKB.ToString("0.00"));
            }
        }

        string GetDownLoadSpeed()
        {
            // downLoadSpeed holds the bytes gained over one sample of about one second, so it is
            // shown as a per-second rate with B, KB or MB units.
            if (downLoadSpeed < 1024)
            {
                return string.Format("({0} B/S)", downLoadSpeed.ToString("0.0"));
            }
            else if (downLoadSpeed < 1024 * 1024)
            {
                return string.Format("({0} KB/S)", (downLoadSpeed / 1024.0f).ToString("0.0"));
            }
            else
            {
                return string.Format("({0} MB/S)", (downLoadSpeed / 1024.0f / 1024).ToString("0.0"));
            }
        }
        /// <summary>
        /// One pending or active download: source URL, target path, declared size and the client
        /// assigned to it once started.
        /// </summary>
        class MCDownLoadFile
        {
            public string url;
            public string file;
            public long length;
            public MCWebClient client;

            public MCDownLoadFile(string url, string file, long length)
            {
                this.url = url;
                this.file = file;
                this.length = length;
                this.client = null;
            }
        }

        /// <summary>
        /// Creates the target folder, links the pooled client to the entry so OnDownloadError can
        /// cancel it, and starts an asynchronous download straight to the target path. The progress
        /// and completion events come from the client later.
        /// </summary>
        void StartDownloadFile(MCDownLoadFile df)
        {
            string parent = Path.GetDirectoryName(df.file);
            if (!Directory.Exists(parent))
            {
                Directory.CreateDirectory(parent);
            }
            var webClient = GetWebClient(df.url, df.file, df.length);
            df.client = webClient;
            webClient.DownloadFileAsync(new Uri(df.url), df.file);
        }

        void VerifyAllFinishedFiles()
        {
            // Hashes every server-listed file on disk and logs any MD5 mismatch or missing file;
            // it changes nothing.
            foreach (var item in serverData)
            {
                string filePath = Path.Combine(mDataPath, item.Key);
                if (File.Exists(filePath))
                {
                    string serverMD5 = Util.MCMD5File(filePath);
                    if (!serverMD5.Equals(item.Value.mMD5))
                    {
                        Debug.LogErrorFormat("文件MD5错误,文件:{0}，本地MD5:{1},服务器MD5:{2}", filePath, serverMD5, item.Value.mMD5);
                    }
                }
                else
                {
                    Debug.LogError("文件不存在：" + filePath);
                }
            }

            Debug.Log("文件校验成功！");
        }

        /// <summary>
        /// Receives cumulative byte counts per client, possibly on a worker thread. It turns them
        /// into deltas, for example 1000 then 3000 adds 1000 then 2000, and adds the delta to the
        /// shared total under the lock.
        /// </summary>
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            MCWebClient mcwc = sender as MCWebClient;
            long progress = e.BytesReceived - mcwc.BytesReceived;
            mcwc.BytesReceived = e.BytesReceived;
            lock (mProgressLock)
            {
                mProgress += progress;
            }
        }

        /// <summary>
        /// Completion data carried from the worker-thread event to Update on the main thread.
        /// </summary>
        struct MCDownloadResult
        {
            public string url;
            public Exception error;
            public MCWebClient webClient;
            public long downByte;
            public MCDownloadResult(string url, Exception error, MCWebClient webClient,long downByte)
            {
                this.url = url;
                this.error = error;
                this.webClient = webClient;
                this.downByte = downByte;
            }
        }
        Queue<MCDownloadResult> downloadResultList = new Queue<MCDownloadResult>();

        /// <summary>
        /// Runs outside the main thread, so it only enqueues the outcome under a lock; hashing,
        /// file bookkeeping and UI work happen in Update, where Unity APIs can be used.
        /// </summary>
        private void ProgressDone(object sender, AsyncCompletedEventArgs e)
        {
            MCWebClient mcw = sender as MCWebClient;
            MCDownloadResult result;
            result = new MCDownloadResult();
            result.url = mcw.Url;
            result.error = e.Error;
            result.webClient = mcw;
            result.downByte = mcw.BytesReceived;
            lock (downloadResultList)
            {
                downloadResultList.Enqueue(result);
            }
        }

        private void CalculateDownloadSpeed()
        {
            // Speed is updated once the accumulated timer has passed sampleInterval since the last
            // sample. Negative differences, caused by rollbacks after failures, show as 0.
            if (reByteTimer - lastReTime > sampleInterval)
            {
                lastReTime = reByteTimer;
                long spaceByte = mProgress - lastReByte;
                if (spaceByte <= 0)
                {
                    spaceByte = 0;
                }
                downLoadSpeed = spaceByte;
                lastReByte = mProgress;
            }
        }

        void Update()
        {
            if (!downloading)
            {
                return;
            }
            reByteTimer += Time.deltaTime;
            CalculateDownloadSpeed();
            // At most one completed download is handled per frame.
            if (downloadResultList.Count > 0)
            {
                MCDownloadResult result;
                lock (downloadResultList)
                {
                    result = downloadResultList.Dequeue();
                }
                // Results whose URL is no longer active, such as clients cancelled by
                // OnDownloadError, are ignored; that entry was already put back in the queue.
                if (!_curDownQueue.ContainsKey(result.url))
                {
                    return;
                }
                RecycleWebClient(result.webClient);
                var df = _curDownQueue[result.url];
                _curDownQueue.Remove(result.url);
                if (result.error != null)
                {
                    // Bytes from the failed attempt are removed from the total before the file is
                    // queued again, so a retry doesn't count them twice.
                    mProgress -= result.downByte;
                    Debug.LogErrorFormat("下载{0}出错:{1}", result.url, result.error.Message);
                    downloadErrorCount++;
                    OnDownloadError();
                    _downloadQueue.Enqueue(df);
                    return;
                }
                else
                {
                    // The server manifest key is taken by cutting the base URL from the download
                    // URL, since each URL was built as WebUrl + file name.
                    string fileName = df.url.Replace(AppConst.WebUrl, string.Empty);
                    ResourceData resourceData = serverData[fileName];
                    string localMD5 = Util.MCMD5File(df.file);
                    string serverMD5 = resourceData.mMD5;
                    if (!localMD5.Equals(serverMD5))
                    {
                        mProgress -= result.downByte;
                        Debug.LogErrorFormat("MD5不一样,文件：{0},本地文件MD5:{1},服务器MD5:{2}", df.file, localMD5, serverMD5);
                        downloadErrorCount++;
                        OnDownloadError();
                        _downloadQueue.Enqueue(df);
                        return;
                    }
                    else
                    {
                        // After an MD5 match, files.txt is rewritten at once through
                        // AddDownLoadedFileFromServer, so finished files are not fetched again if
                        // the app stops mid-update.
                        mDownloadIndex++;
                        downloadFiles.Add(fileName);
                        AddDownLoadedFileFromServer(fileName, resourceData);
                        if (!mFileOutSide.Contains(fileName))
                        {
                           mFileOutSide.Add(fileName);
                           WriteOutSideFile();
                        }
                        // A success clears the error counter, so MAX_DOWNLOAD_ERROR_COUNT counts
                        // only consecutive failures.
                        downloadErrorCount = 0;
                    }
                }
            }
            mUpdateUI.SetProgress(mSumByte, mProgress);
            mUpdateUI.SetTitle(MCTranslator.GetTranslateContent(2, GetFileSize(mProgress) + "/" + GetFileSize(mSumByte) + " " + GetDownLoadSpeed()));
            // Stops Update's work once every queued file is verified; OnUpdateResource's polling
            // loop ends on the same condition.
            if (mDownloadIndex == mUpdateFilesUrl.Count)
            {
                downloading = false;
            }
        }

        /// <summary>
        /// After enough consecutive failures, it stops the feeder, cancels every active client,
        /// puts those files back in the queue and asks the player whether to retry or quit.
        /// </summary>
        void OnDownloadError()
        {
            if (downloadErrorCount >= MAX_DOWNLOAD_ERROR_COUNT)
            {
                if (downloadCoroutine != null)
                {
                    StopCoroutine(downloadCoroutine);
                }
                foreach (var item in _curDownQueue)
                {
                    RecycleWebClient(item.Value.client);
                    _downloadQueue.Enqueue(item.Value);
                }
                // Clearing the active map makes Update ignore the cancellation completions that
                // arrive later from those clients.
                _curDownQueue.Clear();
                Debug.LogError("Download error");
                mUpdateUI.ShowPopup(MCTranslator.GetTranslateContent(3), MCTranslator.GetTranslateContent(4), RestartDownloadRes, Quit, MCTranslator.GetTranslateContent(5), MCTranslator.GetTranslateContent(6));
            }
        }

        /// <summary>
        /// 添加更新的资源数据到列表并写到文件中
        /// </summary>
        void AddDownLoadedFileFromServer(string key, ResourceData data)
        {
            // Replaces or adds the entry, then rewrites files.txt from the whole local map.
            if (localData.ContainsKey(key))
            {
                localData[key] = data;
            }
            else
            {
                localData.Add(key, data);
            }
            WriteAllMD5Text();
        }

        void WriteAllMD5Text()
        {
            // One name|md5|size line per local entry, overwriting files.txt in full each time.
            StringBuilder sb = new StringBuilder(localData.Count);

            foreach (var item in localData)
            {
                var rd = item.Value;
                sb.AppendFormat(rd.Parse2String());
                sb.AppendLine();
            }
            File.WriteAllText(mDataPath + MAIN_FILE_NAME, sb.ToString());
        }

        /// <summary>
        /// 资源初始化
        /// </summary>
        public void OnResourceInited()
        {
            // Resource loading has to finish before Lua starts, so OnInitialize runs from the
            // callback.
            ResManager.Initialize("StreamingAssets", delegate ()
            {
                this.OnInitialize();
            });
        }

        void OnInitialize()
        {
            // Lua has to be running before the Game and Network scripts load, and those scripts
            // load before NetManager.OnInit; Game.OnInitOK is then called with isLogin true and
            // the other two flags false.
            Util.ClearMemory();
            LuaManager.InitStart();
            LuaManager.DoFile("Logic/Game");         //加载游戏
            LuaManager.DoFile("Logic/Network");      //加载网络
            NetManager.OnInit();                     //初始化网络
            bool isLogin = false;
            bool isOk = false;
            bool bRepaired = false;
            isLogin = true;
            Util.CallFunc("Game", "OnInitOK", new object[] { isLogin, isOk, bRepaired });     //初始化完成
            initialize = true;
            UpLoadDeviceData("1");
        }

        void OnDestroy()
        {
            if (NetManager != null)
            {
                NetManager.Unload();
            }
            if (LuaManager != null)
            {
                LuaManager.Close();
            }
        }

        /// <summary>
        /// 记录游戏启动流程
        /// </summary>
        /// <param name="recordPoint"></param>
        public static void UploadGameRecordInfo(string recordPoint)
        {
            // Same once-per-install PlayerPrefs gate as UpLoadDeviceData, with the same key
            // prefix.
            string recordPointKey = "recordPoint" + recordPoint;
            if (PlayerPrefs.HasKey("recordPoint" + recordPoint))
            {
                return;
            }
            PlayerPrefs.SetInt(recordPointKey, 1);
            // The copy gives the thread its own collection: the device fields from systemInfo plus
            // this record point. Without a prior InitSystemInfo call, only recordPoint is sent.
            NameValueCollection uploadData = new NameValueCollection(systemInfo);
            uploadData.Add("recordPoint", recordPoint);
            Thread thread = new Thread(() => { UploadGameRecordInfoThread(uploadData); });
            thread.Start();
        }

        static void UploadGameRecordInfoThread(NameValueCollection uploadData)
        {
            string startUrl = "http://" + AppConst.CenterIp + AppConst.CenterPort;
            try
            {
                string action = startUrl + "/act/AddClientRunningRecord";
                MCWebClient webClient = new MCWebClient(action, string.Empty, 0);
                // UploadValues sends the fields as a form POST; errors are only logged.
                webClient.UploadValues(action, uploadData);
            }
            catch (Exception e)
            {
                Util.LogError(e.Message);
            }
        }

        static NameValueCollection systemInfo = new NameValueCollection();
        /// <summary>
        /// NameValueCollection.Add appends values, so a second call would send each field with two
        /// values; it is meant to be called once before records are uploaded.
        /// </summary>
        public static void InitSystemInfo()
        {
            systemInfo.Add("platform", SDKManager.GetSDKType());
            systemInfo.Add("deviceId", SystemInfo.deviceUniqueIdentifier);
            systemInfo.Add("deviceMode", SystemInfo.deviceModel);
            systemInfo.Add("deviceName", SystemInfo.deviceName);
            systemInfo.Add("packageName", Application.bundleIdentifier);
            systemInfo.Add("version", Application.version);
        }

        /// <summary>
        /// WebClient with fields for the pool and progress tracking; every request it makes has
        /// keep-alive disabled and uses DOWNLOAD_TIMEOUT.
        /// </summary>
        public class MCWebClient : WebClient
        {
            /// <summary>
            /// Last cumulative byte count seen by ProgressChanged; the pool resets it to 0 when the
            /// client is reused.
            /// </summary>
            public long BytesReceived;

            public MCWebClient(string url, string file, long length)
            {
                Url = url;
                File = file;
                Length = length;
            }

            public string Url { get; set; }
            public string File { get; set; }
            public long Length { get; set; }

            protected override WebRequest GetWebRequest(Uri address)
            {
                HttpWebRequest request = base.GetWebRequest(address) as HttpWebRequest;
                request.KeepAlive = false;
                request.Timeout = DOWNLOAD_TIMEOUT;
                return request;
            }
            /// <summary>
            /// The latest response is kept so Close can release it.
            /// </summary>
            WebResponse response;
            protected override WebResponse GetWebResponse(WebRequest request)
            {
                this.response = base.GetWebResponse(request);
                return response;
            }

            public void Close()
            {
                if (this.response != null)
                {
                    this.response.Close();
                }
            }
        }

        /// <summary>
        /// 资源数据
        /// </summary>
        public class ResourceData
        {
            /// <summary>
            /// 文件列表
            /// </summary>
            public string mFileName = null;

            /// <summary>
            /// 文件MD5
            /// </summary>
            public string mMD5 = null;

            /// <summary>
            /// 文件大小
            /// </summary>
            public long mSize = 0;

            public ResourceData(string fileName, string md5, long size)
            {
                mFileName = fileName;
                mMD5 = md5;
                mSize = size;
            }

            /// <summary>
            /// 解析
            /// </summary>
            /// <returns></returns>
            public string Parse2String()
            {
                // Produces the manifest line format read by GetFromString; "Lua/a.lua", "abc" and
                // 123 become "Lua/a.lua|abc|123".
                return string.Format("{0}|{1}|{2}", mFileName, mMD5, mSize).TrimEnd();
            }

            /// <summary>
            /// 从服务器反序列的文本中生成ResourceData
            /// </summary>
            /// <param name="content"></param>
            /// <returns></returns>
            public static ResourceData GetFromString(string content)
            {
                // Expects at least three '|' fields. Fewer fields throw IndexOutOfRangeException,
                // and a non-numeric size makes long.Parse throw FormatException.
                string[] ss = content.Split('|');

                string name = ss[0].Trim();
                string mD5 = ss[1].Trim();
                long nSize = long.Parse(ss[2].Trim());
                return new ResourceData(name, mD5, nSize);
            }
        }
    }
}
