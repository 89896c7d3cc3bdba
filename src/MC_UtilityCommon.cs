/*
 * Holds the command-line handlers for a scripted intro sequence, each a XUMU_CommondLineBase
 * subclass whose Init receives the owning XUMU_AniEvent and an argument array read from index 1.
 * Also holds the XuMuUI overlay that several handlers drive. Every handler except XUMU_Cmd_Move
 * acts once in Init and returns NoAdd. XUMU_Cmd_Move returns Add and advances a transform in
 * Excute until it sets m_isEnd. XuMuUI keeps a static instance that is set in Awake and cleared in
 * OnDestroy; handlers test it first and skip UI work when no overlay exists.
 */
using System;
using System.Globalization;
using UnityEngine;
using LuaFramework;

public class XUMU_Cmd_TimeClose : XUMU_CommondLineBase
{
    public XUMU_Cmd_TimeClose()
    {

    }
    /// <summary>
    /// Ends any running Time command through GetCmd and SetEnd, then restores normal game speed.
    /// When no Time command exists, only the first step is skipped.
    /// </summary>
    public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject, string[] values)
    {
        XUMU_CommondLineBase timeCmd = eventObject.GetCmd("Time");
        if (timeCmd != null)
        {
            timeCmd.SetEnd(true);
        }
        Time.timeScale = 1;
        return emXUMU_Cmd_InitResule.NoAdd;
    }
}

public class XUMU_Cmd_UI : XUMU_CommondLineBase
{
    public XUMU_Cmd_UI()
    {

    }
    /// <summary>
    /// values[2] picks the mode. "yes" shows content for the index in values[1]. Any other word,
    /// including "Ano", which maps to 2, hides the dialogue text.
    /// </summary>
    public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject, string[] values)
    {
        if (GetVaulue(values[2]) == 1)
        {
            int index = -1;
            // A non-numeric or out-of-range index shows nothing; for example, values[1] = "-1"
            // fails the range test.
            if (int.TryParse(values[1], out index) && index >= 0 && index < XUMU_AniEvent.StaticDialogue.Length)
            {
                // A fourth argument of any value switches to centred text: the dialogue text is
                // hidden and the centre panel shows the raw StaticCenterContent entry.
                if (values.Length >= 4)
                {
                    if (XuMuUI.Instance)
                    {
                        XuMuUI.Instance.SetTextActive(false);
                        XuMuUI.Instance.ShowCenter(XUMU_AniEvent.StaticCenterContent[index]);
                    }
                    return emXUMU_Cmd_InitResule.NoAdd;
                }
                // Otherwise the centre panel is cleared and the dialogue entry goes through
                // ShowText. ShowText treats the entry as a numeric language text ID.
                if (XuMuUI.Instance)
                {
                    XuMuUI.Instance.SetCenterActive(false);
                    XuMuUI.Instance.ShowText(XUMU_AniEvent.StaticDialogue[index]);
                }
            }
        }
        else
        {
            if (XuMuUI.Instance)
            {
                XuMuUI.Instance.SetTextActive(false);
            }
        }
        return emXUMU_Cmd_InitResule.NoAdd;
    }

    public override void Excute(XUMU_AniEvent eventObject)
    {

    }

    /// <summary>
    /// Maps the show flag to a number; unknown words fall back to 0, the same as "no".
    /// </summary>
    public int GetVaulue(string show)
    {
        switch (show)
        {
            case "no":
                return 0;
            case "yes":
                return 1;
            case "Ano":
                return 2;
            default:
                return 0;
        }
    }
}
public class XUMU_Cmd_Detail : XUMU_CommondLineBase
{
    public XUMU_Cmd_Detail()
    {

    }
    /// <summary>
    /// With values[1] equal to "show", reads values[2] through values[6] as title, type, camp,
    /// skill and grow text IDs. Any other word closes the detail panel.
    /// </summary>
    public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject, string[] values)
    {
        string type = values[1];
        if (type.Equals("show"))
        {
            string title = values[2];
            string detailType = values[3];
            string camp = values[4];
            string skill = values[5];
            string grow = values[6];
            if (XuMuUI.Instance)
            {
                XuMuUI.Instance.ShowDetail(title, detailType, camp, skill, grow);
            }
        }
        else
        {
            if (XuMuUI.Instance)
            {
                XuMuUI.Instance.CloseDetail();
            }
        }
        return emXUMU_Cmd_InitResule.NoAdd;
    }
}

