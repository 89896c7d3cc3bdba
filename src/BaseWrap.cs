/// <summary>
/// Exposes the Base component to Lua as a subclass of MonoBehaviour that adds only the == and
/// tostring metamethods; op_Equality serves Lua's == by comparing both operands as Unity objects.
/// </summary>
public class BaseWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Base), typeof(UnityEngine.MonoBehaviour), "Base");
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object a = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object b = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded == is used here, so a destroyed object compares equal to null.
			bool o = a == b;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
