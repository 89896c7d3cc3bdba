/// <summary>
/// Exposes LineFlyItem to Lua: a Create method taking four values, plus four fields that each have
/// a getter and a setter. Register lays out the class with BaseFlyItem as its parent, so inherited
/// members resolve through that class's bindings. The field accessors share one pattern. Each
/// fetches the receiver loosely with ToObject, reads or writes the field, and on any exception
/// reports it through toluaL_exception together with the receiver and a field-specific nil message.
/// </summary>
public class LuaFramework_LineFlyItemWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(LuaFramework.LineFlyItem), typeof(LuaFramework.BaseFlyItem), "LineFlyItem");
		L.RegFunction("Create", (LuaInterface.LuaCSFunction)Create);
		L.RegFunction("__eq", (LuaInterface.LuaCSFunction)op_Equality);
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		L.RegVar("mTargetObj", (LuaInterface.LuaCSFunction)get_mTargetObj, (LuaInterface.LuaCSFunction)set_mTargetObj);
		L.RegVar("mSpeed", (LuaInterface.LuaCSFunction)get_mSpeed, (LuaInterface.LuaCSFunction)set_mSpeed);
		L.RegVar("mStartTime", (LuaInterface.LuaCSFunction)get_mStartTime, (LuaInterface.LuaCSFunction)set_mStartTime);
		L.RegVar("mAutoDestroy", (LuaInterface.LuaCSFunction)get_mAutoDestroy, (LuaInterface.LuaCSFunction)set_mAutoDestroy);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Create(System.IntPtr L)
	{
		try
		{
			// There are five slots: the receiver, then an integer, a GameObject, a number and a
			// string, matching Create's parameters in order.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			LuaFramework.LineFlyItem obj = (LuaFramework.LineFlyItem)LuaInterface.ToLua.CheckObject<LuaFramework.LineFlyItem>(L, 1);
			// luaL_checknumber yields a double, and the int cast truncates toward zero: 2.7
			// becomes 2 and -1.5 becomes -1, so fractions are dropped without an error.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The non-generic CheckObject checks the value against GameObject at runtime before
			// the cast.
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			string arg3 = LuaInterface.ToLua.CheckString(L, 5);
			obj.Create(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded == is used, so a destroyed object compares equal to null.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mTargetObj(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LineFlyItem obj = (LuaFramework.LineFlyItem)o;
			UnityEngine.GameObject ret = obj.mTargetObj;
			// PushSealed fits GameObject because that type is sealed, so no subclass needs
			// resolving when it is wrapped.
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mTargetObj on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mSpeed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LineFlyItem obj = (LuaFramework.LineFlyItem)o;
			float ret = obj.mSpeed;
			// The float widens to a Lua number without loss.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mSpeed on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mStartTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LineFlyItem obj = (LuaFramework.LineFlyItem)o;
			float ret = obj.mStartTime;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mStartTime on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mAutoDestroy(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LineFlyItem obj = (LuaFramework.LineFlyItem)o;
			AutoDestroy ret = obj.mAutoDestroy;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mAutoDestroy on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_mTargetObj(System.IntPtr L)
	{
		object o = null;

		try
		{
			// A nil receiver leaves o null; the assignment below then throws, and the catch
			// reports it with the field name.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LineFlyItem obj = (LuaFramework.LineFlyItem)o;
			// Slot 2 must hold a GameObject; a value of another type raises an error, and the
			// field keeps its old value.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.mTargetObj = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mTargetObj on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_mSpeed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LineFlyItem obj = (LuaFramework.LineFlyItem)o;
			// Speed is stored as a float, so the double from Lua is narrowed before assignment.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.mSpeed = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mSpeed on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_mStartTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LineFlyItem obj = (LuaFramework.LineFlyItem)o;
			// The start time gets the same double-to-float narrowing.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.mStartTime = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mStartTime on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_mAutoDestroy(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LineFlyItem obj = (LuaFramework.LineFlyItem)o;
			// The generic CheckObject verifies the value is an AutoDestroy before the field is
			// replaced.
			AutoDestroy arg0 = (AutoDestroy)LuaInterface.ToLua.CheckObject<AutoDestroy>(L, 2);
			obj.mAutoDestroy = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			// The message names mAutoDestroy, so a failed assignment on a nil item points at this
			// field.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mAutoDestroy on a nil value");
		}
	}
}
