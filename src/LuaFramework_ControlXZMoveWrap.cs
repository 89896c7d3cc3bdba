/*
 * Exposes ControlXZMove, a MonoBehaviour, to Lua with two read/write members, sphereList and
 * isMove, plus equality and tostring metamethods. Reading or assigning obj.sphereList or
 * obj.isMove in Lua runs the matching get_ or set_ bridge. That bridge takes the instance from
 * stack index 1 and, for a setter, the new value from index 2. A nil or wrong receiver is caught
 * and reported to Lua with a message naming the member.
 */
using System;
using LuaInterface;
public class LuaFramework_ControlXZMoveWrap
{
    private static LuaCSFunction equalityFunc = new LuaCSFunction(op_Equality);
    private static LuaCSFunction toStringFunc = LuaInterface.ToLua.op_ToString;

    /// <summary>
    /// The getter and setter delegates are cached in static fields so they stay reachable for the
    /// life of the type.
    /// </summary>
    private static LuaCSFunction getSphereListFunc = new LuaCSFunction(get_sphereList);
    private static LuaCSFunction getIsMoveFunc = new LuaCSFunction(get_isMove);

    private static LuaCSFunction setSphereListFunc = new LuaCSFunction(set_sphereList);
    private static LuaCSFunction setIsMoveFunc = new LuaCSFunction(set_isMove);

    public static void Register(LuaState L)
    {
        // With MonoBehaviour as the base, Lua lookups that miss here continue to the base class
        // table.
        L.BeginClass(typeof(LuaFramework.ControlXZMove), typeof(UnityEngine.MonoBehaviour), "ControlXZMove");
        L.RegFunction("__eq", equalityFunc);
        L.RegFunction("__tostring", toStringFunc);
        // RegVar pairs a getter with a setter, so Lua reads and writes the name like a plain field
        // instead of calling a method.
        L.RegVar("sphereList", getSphereListFunc, setSphereListFunc);
        L.RegVar("isMove", getIsMoveFunc, setIsMoveFunc);
        L.EndClass();
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int op_Equality(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            // Both operands come through the unchecked ToObject. Unity's == makes a destroyed
            // component equal to nil.
            UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
            bool o = arg0 == arg1;
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_sphereList(IntPtr L)
    {
        // o is declared outside the try so the catch can pass the receiver, which is null when Lua
        // indexed a nil value, to toluaL_exception along with the member-specific message.
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            // The cast is unchecked. It throws InvalidCastException if index 1 holds another type,
            // and a null receiver throws on the field access below.
            LuaFramework.ControlXZMove obj = (LuaFramework.ControlXZMove)o;
            System.Collections.Generic.List<LuaFramework.XuanZhuanJYMove> ret = obj.sphereList;
            // The list object itself is pushed as one result.
            ToLua.PushSealed(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index sphereList on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_isMove(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.ControlXZMove obj = (LuaFramework.ControlXZMove)o;
            bool ret = obj.isMove;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index isMove on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_sphereList(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.ControlXZMove obj = (LuaFramework.ControlXZMove)o;
            // CheckObject validates the value at index 2 against the exact List<XuanZhuanJYMove>
            // type before it is stored.
            System.Collections.Generic.List<LuaFramework.XuanZhuanJYMove> arg0 = (System.Collections.Generic.List<LuaFramework.XuanZhuanJYMove>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<LuaFramework.XuanZhuanJYMove>));
            obj.sphereList = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index sphereList on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_isMove(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.ControlXZMove obj = (LuaFramework.ControlXZMove)o;
            // The new flag is read from index 2 with the boolean check call and then assigned
            // directly.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.isMove = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index isMove on a nil value");
        }
    }
}
