/// <summary>
/// Exposes the LookAt component to Lua through the ToLua runtime. Register builds a Lua class
/// deriving from MonoBehaviour and binds a static SetTarget call, equality and string metamethods,
/// and three fields to the callbacks below. Each callback reads its arguments from the Lua stack at
/// L, calls into LookAt, pushes any result and returns how many values it pushed. Exceptions are
/// caught and handed to toluaL_exception, so they are reported as Lua errors. Instance accessors
/// read the object at stack index 1 and, for setters, the new value at index 2.
/// </summary>
public class LookAtWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass and EndClass bracket the registrations so every function and field lands in
		// the LookAt class table.
		L.BeginClass(typeof(LookAt), typeof(UnityEngine.MonoBehaviour), "LookAt");
		L.RegFunction("SetTarget", SetTarget);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// mTotal is static on LookAt, so its accessors read no object from the stack and all
		// scripts share one list.
		L.RegVar("mTotal", get_mTotal, set_mTotal);
		L.RegVar("target", get_target, set_target);
		L.RegVar("Normal", get_Normal, set_Normal);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetTarget(System.IntPtr L)
	{
		try
		{
			// Exactly one argument is accepted because LookAt.SetTarget is static, so no instance
			// sits at index 1.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject board = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			LookAt.SetTarget(board);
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
			UnityEngine.Object obj;
			// ToObject does not check the type, so either operand may be nil; with Unity's
			// overloaded ==, nil and a destroyed object compare equal.
			obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2;
			obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o;
			o = obj == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// Returning 1 tells Lua that one boolean was pushed.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_mTotal(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.PushSealed(L, LookAt.mTotal);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_target(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception together with
		// the nil-index message.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LookAt obj = (LookAt)o;
			UnityEngine.GameObject ret = obj.target;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index target on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Normal(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LookAt obj = (LookAt)o;
			UnityEngine.Vector3 ret = obj.Normal;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Normal on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_mTotal(System.IntPtr L)
	{
		try
		{
			System.Collections.Generic.List<LookAt> v;
			// The value comes from index 2; CheckObject is given List<LookAt> as the type the
			// argument must have.
			v = (System.Collections.Generic.List<LookAt>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<LookAt>));
			LookAt.mTotal = v;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_target(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LookAt obj = (LookAt)o;
			UnityEngine.GameObject v;
			v = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.target = v;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index target on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Normal(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LookAt obj = (LookAt)o;
			// Vector3 is a struct, so obj.Normal gets its own copy of the value read from index 2.
			UnityEngine.Vector3 v = LuaInterface.ToLua.ToVector3(L, 2);
			obj.Normal = v;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Normal on a nil value");
		}
	}
}
