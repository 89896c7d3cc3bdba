/*
 * Binds FightSpawnObj to Lua as a class with a constructor, a tostring handler and read-write
 * access to four fields. Register only records the callbacks. Each callback later pulls the
 * instance from Lua stack slot 1, reads or assigns one field, pushes at most one result, and
 * converts any managed exception into a Lua error.
 */
using System;
using LuaInterface;

public class FightSpawnObjWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(FightSpawnObj), typeof(System.Object), "FightSpawnObj");
		L.RegFunction("New", _CreateFightSpawnObj);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("mId", get_mId, set_mId);
		L.RegVar("mObj", get_mObj, set_mObj);
		L.RegVar("mIsUse", get_mIsUse, set_mIsUse);
		L.RegVar("mName", get_mName, set_mName);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFightSpawnObj(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The argument order differs from FightSpawnList.New: GameObject first, then number,
			// then string. A count other than three raises a Lua error.
			if (count == 3)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				// The id is truncated toward zero, so passing 7.9 constructs the object with 7.
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg2 = ToLua.CheckString(L, 3);
				FightSpawnObj obj = new FightSpawnObj(arg0,arg1,arg2);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FightSpawnObj.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mId(IntPtr L)
	{
		// o is kept outside the try so the catch can report the object that was read, or null when
		// the script indexed a nil value.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnObj obj = (FightSpawnObj)o;
			int ret = obj.mId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mObj(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnObj obj = (FightSpawnObj)o;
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
	static int get_mIsUse(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnObj obj = (FightSpawnObj)o;
			bool ret = obj.mIsUse;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mIsUse on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnObj obj = (FightSpawnObj)o;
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
	static int set_mId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnObj obj = (FightSpawnObj)o;
			// A fractional id is truncated by the cast, so assigning 5.5 stores 5.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.mId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mObj(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnObj obj = (FightSpawnObj)o;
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
	static int set_mIsUse(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnObj obj = (FightSpawnObj)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.mIsUse = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mIsUse on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightSpawnObj obj = (FightSpawnObj)o;
			// CheckString raises a Lua error when slot 2 cannot be read as a string; the
			// assignment below is then never reached, so mName keeps its old value.
			string arg0 = ToLua.CheckString(L, 2);
			obj.mName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mName on a nil value");
		}
	}
}
