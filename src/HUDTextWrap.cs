/*
 * Exposes HUDText to Lua as a class named "HUDText": Register binds a constructor and five
 * instance methods to the Lua state, and each binding reads arguments from the Lua stack, calls
 * the matching HUDText member and pushes any result back. Register has to run before scripts call
 * HUDText.New or the methods. Every binding catches exceptions and turns them into Lua errors
 * through toluaL_exception instead of letting them escape the callback.
 */
using System;
using LuaInterface;
using UnityEngine;

public class HUDTextWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(HUDText), typeof(object), "HUDText");
		L.RegFunction("Start", new LuaCSFunction(HUDTextWrap.Start));
		L.RegFunction("Update", new LuaCSFunction(HUDTextWrap.Update));
		L.RegFunction("IsEnd", new LuaCSFunction(HUDTextWrap.IsEnd));
		L.RegFunction("GetTransform", new LuaCSFunction(HUDTextWrap.GetTransform));
		L.RegFunction("Up", new LuaCSFunction(HUDTextWrap.Up));
		// Scripts build instances through HUDText.New, which is routed to _CreateHUDText rather
		// than straight to a C# constructor.
		L.RegFunction("New", new LuaCSFunction(HUDTextWrap._CreateHUDText));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateHUDText(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// The overload is picked by argument count alone: exactly 6 uses the short
			// constructor, exactly 8 the long one, and 7 or any other count reaches the throw. For
			// example, New(t, "x", 20, 1.5, 0.5, 2) takes the 6-argument path.
			if (num == 6)
			{
				Transform parent = (Transform)ToLua.CheckObject<Transform>(L, 1);
				string text = ToLua.CheckString(L, 2);
				// Casting the Lua number to int truncates toward zero, so 20.9 becomes 20.
				int textSize = (int)LuaDLL.luaL_checknumber(L, 3);
				float top = (float)LuaDLL.luaL_checknumber(L, 4);
				float num2 = (float)LuaDLL.luaL_checknumber(L, 5);
				float endTime = (float)LuaDLL.luaL_checknumber(L, 6);
				HUDText o = new HUDText(parent, text, textSize, top, num2, endTime);
				ToLua.PushObject(L, o);
				// Returning 1 tells Lua that one value, the new object, was pushed.
				result = 1;
			}
			else if (num == 8)
			{
				Transform parent = (Transform)ToLua.CheckObject<Transform>(L, 1);
				string text = ToLua.CheckString(L, 2);
				int textSize = (int)LuaDLL.luaL_checknumber(L, 3);
				float top = (float)LuaDLL.luaL_checknumber(L, 4);
				float num2 = (float)LuaDLL.luaL_checknumber(L, 5);
				float endTime = (float)LuaDLL.luaL_checknumber(L, 6);
				float startTime = (float)LuaDLL.luaL_checknumber(L, 7);
				int f = (int)LuaDLL.luaL_checknumber(L, 8);
				HUDText o = new HUDText(parent, text, textSize, top, num2, endTime, startTime, f);
				ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: HUDText.New");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Start(IntPtr L)
	{
		int result;
		try
		{
			// Only the instance itself is accepted, so scripts must call with colon syntax, as in
			// obj:Start(); obj.Start() passes no arguments and fails this check.
			ToLua.CheckArgsCount(L, 1);
			HUDText hUDText = (HUDText)ToLua.CheckObject<HUDText>(L, 1);
			hUDText.Start();
			// Returning 0 means nothing is handed back to Lua.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Update(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			HUDText hUDText = (HUDText)ToLua.CheckObject<HUDText>(L, 1);
			hUDText.Update();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsEnd(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			HUDText hUDText = (HUDText)ToLua.CheckObject<HUDText>(L, 1);
			bool flag = hUDText.IsEnd();
			// The pushed boolean is the single return value, hence a result of 1.
			LuaDLL.lua_pushboolean(L, flag);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetTransform(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			HUDText hUDText = (HUDText)ToLua.CheckObject<HUDText>(L, 1);
			Transform transform = hUDText.GetTransform();
			// The cast to UnityEngine.Object makes the compiler pick the Push overload for Unity
			// objects.
			ToLua.Push(L, (UnityEngine.Object)transform);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Up(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			HUDText hUDText = (HUDText)ToLua.CheckObject<HUDText>(L, 1);
			// Same single-argument pattern as Start, with no value returned to Lua.
			hUDText.Up();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
}