public class XUMU_Cmd_Music : XUMU_CommondLineBase
{
    public XUMU_Cmd_Music()
    {
    }

    /// <summary>
    /// "yes" plays the clip named in values[2] through PlayBacksound with true as its second
    /// argument. Any other word stops the background sound. A missing sound manager skips both.
    /// </summary>
    public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject, string[] values)
    {
        SoundManager soundMgr = LuaHelper.GetSoundManager();
        if (soundMgr == null)
        {
            return emXUMU_Cmd_InitResule.NoAdd;
        }

        if (values[1].Equals("yes"))
        {
            soundMgr.PlayBacksound(values[2], true);
        }
        else
        {
            soundMgr.StopBacksound();
        }
      
        return emXUMU_Cmd_InitResule.NoAdd;
    }
}

public class XUMU_Cmd_Sound : XUMU_CommondLineBase
{
    public XUMU_Cmd_Sound()
    {
    }

    public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject, string[] values)
    {
        SoundManager soundMgr = LuaHelper.GetSoundManager();
        if (soundMgr == null)
        {
            return emXUMU_Cmd_InitResule.NoAdd;
        }

        // A null clip name plays nothing.
        if (values[1] == null)
            return emXUMU_Cmd_InitResule.NoAdd;

        // With Language 2, clips starting with "jq" but not "jq_" are skipped. For example, "jq01"
        // is skipped while "jq_01" still plays.
        if(values[1].StartsWith("jq") && !values[1].StartsWith("jq_") 
          && AppConst.Language == 2)
         return emXUMU_Cmd_InitResule.NoAdd;

        // Both spellings are tested because StartsWith compares case-sensitively here.
        if (values[1].StartsWith("Agumon_warp") || values[1].StartsWith("agumon_warp"))
        {
            if (AppConst.Language == 2)
            {
                return emXUMU_Cmd_InitResule.NoAdd;
            }
        }

        if (values[1].StartsWith("xm_") && AppConst.Language == 2)
        {
            return emXUMU_Cmd_InitResule.NoAdd;
        }

        soundMgr.PlayEffect(values[1]);

        return emXUMU_Cmd_InitResule.NoAdd;
    }
}
public class XUMU_Cmd_Stop : XUMU_CommondLineBase
{
    public XUMU_Cmd_Stop()
    {
    }
    public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject, string[] values)
    {
        // "yes" pauses by setting speed 0, and any other word resumes at speed 1. Paused clips
        // keep their current time.
        int value = values[1].Equals("yes") ? 0 : 1;
        // Enumerating the Animation yields each of its states, so every clip on the event's own
        // Animation is affected.
        foreach (AnimationState animState in eventObject.SelfAnimation)
        {
            animState.speed = value;
        }
        // Covers every listed object that carries an Animation; objects without one, and empty
        // slots, are passed over.
        for (int index = 0; index < eventObject.AllObject.Length; index++)
        {
            if (null == eventObject.AllObject[index]) continue;
            Animation animation = eventObject.AllObject[index].GetComponent<Animation>();
            if (null != animation)
            {
                foreach (AnimationState animState in animation)
                {
                    animState.speed = value;
                }
            }
        }
        return emXUMU_Cmd_InitResule.NoAdd;
    }
}

public class XUMU_Cmd_Move : XUMU_CommondLineBase
{
    public XUMU_Cmd_Move()
    {
    }

