/*
 * Exposes LuaBehaviour to Lua scripts through the tolua binding layer. Register builds a class
 * table that inherits from View, binds each static callback below under a Lua-visible name, and
 * adds three getter/setter properties. Every callback follows the Lua C-function convention: it
 * reads the instance at stack slot 1, checks and converts the remaining slots, forwards to the
 * matching LuaBehaviour member, pushes any return value, and returns how many values it pushed.
 * Each body sits in a try/catch, so a C# exception is turned into a Lua error by toluaL_exception
 * and never reaches native code.
 */
using System;
using LuaInterface;
using LuaFramework;
using UnityEngine;

public class LuaFramework_LuaBehaviourWrap
{
	public LuaFramework_LuaBehaviourWrap()
	{
	}

	/// <summary>
	/// Must run while the LuaState is set up, before any script uses LuaBehaviour; every
	/// registration sits between BeginClass and EndClass, which open and close the class table.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing View as the base type lets Lua lookups that miss on LuaBehaviour fall through to
		// members registered for View.
		L.BeginClass(typeof(LuaFramework.LuaBehaviour), typeof(View), "LuaBehaviour");
		L.RegFunction("AddOnEnableHandle", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.AddOnEnableHandle));
		L.RegFunction("AddOnDisableHandle", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.AddOnDisableHandle));
		L.RegFunction("AddClick", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.AddClick));
		L.RegFunction("OnBtnDown", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.OnBtnDown));
		L.RegFunction("RemoveBtnDown", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.RemoveBtnDown));
		L.RegFunction("OnBtnUp", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.OnBtnUp));
		L.RegFunction("RemoveBtnUp", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.RemoveBtnUp));
		L.RegFunction("SetText", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.SetText));
		L.RegFunction("SetTextColor", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.SetTextColor));
		L.RegFunction("SetImage", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.SetImage));
		L.RegFunction("SetImageArray", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.SetImageArray));
		L.RegFunction("AddPressClick", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.AddPressClick));
		L.RegFunction("RemoveClick", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.RemoveClick));
		L.RegFunction("ClearClick", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.ClearClick));
		L.RegFunction("Save", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.Save));
		L.RegFunction("Load", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.Load));
		L.RegFunction("AddToggle", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.AddToggle));
		L.RegFunction("ClearToggleClick", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.ClearToggleClick));
		L.RegFunction("AddComp", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.AddComp));
		L.RegFunction("IsDestroy", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.IsDestroy));
		L.RegFunction("AddDragOnValueChangeEvent", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.AddDragOnValueChangeEvent));
		// Binds the __eq metamethod, so the == operator in Lua on two wrapped objects runs
		// op_Equality rather than comparing userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.op_Equality));
		// __tostring uses the shared ToLua helper instead of a LuaBehaviour-specific function.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter, so reading obj.abName in Lua calls get_abName
		// and assigning to it calls set_abName.
		L.RegVar("abName", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.get_abName), new LuaCSFunction(LuaFramework_LuaBehaviourWrap.set_abName));
		L.RegVar("textureABName", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.get_textureABName), new LuaCSFunction(LuaFramework_LuaBehaviourWrap.set_textureABName));
		L.RegVar("assetObj", new LuaCSFunction(LuaFramework_LuaBehaviourWrap.get_assetObj), new LuaCSFunction(LuaFramework_LuaBehaviourWrap.set_assetObj));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as callable from native code, which ahead-of-time compiled
	/// platforms need for a static callback passed to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddOnEnableHandle(IntPtr L)
	{
		int result;
		try
		{
			// With colon syntax, obj:AddOnEnableHandle(fn) puts two values on the stack: the
			// instance and the function. Any other count raises a Lua error.
			ToLua.CheckArgsCount(L, 2);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 2);
			luaBehaviour.AddOnEnableHandle(luaFunction);
			// Zero means nothing was pushed, so the Lua call returns no values.
			result = 0;
		}
		catch (Exception e)
		{
			// The exception becomes a Lua error, and the returned value is what this callback
			// hands back to Lua.
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddOnDisableHandle(IntPtr L)
	{
		int result;
		try
		{
			// Same shape as AddOnEnableHandle, with the instance and one Lua function, but
			// forwarded to the disable handler list.
			ToLua.CheckArgsCount(L, 2);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 2);
			luaBehaviour.AddOnDisableHandle(luaFunction);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddClick(IntPtr L)
	{
		int result;
		try
		{
			// The overload is chosen by stack size, because both forms share the first three
			// argument types.
			int num = LuaDLL.lua_gettop(L);
			// The three-value form is obj:AddClick(go, fn), with no extra parameter table.
			if (num == 3)
			{
				LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
				GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 3);
				luaBehaviour.AddClick(gameObject, luaFunction);
				result = 0;
			}
			else if (num == 4)
			{
				// The four-value form adds a Lua table in slot 4, which is passed through with the
				// handler.
				LuaBehaviour luaBehaviour2 = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
				GameObject gameObject2 = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				LuaFunction luaFunction2 = ToLua.CheckLuaFunction(L, 3);
				LuaTable luaTable = ToLua.CheckLuaTable(L, 4);
				luaBehaviour2.AddClick(gameObject2, luaFunction2, luaTable);
				result = 0;
			}
			else
			{
				// Any other count, such as calling obj:AddClick(go) with only two values, raises a
				// Lua error naming the method.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.LuaBehaviour.AddClick");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnBtnDown(IntPtr L)
	{
		int result;
		try
		{
			// Needs the instance, the target GameObject and the handler; a nil handler fails in
			// CheckLuaFunction instead of being passed on.
			ToLua.CheckArgsCount(L, 3);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 3);
			luaBehaviour.OnBtnDown(gameObject, luaFunction);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveBtnDown(IntPtr L)
	{
		int result;
		try
		{
			// Only the instance and the GameObject are read; no function is needed to remove a
			// handler.
			ToLua.CheckArgsCount(L, 2);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			luaBehaviour.RemoveBtnDown(gameObject);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnBtnUp(IntPtr L)
	{
		int result;
		try
		{
			// Mirrors OnBtnDown, with the same three arguments forwarded to the button-up
			// registration.
			ToLua.CheckArgsCount(L, 3);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 3);
			luaBehaviour.OnBtnUp(gameObject, luaFunction);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveBtnUp(IntPtr L)
	{
		int result;
		try
		{
			// Mirrors RemoveBtnDown for the button-up handler.
			ToLua.CheckArgsCount(L, 2);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			luaBehaviour.RemoveBtnUp(gameObject);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetText(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			// CheckString rejects values that are not strings or numbers, so the text argument
			// cannot be a table or nil.
			string text = ToLua.CheckString(L, 3);
			luaBehaviour.SetText(gameObject, text);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetTextColor(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			// The Lua number is read as a double and cast to int, which drops any fraction: 255.9
			// becomes 255.
			int color = (int)LuaDLL.luaL_checknumber(L, 3);
			luaBehaviour.SetTextColor(gameObject, color);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetImage(IntPtr L)
	{
		int result;
		try
		{
			// The asset-bundle name in slot 3 and the asset name in slot 4 are read as separate
			// strings, in that order.
			ToLua.CheckArgsCount(L, 4);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			string abName = ToLua.CheckString(L, 3);
			string name = ToLua.CheckString(L, 4);
			luaBehaviour.SetImage(gameObject, abName, name);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetImageArray(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			// The three Lua arrays are converted independently, and their lengths are not compared
			// here before they are forwarded.
			GameObject[] gos = ToLua.CheckObjectArray<GameObject>(L, 2);
			string[] abNames = ToLua.CheckStringArray(L, 3);
			string[] names = ToLua.CheckStringArray(L, 4);
			luaBehaviour.SetImageArray(gos, abNames, names);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddPressClick(IntPtr L)
	{
		int result;
		try
		{
			// Needs exactly six values: the instance, the GameObject, handlers for down, up and
			// press, then a parameter table. A nil handler is rejected rather than skipped.
			ToLua.CheckArgsCount(L, 6);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			LuaFunction luaFuncClickDown = ToLua.CheckLuaFunction(L, 3);
			LuaFunction luaFuncClickUp = ToLua.CheckLuaFunction(L, 4);
			LuaFunction luaFuncClickPress = ToLua.CheckLuaFunction(L, 5);
			LuaTable inParam = ToLua.CheckLuaTable(L, 6);
			luaBehaviour.AddPressClick(gameObject, luaFuncClickDown, luaFuncClickUp, luaFuncClickPress, inParam);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveClick(IntPtr L)
	{
		int result;
		try
		{
			// Takes the instance and one GameObject, and removes click handling for that object.
			ToLua.CheckArgsCount(L, 2);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			luaBehaviour.RemoveClick(gameObject);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearClick(IntPtr L)
	{
		int result;
		try
		{
			// Only the instance is on the stack; every click registration it holds is cleared.
			ToLua.CheckArgsCount(L, 1);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			luaBehaviour.ClearClick();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Save(IntPtr L)
	{
		int result;
		try
		{
			// Key and value both arrive as strings, so numbers passed from Lua are stored in their
			// string form.
			ToLua.CheckArgsCount(L, 3);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			string key = ToLua.CheckString(L, 2);
			string value = ToLua.CheckString(L, 3);
			luaBehaviour.Save(key, value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Load(IntPtr L)
	{
		int result;
		try
		{
			// The third argument is the default returned when the key has no stored value, so
			// callers always get a string back.
			ToLua.CheckArgsCount(L, 3);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			string key = ToLua.CheckString(L, 2);
			string def = ToLua.CheckString(L, 3);
			string s = luaBehaviour.Load(key, def);
			LuaDLL.lua_pushstring(L, s);
			// One value, the loaded string, is returned to Lua.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddToggle(IntPtr L)
	{
		int result;
		try
		{
			// The instance, the toggle GameObject, the handler and a parameter table must all be
			// present; no shorter form exists.
			ToLua.CheckArgsCount(L, 4);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 3);
			LuaTable inParam = ToLua.CheckLuaTable(L, 4);
			luaBehaviour.AddToggle(gameObject, luaFunction, inParam);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearToggleClick(IntPtr L)
	{
		int result;
		try
		{
			// Clears toggle handlers for the one GameObject given, not for the whole behaviour.
			ToLua.CheckArgsCount(L, 2);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			luaBehaviour.ClearToggleClick(gameObject);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddComp(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			string compName = ToLua.CheckString(L, 3);
			Component c = luaBehaviour.AddComp(gameObject, compName);
			// The cast to UnityEngine.Object selects the Push overload for Unity objects, so Lua
			// receives the component as a userdata of its type.
			ToLua.Push(L, (UnityEngine.Object)c);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsDestroy(IntPtr L)
	{
		int result;
		try
		{
			// The overload is chosen from the runtime type of slot 2, not from the stack size
			// alone.
			int num = LuaDLL.lua_gettop(L);
			// Component is tested before GameObject, so a Component in slot 2 always takes this
			// branch.
			if (num == 2 && TypeChecker.CheckTypes<Component>(L, 2))
			{
				LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
				// ToObject is used without a further check because CheckTypes has already
				// confirmed the type of slot 2.
				Component o = (Component)ToLua.ToObject(L, 2);
				bool b = luaBehaviour.IsDestroy(o);
				LuaDLL.lua_pushboolean(L, b);
				// Returns inside the try, so the shared result assignment below runs only on the
				// error paths.
				return 1;
			}
			if (num == 2 && TypeChecker.CheckTypes<GameObject>(L, 2))
			{
				LuaBehaviour luaBehaviour2 = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
				GameObject o2 = (GameObject)ToLua.ToObject(L, 2);
				bool b2 = luaBehaviour2.IsDestroy(o2);
				LuaDLL.lua_pushboolean(L, b2);
				return 1;
			}
			// Reached when there are not exactly two values, or when slot 2 is neither a Component
			// nor a GameObject.
			result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.LuaBehaviour.IsDestroy");
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddDragOnValueChangeEvent(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			LuaBehaviour luaBehaviour = (LuaBehaviour)ToLua.CheckObject<LuaBehaviour>(L, 1);
			GameObject gameObject = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 3);
			LuaTable luaTable = ToLua.CheckLuaTable(L, 4);
			luaBehaviour.AddDragOnValueChangeEvent(gameObject, luaFunction, luaTable);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject is used instead of a checked conversion, so nil on either side becomes null
			// and is still compared.
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This is UnityEngine.Object's overloaded ==, under which a destroyed object compares
			// equal to null, not reference equality.
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_abName(IntPtr L)
	{
		// Declared outside the try so the catch block can pass the object to toluaL_exception with
		// the nil-index message.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// If slot 1 held nil, obj is null and the field access below throws
			// NullReferenceException; that exception is caught and reported as indexing abName on
			// a nil value.
			LuaBehaviour luaBehaviour = (LuaBehaviour)obj;
			string str = luaBehaviour.abName;
			LuaDLL.lua_pushstring(L, str);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index abName on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_textureABName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaBehaviour luaBehaviour = (LuaBehaviour)obj;
			// Same nil handling as get_abName, with the message naming textureABName.
			string str = luaBehaviour.textureABName;
			LuaDLL.lua_pushstring(L, str);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index textureABName on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_assetObj(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaBehaviour luaBehaviour = (LuaBehaviour)obj;
			UnityEngine.Object obj2 = luaBehaviour.assetObj;
			// ToLua.Push wraps the asset as a Unity object userdata instead of a plain string.
			ToLua.Push(L, obj2);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index assetObj on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_abName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaBehaviour luaBehaviour = (LuaBehaviour)obj;
			// Slot 2 must convert to a string; a value that does not fails the check before the
			// field is changed.
			string abName = ToLua.CheckString(L, 2);
			luaBehaviour.abName = abName;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index abName on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_textureABName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaBehaviour luaBehaviour = (LuaBehaviour)obj;
			// Same as set_abName; the field is written only after the new value passes the string
			// check.
			string textureABName = ToLua.CheckString(L, 2);
			luaBehaviour.textureABName = textureABName;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index textureABName on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_assetObj(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaBehaviour luaBehaviour = (LuaBehaviour)obj;
			// Slot 2 must hold a UnityEngine.Object, and a value of the wrong type fails here
			// before assetObj is written.
			UnityEngine.Object assetObj = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 2);
			luaBehaviour.assetObj = assetObj;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index assetObj on a nil value");
		}
		return result;
	}
}
