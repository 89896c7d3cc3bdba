using System;
using System.Globalization;
using NumericsBigInteger = System.Numerics.BigInteger;

/// <summary>
/// Whole numbers past long for Lua (gold, damage): they travel as decimal strings, and each
/// operation parses, computes and hands back a string. Lua reaches it through BigNumberWrap.
/// </summary>
public class BigNumber
{
    // One unit of TOTAL_UNIT is MAX_VALUE times the one before; RADIX is the base of the digits.
    public const int MAX_VALUE = 1000;
    public const int RADIX = 10;
    private const int CACHE_SIZE = 1000;

    // With Enable, parsed numbers are kept in mCache and results of the operations in
    // mFormulaCache; the test tool of ShowFPS switches the caches off and on.
    public static bool Enable = true;
    public static LRUCache<string, BigInteger> mCache = new LRUCache<string, BigInteger>(CACHE_SIZE);
    public static LRUCache<string, string> mFormulaCache = new LRUCache<string, string>(CACHE_SIZE);
    public static string[] TOTAL_UNIT = MakeUnits();
    public static string zero = "0";
    public static string one = "1";
    public static string hundred = "100";
    public static string tenThousand = "10000";

    // "", K, M, B, T, then aa, ab, ... zz.
    private static string[] MakeUnits()
    {
        string[] units = new string[5 + 26 * 26];
        string[] first = { "", "K", "M", "B", "T" };
        first.CopyTo(units, 0);
        for (int i = 0; i < 26 * 26; i++)
            units[5 + i] = "" + (char)('a' + i / 26) + (char)('a' + i % 26);
        return units;
    }

    /// <summary>
    /// The number a string holds. With Enable it is the cached object: read it, do not keep it,
    /// since it goes back to BigIntegerCache when the cache lets it go.
    /// </summary>
    public static BigInteger GetBigInteger(string value)
    {
        BigInteger b = Enable && value != null ? mCache.Get(value) : null;
        if (b != null)
            return b;
        NumericsBigInteger v = Parse(value);
        b = BigIntegerCache.Instance.Get();
        b.Value = v;
        if (Enable)
            BigIntegerCache.Instance.Recycle(mCache.Set(value, b));
        return b;
    }

    public static BigInteger GetBigInteger(long value)
    {
        return GetBigInteger(Str(value));
    }

    public static string GetFormulaCacheKey(string valueA, string valueB, string oper)
    {
        return valueA + " " + oper + " " + valueB;
    }

    // Past the int range the nearest int.
    public static int GetIntValue(string value)
    {
        NumericsBigInteger v = ValueOf(value);
        if (v > int.MaxValue) return int.MaxValue;
        if (v < int.MinValue) return int.MinValue;
        return (int)v;
    }

    public static string Add(string a, string b) { return Formula(a, b, "+"); }
    public static string Add(long a, long b) { return Add(Str(a), Str(b)); }
    public static string Add(long a, string b) { return Add(Str(a), b); }
    public static string Add(string a, long b) { return Add(a, Str(b)); }
    public static string Sub(string a, string b) { return Formula(a, b, "-"); }
    public static string Sub(long a, long b) { return Sub(Str(a), Str(b)); }
    public static string Sub(long a, string b) { return Sub(Str(a), b); }
    public static string Sub(string a, long b) { return Sub(a, Str(b)); }
    public static string Mul(string a, string b) { return Formula(a, b, "*"); }
    public static string Mul(long a, long b) { return Mul(Str(a), Str(b)); }
    public static string Mul(long a, string b) { return Mul(Str(a), b); }
    public static string Mul(string a, long b) { return Mul(a, Str(b)); }
    // Whole division, toward zero; dividing by zero is an error.
    public static string Div(string a, string b) { return Formula(a, b, "/"); }
    public static string Div(long a, long b) { return Div(Str(a), Str(b)); }
    public static string Div(long a, string b) { return Div(Str(a), b); }
    public static string Div(string a, long b) { return Div(a, Str(b)); }
    public static string Mod(string a, string b) { return Formula(a, b, "%"); }
    public static string Mod(long a, long b) { return Mod(Str(a), Str(b)); }
    public static string Mod(long a, string b) { return Mod(Str(a), b); }
    public static string Mod(string a, long b) { return Mod(a, Str(b)); }

    /// <summary>
    /// values[0], then each cal[i] applied with values[i + 1], left to right.
    /// </summary>
    public static string Cal(string[] values, BigNumberCalType[] cal)
    {
        string r = Create(values[0]);
        for (int i = 0; i < cal.Length; i++)
        {
            switch (cal[i])
            {
                case BigNumberCalType.Add: r = Add(r, values[i + 1]); break;
                case BigNumberCalType.Sub: r = Sub(r, values[i + 1]); break;
                case BigNumberCalType.Mul: r = Mul(r, values[i + 1]); break;
                case BigNumberCalType.Div: r = Div(r, values[i + 1]); break;
            }
        }
        return r;
    }

    // The quotient as a float (a ratio, as for a progress bar).
    public static float FloatDivision(string dividend, string divisor)
    {
        NumericsBigInteger a = ValueOf(dividend);
        NumericsBigInteger b = ValueOf(divisor);
        long bits = Math.Max(a.GetBitLength(), b.GetBitLength());
        if (bits > 1000)
        {
            // Past the range of double: drop the same low bits of both.
            a >>= (int)(bits - 1000);
            b >>= (int)(bits - 1000);
        }
        return (float)((double)a / (double)b);
    }