    /// <summary>
    /// Interpolation factor that runs from 0 at the start position to 1 at the end position.
    /// </summary>
    private float m_Xishu;
    private float m_speed;
    private Vector3 m_endPos;
    private Vector3 m_startPos;
    private Transform m_obj;
    public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject, string[] values)
    {
        m_isEnd = false;
        m_Xishu = 0;
        // values[1] must parse as an integer. An index at or past the array length logs and
        // returns Error, so no movement is added.
        int index = int.Parse(values[1]);
        if (index >= eventObject.AllObject.Length)
        {
            Debug.LogError("XUMU_Cmd_Move 下标错误>>>>>>>>" + values[1]);
            return emXUMU_Cmd_InitResule.Error;
        }
        m_obj = eventObject.AllObject[index].transform;
        // values[2] and values[4] are x|y|z triples such as "1.5|0|-2". They are parsed with the
        // invariant culture, so a dot is the decimal mark whatever the device locale.
        string[] str = values[2].Split('|');
        m_endPos = new Vector3(float.Parse(str[0], CultureInfo.InvariantCulture), float.Parse(str[1], CultureInfo.InvariantCulture), float.Parse(str[2], CultureInfo.InvariantCulture));
        m_speed = float.Parse(values[3], CultureInfo.InvariantCulture);
        str = values[4].Split('|');
        Vector3 rotation = new Vector3(float.Parse(str[0], CultureInfo.InvariantCulture), float.Parse(str[1], CultureInfo.InvariantCulture), float.Parse(str[2], CultureInfo.InvariantCulture));
        // Rotation is applied once here and is not interpolated.
        m_obj.localRotation = Quaternion.Euler(rotation);
        // The start is captured from the current local position, so the move begins wherever the
        // object sits when the command runs.
        m_startPos = m_obj.localPosition;
        return emXUMU_Cmd_InitResule.Add;
    }
    public override void Excute(XUMU_AniEvent eventObject)
    {
        // Speed is the fraction of the path covered per second. With speed 0.5 the factor grows
        // 0.5 per second, reaches 1 after 2 seconds, and is clamped on the frame it passes 1.
        m_Xishu += Time.deltaTime * m_speed;
        if (m_Xishu > 1)
        {
            m_Xishu = 1;
            m_isEnd = true;
        }
        // If the target object is destroyed, only the position update is skipped; the factor still
        // advances and the command still ends.
        if (m_obj == null) return;
        m_obj.localPosition = m_startPos + (m_endPos - m_startPos) * m_Xishu;
    }

    /// <summary>
    /// The clone copies the resolved start, end, speed and target and begins from a factor of 0.
    /// </summary>
    public override XUMU_CommondLineBase GetClone()
    {
        return new XUMU_Cmd_Move() { m_Xishu = 0, m_speed = m_speed, m_startPos = m_startPos, m_endPos = m_endPos ,m_obj=m_obj};
    }
}

public class XUMU_Cmd_LoadScene : XUMU_CommondLineBase
{
    public XUMU_Cmd_LoadScene()
    {
    }
    public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject, string[] values)
    {
        // Passes the level name in values[1] to LoadLevelAdd with no callback.
        ResourceManager mResMgr = LuaHelper.GetResManager();
        mResMgr.LoadLevelAdd(values[1], null);
        return emXUMU_Cmd_InitResule.NoAdd;
    }
}
public class XUMU_Cmd_Exit : XUMU_CommondLineBase
{
    public XUMU_Cmd_Exit()
    {
    }
    public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject, string[] values)
    {
        // Restores normal speed before telling the Lua NewbiePanel that the intro has finished,
        // then hides the overlay.
        Time.timeScale = 1;
        LuaFramework.Util.CallFunc("NewbiePanel", "OnXuMuFinish");
        if (XuMuUI.Instance)
        {
            XuMuUI.Instance.gameObject.SetActive(false);
        }
        return emXUMU_Cmd_InitResule.NoAdd;
    }
}
/// <summary>
/// Overlay with top and bottom bars, dialogue text, centre text, a skip button and a detail panel.
/// Awake locates each part by its child path.
/// </summary>
public class XuMuUI : MonoBehaviour
{
    const float m_GapTime = 3;
    float m_StartTime;
    int m_CurIndex;
    static XuMuUI m_Instance;
    GameObject m_Top;
    GameObject m_Bottom;
    UnityEngine.UI.Text m_Text;

    GameObject m_Center;
    UnityEngine.UI.Text m_CenterText;

    UnityEngine.UI.Button m_Skip;

    GameObject m_Detail;
    UnityEngine.UI.Text m_DetailTitle;
    UnityEngine.UI.Text m_DetailType;
    UnityEngine.UI.Text m_DetailCamp;
    UnityEngine.UI.Text m_DetailSkill;
    UnityEngine.UI.Text m_DetailGrow;


