/*
 * Exposes ChainFlyItem to Lua scripts through ToLua. Register declares the Lua class with the
 * BaseFlyItem binding as its base, and maps each Lua name to one of the static callbacks below.
 * Each callback reads its arguments from the Lua stack by position and calls into the C# object.
 * It then pushes any result and returns how many values it pushed. Any exception is caught and
 * reported as a Lua error through toluaL_exception, so none crosses back into native code.
 */
using System;
using LuaInterface;

public class LuaFramework_ChainFlyItemWrap
{
	public static void Register(LuaState L)
	{
		// All RegFunction and RegVar calls must stay between BeginClass and EndClass, because they
		// fill the class table that BeginClass opens.
		L.BeginClass(typeof(LuaFramework.ChainFlyItem), typeof(LuaFramework.BaseFlyItem), "ChainFlyItem");
		L.RegFunction("Create", Create);
		// Both sides are compared as UnityEngine.Object, so Unity's overloaded == applies and a
		// destroyed object compares equal to null.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter, so Lua reads and assignments of the field name
		// are routed to the accessors below.
		L.RegVar("mTargetObj", get_mTargetObj, set_mTargetObj);
		L.RegVar("mSpeed", get_mSpeed, set_mSpeed);
		L.RegVar("mStartTime", get_mStartTime, set_mStartTime);
		L.RegVar("mAutoDestroy", get_mAutoDestroy, set_mAutoDestroy);
		L.EndClass();
	}

	/// <summary>
	/// This attribute lets native Lua code call this static method under AOT builds such as IL2CPP.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Create(IntPtr L)
	{
		try
		{
			// The count includes the instance at index 1, so a colon call such as item:Create(3,
			// go, 2.5, "a") passes exactly five values.
			ToLua.CheckArgsCount(L, 5);
			LuaFramework.ChainFlyItem obj = (LuaFramework.ChainFlyItem)ToLua.CheckObject<LuaFramework.ChainFlyItem>(L, 1);
			// luaL_checknumber returns a double, and the cast truncates toward zero, so 3.9
			// becomes 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			string arg3 = ToLua.CheckString(L, 5);
			obj.Create(arg0, arg1, arg2, arg3);
			// Zero results are returned because Create pushes nothing back to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Two nil arguments give null on both sides and compare equal.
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
	private static int get_mTargetObj(IntPtr L)
	{
		// o is declared outside the try so the catch can pass it on. toluaL_exception uses it to
		// produce the "attempt to index" message when the receiver is nil.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// The cast throws if index 1 holds another type, and the catch turns that into a Lua
			// error.
			LuaFramework.ChainFlyItem obj = (LuaFramework.ChainFlyItem)o;
			UnityEngine.GameObject ret = obj.mTargetObj;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mTargetObj on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_mSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaFramework.ChainFlyItem obj = (LuaFramework.ChainFlyItem)o;
			float ret = obj.mSpeed;
			// The float is widened to a double, because Lua numbers are doubles.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSpeed on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_mStartTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaFramework.ChainFlyItem obj = (LuaFramework.ChainFlyItem)o;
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
	private static int get_mAutoDestroy(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaFramework.ChainFlyItem obj = (LuaFramework.ChainFlyItem)o;
			AutoDestroy ret = obj.mAutoDestroy;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mAutoDestroy on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_mTargetObj(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaFramework.ChainFlyItem obj = (LuaFramework.ChainFlyItem)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.mTargetObj = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mTargetObj on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_mSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaFramework.ChainFlyItem obj = (LuaFramework.ChainFlyItem)o;
			// A non-number at index 2 raises a Lua argument error, and the field keeps its old
			// value.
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
	private static int set_mStartTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaFramework.ChainFlyItem obj = (LuaFramework.ChainFlyItem)o;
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
	private static int set_mAutoDestroy(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaFramework.ChainFlyItem obj = (LuaFramework.ChainFlyItem)o;
			// The value at index 2 must be an AutoDestroy, or the check raises a Lua error before
			// the field is changed.
			AutoDestroy arg0 = (AutoDestroy)ToLua.CheckObject<AutoDestroy>(L, 2);
			obj.mAutoDestroy = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mAutoDestroy on a nil value");
		}
	}
}
