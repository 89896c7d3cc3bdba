/*
 * In Awake, only when AppConst.Language is 2, disables any Outline on this object and sets its
 * Text font to customFont when both of those exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextFontSwitch : MonoBehaviour
{
    public Font customFont;

    void Awake()
    {

        if (LuaFramework.AppConst.Language == 2)
        {
            Outline outLine = GetComponent<Outline>();
            if (outLine != null)
            {
                outLine.enabled = false;
            }

            Text txt = GetComponent<Text>();
            if (txt != null && customFont != null)
            {
                txt.font = customFont;
            }
        }
    }
}
