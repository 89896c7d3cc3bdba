using NumericsBigInteger = System.Numerics.BigInteger;

/// <summary>
/// A whole number of any size, as BigNumber parses and caches it; pooled by BigIntegerCache,
/// which calls Reset before handing one out again.
/// </summary>
public class BigInteger
{
    public NumericsBigInteger Value;

    public void Reset()
    {
        Value = NumericsBigInteger.Zero;
    }

    public override string ToString()
    {
        return Value.ToString();
    }
}
