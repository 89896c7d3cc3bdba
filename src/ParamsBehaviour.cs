/*
 * Holds int, float and string arrays on a component through setters and getters. The arrays start
 * with 10 default elements; setters store the passed array itself, so it is shared, not copied,
 * and null is stored as given.
 */
using UnityEngine;

/// <summary>
/// 解决编译隐藏参数过多的问题
/// </summary>
public class ParamsBehaviour : MonoBehaviour {

    public ParamsBehaviour()
    {

    }

    #region setparams
    public void SetIntParams(int[] ints)
    {
        intParams = ints;
    }
    public void SetFloatParams(float[] floats)
    {
        floatParams = floats;
    }
    public void SetStringParams(string[] strs)
    {
        strParams = strs;
    }
    #endregion

    #region getparams
    public int[] GetIntParams()
    {
        return intParams;
    }
    public float[] GetFloatParams()
    {
        return floatParams;
    }
    public string[] GetStringParams()
    {
        return strParams;
    }
    #endregion

    int[] intParams = new int[10];
    float[] floatParams = new float[10];
    string[] strParams = new string[10];
}
