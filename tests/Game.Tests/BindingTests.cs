/*
 * Runs the game's Lua bindings end to end, from Lua into C# and from C# into Lua. Each test opens
 * a GameRun and uses RunLua to wait for Game.OnInitOK, write a script into the data folder and run
 * it through the LuaManager. The tests then check the log lines that the script's print calls
 * leave, which begin with "[Lua] ". Static state that a test changes, such as a class-name mapping
 * or the BigNumber cache, is put back before the test ends.
 */
using System;
using System.IO;
using System.Linq;
using LuaFramework;
using LuaInterface;
using Xunit;

/// <summary>The wraps reachable from Lua, big numbers, Lua callbacks from C#.</summary>
public class BindingTests
{
    // Starts the game until Lua runs, writes the script under Util.DataPath + "Lua/" and runs it
    // through the game's LuaManager.
    static void RunLua(GameRun run, string name, string code)
    {
        // The script must not run before Game.OnInitOK is logged, and the assert stops the test
        // here if Until returns false.
        Assert.True(run.Until(() => run.Logged("Game.OnInitOK")));
        File.WriteAllText(run.DataPath + "Lua/" + name + ".lua", code);
        // DoFile gets the bare name, without the ".lua" suffix of the file written just above.
        AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua).DoFile(name);
    }

    // The Lua name of each wrap: LuaFramework_X as LuaFramework.X, LuaInterface_X as LuaInterface.X.
    static string[] BoundNames()
    {
        // Substring drops the trailing "Wrap", so a type LuaFramework_AppConstWrap with a Register
        // method gives "LuaFramework.AppConst". Sorting keeps the list in a fixed order.
        return typeof(LuaBinder).Assembly.GetTypes().Where(t => t.Name.EndsWith("Wrap") && t.GetMethod("Register") != null)
            .Select(t => t.Name.Substring(0, t.Name.Length - 4).Replace("LuaFramework_", "LuaFramework.").Replace("LuaInterface_", "LuaInterface."))
            .OrderBy(n => n).ToArray();
    }

    /// <summary>
    /// The script walks each dotted name down from _G and counts those that do not resolve to a
    /// table. select(2, ...) takes the out value that GetClassMappingName returns after its bool.
    /// The last line adds 1 to the long maximum, 9223372036854775807, to get 9223372036854775808.
    /// </summary>
    const string ThreeClasses = @"
