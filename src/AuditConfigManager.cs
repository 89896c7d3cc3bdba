/*
 * Serves named ScriptableObject configs from one scene component: Instance finds the component on
 * first access, and GetConfig builds a name-to-asset map from the configs list on its first call,
 * then looks names up in it, logging an error and returning null on a miss.
 */
using System.Collections.Generic;
using UnityEngine;

public class AuditConfigManager : MonoBehaviour
{
    private static AuditConfigManager _instance;
    public static AuditConfigManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AuditConfigManager>();
            }
            return _instance;
        }
    }
    public List<ScriptableObject> configs;
    private Dictionary<string, ScriptableObject> _configMap;

    public ScriptableObject GetConfig(string name)
    {
        if (_configMap == null)
        {
            _configMap = new Dictionary<string, ScriptableObject>();
            for (int i = 0; i < configs.Count; i++)
            {
                ScriptableObject item = configs[i];
                // When two assets share a name, the first one in the list wins.
                if (!_configMap.ContainsKey(item.name))
                    _configMap.Add(item.name, item);
            }
        }
        ScriptableObject cfg = null;
        if (!_configMap.TryGetValue(name, out cfg))
            Debug.LogError("获取配置表失败，name:" + name);
        return cfg;
    }
}
