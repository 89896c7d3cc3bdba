/// <summary>
/// Exposes ClassNameMappingManager to Lua through the ToLua binding layer. Register must run on a
/// LuaState before Lua code can use the class: it declares the class, binds each Lua-visible name
/// to one of the static callbacks below, and exposes Instance as a getter-only variable. Every
/// method callback checks how many values are on the Lua stack, reads the target manager from slot
/// 1, forwards the call to the manager, and returns how many values it pushed back. Any exception
/// thrown inside a callback is handed to toluaL_exception, and that call's return value becomes the
/// callback's result, so no .NET exception escapes into the native Lua runtime.
/// </summary>
public class ClassNameMappingManagerWrap
{
    public static void Register(LuaInterface.LuaState L)
    {
        // BeginClass opens a registration scope that EndClass closes, so every RegFunction and
        // RegVar call has to stay between the two.
        L.BeginClass(typeof(ClassNameMappingManager), typeof(object), "ClassNameMappingManager");
        L.RegFunction("ReadNameMappingFile", new LuaInterface.LuaCSFunction(ReadNameMappingFile));
        L.RegFunction("GetClassMappingName", new LuaInterface.LuaCSFunction(GetClassMappingName));
        L.RegFunction("Add", new LuaInterface.LuaCSFunction(Add));
        L.RegFunction("Remove", new LuaInterface.LuaCSFunction(Remove));
        L.RegFunction("Clear", new LuaInterface.LuaCSFunction(Clear));
        // Maps Lua's tostring onto ToLua's shared op_ToString helper, so printing the object in
        // Lua goes through that conversion.
        L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
        // Passing null as the setter makes Instance readable but not assignable from Lua.
        L.RegVar("Instance", new LuaInterface.LuaCSFunction(get_Instance), null);
        L.EndClass();
    }
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadNameMappingFile(System.IntPtr L)
	{
        int result;
        try
        {
            // The count includes the manager itself in slot 1, so a call with no further arguments
            // must total exactly 1.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            ClassNameMappingManager classNameMappingManager = (ClassNameMappingManager)LuaInterface.ToLua.CheckObject<ClassNameMappingManager>(L, 1);
            classNameMappingManager.ReadNameMappingFile();
            result = 0;
        }
        catch (System.Exception e)
        {
            result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassMappingName(System.IntPtr L)
	{
        int result;
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 3);
            ClassNameMappingManager classNameMappingManager = (ClassNameMappingManager)LuaInterface.ToLua.CheckObject<ClassNameMappingManager>(L, 1);
            string className = LuaInterface.ToLua.CheckString(L, 2);
            string text;
            bool classMappingName = classNameMappingManager.GetClassMappingName(className, out text);
            // The flag is pushed before the text, so Lua receives the boolean as its first return
            // value and the string as its second. This matches the result of 2.
            LuaInterface.LuaDLL.lua_pushboolean(L, classMappingName);
            LuaInterface.LuaDLL.lua_pushstring(L, text);
            result = 2;
        }
        catch (System.Exception e)
        {
            result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Add(System.IntPtr L)
	{
        int result;
        try
        {
            // Three values are required here: the manager, the old class name in slot 2 and the
            // new class name in slot 3.
            LuaInterface.ToLua.CheckArgsCount(L, 3);
            ClassNameMappingManager classNameMappingManager = (ClassNameMappingManager)LuaInterface.ToLua.CheckObject<ClassNameMappingManager>(L, 1);
            string oldClassName = LuaInterface.ToLua.CheckString(L, 2);
            string newClassName = LuaInterface.ToLua.CheckString(L, 3);
            classNameMappingManager.Add(oldClassName, newClassName);
            result = 0;
        }
        catch (System.Exception e)
        {
            result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Remove(System.IntPtr L)
	{
        int result;
        try
        {
            // Only the manager and the old class name are expected, which gives a total of 2.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            ClassNameMappingManager classNameMappingManager = (ClassNameMappingManager)LuaInterface.ToLua.CheckObject<ClassNameMappingManager>(L, 1);
            string oldClassName = LuaInterface.ToLua.CheckString(L, 2);
            classNameMappingManager.Remove(oldClassName);
            result = 0;
        }
        catch (System.Exception e)
        {
            result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Clear(System.IntPtr L)
	{
        int result;
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            ClassNameMappingManager classNameMappingManager = (ClassNameMappingManager)LuaInterface.ToLua.CheckObject<ClassNameMappingManager>(L, 1);
            classNameMappingManager.Clear();
            result = 0;
        }
        catch (System.Exception e)
        {
            result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Instance(System.IntPtr L)
	{
        int result;
        try
        {
            // As a property getter this reads nothing from the stack. It pushes the shared manager
            // and reports one return value.
            LuaInterface.ToLua.PushObject(L, ClassNameMappingManager.Instance);
            result = 1;
        }
        catch (System.Exception e)
        {
            result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
	}
}