local names = { NAMES }
local missing = {}
for _, path in ipairs(names) do
  local v = _G
  for k in path:gmatch('[^.]+') do v = v and v[k] end
  if type(v) ~= 'table' then missing[#missing + 1] = path end
end
print('names ' .. #names .. ' missing ' .. #missing .. ' ' .. table.concat(missing, ','))
local fx = FightSpawnObj.New(nil, 7, 'fx_hit')
fx.mIsUse = false
print('object ' .. fx.mName .. ' ' .. fx.mId .. ' ' .. tostring(fx.mIsUse))
local map = ClassNameMappingManager.Instance
map:Add('Hero', 'a1')
print('method ' .. tostring(select(2, map:GetClassMappingName('Hero', nil))))
print('enum ' .. tostring(EffectRootType.HitWorld) .. ' ' .. tostring(EffectRootType.IntToEnum(4) == EffectRootType.HitWorld) .. ' ' .. tostring(ChannelType.ChannelType_Mi))
print('const ' .. BigNumber.MAX_VALUE .. ' ' .. LuaFramework.AppConst.ApiVersion)
print('gold ' .. BigNumber.Add('9223372036854775807', 1))
";

    [Fact]
    public void Lua_reaches_all_46_bound_names_and_uses_fields_methods_enums_and_constants()
    {
        using (var run = new GameRun())
        {
            string[] names = BoundNames();
            Assert.Equal(46, names.Length);
            // NAMES becomes a quoted list such as 'BigNumber', 'LuaFramework.AppConst'.
            RunLua(run, "BindingCheck", ThreeClasses.Replace("NAMES", string.Join(", ", names.Select(n => "'" + n + "'"))));
            // The trailing space is there because the empty missing list joins to an empty string
            // after "missing 0 ".
            Assert.True(run.Logged("[Lua] names 46 missing 0 "));
            Assert.True(run.Logged("[Lua] object fx_hit 7 false"));
            Assert.True(run.Logged("[Lua] method a1"));
            string mapped;
            // An entry added from Lua must be visible from C# through the same singleton. It is
            // then removed, so it does not carry into other runs.
            Assert.True(ClassNameMappingManager.Instance.GetClassMappingName("Hero", out mapped));
            Assert.Equal("a1", mapped);
            ClassNameMappingManager.Instance.Remove("Hero");
            Assert.True(run.Logged("[Lua] enum HitWorld true ChannelType_Mi"));
            Assert.True(run.Logged("[Lua] const 1000 1"));
            Assert.True(run.Logged("[Lua] gold 9223372036854775808"));
        }
    }

    [Fact]
    public void Lua_gets_exceptions_wrong_arguments_and_read_only_writes_as_errors()
    {
        using (var run = new GameRun())
        {
            // Each err call runs its function under pcall and prints "ok" or "error" with the
            // message. In the third call, {} is argument #2 because map itself is #1.
            RunLua(run, "BindingErrors", @"
local function err(f, ...) local ok, e = pcall(f, ...) print((ok and 'ok ' or 'error ') .. tostring(e)) end
local map = ClassNameMappingManager.Instance
err(map.Add, map, nil, 'x')
err(map.Add, map, 'x')
err(map.Add, map, {}, 'x')
err(BigNumber.Div, '1', '0')
err(function() EffectRootType.Head = 3 end)
err(function() FightSpawnObj.New(nil, 1, 'a').mNothing = 1 end)
err(BigNumber.Add, '1', {})");
            Assert.True(run.Logged("[Lua] error Value cannot be null. (Parameter 'key')"));
            Assert.True(run.Logged("[Lua] error wrong number of arguments: expected 3, got 2"));
            Assert.True(run.Logged("[Lua] error bad argument #2 (string expected, got table)"));
            Assert.True(run.Logged("[Lua] error Attempted to divide by zero."));
            Assert.True(run.Logged("field or property 'Head' is read-only"));
            Assert.True(run.Logged("field or property 'mNothing' does not exist or is read-only"));
            Assert.True(run.Logged("[Lua] error invalid arguments to method: BigNumber.Add"));
        }
    }

    [Fact]
    public void Lua_computes_big_numbers_past_long_and_the_caches_recycle_them()
    {
        using (var run = new GameRun())
        {
            RunLua(run, "BigNumberCheck", @"
local a = '123456789012345678901234567890'
local b = BigNumber.Mul(a, 1000)
print('big ' .. BigNumber.Add(a, 1) .. ' ' .. BigNumber.Sub(b, a) .. ' ' .. b .. ' ' .. BigNumber.Div(b, a) .. ' ' .. BigNumber.Mod(b, 1024))
print('cmp ' .. tostring(BigNumber.GreaterThan(a, math.maxinteger)) .. ' ' .. tostring(BigNumber.LessThanOrEqualTo(b, a)) .. ' ' .. tostring(BigNumber.EqualTo(BigNumber.Create('000' .. a), a)))
print('fmt ' .. BigNumber.GetValue('1234567') .. ' ' .. BigNumber.GetValueTwoDigit(b) .. ' ' .. BigNumber.GetValueTwoDigit('-999'))
print('cal ' .. BigNumber.Cal({a, '2', '3'}, {BigNumberCalType.Mul, BigNumberCalType.Sub}) .. ' back ' .. tostring(BigNumber.GetBigInteger(a)))");
            // a * 1000 appends three zeros. b - a = 123333332223333333222333333322110, b / a =
            // 1000, and b mod 1024 = 80.
            Assert.True(run.Logged("[Lua] big 123456789012345678901234567891 123333332223333333222333333322110 123456789012345678901234567890000 1000 80"));
            Assert.True(run.Logged("[Lua] cmp true false true"));
            // The leading zeros in '000' .. a do not change the value, so EqualTo holds. 1234567
            // formats as "1M", and -999 stays unchanged.
            Assert.True(run.Logged("[Lua] fmt 1M 123.45af -999"));
            // Cal applies the operators left to right: a * 2 = 246913578024691357802469135780, and
            // minus 3 gives ...777.
            Assert.True(run.Logged("[Lua] cal 246913578024691357802469135777 back 123456789012345678901234567890"));

            // A number the cache lets go goes back to the pool, which hands it out again reset.
            var cache = BigNumber.mCache;
            try
            {
                // With room for one entry, fetching "6" evicts "5". Get then returns that same
                // instance, reset to 0. The finally block restores the shared static cache.
                BigNumber.mCache = new LRUCache<string, BigInteger>(1);
                BigInteger five = BigNumber.GetBigInteger("5");
                Assert.Equal("6", BigNumber.GetBigInteger("6").ToString());
                Assert.Same(five, BigIntegerCache.Instance.Get());
                Assert.Equal("0", five.ToString());
            }
            finally
            {
                BigNumber.mCache = cache;
            }
        }
    }

    const string CallModule = @"
CallTest = {}
function CallTest.Record(...)
  local parts = {}
  for i = 1, select('#', ...) do parts[i] = tostring((select(i, ...))) end
  print('called ' .. select('#', ...) .. ' [' .. table.concat(parts, ',') .. ']')
end
function CallTest.Get(name) return CallTest[name] end
function CallTest.Sum(a, b) return a + b, 'sum' end
function CallTest.Fail() error('boom') end";

    [Fact]
    public void CSharp_calls_Lua_functions_and_module_functions_with_their_results()
    {
        using (var run = new GameRun())
        {
            RunLua(run, "CallTest", CallModule);
            // CallMethod returns the Lua results as an array. Element 0 is the Record function
            // that CallTest.Get returns.
            var f = (LuaFunction)Util.CallMethod("CallTest", "Get", "Record")[0];
            f.Call();
            f.Call(1);
            f.Call(1, "two");
            f.Call(1, "two", true);
            foreach (string s in new[] { "0 []", "1 [1]", "2 [1,two]", "3 [1,two,true]" })
                Assert.True(run.Logged("[Lua] called " + s), s);
            f.Dispose();
            // After Dispose, the call logs "LuaFunction has been disposed" instead of running
            // Record.
            f.Call(5);
            Assert.False(run.Logged("[Lua] called 1 [5]"));
            Assert.True(run.Logged("LuaFunction has been disposed"));

            Util.CallFunc("CallTest", "Record", 7, "x");
            Assert.True(run.Logged("[Lua] called 2 [7,x]"));
            // The Lua integer sum comes back as a long, followed by the second result, "sum".
            Assert.Equal(new object[] { 5L, "sum" }, Util.CallMethod("CallTest", "Sum", 2, 3));
        }
    }

    [Fact]
    public void Missing_or_failing_Lua_functions_do_not_throw_through_Util_but_do_through_LuaFunction()
    {
        using (var run = new GameRun())
        {
            RunLua(run, "CallTest", CallModule);
            // Util returns null for an unknown module or a failing function and logs the Lua error
            // instead of throwing. Calling the LuaFunction directly throws a LuaException.
            Assert.Null(Util.CallMethod("NoSuchModule", "Run"));
            Util.CallFunc("CallTest", "NoSuchFunction", 1);
            Assert.Null(Util.CallMethod("CallTest", "Fail"));
            Assert.True(run.Logged("boom"));
            var fail = (LuaFunction)Util.CallMethod("CallTest", "Get", "Fail")[0];
            Assert.Contains("boom", Assert.Throws<LuaException>(() => fail.Call()).Message);
        }
    }
}
