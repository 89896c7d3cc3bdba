/// <summary>
/// Binds GameManager to Lua. It exposes instance methods that hand back enumerators for resource
/// extraction and unzipping, and a resource-ready hook. It also exposes static helpers for reading
/// a file, uploading a record and initializing system info, plus two fixed file-name strings, a
/// static HashSet of names and three numeric constants. Register must run on the LuaState before
/// Lua touches GameManager; each callback then validates the Lua stack, calls the C# member and
/// pushes any result. Instance callbacks expect the object in slot 1, while static ones read their
/// arguments from slot 1 onward.
/// </summary>
public class LuaFramework_GameManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Manager is named as the base, so members missing here resolve through its bindings.
		L.BeginClass(typeof(LuaFramework.GameManager), typeof(Manager), "GameManager");
		L.RegFunction("CheckExtractResource", (LuaInterface.LuaCSFunction)CheckExtractResource);
		L.RegFunction("UnzipWithPath", (LuaInterface.LuaCSFunction)UnzipWithPath);
		L.RegFunction("ReadFileData", (LuaInterface.LuaCSFunction)ReadFileData);
		L.RegFunction("OnResourceInited", (LuaInterface.LuaCSFunction)OnResourceInited);
		L.RegFunction("UploadGameRecordInfo", (LuaInterface.LuaCSFunction)UploadGameRecordInfo);
		L.RegFunction("InitSystemInfo", (LuaInterface.LuaCSFunction)InitSystemInfo);
		L.RegFunction("__eq", (LuaInterface.LuaCSFunction)op_Equality);
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		L.RegVar("OUT_SIDE_FILE_NAME", (LuaInterface.LuaCSFunction)get_OUT_SIDE_FILE_NAME, null);
		L.RegVar("MAIN_FILE_NAME", (LuaInterface.LuaCSFunction)get_MAIN_FILE_NAME, null);
		L.RegVar("mFileOutSide", (LuaInterface.LuaCSFunction)get_mFileOutSide, (LuaInterface.LuaCSFunction)set_mFileOutSide);
		// These are registered as plain constants with no getter, so Lua sees fixed numbers and
		// cannot assign them.
		L.RegConstant("MAX_TRY_COUNT", 10);
		L.RegConstant("MAX_DOWNLOAD_ERROR_COUNT", 10);
		L.RegConstant("DOWNLOAD_TIMEOUT", 10000);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CheckExtractResource(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			// The enumerator is pushed back to Lua rather than stepped here, so the Lua caller
			// decides how and when it runs.
			System.Collections.IEnumerator o = obj.CheckExtractResource();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UnzipWithPath(System.IntPtr L)
	{
		try
		{
			// There are three slots: the receiver, then two strings, which are passed to
			// UnzipWithPath in the same order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			System.Collections.IEnumerator o = obj.UnzipWithPath(arg0, arg1);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReadFileData(System.IntPtr L)
	{
		try
		{
			// This is a static method with no receiver, so the path is the only argument and sits
			// at slot 1.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = LuaFramework.GameManager.ReadFileData(arg0);
			// The file contents go back to Lua as a single string result.
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnResourceInited(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.GameManager obj = (LuaFramework.GameManager)LuaInterface.ToLua.CheckObject<LuaFramework.GameManager>(L, 1);
			obj.OnResourceInited();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UploadGameRecordInfo(System.IntPtr L)
	{
		try
		{
			// Call this as GameManager.UploadGameRecordInfo(text); the colon form adds a receiver,
			// which makes the count 2 and fails this check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			LuaFramework.GameManager.UploadGameRecordInfo(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int InitSystemInfo(System.IntPtr L)
	{
		try
		{
			// Zero arguments are required, so GameManager:InitSystemInfo() fails here because the
			// colon adds one; Lua must use a dot call.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LuaFramework.GameManager.InitSystemInfo();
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
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_OUT_SIDE_FILE_NAME(System.IntPtr L)
	{
		try
		{
			// The name is a literal inside the getter, so no C# field is read, and Lua cannot
			// change it because no setter was registered.
			LuaInterface.LuaDLL.lua_pushstring(L, @"OutSideFile.txt");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_MAIN_FILE_NAME(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, @"files.txt");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mFileOutSide(System.IntPtr L)
	{
		try
		{
			// The set is static, so no receiver is read from the stack.
			LuaInterface.ToLua.PushObject(L, LuaFramework.GameManager.mFileOutSide);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_mFileOutSide(System.IntPtr L)
	{
		try
		{
			// This is a static setter, so slot 1 is the receiver position and is ignored; the new
			// set comes from slot 2. A value that is not a HashSet<string> raises an error, and
			// the old set stays.
			System.Collections.Generic.HashSet<string> arg0 = (System.Collections.Generic.HashSet<string>)LuaInterface.ToLua.CheckObject<System.Collections.Generic.HashSet<string>>(L, 2);
			LuaFramework.GameManager.mFileOutSide = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
