/*
 * Runs a scripted cutscene. The inspector arrays ModeName, Pos, Rotation, Scale, Ani and ShowFalg
 * describe objects by index, and AllObject receives the object created or found for each index.
 * Awake stops the "logic" and camera animations and shows the loading panel. Init then builds the
 * command table and fills every slot, by prefab loads or by finding scene objects; once all slots
 * are filled, CloseLoading restarts those animations from zero. Commond takes comma-separated
 * command strings, applies instant ones at once and queues timed ones, which Update advances each
 * frame until they end.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LuaFramework;

/// <summary>
/// Ties a loaded object's name back to its slot. isUse marks a slot already claimed, so duplicate
/// names go to separate indices.
/// </summary>
public class XUMU_Data
{
    public string name;
    public int index;
    public bool isUse = false;
}

public class XUMU_AniEvent : MonoBehaviour {

	/// <summary>
	/// Set from whichever XUMU_AniEvent wakes last, so a second instance replaces the first one's
	/// arrays.
	/// </summary>
	public static string[] StaticDialogue;
	public static string[] StaticCenterContent;

	/// <summary>
	/// Its length sets how many slots must fill before loading ends. Every index in ModeName is
	/// written into it.
	/// </summary>
	public GameObject[] AllObject;				//存储所有物体

	/// <summary>
	/// Pos, Rotation, Scale, Ani and ShowFalg must each have at least ModeName.Length entries,
	/// because Init and the load callbacks index them all by the same slot.
	/// </summary>
	public string[] ModeName;					//模型名称
	public Vector3[] Pos;						//位置
	public Vector3[] Rotation;					//方向
	public Vector3[] Scale;						//大小
    public string[] Ani;						//默认动画
    public bool[] ShowFalg;						//是否显示
    public string[] Dialogue;					//对话识别

	private Animation m_animation;				//动画组件
	/// <summary>
	/// Holds one shared instance per keyword. Commond calls Init on that instance to parse and
	/// apply each command line.
	/// </summary>
	private Dictionary<string,XUMU_CommondLineBase> m_cmdDictionary;			//记录解析命令

	private List<XUMU_CommondLineBase> m_cmdList;		//存储应该执行的命令列表

	private GameObject m_ui;

	public string[] m_CenterContent;

	//旧加载时用到的：
	private UpdateUI m_UpdateUI;
	/// <summary>
	/// StopAnim sets this true inside Awake before Awake reads it, so the panel lookup runs.
	/// StartAnim clears it again.
	/// </summary>
	private bool m_NeedProgress = false;
	private int m_MaxProgress = 0;
	private int m_Progress = 0;
	private bool m_LoadFailed = false;
	
	private XUMU_AniEvent m_Logic;
	private Animation m_LogicAnim;
	private GameObject m_Camera;

    List<XUMU_Data> datas = new List<XUMU_Data>();
    string m_cameraAniName = "Take 001";

    /// <summary>
    /// An instantiated object's name is the source name plus "(Clone)". Stripping that suffix and
    /// taking the first unclaimed entry of that name gives each finished load a slot. With ModeName
    /// ["guard","guard"], the first load to finish takes slot 0 and the other takes slot 1. Returns
    /// -1 when no unclaimed entry matches.
    /// </summary>
    private int GetIndex(string name)
    {
        name =name.Replace("(Clone)", string.Empty);
        for (int i = 0; i < datas.Count; ++i)
        {
            XUMU_Data tData = datas[i];
            if (tData.name.Equals(name) && !tData.isUse)
            {
                tData.isUse = true;
                return tData.index;
            }
        }
        Debug.LogError("name" + name + ";错误");
        return -1;
    }


	public void ShowLoading()
	{
		Util.CallFunc ("LoadingPanel", "Show");
	}

	/// <summary>
	/// Called once every slot is filled. StartAnim here rewinds and plays the logic and camera
	/// animations that Awake stopped.
	/// </summary>
	public void CloseLoading()
	{
        if (m_UpdateUI != null)
        {
            m_UpdateUI.SetProgressActive(false);
        }
		Util.CallFunc("LoadingPanel","Close");
		if (XuMuUI.Instance) {
			XuMuUI.Instance.SetTopBpttomActive(true);
		}

        StartAnim();
	}

	/// <summary>
	/// Destroys every object placed in AllObject, including scene objects that were found rather
	/// than loaded.
	/// </summary>
	public void OnDestroy()
	{
		for(int i = 0; i < AllObject.Length;++i)
		{
			GameObject tGameObj = AllObject[i];
			if (tGameObj != null) {
				DestroyImmediate(tGameObj);
				Resources.UnloadAsset(tGameObj);
			}
		}
	}
    void Awake()
	{
        ShowLoading();
        // Must run before the m_NeedProgress check below, since it is what sets that flag.
        StopAnim();
		StaticDialogue = Dialogue;
		StaticCenterContent = m_CenterContent;
        
		//查找UI界面
		m_MaxProgress = AllObject.Length;
		m_Progress = 0;
        
		if (m_NeedProgress) {
			GameObject obj = GameObject.FindWithTag ("UpdataPanel");
			if (obj != null) {
				m_UpdateUI = obj.GetComponent<UpdateUI> ();
			}
		} else {
			m_UpdateUI = null;
		}
		if (m_UpdateUI != null) {
			m_UpdateUI.SetProgressActive (true);
		}
		Init ();
	}

	//初始化
	void Init () {
        // The Animation on this object. Delay freezes and resumes its clips, and SelfAnimation
        // exposes it.
        m_animation = GetComponent<Animation>();   

		m_cmdList = new List<XUMU_CommondLineBase>();

		// Keys must match the first comma-separated field of a command exactly, case included.
		m_cmdDictionary = new Dictionary<string, XUMU_CommondLineBase>();
		m_cmdDictionary.Add("Delay",new XUMU_Cmd_Delay());
		m_cmdDictionary.Add("playAni",new XUMU_Cmd_PlayAni());
		m_cmdDictionary.Add("stopAni",new XUMU_Cmd_StopAni());
		m_cmdDictionary.Add("Active",new XUMU_Cmd_Active());
		m_cmdDictionary.Add("Light",new XUMU_Cmd_Light());
		m_cmdDictionary.Add("Slow",new XUMU_Cmd_Slow());
		m_cmdDictionary.Add("Time",new XUMU_Cmd_Time());
		m_cmdDictionary.Add("TimeClose",new XUMU_Cmd_TimeClose());
		m_cmdDictionary.Add("UI",new XUMU_Cmd_UI());
		m_cmdDictionary.Add("Detail",new XUMU_Cmd_Detail());
		m_cmdDictionary.Add("Music",new XUMU_Cmd_Music());
		m_cmdDictionary.Add("Sound",new XUMU_Cmd_Sound());
		m_cmdDictionary.Add("Stop",new XUMU_Cmd_Stop());
		m_cmdDictionary.Add("Move",new XUMU_Cmd_Move());
		m_cmdDictionary.Add("Scene",new XUMU_Cmd_LoadScene());
		m_cmdDictionary.Add("Exit",new XUMU_Cmd_Exit());

        // Only these five arrays are checked. If any is missing, Exit is issued and nothing is
        // loaded, so CheckEnd is never reached.
        if (ModeName == null || Pos == null || Rotation == null || AllObject == null || Ani == null)
        {
            Commond("Exit");
            Debug.LogError("XUMU_AniEvent:Awake 数组长度不一致");
            return;
        }

        List<string> tCharacterList = new List<string>();
        List<string> tEffectnameList = new List<string>();
		for(int i = 0; i < ModeName.Length; i ++)
		{
			string rolename = ModeName[i];
			string rolepath = "role/"+ModeName[i];
            // Names ending in _Effect load from Effect/ with the suffix removed: "fire_Effect"
            // loads prefab "fire" from "Effect/fire" and registers under "fire".
            if (rolename.EndsWith("_Effect"))
			{
                string tReal = rolename.Replace("_Effect", string.Empty);
                rolepath = "Effect/" +tReal;
                rolename = tReal;
                tEffectnameList.Add(rolename);
                XUMU_Data tData = new XUMU_Data();
                tData.name = rolename;
                tData.index = i;
                tData.isUse = false;
                datas.Add(tData);
                // The callback finds its slot through GetIndex by name rather than by the loop
                // index i.
                LuaHelper.GetResManager().LoadPrefab(
                    rolepath,
                    rolename,
                    delegate(UnityEngine.Object[] objs)
                    {
                        // A failed load leaves its slot null, so CheckEnd never passes: the
                        // cutscene exits, as it does for bad arrays.
                        if (objs == null || objs[0] == null)
                        {
                            ExitOnLoadFailed();
                            return;
                        }
                        GameObject loadedObject = objs[0] as GameObject;

                        GameObject goUse = GameObject.Instantiate(loadedObject);
                        goUse.transform.localPosition = Vector3.zero;
                        int tIndex = GetIndex(goUse.name);
                        goUse.transform.position = Pos[tIndex];
                        goUse.transform.localScale = Scale[tIndex];
                        goUse.transform.rotation = Quaternion.Euler(Rotation[tIndex]);
                        goUse.SetActive(ShowFalg[tIndex]);
                        AllObject[tIndex] = goUse;
                        if (m_UpdateUI != null)
                        {
                            m_Progress++;
                            m_UpdateUI.SetProgress(m_MaxProgress, m_Progress);
                        }

                        // The placement that fills the last empty slot calls CloseLoading.
                        if (CheckEnd())
                        {
                            CloseLoading();
                        }
                    });
			}else if(rolename.EndsWith("_Scene")){
				string scenename = ModeName[i].Replace("_Scene","");
				GameObject scene = GameObject.Find(scenename);
				scene.transform.localPosition = Vector3.zero;
				scene.transform.position = Pos[i];
				scene.transform.localScale = Scale[i];
				scene.transform.rotation = Quaternion.Euler(Rotation[i]);
                scene.SetActive(ShowFalg[i]);
                scene.GetComponent<Animation>().CrossFade(Ani[i],0);
                AllObject[i] = scene;
                if (m_UpdateUI != null)
                {
                    m_Progress++;
                    m_UpdateUI.SetProgress(m_MaxProgress, m_Progress);
                }

                if (CheckEnd())
                {
                    CloseLoading();
                }
            }
			else{
                // Any other name is a character loaded from role/<name>. It gets its default clip
                // from Ani and the JuQingRole layer.
                tCharacterList.Add(rolename);
                XUMU_Data tData = new XUMU_Data();
                tData.name = rolename;
                tData.index = i;
                tData.isUse = false;
                datas.Add(tData);
                
                LuaHelper.GetResManager().LoadPrefab(
                    rolepath,
                    rolename,
                    delegate(UnityEngine.Object[] objs)
                    {
                        if (objs == null || objs[0] == null)
                        {
                            ExitOnLoadFailed();
                            return;
                        }
                        GameObject loadedObject = objs[0] as GameObject;

                        GameObject roleUse = GameObject.Instantiate(loadedObject);
                        roleUse.transform.localPosition = Vector3.zero;
                        int tIndex = GetIndex(roleUse.name);
                        roleUse.transform.position = Pos[tIndex];
                        roleUse.transform.localScale = Scale[tIndex];
                        roleUse.transform.rotation = Quaternion.Euler(Rotation[tIndex]);
                        roleUse.SetActive(ShowFalg[tIndex]);
                        roleUse.GetComponent<Animation>().CrossFade(Ani[tIndex], 0);
                        roleUse.layer = LayerMask.NameToLayer("JuQingRole");
                        AllObject[tIndex] = roleUse;
                        if (m_UpdateUI != null)
                        {
                            m_Progress++;
                            m_UpdateUI.SetProgress(m_MaxProgress, m_Progress);
                        }

                        if (CheckEnd())
                        {
                            CloseLoading();
                        }
                    });
			}
		}

	}

	/// <summary>
	/// Exits once, however many loads fail.
	/// </summary>
	void ExitOnLoadFailed()
	{
		if (m_LoadFailed)
		{
			return;
		}
		m_LoadFailed = true;
		Commond("Exit");
	}

	/// <summary>
	/// True only when no AllObject slot is null.
	/// </summary>
	bool CheckEnd()
	{
		foreach(GameObject everyGameObj in AllObject)
		{
			if (everyGameObj == null)
			{
				return false;
			}
		}
		return true;
	}

	//每一帧都需要执行
	void Update()
	{
		// Commands run in queue order. Removing an ended one and stepping i back keeps the next
		// one from being skipped, and a command that ends on its first Excute still runs that
		// once.
		for(int i= 0; i < m_cmdList.Count;++i)
		{
			m_cmdList[i].Excute(this);
			if(m_cmdList[i].IsEnd())
			{
				m_cmdList.RemoveAt(i);
				i--;
			}
        }
    }

    /// <summary>
    /// commond为需要运行的命令，命令以字符串组合而成，各小段间用','逗号隔开，第一小段为指令关键字，第二小段为调用的物体，后面的小段根据命令不同而改变。
    /// </summary>
    /// <param name="cmd"></param>
    public void Commond(string cmd)
	{
		if(cmd == null)
			return ;

		// A line such as "playAni,1,run,Loop" is split on commas only, so spaces stay in the
		// fields. Init parses and applies it on the shared instance, and for an Add result a clone
		// is queued so the shared instance is free for the next line. Parse failures inside Init
		// throw out of this method instead of being logged.
		string[] str = cmd.Split(',');
		if(str.Length < 1)
		{
			Debug.LogError(cmd+"命令无效");
			return ;
		}
		//进行命令判断
		if(m_cmdDictionary.ContainsKey(str[0]))
		{
			XUMU_CommondLineBase tCmdBase = m_cmdDictionary[str[0]];
			emXUMU_Cmd_InitResule initResult = tCmdBase.Init(this,str);
			if(initResult == emXUMU_Cmd_InitResule.Add)
			{
				m_cmdList.Add(tCmdBase.GetClone());
			}else if(initResult == emXUMU_Cmd_InitResule.Error)
			{
				Debug.LogError(cmd+"命令无效");
			}
		}else{
			Debug.LogError(cmd+"命令无效");
		}

	}

	//给出动画组接口，外部不再访问Animation组件，访问该类即可
	public Animation SelfAnimation
	{
		get{
			return m_animation;
		}
	}

	/// <summary>
	/// Clamp maps to Once, which Unity treats as the same mode. Null or unknown text falls back to
	/// Default, as with "Null" in the playAni format.
	/// </summary>
	public UnityEngine.WrapMode WrapModeConvert(string str)
	{
		if(str == null)
		{
			return UnityEngine.WrapMode.Default;
		}
		if(str.Equals("Default"))
		{
			return UnityEngine.WrapMode.Default;
		}
		if(str.Equals("Once"))
		{
			return UnityEngine.WrapMode.Once;
		}
		if(str.Equals("Clamp"))
		{
			return UnityEngine.WrapMode.Once;
		}
		if(str.Equals("Loop"))
		{
			return UnityEngine.WrapMode.Loop;
		}
		if(str.Equals("PingPong"))
		{
			return UnityEngine.WrapMode.PingPong;
		}
		if(str.Equals("ClampForever"))
		{
			return UnityEngine.WrapMode.ClampForever;
		}
		return UnityEngine.WrapMode.Default;
	}

	/// <summary>
	/// Returns the shared instance, not a clone, so state changed on it is seen by the next command
	/// with that keyword.
	/// </summary>
	public XUMU_CommondLineBase GetCmd(string cmd)
	{
		if(m_cmdDictionary.ContainsKey(cmd))
		{
			return m_cmdDictionary[cmd];
		}else{
			return null;
		}
	}

	/// <summary>
	/// The skip control is hidden in XuMu01, XuMu02 and XuMu03 and shown in any other scene.
	/// Nothing happens without a XuMuUI instance.
	/// </summary>
	public void ShowSkip()
	{
        if (Application.loadedLevelName.Equals("XuMu01") )
        {
            if (XuMuUI.Instance) {
                XuMuUI.Instance.ShowSkip(false);
            }
        }
        else if (Application.loadedLevelName.Equals("XuMu02")) {
            if (XuMuUI.Instance) {
                XuMuUI.Instance.ShowSkip(false);
            }
        }
        else if (Application.loadedLevelName.Equals("XuMu03"))
        {
            if (XuMuUI.Instance) {
                XuMuUI.Instance.ShowSkip(false);
            }
        }
		else 
		{
            if (XuMuUI.Instance) {
                XuMuUI.Instance.ShowSkip(true);
            }
		}
	}

    /// <summary>
    /// Looks objects up by name. If "logic" or "XuMu01_Camera" is absent or inactive, Find returns
    /// null and this throws. The camera stays disabled until StartAnim.
    /// </summary>
    public void StopAnim()
    {
        logicAnim = GameObject.Find("logic").GetComponent<Animation>();
        cameraAnim = GameObject.Find("XuMu01_Camera").GetComponent<Animation>();
        cameraComp = GameObject.Find("XuMu01_Camera").GetComponent<Camera>();
        cameraComp.enabled = false;
        logicAnim.Stop();
        cameraAnim.Stop();
        m_NeedProgress = true;
    }

    /// <summary>
    /// Needs the fields StopAnim set, so StopAnim must have run first. The named clip states are
    /// rewound to 0 so playback starts at their beginning.
    /// </summary>
    public void StartAnim()
    {
        logicAnim["event_xumu01"].time = 0;
        cameraAnim["camera_xumu01"].time = 0;
        cameraComp.enabled = true;
        logicAnim.Play();
        cameraAnim.Play();
        m_NeedProgress = false;
    }
    Animation logicAnim;
    Animation cameraAnim;
    Camera cameraComp;
}
