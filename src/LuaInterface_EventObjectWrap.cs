/*
 * Exposes EventObject to Lua so that event + fn and event - fn work. Each operator checks that the
 * first operand is an EventObject and converts the second into a delegate of that event's type. It
 * stores the delegate and the Add or Sub op on the same object and returns that object as the
 * single result. Exceptions become Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class LuaInterface_EventObjectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(EventObject), typeof(System.Object), "EventObject");
		L.RegFunction("__add", op_Addition);
		L.RegFunction("__sub", op_Subtraction);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Subtraction(IntPtr L)
	{
		try
		{
			EventObject obj = (EventObject)ToLua.CheckObject(L, 1, typeof(EventObject));
			// A Lua value that can't be converted to a delegate of obj.type throws and ends in the
			// catch.
			obj.func = ToLua.CheckDelegate(obj.type, L, 2);
			obj.op = EventOp.Sub;
			// The same instance is pushed back, so the stored delegate and op travel with it.
			ToLua.Push(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Addition(IntPtr L)
	{
		try
		{
			EventObject obj = (EventObject)ToLua.CheckObject(L, 1, typeof(EventObject));
			obj.func = ToLua.CheckDelegate(obj.type, L, 2);
			obj.op = EventOp.Add;
			ToLua.Push(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
