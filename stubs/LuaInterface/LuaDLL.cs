// Stand-in for the ToLua runtime (LuaInterface), written from its callers; Lua work is handed to KeraLua.
// The raw stack calls of the wraps. Errors are recorded, never raised from C#: the Lua-side
// wrapper of every registered function raises them (see LuaState).
using System;
using System.Reflection;
using KLua = KeraLua.Lua;
using LuaType = KeraLua.LuaType;

namespace LuaInterface
{
    public static class LuaDLL
    {
        // Records the error for the Lua-side wrapper; the wraps return the result as their count.
        // With no object and a message (a nil receiver), the message is used.
        public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            LuaState.pendingError = o == null && msg != null ? msg : e.Message;
            return -1;
        }

        public static int luaL_throw(IntPtr L, string message)
        {
            LuaState.pendingError = message;
            return -1;
        }

        public static int lua_gettop(IntPtr L)
        {
            return LuaState.Api(L).GetTop();
        }

        public static double lua_tonumber(IntPtr L, int idx)
        {
            return LuaState.Api(L).ToNumber(idx);
        }

        public static int lua_isuserdata(IntPtr L, int idx)
        {
            return LuaState.Api(L).IsUserData(idx) ? 1 : 0;
        }

        // Integers and floats (and numeric strings, as in Lua).
        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            double? d = LuaState.Api(L).ToNumberX(stackPos);
            if (d == null) throw ToLua.ArgError(L, stackPos, "number");
            return d.Value;
        }

        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            KLua l = LuaState.Api(L);
            if (l.Type(stackPos) != LuaType.Boolean) throw ToLua.ArgError(L, stackPos, "boolean");
            return l.ToBoolean(stackPos);
        }

        // An integer, a float (truncated) or a numeric string.
        public static long tolua_toint64(IntPtr L, int stackPos)
        {
            KLua l = LuaState.Api(L);
            long? i = l.ToIntegerX(stackPos);
            return i ?? (long)l.ToNumber(stackPos);
        }

        // An integer, an integral float or an integer string; anything else is an error.
        public static long tolua_checkint64(IntPtr L, int stackPos)
        {
            long? i = LuaState.Api(L).ToIntegerX(stackPos);
            if (i == null) throw ToLua.ArgError(L, stackPos, "integer");
            return i.Value;
        }

        public static void lua_pushstring(IntPtr L, string s)
        {
            LuaState.Api(L).PushString(s);
        }

        public static void lua_pushboolean(IntPtr L, bool b)
        {
            LuaState.Api(L).PushBoolean(b);
        }

        public static void lua_pushinteger(IntPtr L, long n)
        {
            LuaState.Api(L).PushInteger(n);
        }

        public static void lua_pushnumber(IntPtr L, double n)
        {
            PushNumber(LuaState.Api(L), n);
        }

        // Integral values go as Lua integers, so Lua shows 3 and not 3.0 (as the game's Lua expects).
        internal static void PushNumber(KLua l, double d)
        {
            if (d == Math.Floor(d) && d >= -9.2e18 && d <= 9.2e18) l.PushInteger((long)d); else l.PushNumber(d);
        }
    }

    // Referenced by LuaHook (src/LuaInterface/LuaCSFunction.cs); nothing reads it.
    public struct Lua_Debug
    {
        public int eventcode;
        public string name;
        public string source;
        public int currentline;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t)
        {
        }
    }
}
