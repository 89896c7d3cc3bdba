/*
 * Defines the cutscene commands that XUMU_AniEvent.Commond dispatches by keyword. Each command's
 * Init receives the controller and the split fields, with values[0] being the keyword. It applies
 * its effect and returns NoAdd when finished, Add when it needs per-frame work, or Error for a bad
 * target. Queued commands get Excute once per frame until IsEnd is true. Commond queues the object
 * GetClone returns from the shared, registered instance.
 */
using UnityEngine;
using System.Globalization;

//命令初始化结果：Add 加入每帧执行的列表，NoAdd 已执行完，Error 命令无效
public enum emXUMU_Cmd_InitResule
{
	Add,
	NoAdd,
	Error,
}

/*
 * 命令类接口，并发功能放在近文类里面
 */
public class XUMU_CommondLineBase
{
	/// <summary>
	/// Read by IsEnd after each Excute; a queued command stays queued until this becomes true.
	/// </summary>
	protected bool m_isEnd;

	public XUMU_CommondLineBase(){}

	public virtual emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject,params string[] values)
	{
		return emXUMU_Cmd_InitResule.NoAdd;
	}
	public virtual void Excute(XUMU_AniEvent eventObject)
	{

	}
	public virtual bool IsEnd()
	{
		return m_isEnd;
	}
	//提供方法设置类状态
	public void SetEnd(bool e)
	{
		m_isEnd = e;
	}

	/// <summary>
	/// Any command whose Init can return Add must override this, because Commond queues the result
	/// and Update calls Excute on it.
	/// </summary>
	public virtual XUMU_CommondLineBase GetClone()
	{
		return null;
	}

}

//延时类命令
/*
 * 命令格式：Delay;
 * Delay的意思是，在经过float或 int秒数后执行下一条指令。
 */
public class XUMU_Cmd_Delay: XUMU_CommondLineBase
{
	/// <summary>
	/// Scaled seconds elapsed since Init, compared against m_spaceTime.
	/// </summary>
	float m_count;
	float m_spaceTime;

	public XUMU_Cmd_Delay(){}

	/// <summary>
	/// Freezes the controller's clips and every loaded object's clips at speed 0, then resumes them
	/// all at 1 once values[1] seconds of scaled time pass. Empty AllObject slots are skipped.
	/// </summary>
	public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject,params string[] values)
	{
		foreach(AnimationState state in eventObject.SelfAnimation)
		{
			state.speed = 0;
		}

		m_count = 0;
		// "Delay,1.5" freezes clips for 1.5 seconds of scaled time, which is 3 real seconds at a
		// timeScale of 0.5. The invariant culture makes "1.5" parse the same under every device
		// locale.
		m_spaceTime = float.Parse(values[1], CultureInfo.InvariantCulture);
		m_isEnd = false;

        // Objects placed after this loop are not frozen, but they are still set to speed 1 on
        // resume.
        for (int i = 0; i < eventObject.AllObject.Length; ++i)
        {
            if (null == eventObject.AllObject[i]) continue;
            Animation tCharacterAni = eventObject.AllObject[i].GetComponent<Animation>();
            if (null != tCharacterAni)
            {
                foreach (AnimationState state in tCharacterAni)
                {
                    state.speed = 0;
                }
            }

        }
        
		return emXUMU_Cmd_InitResule.Add;
	}

	public override void Excute(XUMU_AniEvent eventObject)
	{
		// Time.deltaTime is zero while timeScale is 0, so the delay cannot end then.
		m_count += Time.deltaTime;
		if(m_count>= m_spaceTime)
		{
			// Speeds go back to 1, not to whatever they were before the freeze.
			foreach(AnimationState state in eventObject.SelfAnimation)
			{
				state.speed = 1;
            }

            for (int i = 0; i < eventObject.AllObject.Length; ++i)
            {
                if (null == eventObject.AllObject[i]) continue;
                Animation tCharacterAni = eventObject.AllObject[i].GetComponent<Animation>();
                if (null != tCharacterAni)
                {
                    foreach (AnimationState state in tCharacterAni)
                    {
                        state.speed = 1;
                    }
                }
            }


            m_isEnd = true;
		}
	}

	/// <summary>
	/// The clone keeps m_isEnd at its default false, so it runs until its own count reaches
	/// m_spaceTime.
	/// </summary>
	public override XUMU_CommondLineBase GetClone ()
	{
		XUMU_Cmd_Delay clone = new XUMU_Cmd_Delay ();
		clone.m_count = 0;
		clone.m_spaceTime = this.m_spaceTime;
		return clone;
	}
}


