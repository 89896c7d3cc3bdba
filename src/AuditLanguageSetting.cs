/*
 * Shows the translation of TextId in this object's Text and refreshes it when the language
 * changes. Each enabled instance subscribes to the static OnTextLanguageChanged event, which
 * UpdateText raises. The handler ignores the language number and reads MCTranslator again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LuaFramework;

public class AuditLanguageSetting : MonoBehaviour {

    public int TextId;

    private Text mText;

    private RectTransform mRect;

    private void OnEnable()
    {
        OnTextLanguageChanged += AuditLanguageSetting_OnTextLanguageChanged;
    }

    private void OnDisable()
    {
        OnTextLanguageChanged -= AuditLanguageSetting_OnTextLanguageChanged;
    }

    // Use this for initialization
    void Start () {

        mText = transform.GetComponent<Text>();
        mRect = transform.GetComponent<RectTransform>();

        if (mText == null)
        {
            Debug.LogError("该物体没有Text组件");
            return;
        }

        SetText();
    }

    #region 事件

    public static event Action<int> OnTextLanguageChanged;
    
    void AuditLanguageSetting_OnTextLanguageChanged(int language)
    {
        SetText();
    }
    
    void SetText()
    {
        mText.text = MCTranslator.GetTranslateContent(TextId);
    }

    public static void UpdateText(int language)
    {
        // With no subscribers the event is null and nothing is raised.
        if (OnTextLanguageChanged!= null)
        {
            OnTextLanguageChanged(language);
        }
    }

    #endregion      
}
