/*
 * Exposes the MoveModel component to Lua. Register builds the Lua class table, binding SetCount,
 * the equality and string metamethods, and get/set pairs for the three float fields. Each binding
 * receives the raw Lua state, reads its arguments by stack index, calls into the component and
 * returns how many values it pushed back. Any exception is turned into a Lua error instead of
 * escaping into native code.
 */
using System;
using LuaInterface;

public class MoveModelWrap
{
	public static void Register(LuaState L)
	{
		// Naming MonoBehaviour as the base lets Lua lookups that miss on this table fall through
		// to the registered base class; BeginClass must stay paired with the EndClass below.
		L.BeginClass(typeof(MoveModel), typeof(UnityEngine.MonoBehaviour), "MoveModel");
		L.RegFunction("SetCount", new LuaCSFunction(MoveModelWrap.SetCount));
		L.RegFunction("__eq", new LuaCSFunction(MoveModelWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each field gets a getter and setter pair, so reading or assigning the field from Lua
		// goes straight to the component's public field.
		L.RegVar("mMinCount", new LuaCSFunction(MoveModelWrap.get_mMinCount), new LuaCSFunction(MoveModelWrap.set_mMinCount));
		L.RegVar("mMaxCount", new LuaCSFunction(MoveModelWrap.get_mMaxCount), new LuaCSFunction(MoveModelWrap.set_mMaxCount));
		L.RegVar("mSpeed", new LuaCSFunction(MoveModelWrap.get_mSpeed), new LuaCSFunction(MoveModelWrap.set_mSpeed));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCount(IntPtr L)
	{
		int result;
		try
		{
			// Exactly four stack slots are required: the instance, then three numbers; calling
			// with ':' from Lua supplies the instance as slot 1.
			ToLua.CheckArgsCount(L, 4);
			MoveModel moveModel = (MoveModel)ToLua.CheckObject<MoveModel>(L, 1);
			// Lua numbers arrive as doubles and are narrowed to float, so a value such as 0.1
			// becomes the nearest float, about 0.100000001.
			float count = (float)LuaDLL.luaL_checknumber(L, 2);
			float num = (float)LuaDLL.luaL_checknumber(L, 3);
			float value = (float)LuaDLL.luaL_checknumber(L, 4);
			moveModel.SetCount(count, num, value);
			// Zero values were pushed, so the Lua call returns nothing.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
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
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses Unity's Object equality, so a destroyed object compares equal to nil; an
			// argument that is not a Unity object fails the cast and becomes a Lua error.
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mMinCount(IntPtr L)
	{
		// o is declared before the try so the exception helper receives whatever was read from
		// slot 1 and can report the nil-index message when the receiver is missing.
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveModel moveModel = (MoveModel)o;
			float mMinCount = moveModel.mMinCount;
			// Float widens to double without loss, and one value is reported to Lua.
			LuaDLL.lua_pushnumber(L, (double)mMinCount);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index mMinCount on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mMaxCount(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveModel moveModel = (MoveModel)o;
			float mMaxCount = moveModel.mMaxCount;
			LuaDLL.lua_pushnumber(L, (double)mMaxCount);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index mMaxCount on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mSpeed(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveModel moveModel = (MoveModel)o;
			float mSpeed = moveModel.mSpeed;
			LuaDLL.lua_pushnumber(L, (double)mSpeed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index mSpeed on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mMinCount(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveModel moveModel = (MoveModel)o;
			// A non-number in slot 2 raises a Lua error before the field is touched, so the old
			// value stays.
			float mMinCount = (float)LuaDLL.luaL_checknumber(L, 2);
			moveModel.mMinCount = mMinCount;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index mMinCount on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mMaxCount(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveModel moveModel = (MoveModel)o;
			float mMaxCount = (float)LuaDLL.luaL_checknumber(L, 2);
			moveModel.mMaxCount = mMaxCount;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index mMaxCount on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mSpeed(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveModel moveModel = (MoveModel)o;
			float mSpeed = (float)LuaDLL.luaL_checknumber(L, 2);
			moveModel.mSpeed = mSpeed;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index mSpeed on a nil value");
		}
		return result;
	}
}
