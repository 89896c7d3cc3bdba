/*
 * Scrolls its own RectTransform left by moveSpeed units per frame. Past a width-based bound it
 * jumps back and calls the LuaFunction set by AddListener.
 */
using UnityEngine;
using LuaInterface;

public class MCBroadBarScroll : MonoBehaviour {

    GameObject text;
    RectTransform textRT;
    public float moveSpeed = 10;

    private LuaFunction mLuaFunction;

    // Use this for initialization
    void Start () {
        text = gameObject;
        textRT = text.GetComponent<RectTransform>();
    }
	
	// Update is called once per frame
	void Update () {

        Vector2 pos = textRT.anchoredPosition;
        pos.x -= moveSpeed;
        // Example: width 460 gives (460 - 160) / 3 = 100, a bound of -(200 + 160) = -360, and a
        // reset to -(100 + 80) = -180.
        if(pos.x < -(((textRT.sizeDelta.x - 160) / 3) * 2 + 160))
        {
            pos.x = -(((textRT.sizeDelta.x - 160) / 3) + 80);
            mLuaFunction.Call();
        }

        textRT.anchoredPosition = pos;
    }

    public void AddListener(LuaFunction luaF)
    {
        mLuaFunction = luaF;
    }
}
