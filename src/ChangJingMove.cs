/*
 * Moves its transform along one local axis from touch drags and turns taps into Lua callbacks.
 * Update follows the first touch. A press arms it, and movement on both axes makes it a drag that
 * moves the object along z, or along y after SetChangeYMove(true), clamped to min and max. A
 * release with little or no drag raycasts from the child camera and calls the Lua function
 * registered under the hit object's name.
 */
using UnityEngine;
using LuaFramework;
using LuaInterface;
using System.Collections.Generic;

public class ChangJingMove : MonoBehaviour
{
    /// <summary>
    /// A name matched against the tapped object's name or its GameObjectAttr.Attr, plus the Lua
    /// function and the table passed to it.
    /// </summary>
    private class RaycastTarget
    {
        public string targetName;            //射线目标名字

        public LuaFunction luafunc;    //响应的方法名字，lua编写

        public LuaTable table;  //方法所需的参数
    }

    /// <summary>
    /// Names stay unique, because both AddListener methods replace an existing entry's function and
    /// table instead of adding a second entry.
    /// </summary>
    private List<RaycastTarget> mRaycastTargets = new List<RaycastTarget>();

    /// <summary>
    /// A tap within mClickGap (0.5 s) of the last accepted tap is dropped.
    /// </summary>
    private float mLastClickTime = 0.0f;
    private float mClickGap = 0.5f;

    private Camera mCamera;

    private bool isDrag = false;

    private bool isTouch = false;


    public float moveSpeed = 80f;
    public float max = 55;
    public float min = -20;
    /// <summary>
    /// Summed absolute pixel movement of the current touch on each axis; a release with both at or
    /// below 0.1 still counts as a tap.
    /// </summary>
    private float dragXDistance = 0;
    private float dragYDistance = 0;
    private bool isChangeYMove = false;

    public float[] mPosArr;
    /// <summary>
    /// Clamp positions used when a drag passes min or max; they stay Vector3.zero until SetMin and
    /// SetMax build them.
    /// </summary>
    private Vector3 mMinVec = Vector3.zero;
    private Vector3 mMaxVec = Vector3.zero;

    private void Awake()
    {
        GameObject mCameraRoot = transform.FindChild("Camera").gameObject;
        mCamera = mCameraRoot.GetComponent<Camera>();
    }

    void Update()
    {
        if (IsButtonDown())
        {
            isTouch = true;
        }

        if (isTouch && !isDrag)
        {
            // Checked on each frame of a touch until it succeeds; isDrag then stays set until
            // release.
            isDrag = IsButtonDrag();
        }

        if (isDrag)
        {
            float deltaX = GetDeltaX();
            float deltaY = GetDeltaY();
            dragXDistance += System.Math.Abs(deltaX);
            dragYDistance += System.Math.Abs(deltaY);

            float checkPos = 0;
            Vector3 dragDirection = Vector3.zero;
            Vector3 disPos = Vector3.zero;

            if(isChangeYMove)
            {
                // Horizontal finger motion drives y here, and Vector3.down makes a rightward swipe
                // lower the object.
                dragDirection = Vector3.down * deltaX * Time.deltaTime * moveSpeed;
                disPos = transform.localPosition + dragDirection;
                checkPos = disPos.y;
            }
            else
            {
                // Example: deltaY 5 px, deltaTime 0.02 s and moveSpeed 80 move z by 5 × 0.02 × 80
                // = 8 units.
                dragDirection = Vector3.forward * deltaY * Time.deltaTime * moveSpeed;
                disPos = transform.localPosition + dragDirection;
                checkPos = disPos.z;
            }

            // Past either end the whole position snaps to the stored clamp vector, so the other
            // two coordinates jump back to the values SetMin or SetMax captured.
            if (checkPos >= min && checkPos <= max)
            {
                transform.localPosition = disPos;
            }
            else if (checkPos < min)
            {
                transform.localPosition = mMinVec;
            }
            else if (checkPos > max)
            {
                transform.localPosition = mMaxVec;
            }
        }


        if (IsButtonUp())
        {
            if (!isDrag || (dragXDistance <= 0.1f && dragYDistance <= 0.1f))
            {
                //两次短暂点击，猜测玩家行为不合法，做一下检测
                if (Time.time - mLastClickTime <= mClickGap)
                {
                    return;
                }

                //检测是否触控UI本身
                if (IsClickUI())
                {
                    return;
                }

                // Set only after the gap and UI checks pass, so rejected taps do not restart the
                // window.
                mLastClickTime = Time.time;

                if (mCamera == null) return;

                Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hitInfo;

                // Hits only layer 9 (mask 1 << 9) within 2000 units.
                if (Physics.Raycast(ray, out hitInfo, 2000.0f, 1 << 9))
                {
                    string name = hitInfo.collider.gameObject.name;
                    GameObject go = hitInfo.collider.gameObject;

                    // An Attr on GameObjectAttr overrides the object name, which is how
                    // AddListenerWithAttr keys a listener on a label.
                    GameObjectAttr goAttr = go.GetComponent<GameObjectAttr>();
                    if (goAttr != null)
                    {
                        name = goAttr.Attr;	
                    }

                    foreach (var rt in mRaycastTargets)
                    {
                        if (name.Equals(rt.targetName))
                        {
                            // GuideManager.OnClick gets the MCGuideStep's stepID before the
                            // registered Lua function runs.
                            MCGuideStep guideStep = go.GetComponent<MCGuideStep>();
                            if (guideStep != null)
                            {
                                LuaFramework.Util.CallFunc("GuideManager", "OnClick", guideStep.stepID);
                            }

                            rt.luafunc.Call(hitInfo.collider.gameObject,rt.table);
                            break;
                        }
                    }
                }
            }

            dragXDistance = 0;
            dragYDistance = 0;

            isDrag = false;
            isTouch = false;
        }
    }