//播放动画类命令，被调用的物体必须有Animtion组件，但是动画可以有外部来指定
/*
 * 命令格式：playAni,物体编号，动画 名称,Animtion.Wrap 枚举,播放方式
 * 如果采用Play方式，物体会切换到其他动画前先播放完当前动画
 * 如果采用Cross方式，物体会立刻切换到其他动画
 * 物体编号：为外部执行XUMU_AniEvents指定的物体的编号，从0开始
 * 动画名称：名称可以是Unity动画名称，也可以是自定义名称
 * Wrap方式：动画的播放方式，跟Unity标准一样，有以下几种方式
 * 		Default
 * 		Once/Clamp
 * 		Loop
 * 		PingPong
 * 		ClampForever	
 * 		缺省时默认为Default，也可以设置为任何不能解释为Animation.Wrap枚举字段。
 * 		如playAni,1,123,Null
 * 	播放方式：设为1时为Play方式，缺省或其余值为Cross方式
 */

public class XUMU_Cmd_PlayAni: XUMU_CommondLineBase
{
	public XUMU_Cmd_PlayAni(){}

	public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject,params string[] values)
	{
        // int.Parse uses the current culture and throws on text that is not a number. A negative
        // index throws when AllObject is indexed instead of returning Error.
        int tIndex = int.Parse(values[1]);
        if (tIndex >= eventObject.AllObject.Length || null == eventObject.AllObject[tIndex])
        {
            return emXUMU_Cmd_InitResule.Error;
        }
        // The wrap mode is set on the named clip's state before playing. "playAni,2,attack,Once,1"
        // plays attack once with Play, while "playAni,2,attack" crossfades it with Default.
        eventObject.AllObject[tIndex].GetComponent<Animation>()[values[2]].wrapMode = values.Length > 3 ? eventObject.WrapModeConvert(values[3]) : WrapMode.Default;
        // Play is used only when a fifth field equals "1". A missing fourth field uses the
        // Default wrap mode.
        if (values.Length == 5 && values[4].Equals("1"))
        {
            eventObject.AllObject[tIndex].GetComponent<Animation>().Play(values[2]);
        }
		else{
			eventObject.AllObject[tIndex].GetComponent<Animation>().CrossFade(values[2]);
		}
		return emXUMU_Cmd_InitResule.NoAdd;
	}
}

//关闭物体动画的方法
/*
 * 命令格式：stopAni,物体，所要关闭动画的名称
 */
public class XUMU_Cmd_StopAni: XUMU_CommondLineBase
{
	public XUMU_Cmd_StopAni(){}

	public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject,params string[] values)
	{
		// Stops only the named clip, on the object in that AllObject slot.
		int tIndex = int.Parse(values[1]);
		if(tIndex>= eventObject.AllObject.Length || null == eventObject.AllObject[tIndex])
		{
			return emXUMU_Cmd_InitResule.Error;
		}

		eventObject.AllObject[tIndex].GetComponent<Animation>().Stop(values[2]);

		return emXUMU_Cmd_InitResule.NoAdd;
	}
}

//设置物体是否可见的方法
/*
 * 命令格式：Active,物体,是否显示
 * 由于关键字相同，物体编号必须不一样，否则会报错
 */
public class XUMU_Cmd_Active:XUMU_CommondLineBase
{
	public XUMU_Cmd_Active(){}

	public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject,params string[] values)
	{
		int tIndex = int.Parse(values[1]);
		if(tIndex >= eventObject.AllObject.Length || null == eventObject.AllObject[tIndex])
		{
			return emXUMU_Cmd_InitResule.Error;
		}

        // Only the exact text "yes" activates the object; any other value, "Yes" included,
        // deactivates it.
        eventObject.AllObject[tIndex].SetActive(values[2].Equals("yes"));
		return emXUMU_Cmd_InitResule.NoAdd;
	}
}

