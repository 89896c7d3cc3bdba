/*
 * Applies a text style from MCFontConfig, picked by index, to the Text on this object. The style
 * is either a gradient through GradientColor or a plain color, plus an optional BetterOutline. The
 * config is loaded once and cached in a static field shared by every instance: from
 * AuditConfigManager in audit mode, and from LuaHelper's config manager otherwise. OnEnable
 * reapplies the stored type.
 */
using UnityEngine;
using UnityEngine.UI;
using UiEffect;
using LuaFramework;

[RequireComponent(typeof(BetterOutline))]
[RequireComponent(typeof(GradientColor))]
public class SMFontColor : MonoBehaviour
{
	public int type;
	private Text m_Text;
	private BetterOutline m_Outline;
	private GradientColor m_GradientColor;
	private static MCFontConfig m_FontConfig;
	const string FONT_CONFIG_NAME = "MCFontConfig";

	void OnEnable()
	{
		SetType(type);
	}

	public void SetTypeOnLua(int numType)
	{
		// An index past the end falls back to style 0.
		if (numType >= GetFontConfig().Configs.Count)
			numType = 0;
		SetType(numType);
	}

	/// <summary>
	/// 传入 newType 去设置 富文本的颜色类型
	/// </summary>
	public void SetType(int newType)
	{
		// Init disables the text and whitens all four gradient colors, so no colors from a
		// previous style remain; the text is enabled again at the end.
		Init();
		type = newType;
		MCFontStyle item = GetFontConfig()[newType];
		m_GradientColor.enabled = item.HasGradient;
		m_Outline.enabled = item.HasOutline;

		if (item.HasGradient)
		{
			m_Text.color = Color.white;
			// The cast relies on both direction enums sharing numeric values.
			m_GradientColor.direction = (GradientColor.DIRECTION)item.GradientDir;
			// Vertical styles read entries 0 and 1 of GradientColor, and other directions read 2
			// and 3, so horizontal styles need four entries.
			if (item.GradientDir == MCFontStyle.GradientDirection.Vertical)
			{
				m_GradientColor.colorTop = item.GradientColor [0];
				m_GradientColor.colorBottom = item.GradientColor [1];
			}
			else
			{
				m_GradientColor.colorLeft = item.GradientColor [2];
				m_GradientColor.colorRight = item.GradientColor [3];
			}
		}
		else
			m_Text.color = item.FontColor;
		
		if (item.HasOutline)
		{
			m_Outline.effectColor = item.OutlineColor;
			m_Outline.effectDistance = item.OutlineEffectDistance;
		}
		// Marks layout, vertices and material dirty so the new colors show on the next canvas
		// update.
		m_Text.SetAllDirty();
		m_Text.enabled = true;
	}

	/// <summary>
	/// 初始化一些状态
	/// </summary>
	void Init()
	{
		m_Text = gameObject.GetComponent<Text>();
		m_Outline = gameObject.GetComponent<BetterOutline>();
		if (m_Outline == null)
		{
			m_Outline = gameObject.AddComponent<BetterOutline>();
		}
		m_GradientColor = gameObject.GetComponent<GradientColor>();
		if (m_GradientColor == null)
		{
			m_GradientColor = gameObject.AddComponent<GradientColor>();
		}

		m_Text.enabled = false;
		m_GradientColor.colorTop = Color.white;
		m_GradientColor.colorBottom = Color.white;
		m_GradientColor.colorLeft = Color.white;
		m_GradientColor.colorRight = Color.white;
	}

	/// <summary>
	/// 获取颜色配置表 首先要看是否为审核服
	/// </summary>
	private MCFontConfig GetFontConfig()
	{
		if (m_FontConfig != null)
			return m_FontConfig;

		// A null result is not cached, so the next call tries again.
		if (AppConst.AuditMode)
			m_FontConfig = AuditConfigManager.Instance.GetConfig(FONT_CONFIG_NAME) as MCFontConfig;
		else
			m_FontConfig = LuaHelper.GetConfigManager().GetConfig(FONT_CONFIG_NAME) as MCFontConfig;
		
		return m_FontConfig;
	}
}
