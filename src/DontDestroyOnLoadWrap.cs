/*
 * Exposes the DontDestroyOnLoad component to Lua as a MonoBehaviour subclass with equality and
 * tostring metamethods. Register must run on a LuaState before scripts use the class.
 */
using System;

public class DontDestroyOnLoadWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(DontDestroyOnLoad), typeof(UnityEngine.MonoBehaviour), "DontDestroyOnLoad");
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object a = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object b = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded equality, so a destroyed object compares equal
			// to nil.
			bool o = a == b;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
