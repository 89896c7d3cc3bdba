/*
 * Exposes CrossFlyItem to Lua as a subclass of BaseFlyItem, with a Create method, equality and
 * tostring metamethods, and six read/write members. Each member name maps to a get_ bridge that
 * pushes the current value and a set_ bridge that reads index 2 and stores it on the instance at
 * index 1. Numbers travel as Lua numbers (doubles) and are narrowed to float or int on the way in.
 * Booleans and the AutoDestroy component use their own push and check calls. Each bridge catches
 * exceptions and hands them to toluaL_exception, so a failure surfaces as a Lua error.
 */
using System;
using LuaInterface;
public class LuaFramework_CrossFlyItemWrap
{
    /// <summary>
    /// Every bridge delegate is built once and held in a static field, keeping it reachable for as
    /// long as the type is loaded.
    /// </summary>
    private static LuaCSFunction createFunc = new LuaCSFunction(Create);
    private static LuaCSFunction equalityFunc = new LuaCSFunction(op_Equality);
    private static LuaCSFunction toStringFunc = LuaInterface.ToLua.op_ToString;

    private static LuaCSFunction getSpeedFunc = new LuaCSFunction(get_mSpeed);
    private static LuaCSFunction getDistanceFunc = new LuaCSFunction(get_mDistance);
    private static LuaCSFunction setSpeedFunc = new LuaCSFunction(set_mSpeed);
    private static LuaCSFunction setDistanceFunc = new LuaCSFunction(set_mDistance);
    private static LuaCSFunction getOrientationFunc = new LuaCSFunction(get_mOrientation);
    private static LuaCSFunction getStartTimeFunc = new LuaCSFunction(get_mStartTime);
    private static LuaCSFunction setOrientationFunc = new LuaCSFunction(set_mOrientation);
    private static LuaCSFunction setStartTimeFunc = new LuaCSFunction(set_mStartTime);
    private static LuaCSFunction getAutoDestroyFunc = new LuaCSFunction(get_mAutoDestroy);
    private static LuaCSFunction getHasGoFunc = new LuaCSFunction(get_mHasGo);
    private static LuaCSFunction setAutoDestroyFunc = new LuaCSFunction(set_mAutoDestroy);
    private static LuaCSFunction setHasGoFunc = new LuaCSFunction(set_mHasGo);

    public static void Register(LuaState L)
    {
        // Registering BaseFlyItem as the base lets Lua reach inherited members through this class
        // table.
        L.BeginClass(typeof(LuaFramework.CrossFlyItem), typeof(LuaFramework.BaseFlyItem), "CrossFlyItem");
        L.RegFunction("Create", createFunc);
        L.RegFunction("__eq", equalityFunc);
        L.RegFunction("__tostring", toStringFunc);
        // Each RegVar binds one getter and one setter under the same name, so item.mSpeed = 3 in
        // Lua runs set_mSpeed and reading it runs get_mSpeed.
        L.RegVar("mSpeed", getSpeedFunc, setSpeedFunc);
        L.RegVar("mDistance", getDistanceFunc, setDistanceFunc);
        L.RegVar("mOrientation", getOrientationFunc, setOrientationFunc);
        L.RegVar("mStartTime", getStartTimeFunc, setStartTimeFunc);
        L.RegVar("mAutoDestroy", getAutoDestroyFunc, setAutoDestroyFunc);
        L.RegVar("mHasGo", getHasGoFunc, setHasGoFunc);
        L.EndClass();
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int Create(IntPtr L)
    {
        try
        {
            // There are four slots: the instance plus three numbers. A wrong count raises a Lua
            // error before anything is read.
            ToLua.CheckArgsCount(L, 4);
            LuaFramework.CrossFlyItem obj = (LuaFramework.CrossFlyItem)ToLua.CheckObject<LuaFramework.CrossFlyItem>(L, 1);
            // The explicit double-to-int cast truncates toward zero, so 2.9 arrives as 2 and -1.5
            // as -1. The next two values are narrowed to float.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
            float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
            obj.Create(arg0, arg1, arg2);
            // No results are pushed back to Lua.
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int op_Equality(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            // No type check happens on either operand. The comparison goes through
            // UnityEngine.Object's == operator, which treats a destroyed object as equal to nil.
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
    static int get_mSpeed(IntPtr L)
    {
        // Declared before the try so the catch still sees the receiver; a null here yields the
        // "attempt to index mSpeed on a nil value" report.
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            // Like the other bridges here, this cast is unchecked: a receiver of another type
            // throws InvalidCastException and a nil one throws on the field read.
            LuaFramework.CrossFlyItem obj = (LuaFramework.CrossFlyItem)o;
            float ret = obj.mSpeed;
            // The float is widened to a double when pushed, so a speed of 0.1f reads back in Lua
            // as about 0.1000000015 rather than exactly 0.1.
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSpeed on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_mDistance(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.CrossFlyItem obj = (LuaFramework.CrossFlyItem)o;
            float ret = obj.mDistance;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mDistance on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_mOrientation(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.CrossFlyItem obj = (LuaFramework.CrossFlyItem)o;
            // This member is a bool and is pushed as a Lua boolean, not a number.
            bool ret = obj.mOrientation;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mOrientation on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_mStartTime(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.CrossFlyItem obj = (LuaFramework.CrossFlyItem)o;
            float ret = obj.mStartTime;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mStartTime on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_mAutoDestroy(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.CrossFlyItem obj = (LuaFramework.CrossFlyItem)o;
            // The component is cast to UnityEngine.Object to pick the Unity object Push overload;
            // one value is returned.
            AutoDestroy ret = obj.mAutoDestroy;
            ToLua.Push(L, (UnityEngine.Object)ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mAutoDestroy on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_mHasGo(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.CrossFlyItem obj = (LuaFramework.CrossFlyItem)o;
            // This member holds a float, so Lua sees a number here rather than a boolean.
            float ret = obj.mHasGo;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mHasGo on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mSpeed(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.CrossFlyItem obj = (LuaFramework.CrossFlyItem)o;
            // Narrowing a double to float rounds, and values beyond float range become infinity:
            // assigning 1e40 stores float.PositiveInfinity.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.mSpeed = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSpeed on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mDistance(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.CrossFlyItem obj = (LuaFramework.CrossFlyItem)o;
            // The same double-to-float narrowing applies here as in set_mSpeed.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.mDistance = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mDistance on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mOrientation(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.CrossFlyItem obj = (LuaFramework.CrossFlyItem)o;
            // The value at index 2 is read with the boolean check call before it is stored.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.mOrientation = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mOrientation on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mStartTime(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.CrossFlyItem obj = (LuaFramework.CrossFlyItem)o;
            // The start time is narrowed to float like the other numeric setters, so large values
            // lose fractional precision.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.mStartTime = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mStartTime on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mAutoDestroy(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.CrossFlyItem obj = (LuaFramework.CrossFlyItem)o;
            // CheckObject<AutoDestroy> validates the type at index 2 before the assignment, so a
            // mismatched value raises a Lua error and leaves the field unchanged.
            AutoDestroy arg0 = (AutoDestroy)ToLua.CheckObject<AutoDestroy>(L, 2);
            obj.mAutoDestroy = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mAutoDestroy on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mHasGo(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LuaFramework.CrossFlyItem obj = (LuaFramework.CrossFlyItem)o;
            // The incoming number is narrowed to float and stored as is, without being limited to
            // 0 or 1.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.mHasGo = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mHasGo on a nil value");
        }
    }
}
