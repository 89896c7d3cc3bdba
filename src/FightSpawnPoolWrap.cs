/*
 * Exposes the FightSpawnPool component to Lua through the ToLua binding layer. Register runs once
 * against a LuaState to build the class table, binding each Lua name to a static callback. Lua
 * later calls those callbacks with a raw state pointer. Each callback reads its arguments by stack
 * index, forwards them to the component, pushes any result and returns how many values it pushed.
 * Every callback turns a thrown exception into a Lua error rather than letting it escape into
 * native code.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using PathologicalGames;
using UnityEngine;
public class FightSpawnPoolWrap
{
	public static void Register(LuaState L)
	{
		// Listing MonoBehaviour as the base keeps inherited members reachable from Lua; every
		// registration must sit between BeginClass and EndClass.
		L.BeginClass(typeof(FightSpawnPool), typeof(UnityEngine.MonoBehaviour), "FightSpawnPool");
		L.RegFunction("GetInstance", new LuaCSFunction(FightSpawnPoolWrap.GetInstance));
		L.RegFunction("Add", new LuaCSFunction(FightSpawnPoolWrap.Add));
		L.RegFunction("Remove", new LuaCSFunction(FightSpawnPoolWrap.Remove));
		L.RegFunction("Spawn", new LuaCSFunction(FightSpawnPoolWrap.Spawn));
		L.RegFunction("Despawn", new LuaCSFunction(FightSpawnPoolWrap.Despawn));
		L.RegFunction("DespawnAll", new LuaCSFunction(FightSpawnPoolWrap.DespawnAll));
		L.RegFunction("__eq", new LuaCSFunction(FightSpawnPoolWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// With both a getter and a setter, Lua can replace the whole mSpawnPool dictionary, not
		// only read it.
		L.RegVar("mSpawnPool", new LuaCSFunction(FightSpawnPoolWrap.get_mSpawnPool), new LuaCSFunction(FightSpawnPoolWrap.set_mSpawnPool));
		L.EndClass();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetInstance(IntPtr L)
	{
		int result;
		try
		{
			// Called statically as FightSpawnPool.GetInstance(); a colon call would pass a
			// receiver and fail this zero-argument check.
			ToLua.CheckArgsCount(L, 0);
			FightSpawnPool instance = FightSpawnPool.GetInstance();
			ToLua.Push(L, (UnityEngine.Object)instance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Add(IntPtr L)
	{
		int result;
		try
		{
			// The count includes the receiver: pool:Add(go) puts the pool at index 1 and the
			// GameObject at index 2.
			ToLua.CheckArgsCount(L, 2);
			FightSpawnPool fightSpawnPool = (FightSpawnPool)ToLua.CheckObject<FightSpawnPool>(L, 1);
			GameObject go = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			fightSpawnPool.Add(go);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Remove(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FightSpawnPool fightSpawnPool = (FightSpawnPool)ToLua.CheckObject<FightSpawnPool>(L, 1);
			string strName = ToLua.CheckString(L, 2);
			fightSpawnPool.Remove(strName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Spawn(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FightSpawnPool fightSpawnPool = (FightSpawnPool)ToLua.CheckObject<FightSpawnPool>(L, 1);
			GameObject prefab = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			GameObject gameObject = fightSpawnPool.Spawn(prefab);
			ToLua.PushSealed<GameObject>(L, gameObject);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Despawn(IntPtr L)
	{
		int result;
		try
		{
			// The arguments come in the order receiver, name string, instance; any other count
			// fails here before anything is read.
			ToLua.CheckArgsCount(L, 3);
			FightSpawnPool fightSpawnPool = (FightSpawnPool)ToLua.CheckObject<FightSpawnPool>(L, 1);
			string strName = ToLua.CheckString(L, 2);
			GameObject instance = (GameObject)ToLua.CheckObject(L, 3, typeof(GameObject));
			fightSpawnPool.Despawn(strName, instance);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DespawnAll(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FightSpawnPool fightSpawnPool = (FightSpawnPool)ToLua.CheckObject<FightSpawnPool>(L, 1);
			fightSpawnPool.DespawnAll();
			result = 0;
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
			UnityEngine.Object x = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == treats a destroyed object as null. A value at either index
			// that is not a UnityEngine.Object fails the cast and becomes a Lua error.
			bool b = x == y;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mSpawnPool(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// ToObject does no type check. obj is declared before the try so the catch can pass
			// it, with the nil-index message, to toluaL_exception.
			obj = ToLua.ToObject(L, 1);
			FightSpawnPool fightSpawnPool = (FightSpawnPool)obj;
			Dictionary<string, SpawnPool> mSpawnPool = fightSpawnPool.mSpawnPool;
			ToLua.PushSealed<Dictionary<string, SpawnPool>>(L, mSpawnPool);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index mSpawnPool on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mSpawnPool(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FightSpawnPool fightSpawnPool = (FightSpawnPool)obj;
			// The new value is type-checked, so assigning anything but a Dictionary<string,
			// SpawnPool> raises a Lua error before the field changes.
			Dictionary<string, SpawnPool> mSpawnPool = (Dictionary<string, SpawnPool>)ToLua.CheckObject(L, 2, typeof(Dictionary<string, SpawnPool>));
			fightSpawnPool.mSpawnPool = mSpawnPool;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index mSpawnPool on a nil value");
		}
		return result;
	}
}
