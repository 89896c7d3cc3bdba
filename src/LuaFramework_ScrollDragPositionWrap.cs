/*
 * Exposes LuaFramework.ScrollDragPosition to Lua. Register declares the class under the Lua name
 * ScrollDragPosition with MonoBehaviour as its base, then binds each listed method and field to a
 * static callback. Every callback reads its inputs from the Lua stack of L, with the component
 * itself at index 1, forwards them to the component, and returns the number of values it pushed
 * back. Method callbacks check the exact argument count first; field getters and setters do not.
 * Each callback catches exceptions and turns them into Lua errors through toluaL_exception, so
 * none escape into native code.
 */
using System;
using LuaInterface;

public class LuaFramework_ScrollDragPositionWrap
{
	public LuaFramework_ScrollDragPositionWrap()
	{
	}

	/// <summary>
	/// Every RegFunction and RegVar call must come after BeginClass and before EndClass, which
	/// attach them to this class; the string given to each is the name Lua scripts use.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LuaFramework.ScrollDragPosition), typeof(UnityEngine.MonoBehaviour), "ScrollDragPosition");
		L.RegFunction("OnBeginDrag", OnBeginDrag);
		L.RegFunction("OnEndDrag", OnEndDrag);
		L.RegFunction("SetStartPos", SetStartPos);
		L.RegFunction("SetMaxCount", SetMaxCount);
		L.RegFunction("AddPagePos", AddPagePos);
		L.RegFunction("AddCallBack", AddCallBack);
		L.RegFunction("ClickLeft", ClickLeft);
		L.RegFunction("ClickRight", ClickRight);
		// Binding __eq makes Lua's == on two wrapped objects run op_Equality rather than compare
		// the userdata alone.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter: reading obj.startPos in Lua runs get_startPos,
		// and assigning obj.startPos = v runs set_startPos with v at stack index 2.
		L.RegVar("mCallBackName", get_mCallBackName, set_mCallBackName);
		L.RegVar("contanier", get_contanier, set_contanier);
		L.RegVar("startPos", get_startPos, set_startPos);
		L.RegVar("ItemWidth", get_ItemWidth, set_ItemWidth);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback, so it can be handed to Lua on
	/// ahead-of-time compiled platforms.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int OnBeginDrag(IntPtr L)
	{
		try
		{
			// Two arguments because the colon call obj:OnBeginDrag(e) passes the component as
			// argument 1 and the event data as argument 2; any other count throws before the
			// component is touched.
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)ToLua.CheckObject<LuaFramework.ScrollDragPosition>(L, 1);
			UnityEngine.EventSystems.PointerEventData pointerEventData = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			luaFramework_ScrollDragPosition.OnBeginDrag(pointerEventData);
			// Returning 0 tells Lua that no results were pushed.
			return 0;
		}
		catch (Exception ex)
		{
			// The caught exception becomes a Lua error raised in the calling script.
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int OnEndDrag(IntPtr L)
	{
		try
		{
			// Same shape as OnBeginDrag: component at 1, PointerEventData at 2.
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)ToLua.CheckObject<LuaFramework.ScrollDragPosition>(L, 1);
			UnityEngine.EventSystems.PointerEventData pointerEventData = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			luaFramework_ScrollDragPosition.OnEndDrag(pointerEventData);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetStartPos(IntPtr L)
	{
		try
		{
			// Three arguments: the component, a number and a count.
			ToLua.CheckArgsCount(L, 3);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)ToLua.CheckObject<LuaFramework.ScrollDragPosition>(L, 1);
			float num = (float)LuaDLL.luaL_checknumber(L, 2);
			// The cast truncates toward zero, so a Lua value of 4.9 reaches SetStartPos as 4, and
			// -1.5 reaches it as -1.
			int count = (int)LuaDLL.luaL_checknumber(L, 3);
			luaFramework_ScrollDragPosition.SetStartPos(num, count);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetMaxCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)ToLua.CheckObject<LuaFramework.ScrollDragPosition>(L, 1);
			// Same truncation as in SetStartPos: both 3.0 and 3.7 arrive as 3.
			int count = (int)LuaDLL.luaL_checknumber(L, 2);
			luaFramework_ScrollDragPosition.SetMaxCount(count);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddPagePos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)ToLua.CheckObject<LuaFramework.ScrollDragPosition>(L, 1);
			// CheckNumberArray turns the Lua argument at index 2 into a float[]; Lua numbers are
			// doubles, so each element is narrowed to float.
			float[] array = ToLua.CheckNumberArray<float>(L, 2);
			luaFramework_ScrollDragPosition.AddPagePos(array);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddCallBack(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)ToLua.CheckObject<LuaFramework.ScrollDragPosition>(L, 1);
			// The Lua function at index 2 is wrapped as a LuaFunction object, and that object is
			// what the component receives.
			LuaFunction fun = ToLua.CheckLuaFunction(L, 2);
			luaFramework_ScrollDragPosition.AddCallBack(fun);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int ClickLeft(IntPtr L)
	{
		try
		{
			// Only the component itself is expected, as in obj:ClickLeft().
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)ToLua.CheckObject<LuaFramework.ScrollDragPosition>(L, 1);
			luaFramework_ScrollDragPosition.ClickLeft();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int ClickRight(IntPtr L)
	{
		try
		{
			// Like ClickLeft, this takes just the component.
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)ToLua.CheckObject<LuaFramework.ScrollDragPosition>(L, 1);
			luaFramework_ScrollDragPosition.ClickRight();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check. A value that is not a UnityEngine.Object makes the cast
			// throw, which the catch turns into a Lua error, while nil simply becomes null.
			UnityEngine.Object @object = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object object2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This is UnityEngine.Object's overloaded ==, so a destroyed object compares equal to
			// nil instead of matching only by reference.
			bool value = @object == object2;
			LuaDLL.lua_pushboolean(L, value);
			// One result, the boolean, is left on the stack.
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_mCallBackName(IntPtr L)
	{
		// obj is declared outside the try so the catch can pass it to toluaL_exception together
		// with the message for a nil receiver.
		object obj = null;

		try
		{
			// Getters skip CheckArgsCount and take the receiver without a type check; if it is
			// nil, reading the field throws and the catch reports the message below.
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)obj;
			string s = luaFramework_ScrollDragPosition.mCallBackName;
			LuaDLL.lua_pushstring(L, s);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex, obj, "attempt to index mCallBackName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_contanier(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)obj;
			UnityEngine.RectTransform rectTransform = luaFramework_ScrollDragPosition.contanier;
			ToLua.PushSealed<UnityEngine.RectTransform>(L, rectTransform);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex, obj, "attempt to index contanier on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_startPos(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)obj;
			// A float widens to a Lua number without loss.
			float n = luaFramework_ScrollDragPosition.startPos;
			LuaDLL.lua_pushnumber(L, n);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex, obj, "attempt to index startPos on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_ItemWidth(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)obj;
			float n = luaFramework_ScrollDragPosition.ItemWidth;
			LuaDLL.lua_pushnumber(L, n);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex, obj, "attempt to index ItemWidth on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_mCallBackName(IntPtr L)
	{
		// As in the getters, obj lives outside the try so the error report can include it.
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)obj;
			// The new value is read from stack index 2, after the receiver at 1.
			string value = ToLua.CheckString(L, 2);
			luaFramework_ScrollDragPosition.mCallBackName = value;
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex, obj, "attempt to index mCallBackName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_contanier(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)obj;
			// The new value must be a RectTransform; a value of any other type throws before the
			// field is changed.
			UnityEngine.RectTransform contanier = (UnityEngine.RectTransform)ToLua.CheckObject(L, 2, typeof(UnityEngine.RectTransform));
			luaFramework_ScrollDragPosition.contanier = contanier;
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex, obj, "attempt to index contanier on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_startPos(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)obj;
			// The Lua number is narrowed to float, so a value such as 0.1 is stored as the nearest
			// float.
			float startPos = (float)LuaDLL.luaL_checknumber(L, 2);
			luaFramework_ScrollDragPosition.startPos = startPos;
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex, obj, "attempt to index startPos on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_ItemWidth(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ScrollDragPosition luaFramework_ScrollDragPosition = (LuaFramework.ScrollDragPosition)obj;
			// The same narrowing to float applies here as for startPos.
			float itemWidth = (float)LuaDLL.luaL_checknumber(L, 2);
			luaFramework_ScrollDragPosition.ItemWidth = itemWidth;
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex, obj, "attempt to index ItemWidth on a nil value");
		}
	}
}
