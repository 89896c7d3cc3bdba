using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 文字样式配置文件
/// </summary>
public class MCFontConfig : ScriptableObject
{
    /// <summary>
    /// 名称
    /// </summary>
    public string Name = "魔城字体配置表";

    /// <summary>
    /// 配置集合
    /// </summary>
    [SerializeField]
    private List<MCFontStyle> m_Configs;

    /// <summary>
    /// 构造函数
    /// </summary>
    public MCFontConfig()
    {
        // A ScriptableObject made from a serialized asset has this list overwritten by the saved
        // data.
        Configs = new List<MCFontStyle>();
    }

    /// <summary>
    /// 获取对应配置
    /// </summary>
    /// <param name="id">配置ID</param>
    /// <returns>配置</returns>
    public MCFontStyle this[int id]
    {
        get
        {
            // Reads by list position; this matches a style's ID because every add, remove and
            // insert renumbers the list.
            return Configs[id];
        }
    }

    /// <summary>
    /// 组件集合
    /// </summary>
    public List<MCFontStyle> Configs
    {
        internal set
        {
            m_Configs = value;
        }
        get
        {
            return m_Configs;
        }
    }

    /// <summary>
    /// 添加配置
    /// </summary>
    /// <param name="font">配置，不传值不做配置</param>
    public void AddFontStyle(MCFontStyle font = null)
    {
        // The next free ID is the current count. A style passed in keeps its old ID until the
        // renumbering below.
        int id = Configs.Count;
        if (font == null)
        {
            font = new MCFontStyle(id);
        }
        Configs.Add(font);
        RefreshConfigs();
    }

    /// <summary>
    /// 移除指定配置
    /// </summary>
    /// <param name="id"></param>
    public void RemoveFontStyle(int id)
    {
        Configs.RemoveAt(id);
        RefreshConfigs();
    }

    /// <summary>
    /// 添加指定颜色
    /// </summary>
    /// <param name="id"></param>
    public void InsertFontStyle(int id)
    {
        // Inserting moves later styles up by one, so IDs held elsewhere for those styles point one
        // entry lower afterwards.
        Configs.Insert(id, new MCFontStyle(id));
        RefreshConfigs();
    }


    /// <summary>
    /// 刷新ID
    /// </summary>
    void RefreshConfigs()
    {
        // Keeps each ID equal to its list index after any change.
        for (int i = 0; i < Configs.Count; i++)
        {
            Configs[i].ID = i;
        }
    }

}