    bool m_EndUpdate;
    bool m_Active;
    public static XuMuUI Instance
    {
        get { return m_Instance; }
    }
    void Awake()
    {
        // The most recently awakened overlay becomes the instance. Each child path below must
        // exist; otherwise FindChild returns null and the following call throws.
        m_Instance = this;
        m_Text = transform.FindChild("Bottom/Text").GetComponent<UnityEngine.UI.Text>();
        m_Top = transform.FindChild("Top").gameObject;
        m_Bottom = transform.FindChild("Bottom").gameObject;

        m_Center = transform.FindChild("Center").gameObject;
        m_CenterText = transform.FindChild("Center/Text").GetComponent<UnityEngine.UI.Text>();

        m_Skip = transform.FindChild("Top/Skip").GetComponent<UnityEngine.UI.Button>();

        m_Detail = transform.FindChild("Detail").gameObject;
        m_DetailTitle = transform.FindChild("Detail/Text").GetComponent<UnityEngine.UI.Text>();
        m_DetailType = transform.FindChild("Detail/Text (2)").GetComponent<UnityEngine.UI.Text>();
        m_DetailCamp = transform.FindChild("Detail/Text (5)").GetComponent<UnityEngine.UI.Text>();
        m_DetailSkill = transform.FindChild("Detail/Text (7)").GetComponent<UnityEngine.UI.Text>();
        m_DetailGrow = transform.FindChild("Detail/Text (1)").GetComponent<UnityEngine.UI.Text>();

        // Skip hides the overlay, restores the time scale and notifies both Lua scene managers
        // that the scene has ended.
        m_Skip.onClick.AddListener(() =>
        {
            if (Instance)
            {
                Instance.gameObject.SetActive(false);
            }
            Time.timeScale = 1;
            LuaFramework.Util.CallFunc("SceneGuideManager", "OnSceneEnd");
            LuaFramework.Util.CallFunc("AnimJuQingManager", "OnSceneEnd");
        });
        // Every part starts hidden, and the handlers reveal parts on demand.
        m_Top.SetActive(false);
        m_Bottom.SetActive(false);
        m_Center.SetActive(false);
        m_Detail.SetActive(false);
    }
    void OnEnable()
    {
        // Each re-enable starts with the detail panel closed, so a panel left open does not
        // reappear.
        if (m_Detail != null)
        {
            m_Detail.SetActive(false);
        }
    }
    void OnDestroy()
    {
        // Clears the static instance so that handlers treat the overlay as absent.
        m_Instance = null;
    }
    public void SetTopBpttomActive(bool active)
    {
        m_Top.SetActive(active);
        m_Bottom.SetActive(active);
    }
    public void SetTextActive(bool active)
    {
        m_Text.gameObject.SetActive(active);
    }
    public void ShowText(string str)
    {
        // Also shows the top and bottom bars; str must be a numeric text ID or the text comes out
        // empty.
        SetTextActive(true);
        m_Text.text = GetText(str);
        SetTopBpttomActive(true);
    }
    public void SetCenterActive(bool flag)
    {
        // The text is cleared on every toggle, so ShowCenter sets its text only after activating
        // the panel.
        m_CenterText.text = string.Empty;
        m_Center.SetActive(flag);
    }
    public void ShowCenter(string str)
    {
        SetCenterActive(true);
        m_CenterText.text = str;
    }
    public void ShowSkip(bool flag)
    {
        m_Skip.gameObject.SetActive(flag);
    }
    public void ShowDetail(string title,string type,string camp,string skill,string grow)
    {
        m_DetailTitle.text = GetText(title);
        m_DetailType.text = GetText(type);
        m_DetailCamp.text = GetText(camp);
        m_DetailSkill.text = GetText(skill);
        m_DetailGrow.text = GetText(grow);
        m_Detail.SetActive(true);
    }
    public void CloseDetail()
    {
        m_Detail.SetActive(false);
    }
    /// <summary>
    /// Converts a numeric ID string to localized text. Non-numeric or overflowing input, or a
    /// failing lookup, returns an empty string; for example, "abc" gives "". A null ID converts to
    /// 0 through Convert.ToInt32.
    /// </summary>
    string GetText(string strID)
    {
        try
        {
            int index = Convert.ToInt32(strID);
            return MCLanguageSetting.GetText(index);
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
}
