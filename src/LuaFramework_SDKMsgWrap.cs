/// <summary>
/// Exposes the plain C# class SDKMsg to Lua as SDKMsg, with a New constructor and three string
/// fields that Lua can read and write as properties. Each accessor takes the instance from slot 1,
/// casts it to SDKMsg, and reads or writes one field. The setters take the new string from slot 2.
/// </summary>
public class LuaFramework_SDKMsgWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(LuaFramework.SDKMsg), typeof(System.Object), "SDKMsg");
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateLuaFramework_SDKMsg));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("enSDKType", new LuaInterface.LuaCSFunction(get_enSDKType), new LuaInterface.LuaCSFunction(set_enSDKType));
		L.RegVar("enSDKOperateType", new LuaInterface.LuaCSFunction(get_enSDKOperateType), new LuaInterface.LuaCSFunction(set_enSDKOperateType));
		L.RegVar("enSDKOperateResult", new LuaInterface.LuaCSFunction(get_enSDKOperateResult), new LuaInterface.LuaCSFunction(set_enSDKOperateResult));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateLuaFramework_SDKMsg(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments, so New accepts only a bare call with none;
			// any argument at all leads to the error below.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				LuaFramework.SDKMsg obj = new LuaFramework.SDKMsg();
				// PushObject hands the new instance to Lua, and the return value of 1 tells Lua
				// that one result was pushed.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LuaFramework.SDKMsg.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_enSDKType(System.IntPtr L)
	{
		// obj is declared before the try so the catch can pass whatever ToObject returned to
		// toluaL_exception, together with the nil-index message.
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// If slot 1 is nil, the cast or the field read throws, and the exception is reported
			// through the catch below.
			LuaFramework.SDKMsg self = (LuaFramework.SDKMsg)obj;
			string ret = self.enSDKType;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index enSDKType on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_enSDKOperateType(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.SDKMsg self = (LuaFramework.SDKMsg)obj;
			string ret = self.enSDKOperateType;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index enSDKOperateType on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_enSDKOperateResult(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.SDKMsg self = (LuaFramework.SDKMsg)obj;
			string ret = self.enSDKOperateResult;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index enSDKOperateResult on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_enSDKType(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.SDKMsg self = (LuaFramework.SDKMsg)obj;
			// Slot 1 holds the instance and slot 2 the value being assigned, as in Lua's
			// property-assignment call.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			self.enSDKType = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			// The setters reuse the same nil-index message as the getters, so a write to a nil
			// SDKMsg is reported as an index error.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index enSDKType on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_enSDKOperateType(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.SDKMsg self = (LuaFramework.SDKMsg)obj;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			self.enSDKOperateType = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index enSDKOperateType on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_enSDKOperateResult(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.SDKMsg self = (LuaFramework.SDKMsg)obj;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			self.enSDKOperateResult = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index enSDKOperateResult on a nil value");
		}
	}
}
