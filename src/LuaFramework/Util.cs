using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Paths, file helpers and calls into Lua for the C# side.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Where the resources are extracted and updated: a folder under the persistent data path.
        /// </summary>
        public static string DataPath
        {
            get { return Application.persistentDataPath + "/" + AppConst.AppName.ToLower() + "/"; }
        }

        /// <summary>
        /// The folder of the files that ship inside the app.
        /// </summary>
        public static string AppContentPath()
        {
            return Application.streamingAssetsPath + "/";
        }

        /// <summary>
        /// The data folder as a path, or as a file:// address when isLocalPath is false.
        /// </summary>
        public static string GetRelativePath(bool isLocalPath)
        {
            return isLocalPath ? DataPath : "file://" + DataPath;
        }

        /// <summary>
        /// XORs data in place with the key, byte i with key[i % key.Length]; applying it twice
        /// gives the data back.
        /// </summary>
        public static void XOREncryptionData(byte[] data, string key)
        {
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (byte)(data[i] ^ key[i % key.Length]);
            }
        }

        public static string getMd5ByBytes(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(data));
            }
        }

        public static string MCMD5File(string file)
        {
            using (FileStream fs = File.OpenRead(file))
            using (MD5 md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(fs));
            }
        }

        static string ToHex(byte[] hash)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        public static void Log(string str)
        {
            Debug.Log(str);
        }

        public static void LogError(string str)
        {
            Debug.LogError(str);
        }

        public static void ClearMemory()
        {
            GC.Collect();
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Puts the object and everything under it on the named layer.
        /// </summary>
        public static void SetObjLayer(Transform trans, string layerName)
        {
            int layer = LayerMask.NameToLayer(layerName);
            trans.gameObject.layer = layer;
            foreach (Transform child in trans)
            {
                SetObjLayer(child, layerName);
            }
        }

        /// <summary>
        /// Calls module.func in Lua; does nothing when Lua is not started or the function is
        /// missing, and logs a Lua error instead of throwing.
        /// </summary>
        public static void CallFunc(string module, string func, params object[] args)
        {
            CallMethod(module, func, args);
        }

        /// <summary>
        /// Calls module.func in Lua and returns its results; null when it could not be called.
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaManager luaMgr = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            if (luaMgr == null)
            {
                return null;
            }
            return luaMgr.CallFunction(module + "." + func, args);
        }
    }
}
