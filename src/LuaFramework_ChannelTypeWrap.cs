/*
 * Exposes the C# enum LuaFramework.ChannelType to Lua scripts through the ToLua binding layer.
 * Register must run on a LuaState before any Lua code reads ChannelType. It builds an enum table
 * whose fields are read-only getters, adds an IntToEnum conversion function, then installs Push
 * and CheckType as the generic type hooks for this enum. Each getter and IntToEnum is a Lua C
 * function: it takes the raw Lua state pointer, pushes its result onto the Lua stack and returns
 * how many values it pushed. The only state kept is those two static hook assignments.
 */
using System;
using LuaInterface;

public class LuaFramework_ChannelTypeWrap
{
	/// <summary>
	/// All registration calls must stay between BeginEnum and EndEnum so the fields and the
	/// function land in this enum's table and not in whatever table is open. A member added to the
	/// C# enum needs a matching RegVar line and getter method here, or Lua will not see it.
	/// </summary>
	public static void Register(LuaState L)
	{
		// The string is the name Lua code uses for the table, so scripts read values as
		// ChannelType.<member>.
		L.BeginEnum(typeof(LuaFramework.ChannelType), "ChannelType");
		// Each RegVar pairs a Lua field name with its getter. Passing null as the setter gives the
		// field no write path from Lua, so scripts can read these values but not assign them.
		L.RegVar("ChannelType_NullSDK", get_ChannelType_NullSDK, null);
		L.RegVar("ChannelType_ReGengCeShi", get_ChannelType_ReGengCeShi, null);
		L.RegVar("ChannelType_Mi", get_ChannelType_Mi, null);
		L.RegVar("ChannelType_QiHoo", get_ChannelType_QiHoo, null);
		L.RegVar("ChannelType_ALiGames", get_ChannelType_ALiGames, null);
		L.RegVar("ChannelType_HuaWei", get_ChannelType_HuaWei, null);
		L.RegVar("ChannelType_AGame", get_ChannelType_AGame, null);
		L.RegVar("ChannelType_JinLi", get_ChannelType_JinLi, null);
		L.RegVar("ChannelType_Tencent", get_ChannelType_Tencent, null);
		L.RegVar("ChannelType_Samsung", get_ChannelType_Samsung, null);
		L.RegVar("ChannelType_Coolpad", get_ChannelType_Coolpad, null);
		L.RegVar("ChannelType_Oppo", get_ChannelType_Oppo, null);
		L.RegVar("ChannelType_TT", get_ChannelType_TT, null);
		L.RegVar("ChannelType_Vivo", get_ChannelType_Vivo, null);
		L.RegVar("ChannelType_ChongChong", get_ChannelType_ChongChong, null);
		L.RegVar("ChannelType_GuoPan", get_ChannelType_GuoPan, null);
		L.RegVar("ChannelType_HanFeng", get_ChannelType_HanFeng, null);
		L.RegVar("ChannelType_LeShi", get_ChannelType_LeShi, null);
		L.RegVar("ChannelType_MeiZu", get_ChannelType_MeiZu, null);
		L.RegVar("ChannelType_MuZhiWan", get_ChannelType_MuZhiWan, null);
		L.RegVar("ChannelType_NuBiYa", get_ChannelType_NuBiYa, null);
		L.RegVar("ChannelType_PaPa", get_ChannelType_PaPa, null);
		L.RegVar("ChannelType_PengYouWan", get_ChannelType_PengYouWan, null);
		L.RegVar("ChannelType_XiaoQi", get_ChannelType_XiaoQi, null);
		L.RegVar("ChannelType_07073", get_ChannelType_07073, null);
		L.RegVar("ChannelType_PPTV", get_ChannelType_PPTV, null);
		L.RegVar("ChannelType_DangLe", get_ChannelType_DangLe, null);
		L.RegVar("ChannelType_LianXiang", get_ChannelType_LianXiang, null);
		L.RegVar("ChannelType_MoGe", get_ChannelType_MoGe, null);
		L.RegVar("ChannelType_XiongMaoWan", get_ChannelType_XiongMaoWan, null);
		L.RegVar("ChannelType_BaiDu", get_ChannelType_BaiDu, null);
		L.RegVar("ChannelType_AnZhi", get_ChannelType_AnZhi, null);
		L.RegVar("ChannelType_LinYou", get_ChannelType_LinYou, null);
		L.RegVar("ChannelType_KuaiFa", get_ChannelType_KuaiFa, null);
		L.RegVar("ChannelType_htc", get_ChannelType_htc, null);
		L.RegVar("ChannelType_QiGuo", get_ChannelType_QiGuo, null);
		L.RegVar("ChannelType_YiJie_LangYou", get_ChannelType_YiJie_LangYou, null);
		L.RegVar("ChannelType_KuaiJie_LangYou", get_ChannelType_KuaiJie_LangYou, null);
		L.RegVar("ChannelType_Morefun", get_ChannelType_Morefun, null);
		L.RegVar("ChannelType_Hisense", get_ChannelType_Hisense, null);
		L.RegVar("ChannelType_iQIYI", get_ChannelType_iQIYI, null);
		L.RegVar("ChannelType_SoGou", get_ChannelType_SoGou, null);
		L.RegVar("ChannelType_KaoPu", get_ChannelType_KaoPu, null);
		L.RegVar("ChannelType_LanDie", get_ChannelType_LanDie, null);
		L.RegVar("ChannelType_OuWan", get_ChannelType_OuWan, null);
		L.RegVar("ChannelType_TianTian", get_ChannelType_TianTian, null);
		L.RegVar("ChannelType_YeShen", get_ChannelType_YeShen, null);
		L.RegVar("ChannelType_LeHaiHai", get_ChannelType_LeHaiHai, null);
		L.RegVar("ChannelType_TianYu", get_ChannelType_TianYu, null);
		L.RegVar("ChannelType_DouYu", get_ChannelType_DouYu, null);
		L.RegVar("ChannelType_PaPaYou", get_ChannelType_PaPaYou, null);
		L.RegVar("ChannelType_YingYongHui", get_ChannelType_YingYongHui, null);
		L.RegVar("ChannelType_ShouYou", get_ChannelType_ShouYou, null);
		L.RegVar("ChannelType_XiaoY", get_ChannelType_XiaoY, null);
		L.RegVar("ChannelType_Moya", get_ChannelType_Moya, null);
		L.RegVar("ChannelType_MoyaMycard", get_ChannelType_MoyaMycard, null);
		// The Lua key is spelled exactly like the C# member its getter reads, so scripts must use
		// this same spelling to reach it.
		L.RegVar("ChangelType_HuLuXia", get_ChangelType_HuLuXia, null);
		// Registered like every other member, so Lua sees it as an ordinary readable field with no
		// special meaning attached here.
		L.RegVar("ChannelType_Max", get_ChannelType_Max, null);
		// Lets Lua turn a plain number, for example one stored as an integer, into a ChannelType
		// value that C# methods expecting this enum will accept.
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// Generic ToLua code calls these static hooks when it must check or push a ChannelType.
		// They are set after EndEnum and stay in place afterwards, so running Register again only
		// reassigns the same delegates.
		TypeTraits<LuaFramework.ChannelType>.Check = CheckType;
		StackTraits<LuaFramework.ChannelType>.Push = Push;
	}

