using System;
using UnityEngine;

/// <summary>
/// 文字样式
/// </summary>
[Serializable]
public class MCFontStyle
{
    /// <summary>
    /// 样式名称
    /// </summary>
    [SerializeField]
    private string m_Name;
    /// <summary>
    /// 样式ID
    /// </summary>
    [SerializeField]
    [HideInInspector]
    private int m_ID;

    /// <summary>
    /// 字体颜色
    /// </summary>
    [SerializeField]
    private Color m_FontColor;
    /// <summary>
    /// 描边颜色
    /// </summary>
    [SerializeField]
    private Color m_OutlineColor;
    /// <summary>
    /// 渐变颜色
    /// </summary>
    [SerializeField]
    private Color[] m_GradientColor;

    /// <summary>
    /// 描边开关
    /// </summary>
    [SerializeField]
    private bool m_HasOutline;
    /// <summary>
    /// 渐变开关
    /// </summary>
    [SerializeField]
    private bool m_HasGradient;
    /// <summary>
    /// 渐变方向
    /// </summary>
    [SerializeField]
    private GradientDirection m_GradientDir;

    /// <summary>
    /// 投影距离
    /// </summary>
    [SerializeField]
    private Vector2 m_OutlineEffectDistance;

    /// <summary>
    /// 渐变方向枚举
    /// </summary>
    public enum GradientDirection
    {
        /// <summary>
        /// 垂直
        /// </summary>
        Vertical,
        /// <summary>
        /// 水平
        /// </summary>
        Horizontal,
        /// <summary>
        /// 全部
        /// </summary>
        Both
    }


    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="id">ID</param>
    public MCFontStyle(int id)
    {
        // A new style is white throughout with outline and gradient off. The name is a placeholder
        // until it is edited.
        ID = id;
        Name = "待使用";
        FontColor = Color.white;
        OutlineColor = Color.white;
        GradientDir = GradientDirection.Vertical;
        // Four gradient colours are set by default, so code reading the gradient can expect four
        // entries unless it is replaced.
        GradientColor = new Color[] { Color.white, Color.white, Color.white, Color.white };
        OutlineEffectDistance = Vector2.one;
    }


    /// <summary>
    /// 名称
    /// </summary>
    public string Name
    {
        set
        {
            m_Name = value;
        }
        get
        {
            return m_Name;
        }
    }

    /// <summary>
    /// ID号
    /// </summary>
    public int ID
    {
        // Only code in this assembly sets the ID; MCFontConfig rewrites it to match the list
        // index.
        internal set
        {
            m_ID = value;
        }
        get
        {
            return m_ID;
        }
    }

    /// <summary>
    /// 字体颜色
    /// </summary>
    public Color FontColor
    {
        set
        {
            m_FontColor = value;
        }
        get
        {
            return m_FontColor;
        }
    }

    /// <summary>
    /// 描边颜色
    /// </summary>
    public Color OutlineColor
    {
        set
        {
            m_OutlineColor = value;
        }
        get
        {
            return m_OutlineColor;
        }
    }

    /// <summary>
    /// 渐变色
    /// </summary>
    public Color[] GradientColor
    {
        set
        {
            m_GradientColor = value;
        }
        get
        {
            return m_GradientColor;
        }
    }

    /// <summary>
    /// 是否启用描边
    /// </summary>
    public bool HasOutline
    {
        set
        {
            m_HasOutline = value;
        }
        get
        {
            return m_HasOutline;
        }
    }

    /// <summary>
    /// 是否启用渐变
    /// </summary>
    public bool HasGradient
    {
        set
        {
            m_HasGradient = value;
        }
        get
        {
            return m_HasGradient;
        }
    }

    /// <summary>
    /// 渐变方向
    /// </summary>
    public GradientDirection GradientDir
    {
        set
        {
            m_GradientDir = value;
        }
        get
        {
            return m_GradientDir;
        }
    }

    /// <summary>
    /// 描边
    /// </summary>
    public Vector2 OutlineEffectDistance
    {
        set
        {
            m_OutlineEffectDistance = value;
        }
        get
        {
            return m_OutlineEffectDistance;
        }
    }
}
