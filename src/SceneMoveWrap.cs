/// <summary>
/// Exposes the SceneMove component to Lua: Register declares a Lua class named SceneMove derived
/// from MonoBehaviour and binds each method, plus the moveSpeed, max, min and mPosArr fields, to a
/// static callback below. Each callback reads its arguments from the Lua stack behind the state
/// pointer it receives, with the SceneMove instance at index 1. It then calls the matching member
/// and returns how many values it pushed back. Method callbacks check the exact argument count,
/// self included, before reading the stack, and any exception raised on the C# side is caught and
/// handed to toluaL_exception.
/// </summary>
public class SceneMoveWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call below attaches to the class opened here, so they must
		// stay between BeginClass and EndClass.
		L.BeginClass(typeof(SceneMove), typeof(UnityEngine.MonoBehaviour), "SceneMove");
		L.RegFunction("AddListener", new LuaInterface.LuaCSFunction(AddListener));
		L.RegFunction("AddListenerWithAttr", new LuaInterface.LuaCSFunction(AddListenerWithAttr));
		L.RegFunction("RemoveListener", new LuaInterface.LuaCSFunction(RemoveListener));
		L.RegFunction("SetSpeed", new LuaInterface.LuaCSFunction(SetSpeed));
		L.RegFunction("SetMax", new LuaInterface.LuaCSFunction(SetMax));
		L.RegFunction("SetMin", new LuaInterface.LuaCSFunction(SetMin));
		L.RegFunction("SetPosArr", new LuaInterface.LuaCSFunction(SetPosArr));
		L.RegFunction("MoveToIndex", new LuaInterface.LuaCSFunction(MoveToIndex));
		L.RegFunction("ChangeToXMove", new LuaInterface.LuaCSFunction(ChangeToXMove));
		L.RegFunction("ChangeToYMove", new LuaInterface.LuaCSFunction(ChangeToYMove));
		L.RegFunction("ChangeToZMove", new LuaInterface.LuaCSFunction(ChangeToZMove));
		L.RegFunction("SetMoveAngle", new LuaInterface.LuaCSFunction(SetMoveAngle));
		// Binding __eq makes Lua's == on two wrapped instances run op_Equality below, while
		// __tostring reuses ToLua's shared formatter.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so reading or assigning these names in Lua
		// reaches the public field directly.
		L.RegVar("moveSpeed", new LuaInterface.LuaCSFunction(get_moveSpeed), new LuaInterface.LuaCSFunction(set_moveSpeed));
		L.RegVar("max", new LuaInterface.LuaCSFunction(get_max), new LuaInterface.LuaCSFunction(set_max));
		L.RegVar("min", new LuaInterface.LuaCSFunction(get_min), new LuaInterface.LuaCSFunction(set_min));
		L.RegVar("mPosArr", new LuaInterface.LuaCSFunction(get_mPosArr), new LuaInterface.LuaCSFunction(set_mPosArr));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the callback as callable from native code, which ahead-of-time compiled
	/// platforms need in order to build an entry point for it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddListener(System.IntPtr L)
	{
		try
		{
			// Four slots are required: the instance plus the string, Lua function and table that
			// AddListener takes; any other count throws into the catch.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			SceneMove obj = (SceneMove)LuaInterface.ToLua.CheckObject<SceneMove>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 3);
			LuaInterface.LuaTable arg2 = LuaInterface.ToLua.CheckLuaTable(L, 4);
			obj.AddListener(arg0, arg1, arg2);
			// Zero results are pushed, so the call returns nothing to Lua.
			return 0;
		}
		catch (System.Exception e)
		{
			// The exception is handed to toluaL_exception rather than left to unwind through the
			// native Lua call, and its return value becomes this callback's result.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddListenerWithAttr(System.IntPtr L)
	{
		try
		{
			// Five slots are required: the instance, a value checked to be a GameObject, then the
			// same string, function and table shape as AddListener.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			SceneMove obj = (SceneMove)LuaInterface.ToLua.CheckObject<SceneMove>(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
			LuaInterface.LuaTable arg3 = LuaInterface.ToLua.CheckLuaTable(L, 5);
			obj.AddListenerWithAttr(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveListener(System.IntPtr L)
	{
		try
		{
			// Two slots are required: the instance and the string passed to RemoveListener.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SceneMove obj = (SceneMove)LuaInterface.ToLua.CheckObject<SceneMove>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.RemoveListener(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetSpeed(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SceneMove obj = (SceneMove)LuaInterface.ToLua.CheckObject<SceneMove>(L, 1);
			// luaL_checknumber yields a double that is narrowed to float here, so a value such as
			// 0.1 arrives as roughly 0.100000001.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetSpeed(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetMax(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SceneMove obj = (SceneMove)LuaInterface.ToLua.CheckObject<SceneMove>(L, 1);
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetMax(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetMin(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SceneMove obj = (SceneMove)LuaInterface.ToLua.CheckObject<SceneMove>(L, 1);
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetMin(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetPosArr(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SceneMove obj = (SceneMove)LuaInterface.ToLua.CheckObject<SceneMove>(L, 1);
			// CheckNumberArray converts the Lua value at index 2 into a float array before
			// SetPosArr sees it; a value it cannot convert throws into the catch.
			float[] arg0 = LuaInterface.ToLua.CheckNumberArray<float>(L, 2);
			obj.SetPosArr(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int MoveToIndex(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SceneMove obj = (SceneMove)LuaInterface.ToLua.CheckObject<SceneMove>(L, 1);
			// The double is cast straight to int, which truncates toward zero: 2.9 becomes 2 and
			// -0.5 becomes 0, so Lua callers should pass whole numbers.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.MoveToIndex(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ChangeToXMove(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SceneMove obj = (SceneMove)LuaInterface.ToLua.CheckObject<SceneMove>(L, 1);
			// The flag at index 2 must be a Lua boolean; the Y and Z variants below read it the
			// same way.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.ChangeToXMove(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ChangeToYMove(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SceneMove obj = (SceneMove)LuaInterface.ToLua.CheckObject<SceneMove>(L, 1);
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.ChangeToYMove(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ChangeToZMove(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SceneMove obj = (SceneMove)LuaInterface.ToLua.CheckObject<SceneMove>(L, 1);
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.ChangeToZMove(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetMoveAngle(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SceneMove obj = (SceneMove)LuaInterface.ToLua.CheckObject<SceneMove>(L, 1);
			// The same double-to-float narrowing as SetSpeed applies, and the value is passed on
			// with no conversion of units.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetMoveAngle(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject is used instead of CheckObject, so either operand may be any wrapped
			// UnityEngine.Object, not only a SceneMove.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==, under which a destroyed object
			// compares equal to null, so the result can differ from plain reference comparison.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// One result, the boolean, is left on the stack.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_moveSpeed(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception; when the
		// receiver is nil, o stays null and the nil-index message applies.
		object o = null;

		try
		{
			// ToObject does no type check: a nil receiver makes the field read throw
			// NullReferenceException, and a receiver that is not a SceneMove makes the cast throw
			// InvalidCastException, both caught below.
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneMove obj = (SceneMove)o;
			float ret = obj.moveSpeed;
			// The float field widens to a Lua number without loss.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index moveSpeed on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_max(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneMove obj = (SceneMove)o;
			float ret = obj.max;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index max on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_min(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneMove obj = (SceneMove)o;
			float ret = obj.min;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index min on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_mPosArr(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneMove obj = (SceneMove)o;
			float[] ret = obj.mPosArr;
			// Unlike the scalar getters, the array goes through the generic ToLua.Push rather than
			// lua_pushnumber.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mPosArr on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_moveSpeed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneMove obj = (SceneMove)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The field is written directly rather than through SetSpeed.
			obj.moveSpeed = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index moveSpeed on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_max(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneMove obj = (SceneMove)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// max and min are written with no comparison between them here, so Lua can set min
			// above max.
			obj.max = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index max on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_min(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneMove obj = (SceneMove)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.min = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index min on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_mPosArr(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneMove obj = (SceneMove)o;
			// The field's reference is replaced by the converted array, and SetPosArr is not
			// called.
			float[] arg0 = LuaInterface.ToLua.CheckNumberArray<float>(L, 2);
			obj.mPosArr = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mPosArr on a nil value");
		}
	}
}
