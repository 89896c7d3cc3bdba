/*
 * Exposes DragImagePosTool to Lua through ToLua: Register declares the class with MonoBehaviour as
 * its base and binds the AddListener and AddVariables methods, equality, tostring and the cds
 * field to the static callbacks below. Each callback reads its arguments from the Lua stack, with
 * slot 1 holding the instance, and then calls the C# member. It returns how many values it pushed.
 * Any exception is turned into a Lua error by toluaL_exception instead of crossing the native
 * boundary.
 */
using System;
using LuaInterface;

public class DragImagePosToolWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(DragImagePosTool), typeof(UnityEngine.MonoBehaviour), "DragImagePosTool");
		L.RegFunction("AddListener", AddListener);
		L.RegFunction("AddVariables", AddVariables);
		// Operands are read as UnityEngine.Object, so Unity's overloaded equality applies and a
		// destroyed object compares equal to nil.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("cds", get_cds, set_cds);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddListener(IntPtr L)
	{
		try
		{
			// The count includes the instance in slot 1, so 2 means self plus one Lua function.
			ToLua.CheckArgsCount(L, 2);
			DragImagePosTool obj = (DragImagePosTool)ToLua.CheckObject<DragImagePosTool>(L, 1);
			LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			obj.AddListener(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddVariables(IntPtr L)
	{
		try
		{
			// Five slots are self, three GameObjects and one GameObject array, read in that order.
			ToLua.CheckArgsCount(L, 5);
			DragImagePosTool obj = (DragImagePosTool)ToLua.CheckObject<DragImagePosTool>(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject arg2 = (UnityEngine.GameObject)ToLua.CheckObject(L, 4, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject[] arg3 = ToLua.CheckObjectArray<UnityEngine.GameObject>(L, 5);
			obj.AddVariables(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cds(IntPtr L)
	{
		// Declared outside the try so the catch can pass whatever was read to toluaL_exception
		// together with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DragImagePosTool obj = (DragImagePosTool)o;
			CardData[] ret = obj.cds;
			// One array value is pushed, so the getter returns 1; the setter pushes nothing and
			// returns 0.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cds on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cds(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DragImagePosTool obj = (DragImagePosTool)o;
			CardData[] arg0 = ToLua.CheckObjectArray<CardData>(L, 2);
			obj.cds = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cds on a nil value");
		}
	}
}
