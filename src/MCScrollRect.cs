using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A ScrollRect that also raises onEndDrag when a drag ends (MCLoopDrag settles its cells then).
/// </summary>
public class MCScrollRect : ScrollRect
{
    [Serializable]
    public class ScrollRectDragEvent : UnityEvent<PointerEventData> { }

    public ScrollRectDragEvent onEndDrag = new ScrollRectDragEvent();

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        onEndDrag.Invoke(eventData);
    }
}
