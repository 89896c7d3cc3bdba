/// <summary>
/// Publishes the BigNumberCalType enum to Lua as read-only members Add, Sub, Mul and Div, plus an
/// IntToEnum converter, and installs check and push hooks for this enum in tolua's type traits.
/// Each getter pushes one value and returns 1, the number of Lua results.
/// </summary>
public class BigNumberCalTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(BigNumberCalType), "BigNumberCalType");
		// A null setter makes these members read-only from Lua.
		L.RegVar("Add", get_Add, null);
		L.RegVar("Sub", get_Sub, null);
		L.RegVar("Mul", get_Mul, null);
		L.RegVar("Div", get_Div, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		LuaInterface.TypeTraits<BigNumberCalType>.Check = CheckType;
		LuaInterface.StackTraits<BigNumberCalType>.Push = Push;
	}

	static void Push(System.IntPtr L, BigNumberCalType arg)
	{
		LuaInterface.ToLua.Push(L, arg);
	}

	static bool CheckType(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckEnumType(typeof(BigNumberCalType), L, pos);
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Add(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, BigNumberCalType.Add);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Sub(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, BigNumberCalType.Sub);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Mul(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, BigNumberCalType.Mul);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Div(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, BigNumberCalType.Div);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// lua_tonumber yields 0 for a non-numeric argument, and the int cast truncates, so 2.9
		// becomes 2; an int that matches no member is still cast and pushed.
		int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		BigNumberCalType o = (BigNumberCalType)arg0;
		LuaInterface.ToLua.Push(L, o);
		return 1;
	}
}
