/*
 * Exposes LuaFramework.ShakeCamera to Lua in the same way: Register declares it with MonoBehaviour
 * as its base and binds SetCamera, Shake, equality, tostring and the mCamera and isshakeCamera
 * fields to static callbacks. Each callback takes the component from stack index 1, passes the
 * remaining stack values on, and turns exceptions into Lua errors.
 */
using System;
using LuaInterface;

public class LuaFramework_ShakeCameraWrap
{
	public LuaFramework_ShakeCameraWrap()
	{
	}

	/// <summary>
	/// Lua scripts see this class as ShakeCamera; members not listed here are looked up through the
	/// MonoBehaviour base.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LuaFramework.ShakeCamera), typeof(UnityEngine.MonoBehaviour), "ShakeCamera");
		L.RegFunction("SetCamera", SetCamera);
		L.RegFunction("Shake", Shake);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("mCamera", get_mCamera, set_mCamera);
		L.RegVar("isshakeCamera", get_isshakeCamera, set_isshakeCamera);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetCamera(IntPtr L)
	{
		try
		{
			// This expects obj:SetCamera(go): the component, then a value that CheckObject
			// requires to be a GameObject.
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ShakeCamera luaFramework_ShakeCamera = (LuaFramework.ShakeCamera)ToLua.CheckObject<LuaFramework.ShakeCamera>(L, 1);
			UnityEngine.GameObject go = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			luaFramework_ShakeCamera.SetCamera(go);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Shake(IntPtr L)
	{
		try
		{
			// Three stack values: the component, an integer and a time.
			ToLua.CheckArgsCount(L, 3);
			LuaFramework.ShakeCamera luaFramework_ShakeCamera = (LuaFramework.ShakeCamera)ToLua.CheckObject<LuaFramework.ShakeCamera>(L, 1);
			// The int cast truncates toward zero, so a Lua value of 2.9 becomes 2.
			int num = (int)LuaDLL.luaL_checknumber(L, 2);
			float time = (float)LuaDLL.luaL_checknumber(L, 3);
			luaFramework_ShakeCamera.Shake(num, time);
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
			UnityEngine.Object @object = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object object2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == is used, so a destroyed component compares equal to nil.
			bool value = @object == object2;
			LuaDLL.lua_pushboolean(L, value);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_mCamera(IntPtr L)
	{
		// Declared outside the try so the catch can report it with the nil-receiver message.
		object obj = null;

		try
		{
			// The receiver is not type-checked; a nil value fails on the field read and lands in
			// the catch.
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ShakeCamera luaFramework_ShakeCamera = (LuaFramework.ShakeCamera)obj;
			UnityEngine.Camera camera = luaFramework_ShakeCamera.mCamera;
			ToLua.PushSealed<UnityEngine.Camera>(L, camera);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex, obj, "attempt to index mCamera on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_isshakeCamera(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ShakeCamera luaFramework_ShakeCamera = (LuaFramework.ShakeCamera)obj;
			bool b = luaFramework_ShakeCamera.isshakeCamera;
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex, obj, "attempt to index isshakeCamera on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_mCamera(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ShakeCamera luaFramework_ShakeCamera = (LuaFramework.ShakeCamera)obj;
			// CheckObject requires a Camera at index 2 before the field is overwritten.
			UnityEngine.Camera mCamera = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
			luaFramework_ShakeCamera.mCamera = mCamera;
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex, obj, "attempt to index mCamera on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_isshakeCamera(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			LuaFramework.ShakeCamera luaFramework_ShakeCamera = (LuaFramework.ShakeCamera)obj;
			// luaL_checkboolean requires a Lua boolean at index 2, so a number or a string there
			// raises an error instead of being converted.
			bool isshakeCamera = LuaDLL.luaL_checkboolean(L, 2);
			luaFramework_ShakeCamera.isshakeCamera = isshakeCamera;
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex, obj, "attempt to index isshakeCamera on a nil value");
		}
	}
}
