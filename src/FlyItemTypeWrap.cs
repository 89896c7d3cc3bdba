/*
 * Publishes the FlyItemType enum to Lua. Register adds read-only fields for four of its members
 * plus IntToEnum, then installs Push and CheckType as the type's ToLua traits, so generic binding
 * code pushes and checks FlyItemType values through them.
 */
using LuaInterface;
using System;
using UnityEngine;
public class FlyItemTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(FlyItemType), "FlyItemType");
		L.RegVar("Line", new LuaCSFunction(FlyItemTypeWrap.get_Line), null);
		L.RegVar("Parabola", new LuaCSFunction(FlyItemTypeWrap.get_Parabola), null);
		L.RegVar("Cross", new LuaCSFunction(FlyItemTypeWrap.get_Cross), null);
		L.RegVar("Chain", new LuaCSFunction(FlyItemTypeWrap.get_Chain), null);
		L.RegFunction("IntToEnum", new LuaCSFunction(FlyItemTypeWrap.IntToEnum));
		L.EndEnum();
		TypeTraits<FlyItemType>.Check = new Func<IntPtr, int, bool>(FlyItemTypeWrap.CheckType);
		StackTraits<FlyItemType>.Push = new Action<IntPtr, FlyItemType>(FlyItemTypeWrap.Push);
	}
	private static void Push(IntPtr L, FlyItemType arg)
	{
		// Casting to Enum selects ToLua's enum push overload, the same one the member getters use.
		ToLua.Push(L, (Enum)arg);
	}
	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(FlyItemType), L, pos);
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Line(IntPtr L)
	{
		ToLua.Push(L, (Enum)FlyItemType.Line);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Parabola(IntPtr L)
	{
		ToLua.Push(L, (Enum)FlyItemType.Parabola);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Cross(IntPtr L)
	{
		ToLua.Push(L, (Enum)FlyItemType.Cross);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Chain(IntPtr L)
	{
		ToLua.Push(L, (Enum)FlyItemType.Chain);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a non-number and the int cast truncates, so 2.9 becomes 2. No
		// range check is made, so any integer is accepted as a FlyItemType.
		int num = (int)LuaDLL.lua_tonumber(L, 1);
		FlyItemType flyItemType = (FlyItemType)num;
		ToLua.Push(L, (Enum)flyItemType);
		return 1;
	}
}
