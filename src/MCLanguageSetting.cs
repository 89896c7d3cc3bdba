/*
 * Fills a Text component with a translated string that the Lua TranslateTool looks up by TextId.
 * It also applies a font size and a horizontal offset from the same entry. ChangeLanguage stores
 * the chosen language in AppConst.Language and runs the lookup again on every loaded instance.
 * GetText offers the same string lookup to code that has no component.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LuaFramework;

/// <summary>
/// 语言设置
/// </summary>
public class MCLanguageSetting : MonoBehaviour {


    public enum LanguageType
    {
        Chinese,//0
        English,//1
        Traditional//2
    }
    public int TextId;
    private Text mText;
	private RectTransform mRect;

    /// <summary>
    /// 切换语言
    /// </summary>
    /// <param name="mlanguage"></param>
	public static void ChangeLanguage(LanguageType mlanguage)
	{
        // The value is stored one-based: Chinese 0 becomes 1, English 2 and Traditional 3.
        AppConst.Language = (int)mlanguage + 1;
        ChangeAlltext();
	}
    /// <summary>
    /// 改变当前所有文本
    /// </summary>
    static void ChangeAlltext()
    {
        foreach (MCLanguageSetting setting in FindObjectsOfType<MCLanguageSetting>())
        {
            // mText is only set in Start, so instances that have not started yet, or that have no
            // Text, are skipped here.
            if (setting.mText != null) setting.SetText();
        }
    }
    /// <summary>
    /// 单个设置文本
    /// </summary>
    /// <param name="id">翻译表中的ID</param>
    public static string GetText(int id)
    {
        object[] result = Util.CallMethod("TranslateTool", "GetText", id);
        // An empty or missing result is logged and becomes an empty string.
        if (result == null || result.Length <= 0)
        {
            Debug.LogError("获取翻译文字异常1");
            return string.Empty;        
        }
        if (result[0] == null)
        {
            Debug.LogError("获取翻译文字异常2");
            return string.Empty;
        }
        return result[0].ToString();
    }
	void Start () 
	{
		mText = transform.GetComponent<Text> ();
		mRect = transform.GetComponent<RectTransform>();

		if(mText == null){
			Debug.LogError("该物体没有Text组件");
			return;
		}
		SetText();
	}
	private void SetText(){
		//Text标签赋值
		object[] temp = Util.CallMethod("TranslateTool", "GetText",TextId);
		if (temp == null || temp.Length <= 0)
		{
			Debug.LogError("获取翻译文字异常" + TextId);
			return;
		}
		mText.text = temp[0].ToString();

		//字体大小
		object[] tmp1 = Util.CallMethod("TranslateTool", "GetTextFontSize", TextId);
		if (tmp1.Length <= 0)
		{
			Debug.LogError("获取翻译文字异常");
			return;
		}
		try
		{
            // Convert.ToInt32 throws on non-numeric values; the catch logs the ID and the value.
            int fSize = Convert.ToInt32(tmp1[0]);
            // A size of zero or below keeps the font size set in the editor.
            if (fSize > 0) mText.fontSize = fSize;
		}
		catch (Exception)
		{
			Debug.LogError("翻译表ID:" + TextId + "的字体大小非数字>" + tmp1[0]);
		}
		//偏移量
		object[] tmp2 = Util.CallMethod("TranslateTool", "GetTextFontOffset", TextId);
		if (tmp2.Length <= 0)
		{
			Debug.LogError("获取翻译文字异常");
			return;
		}
		try
		{
			int fOffSet = Convert.ToInt32(tmp2[0]);
			if (fOffSet != 0)
			{
				float x = mRect.anchoredPosition.x;
				float y = mRect.anchoredPosition.y;
				// Example: an offset of 12 moves anchored x from 100 to 112, and y stays the same.
				x += fOffSet;
				Vector2 pos = new Vector2(x,y);
				mRect.anchoredPosition = pos;
			}
			
		}
		catch (Exception)
		{
			Debug.LogError("翻译表ID:" + TextId + "的偏移量非数字>" + tmp2[0]);
		}
	}
}