    public static bool EqualTo(string a, string b) { return Compare(a, b) == 0; }
    public static bool EqualTo(long a, long b) { return a == b; }
    public static bool EqualTo(long a, string b) { return Compare(Str(a), b) == 0; }
    public static bool EqualTo(string a, long b) { return Compare(a, Str(b)) == 0; }
    public static bool NotEqualTo(string a, string b) { return Compare(a, b) != 0; }
    public static bool NotEqualTo(long a, long b) { return a != b; }
    public static bool NotEqualTo(long a, string b) { return Compare(Str(a), b) != 0; }
    public static bool NotEqualTo(string a, long b) { return Compare(a, Str(b)) != 0; }
    public static bool GreaterThan(string a, string b) { return Compare(a, b) > 0; }
    public static bool GreaterThan(long a, long b) { return a > b; }
    public static bool GreaterThan(long a, string b) { return Compare(Str(a), b) > 0; }
    public static bool GreaterThan(string a, long b) { return Compare(a, Str(b)) > 0; }
    public static bool GreaterThanOrEqualTo(string a, string b) { return Compare(a, b) >= 0; }
    public static bool GreaterThanOrEqualTo(long a, long b) { return a >= b; }
    public static bool GreaterThanOrEqualTo(long a, string b) { return Compare(Str(a), b) >= 0; }
    public static bool GreaterThanOrEqualTo(string a, long b) { return Compare(a, Str(b)) >= 0; }
    public static bool LessThan(string a, string b) { return Compare(a, b) < 0; }
    public static bool LessThan(long a, long b) { return a < b; }
    public static bool LessThan(long a, string b) { return Compare(Str(a), b) < 0; }
    public static bool LessThan(string a, long b) { return Compare(a, Str(b)) < 0; }
    public static bool LessThanOrEqualTo(string a, string b) { return Compare(a, b) <= 0; }
    public static bool LessThanOrEqualTo(long a, long b) { return a <= b; }
    public static bool LessThanOrEqualTo(long a, string b) { return Compare(Str(a), b) <= 0; }
    public static bool LessThanOrEqualTo(string a, long b) { return Compare(a, Str(b)) <= 0; }

    public static string Create()
    {
        return zero;
    }

    // The number in its plain form ("007" gives "7").
    public static string Create(string value)
    {
        return ValueOf(value).ToString(CultureInfo.InvariantCulture);
    }

    public static string Create(long value)
    {
        return Str(value);
    }

    // For display: in the largest unit of TOTAL_UNIT it reaches, whole part only ("1234567" gives "1M").
    public static string GetValue(string input)
    {
        return Format(input, 0);
    }

    // As GetValue, with two decimals ("1234567" gives "1.23M").
    public static string GetValueTwoDigit(string input)
    {
        return Format(input, 2);
    }

    public static string Power(string baseValue, long exponent)
    {
        return NumericsBigInteger.Pow(ValueOf(baseValue), checked((int)exponent)).ToString(CultureInfo.InvariantCulture);
    }

    // The gold of a second: the sum of values[i] times counts[i].
    public static string GetPerSecGold(string[] values, int[] counts)
    {
        NumericsBigInteger sum = NumericsBigInteger.Zero;
        for (int i = 0; i < values.Length; i++)
            sum += ValueOf(values[i]) * counts[i];
        return sum.ToString(CultureInfo.InvariantCulture);
    }

    private static string Format(string input, int digits)
    {
        NumericsBigInteger v = ValueOf(input);
        NumericsBigInteger abs = NumericsBigInteger.Abs(v);
        NumericsBigInteger scale = NumericsBigInteger.One;
        int unit = 0;
        while (unit + 1 < TOTAL_UNIT.Length && abs >= scale * MAX_VALUE)
        {
            scale *= MAX_VALUE;
            unit++;
        }
        if (unit == 0)
            return v.ToString(CultureInfo.InvariantCulture);
        NumericsBigInteger rest;
        string s = NumericsBigInteger.DivRem(abs, scale, out rest).ToString(CultureInfo.InvariantCulture);
        if (digits > 0)
            s += "." + (rest * NumericsBigInteger.Pow(RADIX, digits) / scale).ToString(CultureInfo.InvariantCulture).PadLeft(digits, '0');
        return (v.Sign < 0 ? "-" : "") + s + TOTAL_UNIT[unit];
    }

    private static string Formula(string a, string b, string oper)
    {
        string key = Enable ? GetFormulaCacheKey(a, b, oper) : null;
        string r = key != null ? mFormulaCache.Get(key) : null;
        if (r != null)
            return r;
        NumericsBigInteger x = ValueOf(a);
        NumericsBigInteger y = ValueOf(b);
        NumericsBigInteger v;
        switch (oper)
        {
            case "+": v = x + y; break;
            case "-": v = x - y; break;
            case "*": v = x * y; break;
            case "/": v = NumericsBigInteger.Divide(x, y); break;
            default: v = NumericsBigInteger.Remainder(x, y); break;
        }
        r = v.ToString(CultureInfo.InvariantCulture);
        if (key != null)
            mFormulaCache.Set(key, r);
        return r;
    }

    private static int Compare(string a, string b)
    {
        return ValueOf(a).CompareTo(ValueOf(b));
    }

    private static NumericsBigInteger ValueOf(string value)
    {
        return Enable ? GetBigInteger(value).Value : Parse(value);
    }

    private static NumericsBigInteger Parse(string value)
    {
        NumericsBigInteger v;
        if (value == null || !NumericsBigInteger.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out v))
            throw new FormatException("BigNumber: not a whole number: " + (value ?? "nil"));
        return v;
    }

    private static string Str(long value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
}
