/*
 * Pools BigInteger objects on a stack behind one static instance: Get pops a recycled object or
 * allocates a new one, and Recycle resets an object and pushes it back so later Get calls reuse
 * it. BigNumberCache and FormulaCache only hold data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BigIntegerCache
{
    public static readonly BigIntegerCache Instance = new BigIntegerCache();

    private int cacheCount = 0;
    private Stack<BigInteger> mCaches = new Stack<BigInteger>();

    public BigIntegerCache()
    {
    }

    public BigInteger Get()
    {
        if (mCaches.Count > 0)
        {
            --cacheCount;
            return mCaches.Pop();
        }
        return new BigInteger();
    }

    public void Recycle(BigInteger item)
    {
        // Null items are dropped here, so the stack never holds null and Get never returns null
        // from the pool.
        if (item == null)
            return;
        item.Reset();
        mCaches.Push(item);
        ++cacheCount;
    }
}

public class BigNumberCache
{
    public BigInteger mValue;
    public int mCount;
}
public class FormulaCache
{
    public string valueA;
    public string valueB;
    public string oper;
    public string ret;
    public bool bret;

    public FormulaCache(string a, string b, string op, string r, bool br)
    {
        valueA = a;
        valueB = b;
        oper = op;
        ret = r;
        bret = br;
    }
}
