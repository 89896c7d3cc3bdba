/// <summary>
/// Binds BetterOutline, a UI Shadow subclass, into Lua with ModifyMesh and the == and tostring
/// metamethods. ModifyMesh covers two C# overloads: it checks the Lua argument count and picks the
/// Mesh or VertexHelper overload by the type of argument 2, with the component itself at argument
/// 1. Each callback turns a thrown C# exception into a Lua error via toluaL_exception.
/// </summary>
public class BetterOutlineWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(BetterOutline), typeof(UnityEngine.UI.Shadow), "BetterOutline");
		L.RegFunction("ModifyMesh", ModifyMesh);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ModifyMesh(System.IntPtr L)
	{
		try
		{
			// The count includes the self object, so obj:ModifyMesh(vh) gives 2.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The Mesh check runs first, so VertexHelper is only tried when argument 2 is not a
			// Mesh.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Mesh>(L, 2))
			{
				BetterOutline obj = (BetterOutline)LuaInterface.ToLua.CheckObject<BetterOutline>(L, 1);
				UnityEngine.Mesh arg0 = (UnityEngine.Mesh)LuaInterface.ToLua.ToObject(L, 2);
				obj.ModifyMesh(arg0);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.UI.VertexHelper>(L, 2))
			{
				BetterOutline obj = (BetterOutline)LuaInterface.ToLua.CheckObject<BetterOutline>(L, 1);
				UnityEngine.UI.VertexHelper arg0 = (UnityEngine.UI.VertexHelper)LuaInterface.ToLua.ToObject(L, 2);
				obj.ModifyMesh(arg0);
				return 0;
			}
			else
			{
				// Reached when the count is not 2 or argument 2 is neither type, e.g.
				// obj:ModifyMesh() with a count of 1.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: BetterOutline.ModifyMesh");
			}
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
			UnityEngine.Object a = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object b = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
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
