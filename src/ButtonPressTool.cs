/*
 * Turns pointer down and up events on a UI element into Lua callbacks. Update raises the
 * long-press event and the second Lua function once the pointer has been held longer than
 * interval, then clears isPointDown so this fires once per press. OnPointerUp calls the third
 * function for a release within interval, counts releases less than one second apart and calls the
 * second function once that count reaches keepCount, then runs the guide callback. AddPressClick
 * supplies the Lua functions, table and object passed to them.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using LuaFramework;
using LuaInterface;

public class ButtonPressTool : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    private UnityEvent m_OnLongpress = new UnityEvent();
    public delegate void Press();
    
    private bool isPointDown = false;
    private float lastInvokeTime = 0f;
    private float lastUpTime = 0f;
    private int TotalCount;//记录快速点击次数
    private float time = 0;//记录点击的时间
    public float interval = 0.1f;
    public int keepCount = 2;
    private LuaFunction mLuaFunction1 = null;
    private LuaFunction mLuaFunction2 = null;
    private LuaFunction mLuaFunction3 = null;
    private LuaTable mLuaTable = null;
    private GameObject mObj;

    private Press m_PressMethod;

    void Start()
    {
        time = 0f;
        TotalCount = 0;
    }
    void Update()
    {
        // With interval 0.1, a press that starts at 5.0 fires on the first frame after 5.1;
        // releasing before then clears isPointDown and takes the short-press path in OnPointerUp
        // instead.
        if (isPointDown && Time.time - lastInvokeTime > interval)
        {
            m_OnLongpress.Invoke();
            if (mLuaFunction2 != null)
            {
                mLuaFunction2.Call(mObj, mLuaTable);
            }
            isPointDown = false;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPointDown = true;
        lastInvokeTime = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointDown = false;
        if (Time.time - lastInvokeTime < interval)
        {
            if (mLuaFunction3 != null)
            {
                mLuaFunction3.Call(mObj, mLuaTable);
            }
        }
        if (TotalCount == 0)
        {
            lastUpTime = Time.time;
            TotalCount++;
        }
        else
        {
            // A release more than one second after the previous one sets the count to 0 without
            // updating lastUpTime, so the next release starts again at 1. With keepCount 2,
            // releases at 0.0 and 0.5 reach 2 and call the second function.
            if (Time.time - lastUpTime < 1f)
            {
                TotalCount++;
                lastUpTime = Time.time;
            }
            else
            {
                TotalCount = 0;
            }
            if (TotalCount >= keepCount)
            {
                if (mLuaFunction2 != null)
                {
                    mLuaFunction2.Call(mObj, mLuaTable);
                }
            }
        }
        //引导用到的
        if (m_PressMethod != null)
            m_PressMethod();
    }

    public void AddPressClick(GameObject go, LuaFunction luaF1, LuaFunction luaF2, LuaFunction luaF3, LuaTable luaT)
    {
        mLuaFunction1 = luaF1;
        mLuaFunction2 = luaF2;
        mLuaFunction3 = luaF3;
        mLuaTable = luaT;
        mObj = go;
    }

    //新手引导添加事件
    public void AddNewbieGuideClick(Press press)
    {
        m_PressMethod = press;
    }
}