	/// <summary>
	/// Forwards to the library's ToLua.Push for this enum type. It is installed as the StackTraits
	/// push hook, so generic callers can place a ChannelType on the Lua stack without naming the
	/// concrete type.
	/// </summary>
	static void Push(IntPtr L, LuaFramework.ChannelType arg)
	{
		ToLua.Push(L, arg);
	}

	/// <summary>
	/// Reports whether the Lua value at stack index pos can be read as this enum by deferring to
	/// the library's enum check. It is installed as the TypeTraits check hook that is used when
	/// matching arguments.
	/// </summary>
	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(LuaFramework.ChannelType), L, pos);
	}

	/// <summary>
	/// The attribute marks the static method as callable from native code. Ahead-of-time compiled
	/// Unity builds need it before a managed method can be handed to the Lua runtime as a C
	/// function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_NullSDK(IntPtr L)
	{
		// No Lua arguments are read. The getter pushes a fixed enum constant, so every read gives
		// the same value, and extra arguments have no effect.
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_NullSDK);
		// Returning 1 tells Lua that exactly one value, the pushed enum, is the result of the
		// call.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_ReGengCeShi(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_ReGengCeShi);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_Mi(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_Mi);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_QiHoo(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_QiHoo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_ALiGames(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_ALiGames);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_HuaWei(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_HuaWei);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_AGame(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_AGame);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_JinLi(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_JinLi);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_Tencent(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_Tencent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_Samsung(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_Samsung);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_Coolpad(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_Coolpad);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_Oppo(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_Oppo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_TT(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_TT);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_Vivo(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_Vivo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_ChongChong(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_ChongChong);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_GuoPan(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_GuoPan);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_HanFeng(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_HanFeng);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_LeShi(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_LeShi);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_MeiZu(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_MeiZu);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_MuZhiWan(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_MuZhiWan);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_NuBiYa(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_NuBiYa);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_PaPa(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_PaPa);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_PengYouWan(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_PengYouWan);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_XiaoQi(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_XiaoQi);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_07073(IntPtr L)
	{
		// The constant has the same static type as the Push hook's argument, so it resolves to the
		// same ToLua.Push overload. A value read from this field is therefore pushed the same way
		// as one handed over from C#.
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_07073);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_PPTV(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_PPTV);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_DangLe(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_DangLe);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_LianXiang(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_LianXiang);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_MoGe(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_MoGe);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_XiongMaoWan(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_XiongMaoWan);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_BaiDu(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_BaiDu);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_AnZhi(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_AnZhi);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_LinYou(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_LinYou);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_KuaiFa(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_KuaiFa);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_htc(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_htc);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_QiGuo(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_QiGuo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_YiJie_LangYou(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_YiJie_LangYou);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_KuaiJie_LangYou(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_KuaiJie_LangYou);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_Morefun(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_Morefun);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_Hisense(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_Hisense);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_iQIYI(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_iQIYI);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_SoGou(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_SoGou);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_KaoPu(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_KaoPu);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_LanDie(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_LanDie);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_OuWan(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_OuWan);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_TianTian(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_TianTian);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_YeShen(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_YeShen);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_LeHaiHai(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_LeHaiHai);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_TianYu(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_TianYu);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_DouYu(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_DouYu);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_PaPaYou(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_PaPaYou);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_YingYongHui(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_YingYongHui);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_ShouYou(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_ShouYou);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_XiaoY(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_XiaoY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_Moya(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_Moya);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_MoyaMycard(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_MoyaMycard);
		return 1;
	}

	/// <summary>
	/// The method name, the registered key and the member read here share one spelling. Renaming
	/// the enum member means editing all three together.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChangelType_HuLuXia(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChangelType_HuLuXia);
		return 1;
	}

	/// <summary>
	/// Pushes the last registered member. Nothing in this binding treats it as a bound, and
	/// IntToEnum does not compare input against it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ChannelType_Max(IntPtr L)
	{
		ToLua.Push(L, LuaFramework.ChannelType.ChannelType_Max);
		return 1;
	}

	/// <summary>
	/// Converts the first Lua argument to ChannelType and returns it as the single result. The
	/// enum's underlying values are not declared here, so which member a given number maps to
	/// depends on how ChannelType assigns them.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields a double and the int cast truncates toward zero, so 3.9 becomes 3
		// and -2.5 becomes -2. Under the Lua C API, a missing argument or one Lua cannot convert
		// to a number reads as 0, so bad input raises no error and yields whatever ChannelType
		// holds the value 0. Doubles outside the int range give an unspecified result under C#'s
		// default unchecked conversion.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// A C# enum cast accepts any int, so a number with no matching member still produces a
		// ChannelType holding that raw value instead of failing.
		LuaFramework.ChannelType o = (LuaFramework.ChannelType)arg0;
		// The value is pushed through the same enum overload the getters use, so Lua receives it
		// in the same form as a field read from the ChannelType table.
		ToLua.Push(L, o);
		// One pushed value means Lua sees exactly one return value from IntToEnum.
		return 1;
	}
}
