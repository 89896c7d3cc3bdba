/*
 * Adds press, hold and drag handling to a UI element. A release before the interval fires onClick.
 * A press held past the interval fires onPress. Dragging moves the element with the pointer, kept
 * inside a box set by two anchor transforms. Start works out that box from the anchors and the
 * element's size, so both anchors must be assigned before Start runs. AddClick connects a script
 * function to onClick.
 */
using LuaInterface;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UIBtnCloud : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler ,IBeginDragHandler,IDragHandler, IEndDragHandler
{
    Dictionary<string, LuaFunction> buttons = new Dictionary<string, LuaFunction>();
    /// <summary>
    /// 监听点击事件
    /// </summary>
    public UnityEvent onClick = new UnityEvent();
    public UnityEvent onPress = new UnityEvent();
    /// <summary>
    /// 按下持续时间
    /// </summary>
    public float interval = 0.1f;
    /// <summary>
    /// 是否仅仅响应一次
    /// </summary>
    public bool invokeOnce = false;

    public Transform _TopRight = null; //右上的锚点
    public Transform _BottomLeft = null; //左下的锚点

    private bool isPointerDown;
    private float recordTime;
    private bool hadInvoke;
    private RectTransform m_rectTransform;
    private float m_minX;
    private float m_minY;
    private float m_maxX;
    private float m_maxY;

    void Start()
    {
        // Half the element's width and height is taken off each edge, so the whole element stays
        // inside the box. For example, with the bottom-left anchor at x = -500 and a width of 100,
        // the smallest x is -450.
        m_rectTransform = base.gameObject.GetComponent<RectTransform>();    
        // 经过与测试发现，只需要不考虑锚点，这里后面计算出来是一样的
        m_minX = _BottomLeft.localPosition.x + (m_rectTransform.rect.width / 2);
        m_minY = _BottomLeft.localPosition.y + (m_rectTransform.rect.height / 2);
        m_maxX = _TopRight.localPosition.x - (m_rectTransform.rect.width / 2);
        m_maxY = _TopRight.localPosition.y - (m_rectTransform.rect.height / 2);
    }

    void Update()
    {
        if (invokeOnce && hadInvoke) return;

        // recordTime isn't reset after firing, so after the interval onPress fires every frame.
        // With invokeOnce it fires once per press.
        if (isPointerDown && Time.time - recordTime > interval)
        {
            hadInvoke = true;
            onPress.Invoke();
        }

    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        isPointerDown = true;
        recordTime = Time.time;

    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        isPointerDown = false;
        hadInvoke = false;

        // A release before the interval counts as a click. A longer press that already fired
        // onPress gives no click.
        if (Time.time - recordTime < interval)
        {
            onClick.Invoke();
        }
    }

    /// <summary>
    /// Leaving the element cancels the hold. A later release can still count as a click if it comes
    /// quickly enough.
    /// </summary>
    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        isPointerDown = false;
        hadInvoke = false;
    }

    private void SetRectTransformPos(Vector2 position, Camera camera){
        Vector3 worldPosition;
		// The screen point is projected onto the element's own plane. Then each axis of
		// anchoredPosition is clamped to the box separately.
		if(RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rectTransform, position, camera, out worldPosition)){
            m_rectTransform.position = worldPosition;
            float anchorX = m_rectTransform.anchoredPosition.x;
            float anchorY = m_rectTransform.anchoredPosition.y;
            if (anchorX < m_minX)
            {
                anchorX = m_minX;
                m_rectTransform.anchoredPosition = new Vector2(anchorX, anchorY);
            }
            else if (anchorX > m_maxX)
            {
                anchorX = m_maxX;
                m_rectTransform.anchoredPosition = new Vector2(anchorX, anchorY);
            }

            if (anchorY < m_minY)
            {
                anchorY = m_minY;
                m_rectTransform.anchoredPosition = new Vector2(anchorX, anchorY);
            }
            else if (anchorY > m_maxY)
            {
                anchorY = m_maxY;
                m_rectTransform.anchoredPosition = new Vector2(anchorX, anchorY);
            }   
		}
    }

	void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
	{
	}
	void IDragHandler.OnDrag(PointerEventData eventData)
	{
        SetRectTransformPos(eventData.position, eventData.pressEventCamera);
	}
	void IEndDragHandler.OnEndDrag(PointerEventData eventData)
	{
        SetRectTransformPos(eventData.position, eventData.pressEventCamera);
	}

	public void AddClick(GameObject go, LuaFunction luafunc)
    {
        if (go == null || luafunc == null)
        {
            return;
        }

        // If two objects share a name, the first function stored under that name is kept.
        if (!buttons.ContainsKey(go.name))
        {
            buttons.Add(go.name, luafunc);
        }

        // The Button is only checked for existence. The function is attached to this component's
        // onClick, not to the Button.
        UnityEngine.UI.Button button = go.GetComponent<UnityEngine.UI.Button>();
        if (button == null)
        {
            Debug.LogError(this.name + "的预设的" + go.name + "对象并没有Button组件");
            return;
        }

        // Existing listeners are removed first, so only the most recently added function runs on a
        // click.
        onClick.RemoveAllListeners();
        onClick.AddListener(() =>
        {
            luafunc.Call(go);
        });

    }
}