//控制环境光亮度方法
/*
 * 命令格式：Light,是否恢复
 * 注意：由于是手动修改，故不存在动态修改功能，所以使用的时候需要将间隔拉大一些
 */
public class XUMU_Cmd_Light:XUMU_CommondLineBase
{
	public XUMU_Cmd_Light(){}
	public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject,params string[] values)
	{
		// Only "yes" sets near-white ambient light; anything else sets a dim blue-grey. Both
		// changes are instant.
		if(values[1].Equals("yes") )
		{
			RenderSettings.ambientLight = new Color(0.9f,0.9f,0.9f);
		}
		else
		{
			RenderSettings.ambientLight = new Color(0.09f,0.09f,0.14f);
		}
		return emXUMU_Cmd_InitResule.NoAdd;
	}
}

//静态慢动作设置方法
/*
 * 命令格式：Slow,是否开启,时间速度
 */
public class XUMU_Cmd_Slow:XUMU_CommondLineBase
{
	public XUMU_Cmd_Slow(){}
	public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject,params string[] values)
	{
		if(values[1].Equals("yes"))
		{
			// Sets timeScale directly, as in "Slow,yes,0.3". Any second field other than "yes"
			// restores 1, and with "yes" a missing third field throws.
			Time.timeScale = float.Parse(values[2], CultureInfo.InvariantCulture);
		}
		else{
			Time.timeScale = 1;
		}
		return emXUMU_Cmd_InitResule.NoAdd;
	}
}

//动态慢动作设置方法
/*Time命令格式：Time，时间速度1，时间速度2，时间渐变速度
 * 注：时间速度有一个默认值1，若时间速度1为0.5，时间速度2为0.2，渐变值为0.5/3.0/0.2*s（s为秒数）
 * 注意：若要正确渐变回来，后面需要TimeClose命令来解除
 * 注意：该操作是在该条动作执行完成之时才进行的，所以后面命令出现1秒以内的停顿很正常
 */
public class XUMU_Cmd_Time:XUMU_CommondLineBase
{
	//动态慢动作后保持该值不动
	float m_timeScaleSpeedCount;
	//动态慢动作的初始值
	float m_timeScale_1;
	//动态慢动作的结束值
	float m_timeScale_2;
	//动态慢动作的渐变因子
	float m_timeScaleStep;

	public XUMU_Cmd_Time(){}

	public override emXUMU_Cmd_InitResule Init(XUMU_AniEvent eventObject,params string[] values)
	{
		// "Time,0.2,1,0.4" starts timeScale at 0.2 and raises it by 0.4 per second of scaled time
		// until it reaches 1.
		m_timeScale_1 = float.Parse(values[1], CultureInfo.InvariantCulture);
		m_timeScale_2 = float.Parse(values[2], CultureInfo.InvariantCulture);
		m_timeScaleStep = float.Parse(values[3], CultureInfo.InvariantCulture);

		Time.timeScale = m_timeScale_1;
		m_timeScaleSpeedCount = m_timeScale_1;
		m_isEnd = false;
		//这是一个非瞬时命令
		return emXUMU_Cmd_InitResule.Add;
	}

	//执行一次逻辑命令
	public override void Excute(XUMU_AniEvent eventObject)
	{
		if(m_isEnd)
			return;
		// deltaTime is itself scaled, so the climb is slow while timeScale is low and stops at 0.
		// The ramp only climbs: if the end value is at or below the start, the first Excute snaps
		// to it and ends.
		m_timeScaleSpeedCount += m_timeScaleStep *Time.deltaTime;
		if(m_timeScaleSpeedCount>= m_timeScale_2)
		{
			m_timeScaleSpeedCount = m_timeScale_2;
			m_isEnd = true;
		}
		Time.timeScale = m_timeScaleSpeedCount;
	}

	public override XUMU_CommondLineBase GetClone ()
	{
		// Returns the registered instance itself. A later Time command therefore re-runs Init on
		// the object already queued and restarts it with new values. If the first is still
		// running, both queue entries then step the same ramp.
		return this;
	}

}
