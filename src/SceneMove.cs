/*
 * Pans the object carrying this component with one-finger drags and turns short taps into Lua
 * callbacks. Update tracks touch 0: a touch that begins and then moves on both axes in one frame
 * becomes a drag. A drag moves the object along x, y or z, set by the mode flags, and clamps it
 * between min and max. A touch that ends without a drag, or with at most 0.1 pixels of total
 * movement on each axis, counts as a tap. A tap casts a ray from the child camera and calls the
 * callback registered under the hit object's name, or under its GameObjectAttr.Attr when one is
 * present.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;
using LuaInterface;

public class SceneMove : MonoBehaviour
{
    /// <summary>
    /// Scales touch deltas given in pixels: a 10-pixel rightward move in a 0.016 s frame at speed
    /// 80 shifts x by -12.8 units.
    /// </summary>
    public float moveSpeed = 80;
    public float max = 55;
    public float min = -20;

    /// <summary>
    /// z positions that MoveToIndex jumps to, by index.
    /// </summary>
    public float[] mPosArr;

    private List<RaycastTarget> mRaycastTargets = new List<RaycastTarget>();
    private float mLastClickTime = 0;
    /// <summary>
    /// Accepted taps must be more than this many seconds apart.
    /// </summary>
    private float mClickGap = 0.5f;
    private Camera mCamera;
    private bool isDrag = false;
    private bool isTouch;
    private float dragXDistance = 0;
    private float dragYDistance = 0;
    private bool isChangeXMove;
    private bool isChangeZMove;
    private float mangle = 0;
    private Vector3 mMinVec = Vector3.zero;
    private Vector3 mMaxVec = Vector3.zero;

    /// <summary>
    /// Update checks the mode flags in the order X, Y, Z. Y is on by default, so
    /// ChangeToYMove(false) is needed before Z mode can apply.
    /// </summary>
    private bool isChangeYMove = true;

    private class RaycastTarget
    {
        public string targetName;
        public LuaFunction luafunc;
        public LuaTable table;
    }


    void Awake()
    {
        // The child named Camera is used only to cast tap rays.
        mCamera = transform.FindChild("Camera").GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        if (IsButtonDown())
        {
            isTouch = true;
        }

        if (isTouch && !isDrag)
        {
            // Both deltas must be non-zero in the same frame, so a first movement along only one
            // axis does not start a drag.
            isDrag = IsButtonDrag();
        }

        if (isDrag)
        {
            float deltaX = GetDeltaX();
            float deltaY = GetDeltaY();
            dragXDistance += Math.Abs(deltaX);
            dragYDistance += Math.Abs(deltaY);
            float changePos = 0;
            Vector3 offsetVec3 = Vector3.zero;
            Vector3 moveToVec3 = Vector3.zero;
            if (isChangeXMove)
            {
                offsetVec3 = Vector3.left * deltaX * Time.deltaTime * moveSpeed;
                moveToVec3 = (transform.position + offsetVec3);
                changePos = moveToVec3.x;
            }
            else if (isChangeYMove)
            {
                offsetVec3 = Vector3.down * deltaY * Time.deltaTime * moveSpeed;
                moveToVec3 = (transform.position + offsetVec3);
                if (mangle != 0)
                {
                    // Only whether mangle is zero matters here. The divisor is the fixed
                    // Math.Tan(32), about 0.66 with the argument in radians, so a y offset of -1
                    // also moves z by about -1.51.
                    double zchangepos = offsetVec3.y / Math.Tan(32);
                    offsetVec3 = new Vector3(0, offsetVec3.y, (float)zchangepos);
                    moveToVec3 = (transform.position + offsetVec3);
                }
                // Only y is checked against min and max, even when z moved as well.
                changePos = moveToVec3.y;
            }
            else if (isChangeZMove)
            {
                offsetVec3 = Vector3.back * deltaY * Time.deltaTime * moveSpeed;
                moveToVec3 = (transform.position + offsetVec3);
                changePos = moveToVec3.z;
            }

            // Past a limit the position stops at the limit on the mode's own axis; in Y mode it
            // snaps to mMinVec or mMaxVec, which stay at zero until SetMin or SetMax has been called.
            if (changePos >= min && changePos <= max)
            {
                transform.position = moveToVec3;
            }
            else if (changePos < min)
            {
                transform.position = LimitPos(mMinVec, min);
            }
            else if (changePos > max)
            {
                transform.position = LimitPos(mMaxVec, max);
            }
        }

        if (IsButtonUp())
        {
            if (!isDrag || (dragXDistance <= 0.1f && dragYDistance <= 0.1f))
            {
                // Returning here, or at the camera check below, leaves Update before the reset at
                // its end. Touch and drag state then stays set until a later touch end gets
                // through.
                if ((Time.time - mLastClickTime) <= mClickGap)
                {
                    return;
                }
                mLastClickTime = Time.time;

                if (mCamera == null)
                {
                    return;
                }
                Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit info;
                // The ray reaches 2000 units and hits only colliders on layer 9.
                if (Physics.Raycast(ray, out info, 2000, 1 << 9))
                {
                    GameObject go = info.collider.gameObject;
                    string goName = go.name;
                    GameObjectAttr gAttr = go.GetComponent<GameObjectAttr>();
                    if (gAttr != null)
                    {
                        goName = gAttr.Attr;
                    }
                    // Names are unique in mRaycastTargets, so at most one callback fires per tap.
                    foreach (RaycastTarget rt in mRaycastTargets)
                    {
                        if (goName.Equals(rt.targetName))
                        {
                            rt.luafunc.Call(info.collider.gameObject, rt.table);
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

    /// <summary>
    /// 添加点击监听
    /// </summary>
    /// <param name="name"></param>
    /// <param name="func"></param>
    public void AddListener(string name, LuaFunction func, LuaTable table)
    {
        // Registering a name again replaces its callback and table, so each name appears once in
        // the list.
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

        RaycastTarget newAtt = new RaycastTarget();
        newAtt.targetName = name;
        newAtt.luafunc = func;
        newAtt.table = table;
        mRaycastTargets.Add(newAtt);
    }

    /// <summary>
    /// 添加带属性的gameobject
    /// </summary>
    /// <param name="go"></param>
    /// <param name="targetName"></param>
    /// <param name="func"></param>
    /// <param name="table"></param>
    public void AddListenerWithAttr(GameObject go ,string targetName,LuaFunction func, LuaTable table)
    {
        // Tags go so that a tap on it resolves to targetName; several objects tagged with the same
        // name share one callback.
        GameObjectAttr goAttr = go.GetComponent<GameObjectAttr>();
        if (goAttr == null)
        {
            goAttr = go.AddComponent<GameObjectAttr>();
        }
        goAttr.Attr = targetName;

        for (int i = 0; i < mRaycastTargets.Count; ++i)
        {
            RaycastTarget rt = mRaycastTargets[i];
            if (rt.targetName.Equals(targetName))
            {
                rt.luafunc = func;
                rt.table = table;
                return;
            }
        }

        RaycastTarget newAtt = new RaycastTarget();
        newAtt.targetName = targetName;
        newAtt.luafunc = func;
        newAtt.table = table;
        mRaycastTargets.Add(newAtt);
    }


    /// <summary>
    /// 移除点击监听
    /// </summary>
    /// <param name="name"></param>
    public void RemoveListener(string name)
    {
        for (int i = 0; i < mRaycastTargets.Count; ++i)
        {
            // A name that is not registered leaves the list unchanged.
            if (mRaycastTargets[i].targetName.Equals(name))
            {
                mRaycastTargets.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// 设置移动速度
    /// </summary>
    /// <param name="speed"></param>
    public void SetSpeed(float speed)
    {
        moveSpeed = speed;
    }

    /// <summary>
    /// 设置最大移动范围
    /// </summary>
    /// <param name="newMax"></param>
    public void SetMax(float newMax)
    {
        max = newMax;
        // Y mode's clamp position keeps the current x and z, so it should be set after the camera
        // is placed on those axes.
        mMaxVec = new Vector3(this.transform.position.x, max,this.transform.position.z);
    }

    /// <summary>
    /// Where a drag past a limit stops: in X and Z modes the current position with the limit on
    /// the mode's own axis, otherwise the position SetMin or SetMax built.
    /// </summary>
    Vector3 LimitPos(Vector3 built, float limit)
    {
        Vector3 pos = transform.position;
        if (isChangeXMove) pos.x = limit;
        else if (isChangeZMove && !isChangeYMove) pos.z = limit;
        else return built;
        return pos;
    }

    /// <summary>
    /// 设置最小移动范围
    /// </summary>
    /// <param name="newMin"></param>
    public void SetMin(float newMin)
    {
        min = newMin;
        // Built from the position at call time; later moves on x or z do not update it.
        mMinVec = new Vector3(this.transform.position.x, min, this.transform.position.z);
    }

    /// <summary>
    /// 设置碰撞数组
    /// </summary>
    /// <param name="posArr"></param>
    public void SetPosArr(float[] posArr)
    {
        mPosArr = posArr;
    }

    public void MoveToIndex(int index)
    {
        if (mPosArr == null)
        {
            return;
        }

        // A null array or an index outside it leaves the position unchanged. The jump sets z
        // directly and is not clamped to min and max.
        if (index < 0 || index >= mPosArr.Length)
        {
            return;
        }

        transform.position = new Vector3(transform.position.x, transform.position.y, mPosArr[index]);
    }


    bool IsClickUI()
    {
        // True when touch 0 is over a UI element of the current EventSystem.
        if (Input.touchCount > 0 && EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            return true;
        return false;
    }

    bool IsButtonDown()
    {
        // Only touch 0 is read; mouse buttons are not checked.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            return true;

        return false;
    }

    bool IsButtonUp()
    {
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            return true;

        return false;
    }
    float GetDeltaX()
    {

        // How far touch 0 moved in pixels since the last frame, or 0 when there is no touch.
        if (Input.touchCount > 0)
            return Input.GetTouch(0).deltaPosition.x;
        else
            return 0;
    }

    float GetDeltaY()
    {
        if (Input.touchCount > 0)
            return Input.GetTouch(0).deltaPosition.y;
        else
            return 0;
    }

    bool IsButtonDrag()
    {
        return GetDeltaY() != 0 && GetDeltaX() != 0;
    }

    public void ChangeToXMove(bool state)
    {
        // The flags are independent of one another; X takes priority whenever it is set.
        isChangeXMove = state;
    }

    public void ChangeToYMove(bool state)
    {
        isChangeYMove = state;
    }

    public void ChangeToZMove(bool state)
    {
        isChangeZMove = state;
    }

    public void SetMoveAngle(float angle)
    {
        // Update reads only whether the angle is zero, and only in Y mode.
        mangle = angle;
    }

}
