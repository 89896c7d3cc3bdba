/*
 * Exposes the XuanZhuanJYMove MonoBehaviour to Lua through ToLua. Register creates the class, then
 * binds OnClick, the equality and tostring metamethods, and three read/write fields. Each callback
 * reads its arguments from the Lua stack, acts on the C# object, pushes any result and returns the
 * number of values pushed. Exceptions are caught and passed to toluaL_exception, which raises them
 * as Lua errors.
 */
using System;
using LuaInterface;

public class LuaFramework_XuanZhuanJYMoveWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass opens the class with MonoBehaviour as its base, so members not registered
		// here resolve through the base; every RegFunction and RegVar call must come before
		// EndClass.
		L.BeginClass(typeof(LuaFramework.XuanZhuanJYMove), typeof(UnityEngine.MonoBehaviour), "XuanZhuanJYMove");
		L.RegFunction("OnClick", OnClick);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("nextPostion", get_nextPostion, set_nextPostion);
		L.RegVar("moveType", get_moveType, set_moveType);
		L.RegVar("namePanel", get_namePanel, set_namePanel);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a callback on ahead-of-time
	/// compiled platforms.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int OnClick(IntPtr L)
	{
		try
		{
			// The only argument is the instance, as in obj:OnClick(); any other count raises a Lua
			// error.
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.XuanZhuanJYMove obj = (LuaFramework.XuanZhuanJYMove)ToLua.CheckObject<LuaFramework.XuanZhuanJYMove>(L, 1);
			obj.OnClick();
			return 0;
		}
		catch(Exception e)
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
			// This uses UnityEngine.Object's overloaded ==, not reference identity of the two Lua
			// values.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			// One boolean was pushed, so one result is returned.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_nextPostion(IntPtr L)
	{
		// o is declared outside the try so the catch can pass the instance, if any, to
		// toluaL_exception with the nil-index message.
		object o = null;

		try
		{
			// The instance is fetched without a type check, so a nil or wrong-typed self fails in
			// the cast or field access and is reported by the catch.
			o = ToLua.ToObject(L, 1);
			LuaFramework.XuanZhuanJYMove obj = (LuaFramework.XuanZhuanJYMove)o;
			UnityEngine.Vector3 ret = obj.nextPostion;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nextPostion on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_moveType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaFramework.XuanZhuanJYMove obj = (LuaFramework.XuanZhuanJYMove)o;
			LuaFramework.MoveType ret = obj.moveType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moveType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_namePanel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaFramework.XuanZhuanJYMove obj = (LuaFramework.XuanZhuanJYMove)o;
			System.String ret = obj.namePanel;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index namePanel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_nextPostion(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaFramework.XuanZhuanJYMove obj = (LuaFramework.XuanZhuanJYMove)o;
			// ToVector3 converts the Lua value in argument 2 into a Vector3.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.nextPostion = arg0;
			// Setters push nothing and return 0.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nextPostion on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_moveType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaFramework.XuanZhuanJYMove obj = (LuaFramework.XuanZhuanJYMove)o;
			// CheckObject raises a Lua error unless argument 2 is a MoveType.
			LuaFramework.MoveType arg0 = (LuaFramework.MoveType)ToLua.CheckObject(L, 2, typeof(LuaFramework.MoveType));
			obj.moveType = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moveType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_namePanel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaFramework.XuanZhuanJYMove obj = (LuaFramework.XuanZhuanJYMove)o;
			// CheckString checks that argument 2 is a string before assigning it.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.namePanel = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index namePanel on a nil value");
		}
	}
}