    public void AddListener(string name, LuaFunction func, LuaTable table)
    {
        //检测列表里是否存在这个目标，如果有，就重置LuaFunction表
        for (int i = 0; i < mRaycastTargets.Count; ++i)
        {
            RaycastTarget rt = mRaycastTargets[i];
            if (rt.targetName.Equals(name))
            {
                rt.luafunc = func;
                rt.table = table;
                return;
            }
        }

        //如果没有，生成一个新的RaycastTarger，添加到列表中
        RaycastTarget target = new RaycastTarget();
        target.targetName = name;
        target.luafunc = func;
        target.table = table;
        mRaycastTargets.Add(target);
    }

    /// <summary>
    /// First stamps param on the object's GameObjectAttr, adding the component if needed, so taps
    /// on that object resolve to param whatever the object is named.
    /// </summary>
    public void AddListenerWithAttr(GameObject go, string param, LuaFunction func, LuaTable table)
    {
        string name = param;

        GameObjectAttr  goAttr = go.GetComponent<GameObjectAttr>();
        if(goAttr == null)
        {
            goAttr = go.AddComponent<GameObjectAttr>();
        }
        goAttr.Attr = param;

        //检测列表里是否存在这个目标，如果有，就重置LuaFunction表
        for (int i = 0; i < mRaycastTargets.Count; ++i)
        {
            RaycastTarget rt = mRaycastTargets[i];
            if (rt.targetName.Equals(name))
            {
                rt.luafunc = func;
                rt.table = table;
                return;
            }
        }

        //如果没有，生成一个新的RaycastTarger，添加到列表中
        RaycastTarget target = new RaycastTarget();
        target.targetName = name;
        target.luafunc = func;
        target.table = table;
        mRaycastTargets.Add(target);
    }

    public void RemoveListener(string name)
    {
        for(int i = 0; i < mRaycastTargets.Count; ++i)
            if(mRaycastTargets[i].targetName.Equals(name))
            {
                mRaycastTargets.RemoveAt(i);
                break;
            }
    }

    public void SetSpeed(float speed)
    {
        this.moveSpeed = speed;
    }

    /// <summary>
    /// mMaxVec copies the current x and y (or x and z in y mode), so call this while the object
    /// sits where those coordinates should stay.
    /// </summary>
    public void SetMax(float newMax)
    {
        this.max = newMax;

        if (isChangeYMove)
        {
            mMaxVec = new Vector3(transform.localPosition.x, max, transform.localPosition.z);
        }
        else
        {
            mMaxVec = new Vector3(transform.localPosition.x, transform.localPosition.y, max);
        }
    }

    public void SetMin(float newMin)
    {
        this.min = newMin;

        if (isChangeYMove)
        {
            mMinVec = new Vector3(transform.localPosition.x, min, transform.localPosition.z);
        }
        else
        {
            mMinVec = new Vector3(transform.localPosition.x, transform.localPosition.y, min);
        }
    }

    public void SetPosArr(float[] posArr)
    {
        this.mPosArr = posArr;
    }

    /// <summary>
    /// Sets z only, without checking min, max or the y mode; a null array or an out-of-range index
    /// is ignored.
    /// </summary>
    public void MoveToIndex(int index)
    {
        if (mPosArr == null)
        {
            return;
        }

        if (index < 0 || index >= mPosArr.Length)
        {
            return;
        }

        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, mPosArr[index]);
    }

    public void SetChangeYMove(bool ischange)
    {
        this.isChangeYMove = ischange;
    }

    bool IsClickUI()
    {
        return Input.touchCount > 0 && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
    }

    bool IsButtonDown()
    {
        return (Input.touchCount > 0) && (Input.GetTouch(0).phase == TouchPhase.Began);
    }

    bool IsButtonUp()
    {
        return (Input.touchCount > 0) && (Input.GetTouch(0).phase == TouchPhase.Ended);
    }

    float GetDeltaX()
    {
        return (Input.touchCount > 0) ? Input.GetTouch(0).deltaPosition.x : 0;
    }

    float GetDeltaY()
    {
        return (Input.touchCount > 0) ? Input.GetTouch(0).deltaPosition.y : 0;
    }

    /// <summary>
    /// Both deltas must be nonzero in the same frame, so motion along exactly one axis never starts
    /// a drag.
    /// </summary>
    bool IsButtonDrag()
    {
        return (GetDeltaY() != 0 && GetDeltaX() != 0);
    }
}
