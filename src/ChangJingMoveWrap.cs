/*
 * Exposes a ChangJingMove MonoBehaviour to Lua through the tolua binding: Register declares the
 * class with MonoBehaviour as its base and maps Lua names onto the static callbacks below. Each
 * callback reads its arguments from the Lua stack by position, with slot 1 holding the target
 * object, calls the matching member, and returns how many values it pushed. Exceptions are turned
 * into Lua errors by toluaL_exception instead of escaping into native code.
 */
using LuaInterface;

public class ChangJingMoveWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call attaches to the class opened here, so new entries
		// belong between BeginClass and EndClass.
		L.BeginClass(typeof(ChangJingMove), typeof(UnityEngine.MonoBehaviour), "ChangJingMove");
		L.RegFunction("AddListener", new LuaCSFunction(AddListener));
		L.RegFunction("AddListenerWithAttr", new LuaCSFunction(AddListenerWithAttr));
		L.RegFunction("RemoveListener", new LuaCSFunction(RemoveListener));
		L.RegFunction("SetSpeed", new LuaCSFunction(SetSpeed));
		L.RegFunction("SetMax", new LuaCSFunction(SetMax));
		L.RegFunction("SetMin", new LuaCSFunction(SetMin));
		L.RegFunction("SetPosArr", new LuaCSFunction(SetPosArr));
		L.RegFunction("MoveToIndex", new LuaCSFunction(MoveToIndex));
		L.RegFunction("SetChangeYMove", new LuaCSFunction(SetChangeYMove));
		// Routes Lua's == on two wrapped objects to op_Equality, so the comparison follows
		// UnityEngine.Object equality.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter, so reading or assigning obj.moveSpeed in Lua
		// runs get_moveSpeed or set_moveSpeed.
		L.RegVar("moveSpeed", new LuaCSFunction(get_moveSpeed), new LuaCSFunction(set_moveSpeed));
		L.RegVar("max", new LuaCSFunction(get_max), new LuaCSFunction(set_max));
		L.RegVar("min", new LuaCSFunction(get_min), new LuaCSFunction(set_min));
		L.RegVar("mPosArr", new LuaCSFunction(get_mPosArr), new LuaCSFunction(set_mPosArr));
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a native callback, which ahead-of-time compiled platforms require for
	/// delegates handed to the Lua library.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddListener(System.IntPtr L)
	{
		try
		{
			// The count includes the object itself: a colon call obj:AddListener(name, fn, tbl)
			// puts four values on the stack, while a dot call without self fails here.
			ToLua.CheckArgsCount(L, 4);
			ChangJingMove obj = (ChangJingMove)ToLua.CheckObject<ChangJingMove>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			LuaInterface.LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
			obj.AddListener(arg0, arg1, arg2);
			// Zero tells Lua that no results were pushed.
			return 0;
		}
		catch (System.Exception e)
		{
			// Converts the exception into a Lua error, and the callback returns whatever that call
			// yields.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddListenerWithAttr(System.IntPtr L)
	{
		try
		{
			// Five slots: self, a GameObject, a string, a function and a table.
			ToLua.CheckArgsCount(L, 5);
			ChangJingMove obj = (ChangJingMove)ToLua.CheckObject<ChangJingMove>(L, 1);
			// The non-generic CheckObject verifies the type first, so the cast afterwards does not
			// fail on a wrong argument.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			string arg1 = ToLua.CheckString(L, 3);
			LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 4);
			LuaInterface.LuaTable arg3 = ToLua.CheckLuaTable(L, 5);
			obj.AddListenerWithAttr(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveListener(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ChangJingMove obj = (ChangJingMove)ToLua.CheckObject<ChangJingMove>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.RemoveListener(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpeed(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ChangJingMove obj = (ChangJingMove)ToLua.CheckObject<ChangJingMove>(L, 1);
			// Lua numbers arrive as double, so the cast to float rounds to the nearest float
			// value.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetSpeed(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMax(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ChangJingMove obj = (ChangJingMove)ToLua.CheckObject<ChangJingMove>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetMax(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMin(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ChangJingMove obj = (ChangJingMove)ToLua.CheckObject<ChangJingMove>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetMin(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPosArr(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ChangJingMove obj = (ChangJingMove)ToLua.CheckObject<ChangJingMove>(L, 1);
			// Converts the Lua table in slot 2 into a new float array before passing it on.
			float[] arg0 = ToLua.CheckNumberArray<float>(L, 2);
			obj.SetPosArr(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveToIndex(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ChangJingMove obj = (ChangJingMove)ToLua.CheckObject<ChangJingMove>(L, 1);
			// The double-to-int cast truncates toward zero: 2.7 becomes 2 and -1.5 becomes -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.MoveToIndex(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetChangeYMove(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ChangJingMove obj = (ChangJingMove)ToLua.CheckObject<ChangJingMove>(L, 1);
			// luaL_checkboolean converts slot 2 to a bool for SetChangeYMove.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetChangeYMove(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a value that is not a UnityEngine.Object makes the
			// cast throw, which the catch reports as a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses Unity's overloaded ==, under which a destroyed object compares equal to null.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			// One result: the boolean pushed above.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_moveSpeed(System.IntPtr L)
	{
		// Declared outside the try so the catch can hand the fetched object to toluaL_exception
		// along with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If slot 1 holds nil, obj is null and the field read below throws, which lands in the
			// catch.
			ChangJingMove obj = (ChangJingMove)o;
			float ret = obj.moveSpeed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// The extra object and message let the error say that moveSpeed was indexed on a nil
			// value when the object is missing.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moveSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_max(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ChangJingMove obj = (ChangJingMove)o;
			float ret = obj.max;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index max on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_min(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ChangJingMove obj = (ChangJingMove)o;
			float ret = obj.min;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index min on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mPosArr(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ChangJingMove obj = (ChangJingMove)o;
			float[] ret = obj.mPosArr;
			// The array is pushed to Lua through ToLua.Push, which handles array values.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mPosArr on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_moveSpeed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ChangJingMove obj = (ChangJingMove)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			// Assigns the field directly, so nothing in this wrapper runs beyond the plain store.
			obj.moveSpeed = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moveSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_max(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ChangJingMove obj = (ChangJingMove)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			// Like the other setters, this stores the rounded float without checking it against
			// min.
			obj.max = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index max on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_min(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ChangJingMove obj = (ChangJingMove)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.min = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index min on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mPosArr(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ChangJingMove obj = (ChangJingMove)o;
			// The Lua table is converted into a new array, which then replaces mPosArr as a whole.
			float[] arg0 = ToLua.CheckNumberArray<float>(L, 2);
			obj.mPosArr = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mPosArr on a nil value");
		}
	}
}
