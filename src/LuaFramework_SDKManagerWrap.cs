/// <summary>
/// Binds SDKManager to Lua under the name SDKManager, with View as its Lua base. Static members
/// take no object slot: GetSDKType, GetVersionCode, GetDeviceId, SendLogin, SendMsg2SDK and the
/// four registered variables. OnBackClick, ReceiveMsgFromSDK and ReceiveExceptionFromSDK expect the
/// instance in slot 1. Every callback reads its inputs off the Lua stack, forwards them to
/// SDKManager, and returns the number of values it pushed; all but the event getter turn exceptions
/// into Lua errors. The event OnReceiveMsgFormSDKHandle is reached through EventObject values, so
/// Lua can subscribe and unsubscribe but never read the handler list.
/// </summary>
public class LuaFramework_SDKManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(LuaFramework.SDKManager), typeof(View), "SDKManager");
		L.RegFunction("GetSDKType", new LuaInterface.LuaCSFunction(GetSDKType));
		L.RegFunction("GetVersionCode", new LuaInterface.LuaCSFunction(GetVersionCode));
		L.RegFunction("GetDeviceId", new LuaInterface.LuaCSFunction(GetDeviceId));
		L.RegFunction("OnBackClick", new LuaInterface.LuaCSFunction(OnBackClick));
		L.RegFunction("SendLogin", new LuaInterface.LuaCSFunction(SendLogin));
		L.RegFunction("SendMsg2SDK", new LuaInterface.LuaCSFunction(SendMsg2SDK));
		L.RegFunction("ReceiveMsgFromSDK", new LuaInterface.LuaCSFunction(ReceiveMsgFromSDK));
		L.RegFunction("ReceiveExceptionFromSDK", new LuaInterface.LuaCSFunction(ReceiveExceptionFromSDK));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, and these getters and setters touch static
		// members, so Lua sees one shared value for every SDKManager.
		L.RegVar("InitSuccess", new LuaInterface.LuaCSFunction(get_InitSuccess), new LuaInterface.LuaCSFunction(set_InitSuccess));
		L.RegVar("LoginSuccess", new LuaInterface.LuaCSFunction(get_LoginSuccess), new LuaInterface.LuaCSFunction(set_LoginSuccess));
		L.RegVar("LoginResult", new LuaInterface.LuaCSFunction(get_LoginResult), new LuaInterface.LuaCSFunction(set_LoginResult));
		L.RegVar("OnReceiveMsgFormSDKHandle", new LuaInterface.LuaCSFunction(get_OnReceiveMsgFormSDKHandle), new LuaInterface.LuaCSFunction(set_OnReceiveMsgFormSDKHandle));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSDKType(System.IntPtr L)
	{
		try
		{
			// A count of zero means Lua must call this with a dot; a colon call would add the
			// instance as an extra argument and fail this check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			string o = LuaFramework.SDKManager.GetSDKType();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetVersionCode(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			int o = LuaFramework.SDKManager.GetVersionCode();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetDeviceId(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			string o = LuaFramework.SDKManager.GetDeviceId();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnBackClick(System.IntPtr L)
	{
		try
		{
			// Two slots are expected: the SDKManager instance from a colon call in slot 1, and the
			// string argument in slot 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SDKManager obj = (LuaFramework.SDKManager)LuaInterface.ToLua.CheckObject<LuaFramework.SDKManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.OnBackClick(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SendLogin(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LuaFramework.SDKManager.SendLogin();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SendMsg2SDK(System.IntPtr L)
	{
		try
		{
			// This is a static call, so the message string sits in slot 1 rather than slot 2.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			LuaFramework.SDKManager.SendMsg2SDK(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReceiveMsgFromSDK(System.IntPtr L)
	{
		try
		{
			// Unlike SendMsg2SDK, this is an instance method, so the message is read from slot 2
			// after the object.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SDKManager obj = (LuaFramework.SDKManager)LuaInterface.ToLua.CheckObject<LuaFramework.SDKManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.ReceiveMsgFromSDK(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReceiveExceptionFromSDK(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SDKManager obj = (LuaFramework.SDKManager)LuaInterface.ToLua.CheckObject<LuaFramework.SDKManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.ReceiveExceptionFromSDK(arg0);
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
			// Both values are cast to UnityEngine.Object, so comparing against a value of another
			// C# type throws InvalidCastException, which the catch turns into a Lua error.
			UnityEngine.Object obj1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = obj1 == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_InitSuccess(System.IntPtr L)
	{
		try
		{
			// No argument check is made here, because a static field getter only pushes the
			// current value.
			LuaInterface.LuaDLL.lua_pushboolean(L, LuaFramework.SDKManager.InitSuccess);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_LoginSuccess(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushboolean(L, LuaFramework.SDKManager.LoginSuccess);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_LoginResult(System.IntPtr L)
	{
		try
		{
			// LoginResult goes through PushObject as a general object, unlike the boolean fields,
			// which are pushed as Lua booleans.
			LuaInterface.ToLua.PushObject(L, LuaFramework.SDKManager.LoginResult);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_OnReceiveMsgFormSDKHandle(System.IntPtr L)
	{
		// This pushes a fresh EventObject that carries only the delegate type, not the current
		// subscribers. It has no try block, unlike the other callbacks. The setter below later
		// receives an EventObject whose op says whether to add or remove a handler.
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject(typeof(System.Action<string>)));
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_InitSuccess(System.IntPtr L)
	{
		try
		{
			// The value comes from slot 2, and luaL_checkboolean raises a Lua error if that value
			// is not a boolean.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			LuaFramework.SDKManager.InitSuccess = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_LoginSuccess(System.IntPtr L)
	{
		try
		{
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			LuaFramework.SDKManager.LoginSuccess = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_LoginResult(System.IntPtr L)
	{
		try
		{
			// CheckObject rejects any value that is not a LoginResultMsg before the shared static
			// is replaced.
			LuaFramework.LoginResultMsg arg0 = (LuaFramework.LoginResultMsg)LuaInterface.ToLua.CheckObject<LuaFramework.LoginResultMsg>(L, 2);
			LuaFramework.SDKManager.LoginResult = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_OnReceiveMsgFormSDKHandle(System.IntPtr L)
	{
		try
		{
			LuaInterface.EventObject arg1 = null;

			// A function or any other non-userdata value is refused with a Lua error, which
			// matches C#'s rule that code outside the type may only add to or remove from an
			// event.
			if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				// The cast treats any userdata here as an EventObject; userdata of another type
				// throws InvalidCastException and reaches the catch.
				arg1 = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "The event 'LuaFramework.SDKManager.OnReceiveMsgFormSDKHandle' can only appear on the left hand side of += or -= when used outside of the type 'LuaFramework.SDKManager'");
			}

			// Add subscribes the wrapped delegate and Sub unsubscribes it. Any other op leaves the
			// event unchanged and still returns 0.
			if (arg1.op == LuaInterface.EventOp.Add)
			{
				System.Action<string> ev = (System.Action<string>)arg1.func;
				LuaFramework.SDKManager.OnReceiveMsgFormSDKHandle += ev;
			}
			else if (arg1.op == LuaInterface.EventOp.Sub)
			{
				System.Action<string> ev = (System.Action<string>)arg1.func;
				LuaFramework.SDKManager.OnReceiveMsgFormSDKHandle -= ev;
			}

			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
