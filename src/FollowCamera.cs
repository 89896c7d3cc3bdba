/*
 * 这个Camera就是一个轴承，Camera是滚珠。
 * 当滚珠停下来之后，会有一个斥力（弹力）让滚珠回到原来的位置
 * 
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// Drags the camera along world Z with horizontal touch movement, keeps Z inside min to max and X
/// fixed, and otherwise eases its local Z back to the standard offset under whichever transform it
/// is parented to.
/// </summary>
public class FollowCamera : MonoBehaviour
{
    private const float NORMAL_SPEED = 100;   //场景原始速度
    /// <summary>
    /// Time.time when Hold began; Update ends the hold once more than maxHoldingTime seconds have
    /// passed.
    /// </summary>
    private float holdingTime;                  
    private float maxHoldingTime = 1f;          //最大保持时间
    private bool isHolding;
    private bool isDrag;
    private bool isTouch;

    private float dragXDistance;
 
    private float originZ;                  //原始Z坐标
    private float originX;                  //原始X坐标
    
    private const float ERROR_RANGE = 0.05f;//误差
    /// <summary>
    /// Local position captured in Start; Follow eases local Z back to its Z, and LateUpdate snaps
    /// to it when local coordinates run past 900.
    /// </summary>
    private Vector3 standardPos;            //标准本地坐标（场景中）
    private Vector3 standardPosWorld;       //标准世界坐标
    public Transform target;                //场景摄像机靠近的点
    private bool isFollowed;                //是否在跟随中
    private Vector3 startPos;               //开始位置
    private float followTime;               //开始移动时间
    private float followSpeed = 1f;         //0~1
    private const float MAX_FOLLOW_TIME = 1f;//1秒钟
    private Transform curRoot;
    private Transform emptyRoot;            //A点
    /// <summary>
    /// Transform the camera goes back to when a drag, a hold or the touch shield ends.
    /// </summary>
    private Transform beforeDragTarget;
    private bool isShieldTouch;
    
    public float moveSpeed = NORMAL_SPEED;  //基于这个基数 - 与滑动距离 <- 与摄像机距离

    /// <summary>
    /// Half of moveSpeed, so the default 100 gives 50 units of Z per unit of touch delta per
    /// second.
    /// </summary>
    public float MoveSpeed
    {
        get
        {
            return moveSpeed/2;
        }
    }
    public float max = 55;
    public float min = -20;

	void Start ()
    {
        // The starting parent becomes the neutral root used during drags and holds, and the
        // starting world X is pinned in every LateUpdate.
        emptyRoot = transform.parent;           //一开始设置为主
        curRoot = emptyRoot;
        standardPos = transform.localPosition;  //本地坐标
        originX = transform.position.x;
	}

    public void SetMax(float newMax)
    {
        max = newMax;
    }
    public void SetMin(float newMin)
    {
        min = newMin;
    }

    public void SetOriginRoot()
    {
        // Returning early keeps beforeDragTarget from being overwritten with emptyRoot, since
        // Update calls this on every frame of a touch that is not yet a drag.
        if (target == emptyRoot)
        {
            return;
        }
        beforeDragTarget = target;
        target = emptyRoot;
        transform.parent = target;
    }
 
    private void SetFollow()
    {
        startPos = transform.localPosition;     //本地坐标
        isFollowed = true;
        followTime = Time.time;
    }
    
    /// <summary>
    /// 在场景中移动照相机基准位置
    /// </summary>
    /// <param name="obj"></param>
    public void MoveToTarget(GameObject obj)
    {
        target = obj.transform;
        transform.parent = target;
    }

    /// <summary>
    /// Ignored while touching or dragging, so callers must clear those flags first for it to take
    /// effect; otherwise it reparents the camera and restarts the easing.
    /// </summary>
    public void SetTarGet(Transform tar)
    {
        //如果技能移动中 或者 摄像机正在拖动
        if (isTouch|| isDrag)
        {
            return;
        }
        target = tar;         
        transform.parent = target;

        SetFollow();
    }
    public void SetTarGet(GameObject obj)
    {
        Transform tform = obj.transform;

        if (tform == target)
        {
            return;
        }
        // Remembered so the camera comes back to this object after a drag.
        beforeDragTarget = tform;
        SetTarGet(tform);
    }

    private void Follow()
    {
        //自由移动时或者已经等于了标准位置(0.1f的误差)
        if (!isFollowed)
        {
            return;
        }
        if (isDrag||isTouch)
        {
            return;
        }
        if (target == null)
        {
            return;
        }
        Vector3 pos = transform.localPosition;
        if (Mathf.Abs(standardPos.z - pos.z) <= 0.1f)
        {
            isFollowed = false;
            return;
        }

        // Elapsed seconds serve directly as the Lerp fraction, capped at 1; e.g. going from local
        // Z -10 to 0, 0.5 s in gives -5.
        float deltaTime = Time.time - followTime;
        if (deltaTime >= MAX_FOLLOW_TIME)
        {
            deltaTime = MAX_FOLLOW_TIME;
            isFollowed = false;
        }
        float curZ = Mathf.Lerp(startPos.z, standardPos.z, deltaTime);
        pos.z = curZ;
        transform.localPosition = pos;
    }
    public void SetSpeed(float rate)
    {
        moveSpeed = NORMAL_SPEED * rate;
    }
    void Update()
    {
        // When a hold expires, the drag is dropped and the camera returns to the remembered
        // target, but only while that target is below 800 on every axis.
        if (isHolding && (Time.time - holdingTime > maxHoldingTime))
        {
            isDrag = false;
            isHolding = false;
            Vector3 tarPos = beforeDragTarget.position;
            if (tarPos.x < 800 && tarPos.y < 800 && tarPos.z < 800)
            {
                SetTarGet(beforeDragTarget);
            }
            
        }

        //允许触摸镜头
        if (!isShieldTouch)
        {
             if (IsButtonDown())
            {
                isTouch = true;
            }

            //短按
            if (isTouch && !isDrag)
            {
                // A drag starts only once the first touch moves on both axes in one frame; while a
                // touch is not yet a drag, the camera is moved onto emptyRoot.
                isDrag = IsButtonDrag();
                //长按
                SetOriginRoot();
            }      
            if (isDrag)
            {
                var deltaX = GetDeltaX();
                dragXDistance += Math.Abs(deltaX);

                Vector3 offsetVec = Vector3.zero;
                Vector3 currentPosition = Vector3.zero;
                
                // Vector3.back makes a rightward swipe lower Z; e.g. delta 10, a 0.02 s frame and
                // MoveSpeed 50 move Z down by 10.
                offsetVec = Vector3.back * deltaX * Time.deltaTime *MoveSpeed;
                currentPosition = transform.position + offsetVec;
           
                if (currentPosition.z > max)
                {
                    currentPosition.z = max;
                }
                if (currentPosition.z < min)
                {
                    currentPosition.z = min;
                }
                transform.position = currentPosition;
            }
            
            
            // Flags are cleared before SetTarGet because it does nothing while touching or
            // dragging.
            if (IsButtonUp())
            {
                dragXDistance = 0;
                isDrag = false;
                isTouch = false;
                SetTarGet(beforeDragTarget);
                SetFollow();
            }
            //拖动或者摄像机跟随技能时 继续照搬
            if (isTouch || isDrag)
            {
                return ;
            }
        }
            

        Follow();
    }

    /// <summary>
    /// Runs after all movement, so the Z clamp and the fixed X hold whatever Update or reparenting
    /// did.
    /// </summary>
    void LateUpdate ()
    {
        //区域限制
        Vector3 pos = transform.position;

        if (pos.z > max)
        {
            pos.z = max;
        }
        if (pos.z < min)
        {
            pos.z = min;
        }
        pos.x = originX;

        transform.position = pos;

        Vector3 tempPos = transform.localPosition;

        // Local coordinates beyond 900 reset to standardPos; if world coordinates are still beyond
        // 900, the Lua side is asked to reset the camera.
        if (Mathf.Abs(tempPos.x) > 900 || Mathf.Abs(tempPos.y) > 900 || Mathf.Abs(tempPos.z) > 900)
        {
            transform.localPosition = standardPos;
        }
        if (Mathf.Abs(pos.x) > 900 || Mathf.Abs(pos.y) > 900 || Mathf.Abs(pos.z) > 900)
        {
            LuaFramework.Util.CallFunc("FightBehaviorManager", "ResetCamera");
        }
    }
    
    #region 触摸
    /// <summary>
    /// 是否按下
    /// </summary>
    private bool IsButtonDown()
    {
        return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
    }

    /// <summary>
    /// 是否弹起 如果禁止触摸 返回false
    /// </summary>
    private bool IsButtonUp()
    {
        if (isShieldTouch)
        {
            return false;
        }
        return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended;
    }

    private float GetDeltaX()
    {
        if (Input.touchCount <= 0)
        {
            return 0;
        }
        return Input.GetTouch(0).deltaPosition.x;
    }

    private float GetDeltaY()
    {
        if (Input.touchCount <= 0)
        {
            return 0;
        }
        return Input.GetTouch(0).deltaPosition.y;
    }

    /// <summary>
    /// Both deltas must be nonzero, so a swipe with exactly zero vertical delta does not start a
    /// drag.
    /// </summary>
    private bool IsButtonDrag()
    {
        return GetDeltaY() != 0 && GetDeltaX() != 0;
    }

    private bool IsClickUI()
    {
        if (Input.touchCount <= 0)
        {
            return false;
        }
        return EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
    }
    #endregion

    /// <summary>
    /// The shield turns off touch handling in Update; turning it on also cancels touch state and
    /// returns to the remembered target, which StopTouch does not do.
    /// </summary>
    public void ShieldTouch(bool active)
    {
        isShieldTouch = active;
        if (active)
        {
            isDrag = false;
            isTouch = false;
            isHolding = false;
            SetTarGet(beforeDragTarget);
        }
    }

    public void StopTouch(bool active)
    {
        isShieldTouch = active;
        if (active)
        {
            isDrag = false;
            isTouch = false;
            isHolding = false;
        }
    }

    public void Reset()
    {
        // Clears the state and makes emptyRoot the return target without moving the camera.
        curRoot = emptyRoot;
        beforeDragTarget = curRoot;
        isFollowed = false ;
        isDrag = false;
        isTouch = false;
        isHolding = false;
    }

    //hold住时间
    public void Hold(float time)
    {
        // The camera is parented to emptyRoot before isDrag is set, because SetTarGet ignores
        // calls during a drag; isDrag then keeps Follow idle during the hold.
        maxHoldingTime = time;
        curRoot = emptyRoot;
        SetTarGet(emptyRoot);

        isFollowed = false;
        isTouch = false;
        isDrag = true;
        isHolding = true;
        holdingTime = Time.time;
    }
}
