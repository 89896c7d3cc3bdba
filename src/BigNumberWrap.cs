/*
 * Exposes the static BigNumber API to Lua through the tolua binding layer. Register binds each
 * Lua-visible name to one private callback in this class. Each callback reads its arguments off
 * the Lua stack, forwards them to the matching BigNumber member, pushes the result and returns how
 * many values it pushed. Overloaded members are picked at run time by counting stack arguments and
 * testing their types in a fixed order, and C# exceptions are turned into Lua errors rather than
 * passed back to the native caller. Arithmetic results reach Lua as strings and comparisons as
 * booleans, while static fields become read-write variables through getter and setter pairs.
 */
using System;
using LuaInterface;

public class BigNumberWrap
{
	/// <summary>
	/// Must run against a live LuaState before any Lua code touches BigNumber. Every RegFunction,
	/// RegVar and RegConstant call has to sit between BeginClass and EndClass, because they all add
	/// entries to the class table that BeginClass opens and EndClass closes.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Declares BigNumber with object as its base type and BigNumber as its Lua name, so the
		// entries below are reached from Lua as BigNumber.Add, BigNumber.zero and so on.
		L.BeginClass(typeof(BigNumber), typeof(object), "BigNumber");
		L.RegFunction("GetBigInteger", new LuaCSFunction(BigNumberWrap.GetBigInteger));
		L.RegFunction("GetFormulaCacheKey", new LuaCSFunction(BigNumberWrap.GetFormulaCacheKey));
		L.RegFunction("GetIntValue", new LuaCSFunction(BigNumberWrap.GetIntValue));
		L.RegFunction("Add", new LuaCSFunction(BigNumberWrap.Add));
		L.RegFunction("Sub", new LuaCSFunction(BigNumberWrap.Sub));
		L.RegFunction("Mul", new LuaCSFunction(BigNumberWrap.Mul));
		L.RegFunction("Div", new LuaCSFunction(BigNumberWrap.Div));
		L.RegFunction("Mod", new LuaCSFunction(BigNumberWrap.Mod));
		L.RegFunction("Cal", new LuaCSFunction(BigNumberWrap.Cal));
		L.RegFunction("FloatDivision", new LuaCSFunction(BigNumberWrap.FloatDivision));
		L.RegFunction("EqualTo", new LuaCSFunction(BigNumberWrap.EqualTo));
		L.RegFunction("NotEqualTo", new LuaCSFunction(BigNumberWrap.NotEqualTo));
		L.RegFunction("GreaterThan", new LuaCSFunction(BigNumberWrap.GreaterThan));
		L.RegFunction("LessThanOrEqualTo", new LuaCSFunction(BigNumberWrap.LessThanOrEqualTo));
		L.RegFunction("LessThan", new LuaCSFunction(BigNumberWrap.LessThan));
		L.RegFunction("GreaterThanOrEqualTo", new LuaCSFunction(BigNumberWrap.GreaterThanOrEqualTo));
		L.RegFunction("Create", new LuaCSFunction(BigNumberWrap.Create));
		L.RegFunction("GetValue", new LuaCSFunction(BigNumberWrap.GetValue));
		L.RegFunction("GetValueTwoDigit", new LuaCSFunction(BigNumberWrap.GetValueTwoDigit));
		L.RegFunction("Power", new LuaCSFunction(BigNumberWrap.Power));
		L.RegFunction("GetPerSecGold", new LuaCSFunction(BigNumberWrap.GetPerSecGold));
		// Lua's BigNumber.New maps to _CreateBigNumber rather than to a BigNumber method; it is
		// the constructor entry and returns an object, not a string.
		L.RegFunction("New", new LuaCSFunction(BigNumberWrap._CreateBigNumber));
		// Lets Lua's tostring() on a pushed BigNumber userdata go through ToLua's generic string
		// conversion.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar pairs a getter with a setter. Each Lua read calls the getter again, so Lua sees
		// the field's current value, and each Lua assignment calls the setter, which writes
		// straight into BigNumber's static field.
		L.RegVar("Enable", new LuaCSFunction(BigNumberWrap.get_Enable), new LuaCSFunction(BigNumberWrap.set_Enable));
		L.RegVar("mCache", new LuaCSFunction(BigNumberWrap.get_mCache), new LuaCSFunction(BigNumberWrap.set_mCache));
		L.RegVar("mFormulaCache", new LuaCSFunction(BigNumberWrap.get_mFormulaCache), new LuaCSFunction(BigNumberWrap.set_mFormulaCache));
		L.RegVar("TOTAL_UNIT", new LuaCSFunction(BigNumberWrap.get_TOTAL_UNIT), new LuaCSFunction(BigNumberWrap.set_TOTAL_UNIT));
		L.RegVar("zero", new LuaCSFunction(BigNumberWrap.get_zero), new LuaCSFunction(BigNumberWrap.set_zero));
		L.RegVar("one", new LuaCSFunction(BigNumberWrap.get_one), new LuaCSFunction(BigNumberWrap.set_one));
		L.RegVar("hundred", new LuaCSFunction(BigNumberWrap.get_hundred), new LuaCSFunction(BigNumberWrap.set_hundred));
		L.RegVar("tenThousand", new LuaCSFunction(BigNumberWrap.get_tenThousand), new LuaCSFunction(BigNumberWrap.set_tenThousand));
		// Constants are registered without a setter, so Lua can read MAX_VALUE and RADIX but
		// cannot assign them through this binding.
		L.RegConstant("MAX_VALUE", 1000.0);
		L.RegConstant("RADIX", 10.0);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method so it can be handed to native Lua as a callback under
	/// ahead-of-time compiled runtimes; every callback in this class carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateBigNumber(IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop returns the number of arguments on the stack. Only a call with no
			// arguments builds an object, so BigNumber.New(x) raises an error instead of ignoring
			// x.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				BigNumber obj = new BigNumber();
				// The new instance is pushed as userdata, and returning 1 tells Lua that one value
				// was pushed.
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else
			{
				// Raises a Lua error that carries this message back to the calling script.
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: BigNumber.New");
			}
		}
		catch (Exception e)
		{
			// Any C# exception thrown above is converted here into a Lua error, so the Lua caller
			// sees an ordinary error instead of the exception escaping into native code.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetBigInteger(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// The string check runs before the long check, so an argument that passes both takes
			// the string overload. Any other count or type falls through to the error branch.
			if (num == 1 && TypeChecker.CheckTypes<string>(L, 1))
			{
				string value = ToLua.ToString(L, 1);
				BigInteger bigInteger = BigNumber.GetBigInteger(value);
				// The BigInteger is pushed as an object, not converted to a string, so Lua
				// receives a userdata it can hand back to C#.
				ToLua.PushObject(L, bigInteger);
				result = 1;
			}
			else if (num == 1 && TypeChecker.CheckTypes<long>(L, 1))
			{
				// tolua_toint64 reads the argument as a 64-bit integer, which keeps values beyond
				// the 32-bit range intact.
				long value2 = LuaDLL.tolua_toint64(L, 1);
				BigInteger bigInteger = BigNumber.GetBigInteger(value2);
				ToLua.PushObject(L, bigInteger);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: BigNumber.GetBigInteger");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetFormulaCacheKey(IntPtr L)
	{
		int result;
		try
		{
			// Rejects any call that does not have exactly three arguments before reading any of
			// them. Each CheckString below then raises a Lua error if its slot is not a string.
			ToLua.CheckArgsCount(L, 3);
			string arg1 = ToLua.CheckString(L, 1);
			string arg2 = ToLua.CheckString(L, 2);
			string arg3 = ToLua.CheckString(L, 3);
			string formulaCacheKey = BigNumber.GetFormulaCacheKey(arg1, arg2, arg3);
			// The key is returned to Lua as a plain string.
			LuaDLL.lua_pushstring(L, formulaCacheKey);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetIntValue(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string value = ToLua.CheckString(L, 1);
			int intValue = BigNumber.GetIntValue(value);
			// The int result is pushed as a Lua integer, unlike the arithmetic entries, which
			// return strings.
			LuaDLL.lua_pushinteger(L, intValue);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Accepts four operand pairs built from long and string. Branches are tried in the order
	/// long-long, long-string, string-string, string-long, and the first whose check passes wins,
	/// so this order decides which BigNumber.Add overload runs when an argument passes more than
	/// one check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Add(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// CheckTypes<T1, T2>(L, 1) tests the two arguments starting at stack slot 1; the count
			// test comes first so extra or missing arguments never reach it.
			if (num == 2 && TypeChecker.CheckTypes<long, long>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				long num3 = LuaDLL.tolua_toint64(L, 2);
				string n = BigNumber.Add(num2, num3);
				// In every branch the result comes back as a Lua string, and Lua code should hold
				// it in that form when passing it to the next call.
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<long, string>(L, 1))
			{
				long n2 = LuaDLL.tolua_toint64(L, 1);
				string value = ToLua.ToString(L, 2);
				string n = BigNumber.Add(n2, value);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, string>(L, 1))
			{
				string value2 = ToLua.ToString(L, 1);
				string value3 = ToLua.ToString(L, 2);
				string n = BigNumber.Add(value2, value3);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, long>(L, 1))
			{
				string value4 = ToLua.ToString(L, 1);
				long num2 = LuaDLL.tolua_toint64(L, 2);
				string n = BigNumber.Add(value4, num2);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else
			{
				// Reached for any other count or type mix, for example three arguments or a table
				// in either slot.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: BigNumber.Add");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Uses the same dispatch order as Add. In every branch slot 1 is the left operand and slot 2
	/// the right, so Sub(a, b) passes a then b to BigNumber.Sub.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Sub(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Two longs go to BigNumber.Sub(long, long) and come back as a string, not as a Lua
			// number.
			if (num == 2 && TypeChecker.CheckTypes<long, long>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				long num3 = LuaDLL.tolua_toint64(L, 2);
				string n = BigNumber.Sub(num2, num3);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<long, string>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				string value = ToLua.ToString(L, 2);
				string n = BigNumber.Sub(num2, value);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, string>(L, 1))
			{
				string value2 = ToLua.ToString(L, 1);
				string value3 = ToLua.ToString(L, 2);
				string n = BigNumber.Sub(value2, value3);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, long>(L, 1))
			{
				string value4 = ToLua.ToString(L, 1);
				long num2 = LuaDLL.tolua_toint64(L, 2);
				string n = BigNumber.Sub(value4, num2);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: BigNumber.Sub");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Uses the same four-branch dispatch and order as Add, with the result returned as a string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Mul(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2 && TypeChecker.CheckTypes<long, long>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				long num3 = LuaDLL.tolua_toint64(L, 2);
				string n = BigNumber.Mul(num2, num3);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<long, string>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				string value = ToLua.ToString(L, 2);
				string n = BigNumber.Mul(num2, value);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, string>(L, 1))
			{
				string value2 = ToLua.ToString(L, 1);
				string value3 = ToLua.ToString(L, 2);
				string n = BigNumber.Mul(value2, value3);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, long>(L, 1))
			{
				string value4 = ToLua.ToString(L, 1);
				long num2 = LuaDLL.tolua_toint64(L, 2);
				string n = BigNumber.Mul(value4, num2);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: BigNumber.Mul");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Uses the same dispatch as Add. No divisor check is made here, so whatever BigNumber.Div
	/// throws on an input is turned into a Lua error by the catch block.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Div(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2 && TypeChecker.CheckTypes<long, long>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				long num3 = LuaDLL.tolua_toint64(L, 2);
				string n = BigNumber.Div(num2, num3);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<long, string>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				string value = ToLua.ToString(L, 2);
				string n = BigNumber.Div(num2, value);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, string>(L, 1))
			{
				string value2 = ToLua.ToString(L, 1);
				string value3 = ToLua.ToString(L, 2);
				string n = BigNumber.Div(value2, value3);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, long>(L, 1))
			{
				string value4 = ToLua.ToString(L, 1);
				long num2 = LuaDLL.tolua_toint64(L, 2);
				string n = BigNumber.Div(value4, num2);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: BigNumber.Div");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Uses the same dispatch as Add. Slot 1 is the dividend and slot 2 the divisor, and the
	/// remainder comes back as a string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Mod(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2 && TypeChecker.CheckTypes<long, long>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				long num3 = LuaDLL.tolua_toint64(L, 2);
				string n = BigNumber.Mod(num2, num3);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<long, string>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				string value = ToLua.ToString(L, 2);
				string n = BigNumber.Mod(num2, value);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, string>(L, 1))
			{
				string value2 = ToLua.ToString(L, 1);
				string value3 = ToLua.ToString(L, 2);
				string n = BigNumber.Mod(value2, value3);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, long>(L, 1))
			{
				string value4 = ToLua.ToString(L, 1);
				long num2 = LuaDLL.tolua_toint64(L, 2);
				string n = BigNumber.Mod(value4, num2);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: BigNumber.Mod");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes a Lua array of operand strings and a Lua array of BigNumberCalType values and hands
	/// both to BigNumber.Cal in a single call. How the two arrays are paired is decided inside
	/// BigNumber.Cal, not here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Cal(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// CheckStringArray turns the Lua array at slot 1 into a string[] and raises a Lua
			// error if the slot does not hold one.
			string[] values = ToLua.CheckStringArray(L, 1);
			// Each element of the second array is converted to a BigNumberCalType struct; an
			// element of the wrong type raises a Lua error before BigNumber.Cal runs.
			BigNumberCalType[] cal = ToLua.CheckStructArray<BigNumberCalType>(L, 2);
			string n = BigNumber.Cal(values, cal);
			LuaDLL.lua_pushstring(L, n);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FloatDivision(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string dividend = ToLua.CheckString(L, 1);
			string divisor = ToLua.CheckString(L, 2);
			float num = BigNumber.FloatDivision(dividend, divisor);
			// The float is widened to double for lua_pushnumber, but its precision stays that of a
			// float; for example 0.1f arrives in Lua as 0.10000000149011612.
			LuaDLL.lua_pushnumber(L, (double)num);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The comparison entries test long-string first and long-long second, which is a different
	/// order from the arithmetic entries. Each branch pushes a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EqualTo(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2 && TypeChecker.CheckTypes<long, string>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				string value = ToLua.ToString(L, 2);
				bool b = BigNumber.EqualTo(num2, value);
				// lua_pushboolean gives Lua a real true or false, so the result can be used
				// directly in an if statement.
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<long, long>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				long num3 = LuaDLL.tolua_toint64(L, 2);
				bool b = BigNumber.EqualTo(num2, num3);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, string>(L, 1))
			{
				string value2 = ToLua.ToString(L, 1);
				string value3 = ToLua.ToString(L, 2);
				bool b = BigNumber.EqualTo(value2, value3);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, long>(L, 1))
			{
				string value4 = ToLua.ToString(L, 1);
				long num2 = LuaDLL.tolua_toint64(L, 2);
				bool b = BigNumber.EqualTo(value4, num2);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: BigNumber.EqualTo");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Uses the same dispatch order and boolean result as EqualTo.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int NotEqualTo(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2 && TypeChecker.CheckTypes<long, string>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				string value = ToLua.ToString(L, 2);
				bool b = BigNumber.NotEqualTo(num2, value);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<long, long>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				long num3 = LuaDLL.tolua_toint64(L, 2);
				bool b = BigNumber.NotEqualTo(num2, num3);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, string>(L, 1))
			{
				string value2 = ToLua.ToString(L, 1);
				string value3 = ToLua.ToString(L, 2);
				bool b = BigNumber.NotEqualTo(value2, value3);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, long>(L, 1))
			{
				string value4 = ToLua.ToString(L, 1);
				long num2 = LuaDLL.tolua_toint64(L, 2);
				bool b = BigNumber.NotEqualTo(value4, num2);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: BigNumber.NotEqualTo");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Uses the same dispatch as EqualTo and asks whether slot 1 is greater than slot 2 in every
	/// branch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GreaterThan(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2 && TypeChecker.CheckTypes<long, string>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				string value = ToLua.ToString(L, 2);
				bool b = BigNumber.GreaterThan(num2, value);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<long, long>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				long num3 = LuaDLL.tolua_toint64(L, 2);
				bool b = BigNumber.GreaterThan(num2, num3);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, string>(L, 1))
			{
				string value2 = ToLua.ToString(L, 1);
				string value3 = ToLua.ToString(L, 2);
				bool b = BigNumber.GreaterThan(value2, value3);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, long>(L, 1))
			{
				string value4 = ToLua.ToString(L, 1);
				long num2 = LuaDLL.tolua_toint64(L, 2);
				bool b = BigNumber.GreaterThan(value4, num2);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: BigNumber.GreaterThan");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Uses the same dispatch as EqualTo, with slot 1 as the left side of the comparison.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LessThanOrEqualTo(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2 && TypeChecker.CheckTypes<long, string>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				string value = ToLua.ToString(L, 2);
				bool b = BigNumber.LessThanOrEqualTo(num2, value);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<long, long>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				long num3 = LuaDLL.tolua_toint64(L, 2);
				bool b = BigNumber.LessThanOrEqualTo(num2, num3);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, string>(L, 1))
			{
				string value2 = ToLua.ToString(L, 1);
				string value3 = ToLua.ToString(L, 2);
				bool b = BigNumber.LessThanOrEqualTo(value2, value3);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, long>(L, 1))
			{
				string value4 = ToLua.ToString(L, 1);
				long num2 = LuaDLL.tolua_toint64(L, 2);
				bool b = BigNumber.LessThanOrEqualTo(value4, num2);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: BigNumber.LessThanOrEqualTo");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Uses the same dispatch as EqualTo, with slot 1 as the left side of the comparison.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LessThan(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2 && TypeChecker.CheckTypes<long, string>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				string value = ToLua.ToString(L, 2);
				bool b = BigNumber.LessThan(num2, value);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<long, long>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				long num3 = LuaDLL.tolua_toint64(L, 2);
				bool b = BigNumber.LessThan(num2, num3);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, string>(L, 1))
			{
				string value2 = ToLua.ToString(L, 1);
				string value3 = ToLua.ToString(L, 2);
				bool b = BigNumber.LessThan(value2, value3);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, long>(L, 1))
			{
				string value4 = ToLua.ToString(L, 1);
				long num2 = LuaDLL.tolua_toint64(L, 2);
				bool b = BigNumber.LessThan(value4, num2);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: BigNumber.LessThan");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Uses the same dispatch as EqualTo, with slot 1 as the left side of the comparison.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GreaterThanOrEqualTo(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2 && TypeChecker.CheckTypes<long, string>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				string value = ToLua.ToString(L, 2);
				bool b = BigNumber.GreaterThanOrEqualTo(num2, value);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<long, long>(L, 1))
			{
				long num2 = LuaDLL.tolua_toint64(L, 1);
				long num3 = LuaDLL.tolua_toint64(L, 2);
				bool b = BigNumber.GreaterThanOrEqualTo(num2, num3);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, string>(L, 1))
			{
				string value2 = ToLua.ToString(L, 1);
				string value3 = ToLua.ToString(L, 2);
				bool b = BigNumber.GreaterThanOrEqualTo(value2, value3);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string, long>(L, 1))
			{
				string value4 = ToLua.ToString(L, 1);
				long num2 = LuaDLL.tolua_toint64(L, 2);
				bool b = BigNumber.GreaterThanOrEqualTo(value4, num2);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: BigNumber.GreaterThanOrEqualTo");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Three overloads, chosen by count and type: no argument, one string, or one long. As in
	/// GetBigInteger the string check comes before the long check. Each branch returns a string,
	/// unlike New, which returns a BigNumber object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Create(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// A call with no arguments uses BigNumber.Create() with no parameters.
			if (num == 0)
			{
				string n = BigNumber.Create();
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 1 && TypeChecker.CheckTypes<string>(L, 1))
			{
				string value = ToLua.ToString(L, 1);
				string n = BigNumber.Create(value);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else if (num == 1 && TypeChecker.CheckTypes<long>(L, 1))
			{
				long value2 = LuaDLL.tolua_toint64(L, 1);
				string n = BigNumber.Create(value2);
				LuaDLL.lua_pushstring(L, n);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: BigNumber.Create");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Exactly one string argument is required; any other count or a non-string slot raises a Lua
	/// error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetValue(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string input = ToLua.CheckString(L, 1);
			string value = BigNumber.GetValue(input);
			LuaDLL.lua_pushstring(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Same argument rules as GetValue; only the BigNumber member being called differs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetValueTwoDigit(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string input = ToLua.CheckString(L, 1);
			string valueTwoDigit = BigNumber.GetValueTwoDigit(input);
			LuaDLL.lua_pushstring(L, valueTwoDigit);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The base is read as a string and the exponent as a 64-bit integer; tolua_checkint64 raises a
	/// Lua error if slot 2 cannot be read as one.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Power(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string baseValue = ToLua.CheckString(L, 1);
			long num = (long)LuaDLL.tolua_checkint64(L, 2);
			string n = BigNumber.Power(baseValue, num);
			LuaDLL.lua_pushstring(L, n);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes a Lua array of strings and a Lua array of numbers and passes them to
	/// BigNumber.GetPerSecGold together.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPerSecGold(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string[] values = ToLua.CheckStringArray(L, 1);
			// CheckNumberArray<int> converts each element of the second table to an int before the
			// call.
			int[] values2 = ToLua.CheckNumberArray<int>(L, 2);
			string n = BigNumber.GetPerSecGold(values, values2);
			LuaDLL.lua_pushstring(L, n);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Getters read nothing from the stack. Each one pushes the field's value at the moment of the
	/// read and returns 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Enable(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushboolean(L, BigNumber.Enable);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mCache(IntPtr L)
	{
		int result;
		try
		{
			// The cache is pushed as an object userdata, not converted to a Lua table.
			ToLua.PushObject(L, BigNumber.mCache);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mFormulaCache(IntPtr L)
	{
		int result;
		try
		{
			// Like mCache, this pushes the object as userdata rather than copying its entries into
			// Lua.
			ToLua.PushObject(L, BigNumber.mFormulaCache);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TOTAL_UNIT(IntPtr L)
	{
		int result;
		try
		{
			// The cast to Array selects ToLua's array overload of Push for the string[] field.
			ToLua.Push(L, (Array)BigNumber.TOTAL_UNIT);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_zero(IntPtr L)
	{
		int result;
		try
		{
			// zero, one, hundred and tenThousand are string fields, so Lua receives strings that
			// can be passed straight back into the arithmetic entries.
			LuaDLL.lua_pushstring(L, BigNumber.zero);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_one(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushstring(L, BigNumber.one);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hundred(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushstring(L, BigNumber.hundred);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_tenThousand(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushstring(L, BigNumber.tenThousand);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Setters read the new value from stack slot 2 and return 0 because they push nothing. A value
	/// of the wrong type makes the check call throw, and the catch block turns that into a Lua
	/// error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Enable(IntPtr L)
	{
		int result;
		try
		{
			// luaL_checkboolean raises a Lua error unless slot 2 holds a value it accepts as a
			// boolean.
			bool enable = LuaDLL.luaL_checkboolean(L, 2);
			BigNumber.Enable = enable;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mCache(IntPtr L)
	{
		int result;
		try
		{
			// CheckObject checks that the value is an LRUCache<string, BigInteger>. The assignment
			// replaces the whole cache object, so every later C# read of BigNumber.mCache sees the
			// new one.
			LRUCache<string, BigInteger> bCache = (LRUCache<string, BigInteger>)ToLua.CheckObject<LRUCache<string, BigInteger>>(L, 2);
			BigNumber.mCache = bCache;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mFormulaCache(IntPtr L)
	{
		int result;
		try
		{
			// Replaces the whole formula cache object with the one passed from Lua after checking
			// its type.
			LRUCache<string, string> bFormulaCache = (LRUCache<string, string>)ToLua.CheckObject<LRUCache<string, string>>(L, 2);
			BigNumber.mFormulaCache = bFormulaCache;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_TOTAL_UNIT(IntPtr L)
	{
		int result;
		try
		{
			// The Lua array is converted to a new string[] and assigned as a whole, replacing the
			// field rather than editing the existing array.
			string[] bTOTAL_UNIT = ToLua.CheckStringArray(L, 2);
			BigNumber.TOTAL_UNIT = bTOTAL_UNIT;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_zero(IntPtr L)
	{
		int result;
		try
		{
			// The assignment changes the string that every later C# read of BigNumber.zero sees,
			// not only Lua's view of it.
			string bZero = ToLua.CheckString(L, 2);
			BigNumber.zero = bZero;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_one(IntPtr L)
	{
		int result;
		try
		{
			// Same rule as zero: the static field itself is replaced, so later C# reads of
			// BigNumber.one see the new string.
			string bOne = ToLua.CheckString(L, 2);
			BigNumber.one = bOne;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_hundred(IntPtr L)
	{
		int result;
		try
		{
			// Same rule as zero: the static field itself is replaced, so later C# reads of
			// BigNumber.hundred see the new string.
			string bHundred = ToLua.CheckString(L, 2);
			BigNumber.hundred = bHundred;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_tenThousand(IntPtr L)
	{
		int result;
		try
		{
			// Same rule as zero: the static field itself is replaced, so later C# reads of
			// BigNumber.tenThousand see the new string.
			string bTenThousand = ToLua.CheckString(L, 2);
			BigNumber.tenThousand = bTenThousand;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
