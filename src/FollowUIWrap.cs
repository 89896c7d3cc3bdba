/// <summary>
/// Exposes the FollowUI component to Lua through ToLua. Register declares the class with a
/// SetTarget method, an equality and a tostring metamethod, and a read/write target property, and
/// binds each one to a static callback here. Each callback reads its arguments from the Lua stack
/// by position, where 1 is the FollowUI instance and 2 is the argument. It then calls into the C#
/// object, pushes any result and returns the number of values pushed. Exceptions are caught and
/// handed to toluaL_exception, which reports them as Lua errors.
/// </summary>
public class FollowUIWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(FollowUI), typeof(UnityEngine.MonoBehaviour), "FollowUI");
		L.RegFunction("SetTarget", new LuaInterface.LuaCSFunction(SetTarget));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("target", new LuaInterface.LuaCSFunction(get_target), new LuaInterface.LuaCSFunction(set_target));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetTarget(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// The overload is chosen by the type of argument 2, with Transform tested first and
			// GameObject second. Any other argument count or type falls through to the Lua error
			// below.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Transform>(L, 2))
			{
				FollowUI obj = (FollowUI)LuaInterface.ToLua.CheckObject<FollowUI>(L, 1);
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				obj.SetTarget(arg0);
				// Returning 0 tells Lua that the call pushed no results.
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.GameObject>(L, 2))
			{
				FollowUI obj = (FollowUI)LuaInterface.ToLua.CheckObject<FollowUI>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 2);
				obj.SetTarget(arg0);
				return 0;
			}
			
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FollowUI.SetTarget");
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
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Both sides are cast to UnityEngine.Object, so == uses Unity's overloaded operator,
			// under which a destroyed object compares equal to null.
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
	private static int get_target(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass the possibly-null instance to
		// toluaL_exception along with the nil-index message.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FollowUI obj = (FollowUI)o;
			UnityEngine.Transform ret = obj.target;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index target on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_target(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FollowUI obj = (FollowUI)o;
			// The new value goes through CheckObject rather than a plain ToObject cast, so a
			// wrong-typed argument raises a Lua error.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.target = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index target on a nil value");
		}
	}
}
