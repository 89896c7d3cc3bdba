/*
 * Exposes the FightRolePathType enum to Lua as a table of read-only members plus an IntToEnum
 * converter. Register then installs this type's check and push routines into the generic
 * TypeTraits and StackTraits hooks, so other marshalling code handles the enum correctly. Each
 * callback returns how many values it left on the Lua stack.
 */
using System;
using LuaInterface;

public class FightRolePathTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(FightRolePathType), "FightRolePathType");
		// Passing null as the setter registers no write path, so Lua scripts can read these
		// members but cannot assign them.
		L.RegVar("Parent", get_Parent, null);
		L.RegVar("Role", get_Role, null);
		L.RegVar("Hit", get_Hit, null);
		L.RegVar("Head", get_Head, null);
		L.RegVar("UI", get_UI, null);
		L.RegVar("Blood", get_Blood, null);
		L.RegVar("Hud", get_Hud, null);
		L.RegVar("Max", get_Max, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<FightRolePathType>.Check = CheckType;
		StackTraits<FightRolePathType>.Push = Push;
	}

	static void Push(IntPtr L, FightRolePathType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(FightRolePathType), L, pos);
	}

	/// <summary>
	/// The attribute marks the static method as a native callback so the Lua runtime can invoke it
	/// under ahead-of-time compilation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Parent(IntPtr L)
	{
		ToLua.Push(L, FightRolePathType.Parent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Role(IntPtr L)
	{
		ToLua.Push(L, FightRolePathType.Role);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Hit(IntPtr L)
	{
		ToLua.Push(L, FightRolePathType.Hit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Head(IntPtr L)
	{
		ToLua.Push(L, FightRolePathType.Head);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UI(IntPtr L)
	{
		ToLua.Push(L, FightRolePathType.UI);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Blood(IntPtr L)
	{
		ToLua.Push(L, FightRolePathType.Blood);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Hud(IntPtr L)
	{
		ToLua.Push(L, FightRolePathType.Hud);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Max(IntPtr L)
	{
		ToLua.Push(L, FightRolePathType.Max);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a non-numeric argument, and the cast truncates toward zero, so
		// IntToEnum(2.9) and IntToEnum(2) give the same value. The enum cast does no range check,
		// so numbers outside the declared members still produce a value.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		FightRolePathType o = (FightRolePathType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
