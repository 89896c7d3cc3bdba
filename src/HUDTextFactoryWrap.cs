/// <summary>
/// Exposes HUDTextFactory to Lua through tolua: Register declares it as a subclass of MonoBehaviour
/// and binds each Lua-visible name to a static callback in this class. Every callback reads its
/// arguments from the Lua stack by position, calls the matching C# member, pushes any result and
/// returns the count of values pushed. For instance methods and for mPrefab, stack slot 1 holds the
/// factory object. TOTAL_COUNT and DEBUG are static fields, so their callbacks never read slot 1.
/// Each callback catches exceptions and converts them into Lua errors instead of letting them cross
/// the native boundary.
/// </summary>
public class HUDTextFactoryWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call must come after BeginClass and before EndClass, so
		// that it lands in this class's table.
		L.BeginClass(typeof(HUDTextFactory), typeof(UnityEngine.MonoBehaviour), "HUDTextFactory");
		L.RegFunction("InitFactory", new LuaInterface.LuaCSFunction(HUDTextFactoryWrap.InitFactory));
		L.RegFunction("AllUp", new LuaInterface.LuaCSFunction(HUDTextFactoryWrap.AllUp));
		L.RegFunction("Create", new LuaInterface.LuaCSFunction(HUDTextFactoryWrap.Create));
		L.RegFunction("CreateGoldHUD", new LuaInterface.LuaCSFunction(HUDTextFactoryWrap.CreateGoldHUD));
		L.RegFunction("Release", new LuaInterface.LuaCSFunction(HUDTextFactoryWrap.Release));
		// Uses UnityEngine.Object's equality operator, so Lua `==` follows Unity's rules for
		// destroyed objects rather than plain reference identity.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(HUDTextFactoryWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each variable gets a getter and setter pair; Lua reads call the first callback and
		// assignments call the second.
		L.RegVar("mPrefab", new LuaInterface.LuaCSFunction(HUDTextFactoryWrap.get_mPrefab), new LuaInterface.LuaCSFunction(HUDTextFactoryWrap.set_mPrefab));
		L.RegVar("TOTAL_COUNT", new LuaInterface.LuaCSFunction(HUDTextFactoryWrap.get_TOTAL_COUNT), new LuaInterface.LuaCSFunction(HUDTextFactoryWrap.set_TOTAL_COUNT));
		L.RegVar("DEBUG", new LuaInterface.LuaCSFunction(HUDTextFactoryWrap.get_DEBUG), new LuaInterface.LuaCSFunction(HUDTextFactoryWrap.set_DEBUG));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InitFactory(System.IntPtr L)
	{
		try
		{
			// The count must be exactly 1, the factory itself, because the method takes no other
			// parameters.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			HUDTextFactory hUDTextFactory = (HUDTextFactory)LuaInterface.ToLua.CheckObject<HUDTextFactory>(L, 1);
			hUDTextFactory.InitFactory();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AllUp(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			HUDTextFactory hUDTextFactory = (HUDTextFactory)LuaInterface.ToLua.CheckObject<HUDTextFactory>(L, 1);
			hUDTextFactory.AllUp();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Create(System.IntPtr L)
	{
		try
		{
			// The overload is chosen by stack size, and the count includes the factory. For
			// example, factory:Create("hit", 5) gives 3, while adding x, y and z gives 6.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				HUDTextFactory hUDTextFactory = (HUDTextFactory)LuaInterface.ToLua.CheckObject<HUDTextFactory>(L, 1);
				string str = LuaInterface.ToLua.CheckString(L, 2);
				// luaL_checknumber returns a double, and the cast to int truncates toward zero, so
				// 12.9 becomes 12.
				int value = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				hUDTextFactory.Create(str, value);
				return 0;
			}
			else if (num == 6)
			{
				HUDTextFactory hUDTextFactory2 = (HUDTextFactory)LuaInterface.ToLua.CheckObject<HUDTextFactory>(L, 1);
				string str2 = LuaInterface.ToLua.CheckString(L, 2);
				int value2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				float y = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				hUDTextFactory2.Create(str2, value2, x, y, z);
				return 0;
			}
			else if (num == 8)
			{
				HUDTextFactory hUDTextFactory3 = (HUDTextFactory)LuaInterface.ToLua.CheckObject<HUDTextFactory>(L, 1);
				string str3 = LuaInterface.ToLua.CheckString(L, 2);
				int value3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float x2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				float y2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				float z2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				float parentScale = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
				// The eight-argument form adds parentScale and a trailing integer, both passed
				// straight to the widest Create overload.
				int num2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
				hUDTextFactory3.Create(str3, value3, x2, y2, z2, parentScale, num2);
				return 0;
			}
			else
			{
				// Any other stack size, such as 4, 5 or 7, ends up here and raises a Lua error
				// instead of guessing an overload.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: HUDTextFactory.Create");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateGoldHUD(System.IntPtr L)
	{
		try
		{
			// Exactly three values are expected: the factory, a string and a number. Any other
			// count is rejected before any read.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			HUDTextFactory hUDTextFactory = (HUDTextFactory)LuaInterface.ToLua.CheckObject<HUDTextFactory>(L, 1);
			string str = LuaInterface.ToLua.CheckString(L, 2);
			int value = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			hUDTextFactory.CreateGoldHUD(str, value);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Release(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			HUDTextFactory hUDTextFactory = (HUDTextFactory)LuaInterface.ToLua.CheckObject<HUDTextFactory>(L, 1);
			hUDTextFactory.Release();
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
			// ToObject is used instead of CheckObject, so a nil on either side becomes null and
			// the comparison still returns a result.
			UnityEngine.Object lhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool flag = lhs == rhs;
			LuaInterface.LuaDLL.lua_pushboolean(L, flag);
			// Returns 1 because exactly one boolean was pushed.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_mPrefab(System.IntPtr L)
	{
		// Declared outside the try block so the catch can pass it to toluaL_exception. When slot 1
		// was nil, the error then reads as indexing a nil value.
		object arg0 = null;
		try
		{
			arg0 = LuaInterface.ToLua.ToObject(L, 1);
			HUDTextFactory hUDTextFactory = (HUDTextFactory)arg0;
			UnityEngine.Transform o = hUDTextFactory.mPrefab;
			// The cast selects the Push overload for Unity objects.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, arg0, "attempt to index mPrefab on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_TOTAL_COUNT(System.IntPtr L)
	{
		try
		{
			// Pushes the static field directly, so this getter works whether Lua calls it on the
			// class or on an instance.
			LuaInterface.LuaDLL.lua_pushinteger(L, HUDTextFactory.TOTAL_COUNT);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_DEBUG(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushboolean(L, HUDTextFactory.DEBUG);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_mPrefab(System.IntPtr L)
	{
		object arg0 = null;
		try
		{
			arg0 = LuaInterface.ToLua.ToObject(L, 1);
			HUDTextFactory hUDTextFactory = (HUDTextFactory)arg0;
			// The new value comes from slot 2 and must pass CheckObject as a Transform before the
			// field is changed.
			UnityEngine.Transform mPrefab = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			hUDTextFactory.mPrefab = mPrefab;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, arg0, "attempt to index mPrefab on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_TOTAL_COUNT(System.IntPtr L)
	{
		try
		{
			// The assigned value sits in slot 2. A fractional number is truncated, so 7.6 stores
			// 7.
			int tOTAL_COUNT = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			HUDTextFactory.TOTAL_COUNT = tOTAL_COUNT;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_DEBUG(System.IntPtr L)
	{
		try
		{
			bool dEBUG = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			HUDTextFactory.DEBUG = dEBUG;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	public HUDTextFactoryWrap()
	{
	}
}
