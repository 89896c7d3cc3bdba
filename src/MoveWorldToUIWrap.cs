/*
 * Exposes the MoveWorldToUI component to Lua in the same shape as the other wrappers: Register
 * builds the class table, and every binding reads arguments from numbered stack slots, calls the
 * component and returns the count of values it pushed. Set is overloaded on the C# side, so its
 * binding picks a variant by inspecting the types in slots 5 and 6, while MoveToUI is static and
 * takes no instance slot. The get/set pairs expose the component's target, cameras, root,
 * positions, timing values and start flag directly as Lua fields. Every exception is caught and
 * raised as a Lua error.
 */
using System;
using UnityEngine;
using LuaInterface;

public class MoveWorldToUIWrap
{
	public static void Register(LuaState L)
	{
		// The MonoBehaviour base lets Lua lookups not found here resolve on the base class table;
		// everything between here and EndClass lands in the MoveWorldToUI table.
		L.BeginClass(typeof(MoveWorldToUI), typeof(UnityEngine.MonoBehaviour), "MoveWorldToUI");
		L.RegFunction("Set", new LuaCSFunction(MoveWorldToUIWrap.Set));
		L.RegFunction("GetTargetPosition", new LuaCSFunction(MoveWorldToUIWrap.GetTargetPosition));
		L.RegFunction("MoveToUI", new LuaCSFunction(MoveWorldToUIWrap.MoveToUI));
		L.RegFunction("__eq", new LuaCSFunction(MoveWorldToUIWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar entry makes a Lua field read call the getter and a field assignment call the
		// setter, so Lua sees these as plain properties.
		L.RegVar("target", new LuaCSFunction(MoveWorldToUIWrap.get_target), new LuaCSFunction(MoveWorldToUIWrap.set_target));
		L.RegVar("uiCamera", new LuaCSFunction(MoveWorldToUIWrap.get_uiCamera), new LuaCSFunction(MoveWorldToUIWrap.set_uiCamera));
		L.RegVar("sceneCamera", new LuaCSFunction(MoveWorldToUIWrap.get_sceneCamera), new LuaCSFunction(MoveWorldToUIWrap.set_sceneCamera));
		L.RegVar("root", new LuaCSFunction(MoveWorldToUIWrap.get_root), new LuaCSFunction(MoveWorldToUIWrap.set_root));
		L.RegVar("from", new LuaCSFunction(MoveWorldToUIWrap.get_from), new LuaCSFunction(MoveWorldToUIWrap.set_from));
		L.RegVar("to", new LuaCSFunction(MoveWorldToUIWrap.get_to), new LuaCSFunction(MoveWorldToUIWrap.set_to));
		L.RegVar("moveTime", new LuaCSFunction(MoveWorldToUIWrap.get_moveTime), new LuaCSFunction(MoveWorldToUIWrap.set_moveTime));
		L.RegVar("totalTime", new LuaCSFunction(MoveWorldToUIWrap.get_totalTime), new LuaCSFunction(MoveWorldToUIWrap.set_totalTime));
		L.RegVar("startMoveTime", new LuaCSFunction(MoveWorldToUIWrap.get_startMoveTime), new LuaCSFunction(MoveWorldToUIWrap.set_startMoveTime));
		L.RegVar("startFlag", new LuaCSFunction(MoveWorldToUIWrap.get_startFlag), new LuaCSFunction(MoveWorldToUIWrap.set_startFlag));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Set(IntPtr L)
	{
		int result;
		try
		{
			// The stack size counts every argument including the instance, so both Set variants
			// need exactly six.
			int num = LuaDLL.lua_gettop(L);
			// CheckTypes starting at slot 5 tests slots 5 and 6 together; the Camera pair is tried
			// first, so a call passing two Camera objects always takes this branch.
			if (num == 6 && TypeChecker.CheckTypes<Camera, Camera>(L, 5))
			{
				MoveWorldToUI moveWorldToUI = (MoveWorldToUI)ToLua.CheckObject<MoveWorldToUI>(L, 1);
				GameObject target = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				float value = (float)LuaDLL.luaL_checknumber(L, 3);
				float value2 = (float)LuaDLL.luaL_checknumber(L, 4);
				// ToObject is enough here because CheckTypes has already confirmed the type of
				// this slot.
				Camera sceneCamera = (Camera)ToLua.ToObject(L, 5);
				Camera uiCamera = (Camera)ToLua.ToObject(L, 6);
				moveWorldToUI.Set(target, value, value2, sceneCamera, uiCamera);
				result = 0;
			}
			else if (num == 6 && TypeChecker.CheckTypes<GameObject, GameObject>(L, 5))
			{
				// Reached when slots 5 and 6 hold GameObjects instead, which calls the Set
				// overload taking GameObject arguments.
				MoveWorldToUI moveWorldToUI2 = (MoveWorldToUI)ToLua.CheckObject<MoveWorldToUI>(L, 1);
				GameObject target2 = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				float value3 = (float)LuaDLL.luaL_checknumber(L, 3);
				float value4 = (float)LuaDLL.luaL_checknumber(L, 4);
				GameObject sceneCamera2 = (GameObject)ToLua.ToObject(L, 5);
				GameObject uiCamera2 = (GameObject)ToLua.ToObject(L, 6);
				moveWorldToUI2.Set(target2, value3, value4, sceneCamera2, uiCamera2);
				result = 0;
			}
			else
			{
				// Any other argument count or type combination raises a Lua error naming the
				// method.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MoveWorldToUI.Set");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetTargetPosition(IntPtr L)
	{
		int result;
		try
		{
			// Only the instance is accepted, so passing extra arguments from Lua is an error.
			ToLua.CheckArgsCount(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)ToLua.CheckObject<MoveWorldToUI>(L, 1);
			Vector3 targetPosition = moveWorldToUI.GetTargetPosition();
			// The Vector3 is pushed as a value, so later changes in Lua do not write back to the
			// component.
			ToLua.Push(L, targetPosition);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int MoveToUI(IntPtr L)
	{
		int result;
		try
		{
			// Six arguments with no instance slot, because the target method is static; Lua calls
			// it on the class with '.', and slot 1 is the moved object.
			ToLua.CheckArgsCount(L, 6);
			GameObject target = (GameObject)ToLua.CheckObject(L, 1, typeof(GameObject));
			GameObject root = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			// Both numbers are narrowed from Lua's double to float before the call.
			float startPosition = (float)LuaDLL.luaL_checknumber(L, 3);
			float endPosition = (float)LuaDLL.luaL_checknumber(L, 4);
			GameObject sceneCamera = (GameObject)ToLua.CheckObject(L, 5, typeof(GameObject));
			GameObject uiCamera = (GameObject)ToLua.CheckObject(L, 6, typeof(GameObject));
			// No value is pushed, so the Lua call returns nothing.
			MoveWorldToUI.MoveToUI(target, root, startPosition, endPosition, sceneCamera, uiCamera);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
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
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded equality treats a destroyed object as equal to nil, and a
			// non-Unity argument fails the cast and becomes a Lua error.
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_target(IntPtr L)
	{
		// Kept outside the try so the exception helper gets the receiver read from slot 1 and can
		// report the nil-index message when it is missing.
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			GameObject target = moveWorldToUI.target;
			// GameObject and Camera are sealed Unity types, so the sealed push can use the
			// declared type without looking up a runtime subtype.
			ToLua.PushSealed<GameObject>(L, target);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index target on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_uiCamera(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			Camera uiCamera = moveWorldToUI.uiCamera;
			ToLua.PushSealed<Camera>(L, uiCamera);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index uiCamera on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sceneCamera(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			Camera sceneCamera = moveWorldToUI.sceneCamera;
			ToLua.PushSealed<Camera>(L, sceneCamera);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index sceneCamera on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_root(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			Transform root = moveWorldToUI.root;
			// Transform is not sealed, so it goes through the general object push, which lets a
			// derived transform keep its own type on the Lua side.
			ToLua.Push(L, (UnityEngine.Object)root);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index root on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_from(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			Vector3 from = moveWorldToUI.from;
			// The Vector3 is copied onto the Lua stack, so changing it in Lua needs an assignment
			// back through set_from to take effect.
			ToLua.Push(L, from);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index from on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_to(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			Vector3 to = moveWorldToUI.to;
			ToLua.Push(L, to);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index to on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_moveTime(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			float moveTime = moveWorldToUI.moveTime;
			// Float widens to double for Lua without loss.
			LuaDLL.lua_pushnumber(L, (double)moveTime);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index moveTime on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_totalTime(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			float totalTime = moveWorldToUI.totalTime;
			LuaDLL.lua_pushnumber(L, (double)totalTime);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index totalTime on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_startMoveTime(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			float startMoveTime = moveWorldToUI.startMoveTime;
			LuaDLL.lua_pushnumber(L, (double)startMoveTime);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index startMoveTime on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_startFlag(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			bool startFlag = moveWorldToUI.startFlag;
			// Pushed as a Lua boolean rather than a number.
			LuaDLL.lua_pushboolean(L, startFlag);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index startFlag on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_target(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			// The new value must be a GameObject, checked by type before the field is assigned, so
			// a wrong type leaves the old target in place.
			GameObject target = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			moveWorldToUI.target = target;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index target on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_uiCamera(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			// Both camera setters check slot 2 against Camera, so a GameObject that holds a camera
			// is rejected here even though Set accepts GameObjects.
			Camera uiCamera = (Camera)ToLua.CheckObject(L, 2, typeof(Camera));
			moveWorldToUI.uiCamera = uiCamera;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index uiCamera on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sceneCamera(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			Camera sceneCamera = (Camera)ToLua.CheckObject(L, 2, typeof(Camera));
			moveWorldToUI.sceneCamera = sceneCamera;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index sceneCamera on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_root(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			// The generic check requires a Transform in slot 2 before the field is replaced.
			Transform root = (Transform)ToLua.CheckObject<Transform>(L, 2);
			moveWorldToUI.root = root;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index root on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_from(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			// The position is read from slot 2 as a Vector3 and stored by value into the
			// component.
			Vector3 from = ToLua.ToVector3(L, 2);
			moveWorldToUI.from = from;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index from on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_to(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			Vector3 to = ToLua.ToVector3(L, 2);
			moveWorldToUI.to = to;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index to on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_moveTime(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			// The number is narrowed from double to float before it is stored.
			float moveTime = (float)LuaDLL.luaL_checknumber(L, 2);
			moveWorldToUI.moveTime = moveTime;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index moveTime on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_totalTime(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			float totalTime = (float)LuaDLL.luaL_checknumber(L, 2);
			moveWorldToUI.totalTime = totalTime;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index totalTime on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_startMoveTime(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			float startMoveTime = (float)LuaDLL.luaL_checknumber(L, 2);
			moveWorldToUI.startMoveTime = startMoveTime;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index startMoveTime on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_startFlag(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MoveWorldToUI moveWorldToUI = (MoveWorldToUI)o;
			// Requires a Lua boolean in slot 2; a value of another type raises a Lua error and
			// leaves the flag unchanged.
			bool startFlag = LuaDLL.luaL_checkboolean(L, 2);
			moveWorldToUI.startFlag = startFlag;
			// Setters push nothing, so the assignment in Lua yields no value.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index startFlag on a nil value");
		}
		return result;
	}
}
