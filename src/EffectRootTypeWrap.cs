/*
 * Registers the EffectRootType enum with Lua as a table of read-only members plus an IntToEnum
 * converter. Each getter pushes one fixed enum value and returns 1. Register also installs
 * CheckType and Push into TypeTraits and StackTraits, so generic ToLua code can type-check and
 * push this enum.
 */
using System;
using LuaInterface;

public class EffectRootTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(EffectRootType), "EffectRootType");
		// Passing null as the setter makes each member read-only from Lua.
		L.RegVar("Head", get_Head, null);
		L.RegVar("Hit", get_Hit, null);
		L.RegVar("Root", get_Root, null);
		L.RegVar("HeadWorld", get_HeadWorld, null);
		L.RegVar("HitWorld", get_HitWorld, null);
		L.RegVar("RootWorld", get_RootWorld, null);
		L.RegVar("RootWorldYZero", get_RootWorldYZero, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<EffectRootType>.Check = CheckType;
		StackTraits<EffectRootType>.Push = Push;
	}

	static void Push(IntPtr L, EffectRootType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		// Checks that the value at stack slot pos is of the EffectRootType enum type.
		return TypeChecker.CheckEnumType(typeof(EffectRootType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Head(IntPtr L)
	{
		ToLua.Push(L, EffectRootType.Head);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Hit(IntPtr L)
	{
		ToLua.Push(L, EffectRootType.Hit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Root(IntPtr L)
	{
		ToLua.Push(L, EffectRootType.Root);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HeadWorld(IntPtr L)
	{
		ToLua.Push(L, EffectRootType.HeadWorld);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HitWorld(IntPtr L)
	{
		ToLua.Push(L, EffectRootType.HitWorld);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RootWorld(IntPtr L)
	{
		ToLua.Push(L, EffectRootType.RootWorld);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RootWorldYZero(IntPtr L)
	{
		ToLua.Push(L, EffectRootType.RootWorldYZero);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields a double and the cast truncates, so 2.7 becomes 2. The enum cast
		// accepts any int, so a number with no named member still becomes an EffectRootType value.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		EffectRootType o = (EffectRootType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
