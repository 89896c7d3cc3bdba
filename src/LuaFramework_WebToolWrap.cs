/*
 * Exposes the WebTool MonoBehaviour to Lua through ToLua. Register builds a Lua class named
 * "WebTool" and binds each static callback below to a Lua name. Each callback checks the argument
 * count, reads its arguments from the Lua stack, calls into WebTool, and returns how many values
 * it pushed. Any exception is turned into a Lua error by toluaL_exception.
 */
using System;
using LuaInterface;

public class LuaFramework_WebToolWrap
{
	public LuaFramework_WebToolWrap()
	{
	}

	public static void Register(LuaState L)
	{
		// Functions registered between BeginClass and EndClass go into this class's table.
		L.BeginClass(typeof(global::LuaFramework.WebTool), typeof(global::UnityEngine.MonoBehaviour), "WebTool");
		L.RegFunction("Instance", new LuaCSFunction(LuaFramework_WebToolWrap.Instance));
		L.RegFunction("Request", new LuaCSFunction(LuaFramework_WebToolWrap.Request));
		L.RegFunction("RequestFunc", new LuaCSFunction(LuaFramework_WebToolWrap.RequestFunc));
		L.RegFunction("RequestWeb", new LuaCSFunction(LuaFramework_WebToolWrap.RequestWeb));
		L.RegFunction("__eq", new LuaCSFunction(LuaFramework_WebToolWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Instance(IntPtr L)
	{
		int result;
		try
		{
			// Instance takes no arguments, so Lua must call WebTool.Instance() with a dot. A colon
			// call would pass one argument and fail this check.
			ToLua.CheckArgsCount(L, 0);
			global::LuaFramework.WebTool webTool = global::LuaFramework.WebTool.Instance();
			// The cast picks the Push overload for Unity objects.
			ToLua.Push(L, (global::UnityEngine.Object)webTool);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Request(IntPtr L)
	{
		int result;
		try
		{
			// The count includes the instance, which a colon call passes as argument 1. For
			// example, tool:Request(a, b, c) gives four arguments.
			ToLua.CheckArgsCount(L, 4);
			global::LuaFramework.WebTool webTool = (global::LuaFramework.WebTool)ToLua.CheckObject<global::LuaFramework.WebTool>(L, 1);
			string url = ToLua.CheckString(L, 2);
			string path = ToLua.CheckString(L, 3);
			string path2 = ToLua.CheckString(L, 4);
			webTool.Request(url, path, path2);
			// Nothing is pushed, so the Lua call returns no values.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequestFunc(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			global::LuaFramework.WebTool webTool = (global::LuaFramework.WebTool)ToLua.CheckObject<global::LuaFramework.WebTool>(L, 1);
			// ToVarObject takes any Lua value without a type check.
			object obj = ToLua.ToVarObject(L, 2);
			webTool.RequestFunc(obj);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequestWeb(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			global::LuaFramework.WebTool webTool = (global::LuaFramework.WebTool)ToLua.CheckObject<global::LuaFramework.WebTool>(L, 1);
			string url = ToLua.CheckString(L, 2);
			string item = ToLua.CheckString(L, 3);
			string item2 = ToLua.CheckString(L, 4);
			global::System.Collections.IEnumerator o = webTool.RequestWeb(url, item, item2);
			// The enumerator is handed back to Lua; this wrapper does not step through it.
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			global::UnityEngine.Object lhs = (global::UnityEngine.Object)ToLua.ToObject(L, 1);
			global::UnityEngine.Object rhs = (global::UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's == operator counts a destroyed object as equal to null.
			bool flag = lhs == rhs;
			LuaDLL.lua_pushboolean(L, flag);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
}
