/*
 * Binds FightSpawnList to Lua as a class: Register wires a three-argument constructor, the Spawn,
 * Despawn, Destroy and Release instance methods, a tostring handler, and getter/setter pairs for
 * four fields. Each callback reads its arguments from fixed Lua stack slots, with the instance in
 * slot 1, forwards the call to the C# object, pushes any result and returns the count of pushed
 * values. Managed exceptions are caught and turned into Lua errors so they never cross into native
 * code.
 */
using System;
using LuaInterface;

public class FightSpawnListWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(FightSpawnList), typeof(System.Object), "FightSpawnList");
		L.RegFunction("Spawn", Spawn);
		L.RegFunction("Despawn", Despawn);
		L.RegFunction("Destroy", Destroy);
		L.RegFunction("Release", Release);
		// New is called with a dot rather than a colon, so the constructor sees no self argument
		// in its stack slots.
		L.RegFunction("New", _CreateFightSpawnList);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("mList", get_mList, set_mList);
		L.RegVar("mObj", get_mObj, set_mObj);
		L.RegVar("mName", get_mName, set_mName);
		L.RegVar("mCacheCount", get_mCacheCount, set_mCacheCount);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFightSpawnList(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only exactly three arguments are accepted, in the order string, number, GameObject;
			// any other count raises a Lua error. The number is truncated toward zero, so New("a",
			// 4.8, go) passes 4.
			if (count == 3)
			{
				string arg0 = ToLua.CheckString(L, 1);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.GameObject arg2 = (UnityEngine.GameObject)ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				FightSpawnList obj = new FightSpawnList(arg0,arg1,arg2);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FightSpawnList.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Spawn(IntPtr L)
	{
		try
		{
			// Slot 1 is the instance supplied by a colon call, so Spawn takes no further argument
			// and the exact count check rejects extra ones.
			ToLua.CheckArgsCount(L, 1);
			FightSpawnList obj = (FightSpawnList)ToLua.CheckObject<FightSpawnList>(L, 1);
			UnityEngine.GameObject o = obj.Spawn();
			// The spawned GameObject is the single value returned to Lua.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Despawn(IntPtr L)
	{
		try
		{
			// Two slots are required: the list itself and the GameObject being handed back to it.
			ToLua.CheckArgsCount(L, 2);
			FightSpawnList obj = (FightSpawnList)ToLua.CheckObject<FightSpawnList>(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.Despawn(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FightSpawnList obj = (FightSpawnList)ToLua.CheckObject<FightSpawnList>(L, 1);
			obj.Destroy();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Release(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FightSpawnList obj = (FightSpawnList)ToLua.CheckObject<FightSpawnList>(L, 1);
			obj.Release();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mList(IntPtr L)
	{
		// o is declared outside the try so the catch can pass the error reporter whatever slot 1
		// held, which stays null when the script indexed a nil value.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If slot 1 holds an object of another type this cast throws, and the catch converts
			// that into a Lua error.
			FightSpawnList obj = (FightSpawnList)o;
			System.Collections.Generic.List<FightSpawnObj> ret = obj.mList;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mList on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mObj(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnList obj = (FightSpawnList)o;
			UnityEngine.GameObject ret = obj.mObj;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mObj on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnList obj = (FightSpawnList)o;
			string ret = obj.mName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mCacheCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnList obj = (FightSpawnList)o;
			int ret = obj.mCacheCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mCacheCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnList obj = (FightSpawnList)o;
			// The setter replaces the whole list reference with the one supplied from Lua.
			System.Collections.Generic.List<FightSpawnObj> arg0 = (System.Collections.Generic.List<FightSpawnObj>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<FightSpawnObj>));
			obj.mList = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mList on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mObj(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnList obj = (FightSpawnList)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.mObj = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mObj on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnList obj = (FightSpawnList)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.mName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mCacheCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnList obj = (FightSpawnList)o;
			// Lua numbers are doubles; the cast truncates toward zero, so assigning 3.7 stores 3
			// and -1.5 stores -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.mCacheCount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mCacheCount on a nil value");
		}
	}
}
