/*
 * Picks up one of several UI objects with a press, lets it be dragged once the press has lasted
 * long enough, and reports the outcome to Lua. A press selects the first slot in originparent
 * whose local position lies within deltaSize of the press point and whose paired objRect entry is
 * active. objRect and originparent are indexed in parallel, and the chosen index is kept in
 * mCurrentIndex. After interval seconds, Update moves the object under tempparent and OnDrag makes
 * it follow the pointer. On release, a long press is reported to the second Lua function with the
 * start and drop slots, and a short press to the first with the chosen index. AddDragToolEvent
 * must supply these callbacks beforehand.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LuaInterface;

public class MCDragObjectTool : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    /// <summary>
    /// Seconds a press must last before it counts as a drag; both Update and OnPointerUp test
    /// Time.time against it.
    /// </summary>
    public float interval = 0.8f;
    /// <summary>
    /// Selection radius in viewport local units. Example: a press at (30,0) with a slot at (0,0)
    /// gives distance 30, which is under 40, so that slot is chosen.
    /// </summary>
    public float deltaSize = 40;
    private float lastPointDownTime;
    private bool isPointDown = false;
    public RectTransform viewport;
    public Transform[] objRect;
    public Transform tempparent;
    public RectTransform[] originparent;

    private LuaFunction mLuaFunction1;
    private LuaFunction mLuaFunction2;
    private LuaTable mLuaTable;
    private GameObject mObj;


    /// <summary>
    /// -1 means nothing is held; Update, OnDrag and OnPointerUp all return early in that state.
    /// </summary>
    private int mCurrentIndex;
    private int beforeIndex = -1;
    private int afterIndex = -1;
    void Start()
    {
        mCurrentIndex = -1;
        beforeIndex = -1;
        afterIndex = -1;
    }
    void Update()
    {
        if (mCurrentIndex == -1) { return; }
        // The reparent happens once per press, because isPointDown is cleared right after it.
        if (isPointDown && (Time.time - lastPointDownTime > interval))
        {
            objRect[mCurrentIndex].SetParent(tempparent);
            isPointDown = false;
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        mCurrentIndex = -1;
        lastPointDownTime = Time.time;
        isPointDown = true;
        Vector2 mousePos = eventData.position;
        var localPoint = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(viewport, mousePos, eventData.enterEventCamera, out localPoint);
        for (int i = 0; i < originparent.Length; i++)
        {
            Vector3 pos = new Vector3(localPoint.x, localPoint.y, 0);
            // The first match wins because of the break, so where slots overlap the lower index is
            // taken.
            if (((pos - originparent[i].localPosition).magnitude < deltaSize) && objRect[i].gameObject.activeInHierarchy == true)
            {
                mCurrentIndex = i;
                beforeIndex = i;
                break;
            }
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (mCurrentIndex == -1) { return; }
        Vector2 mousePos = eventData.position;
        var localPoint = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(viewport, mousePos, eventData.enterEventCamera, out localPoint);
        // The object only follows the pointer after Update has moved it under tempparent; the
        // parent check compares names.
        if (objRect[mCurrentIndex].parent.name == tempparent.name)
        {
            objRect[mCurrentIndex].GetComponent<RectTransform>().anchoredPosition = localPoint;
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (mCurrentIndex == -1) { return; }
        isPointDown = false;
        Vector2 mousePos = eventData.position;
        var localPoint = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(viewport, mousePos, eventData.enterEventCamera, out localPoint);

        // This is the same elapsed-time test Update uses, so a long press counts as a drag even if
        // the pointer never moved.
        if (Time.time - lastPointDownTime > interval)
        {
            //进行了拖拽
            afterIndex = -1;
            for (int i = 0; i < originparent.Length; i++)
            {
                Vector3 pos = new Vector3(localPoint.x, localPoint.y, 0);
                // Unlike OnPointerDown, the drop search does not check whether the slot's object
                // is active.
                if ((pos - originparent[i].localPosition).magnitude < deltaSize)
                {
                    afterIndex = i;
                    break;
                }
            }
            // If the object is dropped on a different slot, it stays under tempparent and the
            // callback decides where it goes.
            if (afterIndex == -1 || beforeIndex == afterIndex)
            {
                //移回
                objRect[mCurrentIndex].SetParent(originparent[mCurrentIndex]);
                objRect[mCurrentIndex].GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            }
            if (mLuaFunction2 != null)
            {
                // Passes the object given to AddDragToolEvent, the start slot, and the drop slot,
                // which is -1 when no slot was hit.
                mLuaFunction2.Call(mObj, beforeIndex, afterIndex);
                mCurrentIndex = -1;
                beforeIndex = -1;
                afterIndex = -1;
            }
        }
        else
        {
            //没有移动
            if (mLuaFunction1 != null)
            {
                mLuaFunction1.Call(mObj, mCurrentIndex);
                mCurrentIndex = -1;
                beforeIndex = -1;
                afterIndex = -1;
            }
        }
    }

    /// <summary>
    /// luaF1 receives (go, index) after a short press, and luaF2 receives (go, before, after) after
    /// a drag.
    /// </summary>
    public void AddDragToolEvent(GameObject go,LuaFunction luaF1, LuaFunction luaF2, LuaTable luaT)
    {
        mLuaFunction1 = luaF1;
        mLuaFunction2 = luaF2;
        mLuaTable = luaT;
        mObj = go;
    }
}
