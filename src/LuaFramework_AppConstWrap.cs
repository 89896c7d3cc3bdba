/// <summary>
/// Exposes the static settings of LuaFramework.AppConst to Lua scripts through ToLua, under the
/// class name AppConst. Register builds the class table: numeric constants are copied in as literal
/// numbers, while each named variable is bound to a getter and, where Lua may change it, a setter.
/// Getters and setters read or write the static member directly at call time, so C# and Lua share
/// one live value, which the constants do not. Every callback reads its arguments from the Lua
/// stack, pushes its results, returns how many it pushed, and turns any C# exception into a Lua
/// error. Register has to run on a LuaState before scripts use AppConst.
/// </summary>
public class LuaFramework_AppConstWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the class table and EndClass closes it, so every RegFunction,
		// RegConstant and RegVar call for AppConst must sit between the two.
		L.BeginClass(typeof(LuaFramework.AppConst), typeof(object), "AppConst");
		// A script calls AppConst.New() to get a wrapped instance from
		// _CreateLuaFramework_AppConst; the members registered below are static and are read
		// through the class table, so no instance is needed to reach them.
		L.RegFunction("New", _CreateLuaFramework_AppConst);
		// Lets tostring() in Lua print a wrapped AppConst instance.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// RegConstant stores a fixed number in the table at registration, so a later change to the
		// C# side is not seen by Lua; these literals are what scripts read. In Lua only nil and
		// false are false, so a mode of 0 still tests as true: scripts must compare these with 0
		// or 1 rather than use them bare in an if.
		L.RegConstant("ExampleMode", 0.0);
		// RegVar with both a getter and a setter makes the field readable and writable from Lua.
		// Each access calls into C#, so a value set from either side is seen by the other at once.
		L.RegVar("UseFightSpawnPool", get_UseFightSpawnPool, set_UseFightSpawnPool);
		L.RegVar("Language", get_Language, set_Language);
		L.RegConstant("TranslateMode", 0.0);
		L.RegVar("AuditMode", get_AuditMode, set_AuditMode);
		L.RegVar("DebugMode", get_DebugMode, set_DebugMode);
		L.RegConstant("UpdateMode", 1.0);
		L.RegConstant("LuaByteMode", 1.0);
		L.RegConstant("LuaBundleMode", 1.0);
		// The float literal is widened to double when stored, so Lua reads about
		// 0.0199999995529651 rather than exactly 0.02, and an equality test against 0.02 in a
		// script is false.
		L.RegConstant("TimerInterval", 0.02f);
		L.RegConstant("GameFrameRate", 30.0);
		// A null setter means only a getter is registered, so scripts can read this name but
		// cannot change it through AppConst.
		L.RegVar("StreamingAssetsFile", get_StreamingAssetsFile, null);
		L.RegVar("AppName", get_AppName, null);
		L.RegVar("LuaTempDir", get_LuaTempDir, null);
		L.RegVar("AppPrefix", get_AppPrefix, null);
		L.RegVar("ExtName", get_ExtName, null);
		L.RegVar("AssetDir", get_AssetDir, null);
		// CenterIp and CenterPort are both exchanged as strings, unlike SocketPort, which travels
		// as an integer.
		L.RegVar("CenterIp", get_CenterIp, set_CenterIp);
		L.RegVar("CenterPort", get_CenterPort, set_CenterPort);
		L.RegVar("WebUrl", get_WebUrl, null);
		L.RegVar("AuditWebUrl", get_AuditWebUrl, null);
		L.RegVar("AuditNumber", get_AuditNumber, null);
		L.RegVar("Layting", get_Layting, null);
		L.RegVar("ObfuscatorRandomSeed", get_ObfuscatorRandomSeed, null);
		L.RegVar("NameMappingFileName", get_NameMappingFileName, null);
		L.RegVar("YhKey", get_YhKey, null);
		L.RegVar("VersionFileName", get_VersionFileName, null);
		L.RegVar("AdutiFileName", get_AdutiFileName, null);
		L.RegVar("ResVersionFileName", get_ResVersionFileName, null);
		L.RegVar("ResVersion", get_ResVersion, set_ResVersion);
		L.RegVar("ZipName", get_ZipName, null);
		L.RegVar("UserId", get_UserId, set_UserId);
		L.RegVar("SocketPort", get_SocketPort, set_SocketPort);
		L.RegVar("SocketAddress", get_SocketAddress, set_SocketAddress);
		L.RegVar("SmallGameSceneBundle", get_SmallGameSceneBundle, set_SmallGameSceneBundle);
		L.RegVar("SmallGameSceneName", get_SmallGameSceneName, set_SmallGameSceneName);
		L.RegVar("MainSceneBundle", get_MainSceneBundle, set_MainSceneBundle);
		L.RegVar("MainSceneName", get_MainSceneName, set_MainSceneName);
		L.RegVar("LANGUAGENAME", get_LANGUAGENAME, null);
		L.RegConstant("ApiVersion", 1.0);
		L.RegVar("FrameworkRoot", get_FrameworkRoot, null);
		// Closes the table opened by BeginClass; any new member must be registered before this
		// call.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a native Lua callback so ahead-of-time compiled builds
	/// such as IL2CPP can hand it to the Lua C library; every callback in this class carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateLuaFramework_AppConst(System.IntPtr L)
	{
		// The body is guarded because a C# exception must not unwind through native Lua frames;
		// the catch converts it into a Lua error instead.
		try {
			// lua_gettop gives the number of arguments on the stack. Only a call with none is
			// accepted: AppConst.New() builds an object, while AppConst.New(1) reaches the error
			// branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				LuaFramework.AppConst obj = new LuaFramework.AppConst();
				// PushObject wraps the new instance for Lua; returning 1 tells Lua one result is
				// on the stack.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// The caller receives an ordinary Lua error carrying this message instead of an
				// object.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LuaFramework.AppConst.New");
			}
		}
		catch(System.Exception e) {
			// toluaL_exception raises the C# exception in Lua as an error with its message; the
			// same handler closes every callback below.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_UseFightSpawnPool(System.IntPtr L)
	{
		try {
			// Getters ignore their arguments; each pushes one value of the matching Lua type and
			// returns 1. A C# bool arrives as a Lua boolean.
			LuaInterface.LuaDLL.lua_pushboolean(L, LuaFramework.AppConst.UseFightSpawnPool);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Language(System.IntPtr L)
	{
		try {
			// Language goes out as a Lua integer, and set_Language brings it back through a
			// double, so whole numbers round-trip unchanged.
			LuaInterface.LuaDLL.lua_pushinteger(L, LuaFramework.AppConst.Language);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_AuditMode(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushboolean(L, LuaFramework.AppConst.AuditMode);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_DebugMode(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushboolean(L, LuaFramework.AppConst.DebugMode);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_StreamingAssetsFile(System.IntPtr L)
	{
		try {
			// The string is read from the static member on each call, so Lua sees the current
			// value, not one captured during Register.
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.StreamingAssetsFile);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_AppName(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.AppName);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_LuaTempDir(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.LuaTempDir);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_AppPrefix(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.AppPrefix);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ExtName(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.ExtName);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_AssetDir(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.AssetDir);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CenterIp(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.CenterIp);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CenterPort(System.IntPtr L)
	{
		try {
			// Though named as a port, CenterPort is pushed as a string; a script that needs a
			// number must convert it with tonumber.
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.CenterPort);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_WebUrl(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.WebUrl);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_AuditWebUrl(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.AuditWebUrl);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_AuditNumber(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.AuditNumber);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Layting(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.Layting);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ObfuscatorRandomSeed(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.ObfuscatorRandomSeed);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NameMappingFileName(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.NameMappingFileName);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_YhKey(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.YhKey);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_VersionFileName(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.VersionFileName);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_AdutiFileName(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.AdutiFileName);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ResVersionFileName(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.ResVersionFileName);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ResVersion(System.IntPtr L)
	{
		try {
			// ResVersion is one of the string fields with a setter, so this returns whatever value
			// C# or Lua assigned last.
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.ResVersion);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ZipName(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.ZipName);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_UserId(System.IntPtr L)
	{
		try {
			// UserId is writable through set_UserId as well, so the value read here may have come
			// from either side.
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.UserId);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SocketPort(System.IntPtr L)
	{
		try {
			// SocketPort is pushed with lua_pushinteger, so a script receives a number and can use
			// it without conversion.
			LuaInterface.LuaDLL.lua_pushinteger(L, LuaFramework.AppConst.SocketPort);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SocketAddress(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.SocketAddress);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SmallGameSceneBundle(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.SmallGameSceneBundle);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SmallGameSceneName(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.SmallGameSceneName);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_MainSceneBundle(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.MainSceneBundle);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_MainSceneName(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.MainSceneName);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_LANGUAGENAME(System.IntPtr L)
	{
		try {
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.LANGUAGENAME);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_FrameworkRoot(System.IntPtr L)
	{
		try {
			// FrameworkRoot has no setter, so its value can only come from the C# side.
			LuaInterface.LuaDLL.lua_pushstring(L, LuaFramework.AppConst.FrameworkRoot);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_UseFightSpawnPool(System.IntPtr L)
	{
		try {
			bool value;
			// Stack index 2 holds the value being assigned. luaL_checkboolean raises a Lua error
			// for anything that is not a boolean, so neither 0 nor nil can switch this flag off;
			// only false does. Setters return 0 because they push nothing.
			value = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			LuaFramework.AppConst.UseFightSpawnPool = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Language(System.IntPtr L)
	{
		try {
			System.Int32 value;
			// luaL_checknumber yields a double and the cast truncates toward zero: 2.9 becomes 2
			// and -1.5 becomes -1. An argument that is not a number raises a Lua error before the
			// cast.
			value = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			LuaFramework.AppConst.Language = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_AuditMode(System.IntPtr L)
	{
		try {
			bool value;
			value = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			// The write lands in the C# static immediately, so C# code reading AuditMode
			// afterwards sees the value Lua assigned.
			LuaFramework.AppConst.AuditMode = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_DebugMode(System.IntPtr L)
	{
		try {
			bool value;
			value = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			// Same boolean check as set_UseFightSpawnPool; only true or false are accepted.
			LuaFramework.AppConst.DebugMode = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_CenterIp(System.IntPtr L)
	{
		try {
			// The value at index 2 replaces the static field as is; no trimming or format check
			// happens here, so whatever string Lua passes is what C# code reads next.
			string value = LuaInterface.ToLua.CheckString(L, 2);
			LuaFramework.AppConst.CenterIp = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_CenterPort(System.IntPtr L)
	{
		try {
			string value = LuaInterface.ToLua.CheckString(L, 2);
			// CenterPort is taken through CheckString rather than a number check, matching
			// get_CenterPort, which hands it back as text.
			LuaFramework.AppConst.CenterPort = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_ResVersion(System.IntPtr L)
	{
		try {
			string value = LuaInterface.ToLua.CheckString(L, 2);
			// After this, get_ResVersion returns the new string to any later reader, Lua or C#.
			LuaFramework.AppConst.ResVersion = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_UserId(System.IntPtr L)
	{
		try {
			string value = LuaInterface.ToLua.CheckString(L, 2);
			LuaFramework.AppConst.UserId = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_SocketPort(System.IntPtr L)
	{
		try {
			System.Int32 value;
			// Same double-to-int truncation as set_Language: 8080.7 would be stored as 8080.
			value = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			LuaFramework.AppConst.SocketPort = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_SocketAddress(System.IntPtr L)
	{
		try {
			string value = LuaInterface.ToLua.CheckString(L, 2);
			// SocketAddress and SocketPort are written by separate calls, so code reading both
			// between the two assignments can see one new value and one old.
			LuaFramework.AppConst.SocketAddress = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_SmallGameSceneBundle(System.IntPtr L)
	{
		try {
			string value = LuaInterface.ToLua.CheckString(L, 2);
			// Bundle and scene name are written by separate setters, so between the two
			// assignments the pair can disagree.
			LuaFramework.AppConst.SmallGameSceneBundle = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_SmallGameSceneName(System.IntPtr L)
	{
		try {
			string value = LuaInterface.ToLua.CheckString(L, 2);
			LuaFramework.AppConst.SmallGameSceneName = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_MainSceneBundle(System.IntPtr L)
	{
		try {
			string value = LuaInterface.ToLua.CheckString(L, 2);
			// As with the small-game pair, MainSceneBundle and MainSceneName change independently;
			// set both when switching to a different scene.
			LuaFramework.AppConst.MainSceneBundle = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_MainSceneName(System.IntPtr L)
	{
		try {
			string value = LuaInterface.ToLua.CheckString(L, 2);
			// The last setter; like the others it stores the string and pushes nothing back to
			// Lua.
			LuaFramework.AppConst.MainSceneName = value;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
