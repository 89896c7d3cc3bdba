/*
 * Keeps a list of registered config names and, on Init, loads each one from the "config/<name>"
 * asset bundle through ResManager, storing the first loaded object as a ScriptableObject under
 * that name. GetConfig looks the results up by name. Names must be added before Init, and a lookup
 * only succeeds once that config's load callback has run.
 */
using System.Collections.Generic;
using System;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using UnityEngine;

namespace LuaFramework
{
    public class ConfigManager : Manager
    {
        List<string> _configNames = new List<string>();
        Dictionary<string, ScriptableObject> _configs = new Dictionary<string, ScriptableObject>();
        public ConfigManager()
        {

        }

        public void AddConfigName(string name)
        {
            _configNames.Add(name);
        }

        public void Init()
        {
            for (int i = 0; i < _configNames.Count; i++)
            {
                string configName = _configNames[i];
                // configName is declared inside the loop, so each callback captures its own name
                // rather than the last one.
                LoadConfig("config/" + configName, configName, (objs) =>
                {

                    // A name registered twice makes Add throw here; an asset of another type is
                    // stored as null.
                    _configs.Add(configName, objs[0] as ScriptableObject);

                });
            }
        }

        public ScriptableObject GetConfig(string name)
        {
            if (!_configs.ContainsKey(name))
            {
                Debug.LogError("ConfigManager 找不到配置,name:" + name);
                return null;
            }
            return _configs[name];

        }

        public void LoadConfig(string assetBundleName, string assetName, Action<UnityEngine.Object[]> func)
        {
            ResManager.LoadAsset<ScriptableObject>(assetBundleName, new string[] { assetName }, true, func, null);
        }

    }
}
