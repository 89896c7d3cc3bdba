/// <summary>
/// Exposes RotateDisk to Lua under the name RotateDisk, with MonoBehaviour as its Lua base class.
/// Register declares two methods plus the equality and string metamethods. Each static callback
/// reads its arguments from the Lua stack, calls the component, and returns how many values it
/// pushed. Any exception becomes a Lua error through toluaL_exception.
/// </summary>
public class LuaFramework_RotateDiskWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(LuaFramework.RotateDisk), typeof(UnityEngine.MonoBehaviour), "RotateDisk");
		L.RegFunction("SetSpeed", new LuaInterface.LuaCSFunction(SetSpeed));
		L.RegFunction("StopRotate", new LuaInterface.LuaCSFunction(StopRotate));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSpeed(System.IntPtr L)
	{
		try
		{
			// Three slots are expected because Lua calls this with a colon: slot 1 is the
			// component, slot 2 the speed number and slot 3 the flag.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LuaFramework.RotateDisk obj = (LuaFramework.RotateDisk)LuaInterface.ToLua.CheckObject<LuaFramework.RotateDisk>(L, 1);
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			obj.SetSpeed(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StopRotate(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Here slot 1 is again the component and the only other argument is the boolean in
			// slot 2, so the count is two.
			LuaFramework.RotateDisk obj = (LuaFramework.RotateDisk)LuaInterface.ToLua.CheckObject<LuaFramework.RotateDisk>(L, 1);
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.StopRotate(arg0);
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
			UnityEngine.Object obj1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==, so the Lua __eq result follows Unity's
			// own comparison rather than plain reference identity.
			bool o = obj1 == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
