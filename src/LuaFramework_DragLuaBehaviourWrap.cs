/// <summary>
/// Exposes the drag component's methods and its mCallBackName string field to Lua scripts through
/// tolua. Register builds the Lua class table once; after that, each static callback runs when Lua
/// calls the matching name. A callback reads the receiver from stack slot 1 and its arguments from
/// later slots, calls the C# member, and returns how many values it pushed. Every callback catches
/// exceptions and hands them to toluaL_exception, so a C# failure surfaces as a Lua error instead
/// of unwinding through native code.
/// </summary>
public class LuaFramework_DragLuaBehaviourWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// All registration calls must sit between BeginClass and EndClass. Naming MonoBehaviour as
		// the base lets Lua lookups that miss here fall through to the base class's bindings.
		L.BeginClass(typeof(LuaFramework.DragLuaBehaviour), typeof(UnityEngine.MonoBehaviour), "DragLuaBehaviour");
		L.RegFunction("OnBeginDrag", (LuaInterface.LuaCSFunction)OnBeginDrag);
		L.RegFunction("OnEndDrag", (LuaInterface.LuaCSFunction)OnEndDrag);

		L.RegFunction("AddPagePos", (LuaInterface.LuaCSFunction)AddPagePos);
		L.RegFunction("AddTargetPos", (LuaInterface.LuaCSFunction)AddTargetPos);
		L.RegFunction("SetIsDrag", (LuaInterface.LuaCSFunction)SetIsDrag);
		L.RegFunction("SetRectPos", (LuaInterface.LuaCSFunction)SetRectPos);
		L.RegFunction("SetSpeed", (LuaInterface.LuaCSFunction)SetSpeed);
		// Binding __eq makes Lua's == on two wrapped components go through op_Equality below,
		// which uses Unity's object equality.
		L.RegFunction("__eq", (LuaInterface.LuaCSFunction)op_Equality);
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		// Both a getter and a setter are supplied, so Lua can read and assign the field;
		// registering null as the setter would make it read-only.
		L.RegVar("mCallBackName", (LuaInterface.LuaCSFunction)get_mCallBackName, (LuaInterface.LuaCSFunction)set_mCallBackName);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a native callback, which is needed where the runtime
	/// compiles ahead of time so that Lua can call into it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnBeginDrag(System.IntPtr L)
	{
		try
		{
			// Lua calls this as obj:OnBeginDrag(eventData), so the count of 2 includes the
			// receiver; any other count raises an error before the object is touched.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.DragLuaBehaviour obj = (LuaFramework.DragLuaBehaviour)LuaInterface.ToLua.CheckObject<LuaFramework.DragLuaBehaviour>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnBeginDrag(arg0);
			// Returning 0 tells Lua the call produced no results.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnEndDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.DragLuaBehaviour obj = (LuaFramework.DragLuaBehaviour)LuaInterface.ToLua.CheckObject<LuaFramework.DragLuaBehaviour>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnEndDrag(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddPagePos(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.DragLuaBehaviour obj = (LuaFramework.DragLuaBehaviour)LuaInterface.ToLua.CheckObject<LuaFramework.DragLuaBehaviour>(L, 1);
			// CheckNumberArray turns the Lua table of numbers at slot 2 into a float[]; a value
			// that is not a table raises an error before AddPagePos runs.
			float[] arg0 = LuaInterface.ToLua.CheckNumberArray<float>(L, 2);
			obj.AddPagePos(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddTargetPos(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.DragLuaBehaviour obj = (LuaFramework.DragLuaBehaviour)LuaInterface.ToLua.CheckObject<LuaFramework.DragLuaBehaviour>(L, 1);
			// Lua numbers arrive as double and are narrowed to float, so very precise values lose
			// digits.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.AddTargetPos(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetIsDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.DragLuaBehaviour obj = (LuaFramework.DragLuaBehaviour)LuaInterface.ToLua.CheckObject<LuaFramework.DragLuaBehaviour>(L, 1);
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.SetIsDrag(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRectPos(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.DragLuaBehaviour obj = (LuaFramework.DragLuaBehaviour)LuaInterface.ToLua.CheckObject<LuaFramework.DragLuaBehaviour>(L, 1);
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetRectPos(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSpeed(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.DragLuaBehaviour obj = (LuaFramework.DragLuaBehaviour)LuaInterface.ToLua.CheckObject<LuaFramework.DragLuaBehaviour>(L, 1);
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
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a value that is not a Unity object makes the cast
			// throw, and the catch turns that into a Lua error. Unity's == then treats a destroyed
			// object as equal to null.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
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
	static int get_mCallBackName(System.IntPtr L)
	{
		object o = null;

		try
		{
			// The receiver is fetched with ToObject rather than CheckObject, so a nil receiver
			// leaves o null and the field read below throws.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.DragLuaBehaviour obj = (LuaFramework.DragLuaBehaviour)o;
			string ret = obj.mCallBackName;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// Passing o and the message lets the error name the field being indexed on a nil
			// value, rather than surfacing a bare null reference.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mCallBackName on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_mCallBackName(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.DragLuaBehaviour obj = (LuaFramework.DragLuaBehaviour)o;
			// CheckString rejects a value at slot 2 that is not a string before the field is
			// touched, so a failed call leaves the old name in place.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.mCallBackName = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mCallBackName on a nil value");
		}
	}
}
