/// <summary>
/// Exposes LoginResultMsg to Lua as a class named LoginResultMsg with SDKMsg as its base type, plus
/// a zero-argument constructor, string conversion and six read-write fields. Register adds each
/// entry between BeginClass and EndClass, and the other methods are the callbacks it installs. Each
/// callback gets the raw Lua state, reads the target object from stack slot 1 and, in setters, the
/// new value from slot 2. Getters push one value and return 1, and setters return 0. Any exception,
/// such as a failed cast or a nil target, is caught and handed to toluaL_exception, whose return
/// value becomes the callback's result.
/// </summary>
public class LuaFramework_LoginResultMsgWrap
{
	/// <summary>
	/// The static members do all the work, and instances of this wrapper hold no state.
	/// </summary>
	public LuaFramework_LoginResultMsgWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass must open the class before any RegFunction or RegVar call, and EndClass
		// closes it once every member is added.
		L.BeginClass(typeof(LuaFramework.LoginResultMsg), typeof(LuaFramework.SDKMsg), "LoginResultMsg");
		L.RegFunction("New", _CreateLuaFramework_LoginResultMsg);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a Lua field name with a getter and a setter, and Lua scripts must use
		// these exact names: deviceId and packageName are camel-cased, but userid and sessionid
		// are not.
		L.RegVar("userid", get_userid, set_userid);
		L.RegVar("accountid", get_accountid, set_accountid);
		L.RegVar("deviceId", get_deviceId, set_deviceId);
		L.RegVar("packageName", get_packageName, set_packageName);
		L.RegVar("sessionid", get_sessionid, set_sessionid);
		L.RegVar("isAudit", get_isAudit, set_isAudit);
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a native callback that matches the LuaCSFunction delegate, so the Lua
	/// runtime can call it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateLuaFramework_LoginResultMsg(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments passed to New, and only zero is accepted,
			// so LoginResultMsg.New() builds an object while LoginResultMsg.New("x") reaches the
			// throw below.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				LuaFramework.LoginResultMsg obj = new LuaFramework.LoginResultMsg();
				LuaInterface.ToLua.PushObject(L, obj);
				// Returning 1 tells Lua that one result, the new object, was pushed.
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LuaFramework.LoginResultMsg.New");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_userid(System.IntPtr L)
	{
		// obj is declared outside the try block so the catch block can pass whatever was read from
		// slot 1 to toluaL_exception along with the nil-index message.
		object obj = null;

		try
		{
			// Slot 1 holds the object the field is read from. If it is not a LoginResultMsg, the
			// cast throws InvalidCastException, and if it is null, reading the field throws
			// NullReferenceException, so both cases end in the catch block.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LoginResultMsg o = (LuaFramework.LoginResultMsg)obj;
			System.String ret = o.userid;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index userid on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_accountid(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LoginResultMsg o = (LuaFramework.LoginResultMsg)obj;
			System.String ret = o.accountid;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index accountid on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_deviceId(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LoginResultMsg o = (LuaFramework.LoginResultMsg)obj;
			System.String ret = o.deviceId;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index deviceId on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_packageName(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LoginResultMsg o = (LuaFramework.LoginResultMsg)obj;
			System.String ret = o.packageName;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index packageName on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_sessionid(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LoginResultMsg o = (LuaFramework.LoginResultMsg)obj;
			System.String ret = o.sessionid;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index sessionid on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isAudit(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LoginResultMsg o = (LuaFramework.LoginResultMsg)obj;
			// isAudit is the only field of type bool, so it is pushed with lua_pushboolean rather
			// than lua_pushstring.
			System.Boolean ret = o.isAudit;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isAudit on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_userid(System.IntPtr L)
	{
		object obj = null;

		try
		{
			// Lua calls a setter with the target object in slot 1 and the assigned value in slot
			// 2.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LoginResultMsg o = (LuaFramework.LoginResultMsg)obj;
			// CheckString checks slot 2, and if it rejects the value, the assignment on the next
			// line is never reached and the field keeps its old value.
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			o.userid = arg0;
			// Returning 0 means no values were pushed, because an assignment gives Lua nothing
			// back.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index userid on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_accountid(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LoginResultMsg o = (LuaFramework.LoginResultMsg)obj;
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			o.accountid = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index accountid on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_deviceId(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LoginResultMsg o = (LuaFramework.LoginResultMsg)obj;
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			o.deviceId = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index deviceId on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_packageName(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LoginResultMsg o = (LuaFramework.LoginResultMsg)obj;
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			o.packageName = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index packageName on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_sessionid(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LoginResultMsg o = (LuaFramework.LoginResultMsg)obj;
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			o.sessionid = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index sessionid on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isAudit(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LoginResultMsg o = (LuaFramework.LoginResultMsg)obj;
			// luaL_checkboolean checks that slot 2 is a boolean, so a setter assignment such as
			// msg.isAudit = 1 fails before the field changes.
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			o.isAudit = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			// Setters pass the same "attempt to index" message as the getters, so a nil target
			// produces the same error text whether the field was read or written.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isAudit on a nil value");
		}
	}
}
