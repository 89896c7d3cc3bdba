/*
 * Fetches text from URLs and hands each result to the function named by mFunc and mNameFunc
 * through Util.CallFunc. Request starts the RequestWeb coroutine, which adds a v= current-time
 * query parameter, downloads with WWW and pushes a WebParam holding the body or error text onto
 * the static responseWPs list. RequestFunc does the same job blocking, through WebRequest. Update
 * drains that list each frame and makes the calls. Results queued while no WebTool exists wait in
 * the static list until some instance runs Update.
 */
using LuaInterface;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Net;

namespace LuaFramework
{
    public class WebTool : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so Instance() returns null before the component
        /// wakes and after it is destroyed.
        /// </summary>
        private static WebTool m_Instance;
        /// <summary>
        /// Static, so every WebTool and both request paths share it. Entries wait here until some
        /// instance's Update hands them on, and they outlive the instance that queued them.
        /// </summary>
        private static List<WebParam> responseWPs = new List<WebParam>();
        public WebTool()
        {
        }

        public static WebTool Instance()
        {
            return m_Instance;
        }

        /// <summary>
        /// One request's round trip. mURL keeps the URL without the added v= parameter, and mFunc
        /// and mNameFunc go to Util.CallFunc unchanged. mResult holds either the response body or
        /// an error message.
        /// </summary>
        public class WebParam {
            public string mURL;
            public string mFunc;
            public string mNameFunc;
            public string mResult;
        }

        void Awake()
        {         
            m_Instance = this;
        }

        void OnDestroy()
        {
            m_Instance = null;
        }

        public void Request(string url, string func, string nameFunc)
        {
            StartCoroutine(RequestWeb(url, func, nameFunc));
        }

        public void RequestFunc(object arg)
        {
            // arg must be a WebParam; any other type throws here, before the try block.
            WebParam tWebParam = (WebParam)arg;
            string tURL = tWebParam.mURL;
            string tFunc = tWebParam.mFunc;
            string tNameFunc = tWebParam.mNameFunc;
            try
            {
                string tRandom = System.DateTime.Now.ToString("yyyymmddhhmmss");
                // Keeps an existing query string. "a.php?id=1" gets "&v=..." and "a.php" gets
                // "?v=...", so each request URL carries the current time.
                if (tURL.IndexOf('?') > 0)
                {
                    tURL = tURL + "&v=" + tRandom;
                }
                else
                {
                    tURL = tURL + "?v=" + tRandom;
                }
                WebRequest request = WebRequest.Create(tURL);
                // GetResponse blocks until the server answers. Exceptions from here or from the
                // read below land in the catch.
                WebResponse response = request.GetResponse();
                Stream resStream = response.GetResponseStream();
                using (StreamReader sr = new StreamReader(resStream, Encoding.UTF8))
                {
                    string content = sr.ReadToEnd();

                    tWebParam.mResult = content;
                    responseWPs.Add(tWebParam);
                }
            }
            catch (Exception e)
            {
                string errorStr = e.Message;
                // The error message travels in mResult exactly like a body, so the receiving
                // function gets one string either way.
                tWebParam.mResult = errorStr;
                responseWPs.Add(tWebParam);
            }
        }

        void Update()
        {
            if (responseWPs.Count > 0) {
                // RemoveAt followed by i-- reads index 0 each pass, so the list drains front to
                // back. Entries a callback adds during the loop are handled in the same frame.
                for (int i = 0; i < responseWPs.Count; i++)
                {
                    WebParam tWebParam = responseWPs[i];
                    responseWPs.RemoveAt(i);
                    i--;
                    Util.CallFunc(tWebParam.mFunc, tWebParam.mNameFunc, new object[] { tWebParam.mResult });
                }
            }
        }

        public IEnumerator RequestWeb(string url,string func,string nameFunc)
        {
            WebParam tWebParam = new WebParam();
            tWebParam.mFunc = func;
            tWebParam.mNameFunc = nameFunc;
            tWebParam.mURL = url;
            string tRandom = System.DateTime.Now.ToString("yyyymmddhhmmss");
            if (url.IndexOf('?') > 0)
            {
                url = url + "&v=" + tRandom;
            }
            else {
                url = url + "?v=" + tRandom;
            }
            
            WWW ret = new WWW(url);
            // Suspends the coroutine until the download finishes or fails.
            yield return ret;
            if (ret.error != null)
            {
                tWebParam.mResult = ret.error;
                responseWPs.Add(tWebParam);
                yield break;
            }
            if (string.IsNullOrEmpty(ret.text))
            {
                tWebParam.mResult = ret.text;
                responseWPs.Add(tWebParam);
                yield break;
            }
            tWebParam.mResult = ret.text;
            responseWPs.Add(tWebParam);
        }
    }
}
