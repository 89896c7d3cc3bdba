/*
 * Exposes a ConfigManager instance to Lua as the class "ConfigManager", derived from Manager, with
 * four instance methods plus equality and tostring metamethods. Register must run on a LuaState
 * before Lua code can use the class. Each bridge then reads the receiver from stack index 1 and
 * its arguments after it, forwards the call, and returns the count of values it pushed. Each
 * bridge catches exceptions and turns them into Lua errors, so they don't cross into native code.
 */
using System;
using LuaInterface;
public class LuaFramework_ConfigManagerWrap
{
    /// <summary>
    /// Each delegate is created once and kept in a static field, so it stays reachable for the life
    /// of the type and the callback handed to the Lua side is not collected.
    /// </summary>
    private static LuaCSFunction addConfigNameFunc = new LuaCSFunction(AddConfigName);
    private static LuaCSFunction initFunc = new LuaCSFunction(Init);
    private static LuaCSFunction getConfigFunc = new LuaCSFunction(GetConfig);
    private static LuaCSFunction loadConfigFunc = new LuaCSFunction(LoadConfig);

    private static LuaCSFunction equalityFunc = new LuaCSFunction(op_Equality);
    private static LuaCSFunction toStringFunc = LuaInterface.ToLua.op_ToString;

    public static void Register(LuaState L)
    {
        // Naming Manager as the base type links this class table to the Manager table, so Lua can
        // look up inherited members; the registrations sit between BeginClass and EndClass, which
        // open and close that table.
        L.BeginClass(typeof(LuaFramework.ConfigManager), typeof(Manager), "ConfigManager");
        L.RegFunction("AddConfigName", addConfigNameFunc);
        L.RegFunction("Init", initFunc);
        L.RegFunction("GetConfig", getConfigFunc);
        L.RegFunction("LoadConfig", loadConfigFunc);
        L.RegFunction("__eq", equalityFunc);
        L.RegFunction("__tostring", toStringFunc);
        L.EndClass();
    }

    /// <summary>
    /// 增加配置名字
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int AddConfigName(IntPtr L)
    {
        try
        {
            // The count is two because a colon call such as cfg:AddConfigName(name) puts the
            // instance at index 1 and the name at index 2. Returning 0 tells Lua that no results
            // were pushed.
            ToLua.CheckArgsCount(L, 2);
            LuaFramework.ConfigManager obj = (LuaFramework.ConfigManager)ToLua.CheckObject<LuaFramework.ConfigManager>(L, 1);
            string arg0 = ToLua.CheckString(L, 2);
            obj.AddConfigName(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int Init(IntPtr L)
    {
        try
        {
            // Only the instance is expected, so a dot call with no self fails the count check.
            ToLua.CheckArgsCount(L, 1);
            LuaFramework.ConfigManager obj = (LuaFramework.ConfigManager)ToLua.CheckObject<LuaFramework.ConfigManager>(L, 1);
            obj.Init();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// 获取配置表
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetConfig(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            LuaFramework.ConfigManager obj = (LuaFramework.ConfigManager)ToLua.CheckObject<LuaFramework.ConfigManager>(L, 1);
            string arg0 = ToLua.CheckString(L, 2);
            UnityEngine.ScriptableObject o = obj.GetConfig(arg0);
            // Casting to UnityEngine.Object selects the Push overload for Unity objects; returning
            // 1 gives Lua that single result.
            ToLua.Push(L, (UnityEngine.Object)o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int LoadConfig(IntPtr L)
    {
        try
        {
            // There are four slots: the instance, two strings, and a Lua function at index 4,
            // which CheckDelegate wraps as the Action<UnityEngine.Object[]> passed to LoadConfig.
            ToLua.CheckArgsCount(L, 4);
            LuaFramework.ConfigManager obj = (LuaFramework.ConfigManager)ToLua.CheckObject<LuaFramework.ConfigManager>(L, 1);
            string arg0 = ToLua.CheckString(L, 2);
            string arg1 = ToLua.CheckString(L, 3);
            Action<UnityEngine.Object[]> arg2 = (Action<UnityEngine.Object[]>)ToLua.CheckDelegate<Action<UnityEngine.Object[]>>(L, 4);
            obj.LoadConfig(arg0, arg1, arg2);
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
            // ToObject does no type check here. The comparison uses UnityEngine.Object's ==
            // operator, so a destroyed object compared with nil yields true. One boolean is
            // pushed.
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
}
