/*
 * Exposes the FollowCamera component to Lua through ToLua. Register builds the class table once.
 * After that, Lua calls the static callbacks, which check argument counts and types on the Lua
 * stack, cast the receiver at index 1, forward to the component and return how many values they
 * pushed. Both methods and plain members are exposed: min, max, moveSpeed and target can be read
 * and written directly, while MoveSpeed is read-only. Every callback catches exceptions and
 * re-raises them as Lua errors.
 */
using LuaInterface;
using System;
using UnityEngine;
public class FollowCameraWrap
{
	public static void Register(LuaState L)
	{
		// MonoBehaviour is named as the base so inherited members stay reachable from Lua;
		// registrations belong between BeginClass and EndClass.
		L.BeginClass(typeof(FollowCamera), typeof(UnityEngine.MonoBehaviour), "FollowCamera");
		L.RegFunction("SetMax", new LuaCSFunction(FollowCameraWrap.SetMax));
		L.RegFunction("SetMin", new LuaCSFunction(FollowCameraWrap.SetMin));
		L.RegFunction("SetOriginRoot", new LuaCSFunction(FollowCameraWrap.SetOriginRoot));
		L.RegFunction("MoveToTarget", new LuaCSFunction(FollowCameraWrap.MoveToTarget));
		L.RegFunction("SetTarGet", new LuaCSFunction(FollowCameraWrap.SetTarGet));
		L.RegFunction("SetSpeed", new LuaCSFunction(FollowCameraWrap.SetSpeed));
		L.RegFunction("ShieldTouch", new LuaCSFunction(FollowCameraWrap.ShieldTouch));
		L.RegFunction("StopTouch", new LuaCSFunction(FollowCameraWrap.StopTouch));
		L.RegFunction("Reset", new LuaCSFunction(FollowCameraWrap.Reset));
		L.RegFunction("Hold", new LuaCSFunction(FollowCameraWrap.Hold));
		L.RegFunction("__eq", new LuaCSFunction(FollowCameraWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("moveSpeed", new LuaCSFunction(FollowCameraWrap.get_moveSpeed), new LuaCSFunction(FollowCameraWrap.set_moveSpeed));
		L.RegVar("max", new LuaCSFunction(FollowCameraWrap.get_max), new LuaCSFunction(FollowCameraWrap.set_max));
		L.RegVar("min", new LuaCSFunction(FollowCameraWrap.get_min), new LuaCSFunction(FollowCameraWrap.set_min));
		L.RegVar("target", new LuaCSFunction(FollowCameraWrap.get_target), new LuaCSFunction(FollowCameraWrap.set_target));
		// moveSpeed and MoveSpeed are separate Lua keys because Lua names are case-sensitive.
		// Passing null as the setter makes MoveSpeed read-only, while moveSpeed writes the field.
		L.RegVar("MoveSpeed", new LuaCSFunction(FollowCameraWrap.get_MoveSpeed), null);
		L.EndClass();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetMax(IntPtr L)
	{
		int result;
		try
		{
			// The call takes the receiver plus one number: camera:SetMax(10) passes the camera at
			// index 1 and 10 at index 2. The number arrives as a double and is narrowed to float.
			ToLua.CheckArgsCount(L, 2);
			FollowCamera followCamera = (FollowCamera)ToLua.CheckObject<FollowCamera>(L, 1);
			float max = (float)LuaDLL.luaL_checknumber(L, 2);
			followCamera.SetMax(max);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetMin(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FollowCamera followCamera = (FollowCamera)ToLua.CheckObject<FollowCamera>(L, 1);
			float min = (float)LuaDLL.luaL_checknumber(L, 2);
			followCamera.SetMin(min);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOriginRoot(IntPtr L)
	{
		int result;
		try
		{
			// Only the receiver is expected, so camera:SetOriginRoot() with any extra argument
			// fails the count check.
			ToLua.CheckArgsCount(L, 1);
			FollowCamera followCamera = (FollowCamera)ToLua.CheckObject<FollowCamera>(L, 1);
			followCamera.SetOriginRoot();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int MoveToTarget(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FollowCamera followCamera = (FollowCamera)ToLua.CheckObject<FollowCamera>(L, 1);
			// CheckObject with typeof(GameObject) rejects a Transform here, unlike SetTarGet,
			// which accepts either type.
			GameObject go = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			followCamera.MoveToTarget(go);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetTarGet(IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop counts the receiver too, so a colon call with one argument gives 2. There
			// is no CheckArgsCount here; a wrong count or type falls through to the throw at the
			// end.
			int num = LuaDLL.lua_gettop(L);
			// GameObject is tried before Transform, and the first type check that passes picks the
			// C# overload. For example, camera:SetTarGet(go.transform) fails this test and matches
			// the Transform branch.
			if (num == 2 && TypeChecker.CheckTypes<GameObject>(L, 2))
			{
				FollowCamera followCamera = (FollowCamera)ToLua.CheckObject<FollowCamera>(L, 1);
				// ToObject is enough here because CheckTypes has already confirmed the type at
				// index 2.
				GameObject go = (GameObject)ToLua.ToObject(L, 2);
				followCamera.SetTarGet(go);
				result = 0;
			}
			else if (num == 2 && TypeChecker.CheckTypes<Transform>(L, 2))
			{
				FollowCamera followCamera2 = (FollowCamera)ToLua.CheckObject<FollowCamera>(L, 1);
				Transform target = (Transform)ToLua.ToObject(L, 2);
				followCamera2.SetTarGet(target);
				result = 0;
			}
			else
			{
				// Reached for any other argument count, or for a value that is neither a
				// GameObject nor a Transform; the error names the method for the Lua caller.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FollowCamera.SetTarGet");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetSpeed(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FollowCamera followCamera = (FollowCamera)ToLua.CheckObject<FollowCamera>(L, 1);
			float speed = (float)LuaDLL.luaL_checknumber(L, 2);
			followCamera.SetSpeed(speed);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShieldTouch(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FollowCamera followCamera = (FollowCamera)ToLua.CheckObject<FollowCamera>(L, 1);
			// luaL_checkboolean requires an actual boolean, so Lua truthy values such as 1 are
			// rejected with an error.
			bool bState = LuaDLL.luaL_checkboolean(L, 2);
			followCamera.ShieldTouch(bState);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopTouch(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FollowCamera followCamera = (FollowCamera)ToLua.CheckObject<FollowCamera>(L, 1);
			bool straight = LuaDLL.luaL_checkboolean(L, 2);
			followCamera.StopTouch(straight);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Reset(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FollowCamera followCamera = (FollowCamera)ToLua.CheckObject<FollowCamera>(L, 1);
			followCamera.Reset();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Hold(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FollowCamera followCamera = (FollowCamera)ToLua.CheckObject<FollowCamera>(L, 1);
			float time = (float)LuaDLL.luaL_checknumber(L, 2);
			followCamera.Hold(time);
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
			UnityEngine.Object x = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == treats a destroyed object as null, so the result can differ
			// from plain reference identity. A non-Unity argument fails the cast and becomes a Lua
			// error.
			bool b = x == y;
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
	private static int get_moveSpeed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// The receiver is fetched with ToObject, not CheckObject, so a wrong type only shows
			// up as an InvalidCastException on the next line. obj is declared outside the try so
			// the catch can report it along with the nil-index message.
			obj = ToLua.ToObject(L, 1);
			FollowCamera followCamera = (FollowCamera)obj;
			float num = followCamera.moveSpeed;
			// Lua numbers are doubles, so the float field is widened on the way out.
			LuaDLL.lua_pushnumber(L, (double)num);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index moveSpeed on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_max(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FollowCamera followCamera = (FollowCamera)obj;
			float num = followCamera.max;
			LuaDLL.lua_pushnumber(L, (double)num);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index max on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_min(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FollowCamera followCamera = (FollowCamera)obj;
			float num = followCamera.min;
			LuaDLL.lua_pushnumber(L, (double)num);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index min on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_target(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FollowCamera followCamera = (FollowCamera)obj;
			Transform target = followCamera.target;
			// The cast selects ToLua's UnityEngine.Object push overload for the Transform.
			ToLua.Push(L, (UnityEngine.Object)target);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index target on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MoveSpeed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FollowCamera followCamera = (FollowCamera)obj;
			float moveSpeed = followCamera.MoveSpeed;
			LuaDLL.lua_pushnumber(L, (double)moveSpeed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index MoveSpeed on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_moveSpeed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FollowCamera followCamera = (FollowCamera)obj;
			// Index 2 holds the assigned value when Lua writes camera.moveSpeed = x. A non-number
			// raises a Lua error before the field changes.
			float moveSpeed = (float)LuaDLL.luaL_checknumber(L, 2);
			followCamera.moveSpeed = moveSpeed;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index moveSpeed on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_max(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FollowCamera followCamera = (FollowCamera)obj;
			// This writes the field directly without calling SetMax, so the two Lua paths for
			// changing the limit run different code.
			float max = (float)LuaDLL.luaL_checknumber(L, 2);
			followCamera.max = max;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index max on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_min(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FollowCamera followCamera = (FollowCamera)obj;
			// As in set_max, this is a direct field write that does not go through SetMin.
			float min = (float)LuaDLL.luaL_checknumber(L, 2);
			followCamera.min = min;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index min on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_target(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FollowCamera followCamera = (FollowCamera)obj;
			// The new target must be a Transform. Assigning a GameObject here raises a Lua error,
			// whereas SetTarGet would accept it.
			Transform target = (Transform)ToLua.CheckObject<Transform>(L, 2);
			followCamera.target = target;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index target on a nil value");
		}
		return result;
	}
}
