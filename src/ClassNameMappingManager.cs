/*
 * Holds one in-memory table that maps class names to replacement names. ReadNameMappingFile fills
 * it from a data file under Util.DataPath, and GetClassMappingName looks names up. Add, Remove and
 * Clear edit the table directly.
 */
using LuaFramework;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class ClassNameMappingManager
{
    public static readonly ClassNameMappingManager Instance = new ClassNameMappingManager();
    private Dictionary<string, string> nameMapping = new Dictionary<string, string>();
    private ClassNameMappingManager() : base()
    {
    }

    /// <summary>
    /// 加载桌面端混淆后类名名字映射表
    /// </summary>
    public void ReadNameMappingFile()
    {
        string desktopMappingFilePath = Util.DataPath + "com_example_app.data";
        if (!File.Exists(desktopMappingFilePath))
        {
            Debug.LogErrorFormat("the file is not exists,path:{0}", desktopMappingFilePath);
            return;
        }
        byte[] desktopMappingFile = File.ReadAllBytes(desktopMappingFilePath);

        // The bytes go through Util.XOREncryptionData with a fixed key before they are read as
        // UTF-8 text.
        Util.XOREncryptionData(desktopMappingFile, "ENCRYPTION_KEY_PLACEHOLDER");

        string text = Encoding.UTF8.GetString(desktopMappingFile);
        string[] lines = text.Split('\n');
        foreach (var item in lines)
        {
            // Each line holds a key and a value separated by single spaces. Lines with fewer than
            // two parts are skipped, extra parts are ignored, and Trim drops a trailing carriage
            // return.
            string[] keyValue = item.Split(' ');
            if (keyValue.Length < 2)
            {
                continue;
            }
            // Dictionary.Add throws on a duplicate key, so a repeated key in the file, or a second
            // read without Clear, stops the load with an exception.
            nameMapping.Add(keyValue[0].Trim(), keyValue[1].Trim());
        }
    }

    /// <summary>
    /// 获取桌面端混淆过的类名
    /// </summary>
    public bool GetClassMappingName(string className, out string mappingName)
    {
        if (!nameMapping.ContainsKey(className))
        {
            mappingName = string.Empty;
            Debug.LogErrorFormat("mappingName is null:key:{0}", className);
            return false;
        }
        mappingName = nameMapping[className];
        return true;
    }

    public void Add(string className, string mappingName)
    {
        if (nameMapping.ContainsKey(className))
        {
            return;
        }
        nameMapping.Add(className, mappingName);
    }

    public void Remove(string className)
    {
        nameMapping.Remove(className);
    }

    public void Clear()
    {
        nameMapping.Clear();
    }
}
